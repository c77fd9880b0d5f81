/*
 * Saves the current project on a BackgroundWorker as soon as the window is built, and shows the
 * saved percentage in a progress bar. When the work ends, a one-shot timer keeps the window open
 * for one more second. The timer then closes it with a DialogResult that tells whether the save
 * succeeded.
 */
using System;
using System.Windows;
using Cyvivia.Classes;
using System.ComponentModel;

namespace Cyvivia.Views
{
    public partial class SaveProjectWindow : Window
    {
        private System.Timers.Timer timer;
        private BackgroundWorker backgroundWorker;
        private bool result;

        public SaveProjectWindow()
        {
            InitializeComponent();
            // AutoReset is false, so Elapsed fires once, one second after SelfClose enables the
            // timer.
            timer = new System.Timers.Timer(1000);
            timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
            timer.AutoReset = false;

            tbProjectName.Text = ProjectManager.Instance.CurrentProject.Name;

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerAsync();
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.timer.Dispose();
            this.backgroundWorker.Dispose();
            // Elapsed runs on a thread-pool thread, so DialogResult and Close must be marshalled
            // to the window's dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.DialogResult = result;
                this.Close();
            }));
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is passed so progress reported through it reaches ProgressChanged on the
            // UI thread. The temporary project is deleted after the save.
            result = ProjectManager.Instance.SaveProject(backgroundWorker, true);
            ProjectManager.Instance.DeleteProject(ProjectManager.tempProjectName);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork shows up here as e.Error, and the dialog then reports
            // failure.
            if (e.Error != null)
                result = false;
            SelfClose();
        }

        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.Value = e.ProgressPercentage;
            tbPercentage.Text = e.ProgressPercentage.ToString();
        }

        private void SelfClose()
        {
            timer.Enabled = true;
        }
    }
}
