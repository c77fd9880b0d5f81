/*
 * Opens the console log file in the user's local application data folder with the shell's default
 * handler, logs an error if the file is missing, and then sets DialogVisible to false.
 */
using log4net;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace Cyvivia.ViewModels
{
	public class DeployFailedViewModel : ViewModelBase
	{
		private bool _dialogVisible;
		public bool DialogVisible
		{
			get => _dialogVisible;
			set
			{
				_dialogVisible = value;
				OnPropertyChanged("DialogVisible");
			}
		}

		private readonly ILog log = LogManager.GetLogger("velocity.console.ProjectManager");

		private readonly string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dorvoza", "Velocity Console");

		private readonly string logFileName = "velocity-console.log";

		public DeployFailedViewModel()
		{
			OpenLogFileCommand = new Classes.RelayCommand((p) => OpenLogFile());
		}

		public ICommand OpenLogFileCommand { get; set; }

		public void OpenLogFile()
		{
			var textPath = Path.Combine(logPath, logFileName);

			if (File.Exists(textPath))
			{
				log.Info("Attempting to open file in path: " + textPath);
				// UseShellExecute lets the operating system open the .log file with its associated
				// application instead of running it as a program.
				var process = new Process
				{
					StartInfo =
					{
						UseShellExecute = true,
						FileName = textPath
					}
				};

				process.Start();
			} else
			{
				log.Error("Could not find file in path: " + textPath);
			}

			// This runs whether or not the file was found, so the dialog closes either way.
			DialogVisible = false;
		}
	}
}
