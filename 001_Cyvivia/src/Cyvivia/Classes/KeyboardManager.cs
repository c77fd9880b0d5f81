using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using AppResources.Properties;
using System.Text.RegularExpressions;
using System.Windows;
using System.Collections.ObjectModel;
using Dorvoza.Keyboard;
using Cyvivia.Models;
using Cyvivia.ViewModels;
using System.Xml.Serialization;

namespace Cyvivia.Classes
{
    using Resources = AppResources.Properties.Resources;
    public class KeyboardManager
    {
        /// <summary>
        /// Filename of keyboard xml per layout
        /// </summary>
        public static readonly string KEYBOARDS_XML = "keyboards.xml";
        public static readonly string STYLE_EDITOR = Resources.StyleEditor;
        /// <summary>
        /// default keyboard library name for velocity console
        /// </summary>
        public static readonly string KEYBOARD_LIBRARY_XML = "KeyboardLibrary.xml";

        /// <summary>
        /// xml that saves all the key pools
        /// </summary>
        public static readonly string KEYPOOL_LIBRARY_XML = "KeypoolLibrary.xml";
        /// <summary>
        /// <para>path to directory that holds the standalone keyboard editor KeyboardLibrary.xml</para>
        /// <para>C:\Users\<username>\AppData\Local\Velocity Console\KeyboardEditor</para>
        /// </summary>
        public static readonly string OLD_KEYBOARD_EDITOR_PATH = System.IO.Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData).ToString(),
                        "Velocity Console",
                        "KeyboardEditor");

        public static readonly string KEYBOARDS_LIBRARY_PATH = "Dorvoza\\Velocity Console\\KeyboardEditor\\Library";

        public static readonly string KEYBOARDS_IMAGE_LIBRARY_PATH = "Dorvoza\\Velocity Console\\KeyboardEditor\\Library\\Images";

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.console.KeyboardManager");
        /// <summary>
        /// <para>path to directory that holds the app keyboard editor KeyboardLibrary.xml</para>
        /// <para>C:\Users\<username>\AppData\Local\Dorvoza\Velocity Console\KeyboardEditor\Library</para>
        /// </summary>
        public static readonly string AppKeyboardLibraryPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToString(), KEYBOARDS_LIBRARY_PATH);

        /// <summary>
        /// <para>path to the directory the images are stored in</para>
        /// </summary>
        public static readonly string AppImageLibraryPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToString(), KEYBOARDS_IMAGE_LIBRARY_PATH);

        public static readonly string AppKeyboardEditorInstallPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeyboardEditor");

        /// <summary>
        /// default names of velocity console keyboards.
        /// </summary>
        public static readonly string[] DEFAULT_KEYBOARDS = { "Grid", "QWERTY", "5250_alphabet_port", "5250_numeric_port",
        "5250_function_port", "5250_symbol_port", "5250_command_port", "5250_alphanum_land", "5250_function_land",
        "5250_symbol_land","3270_alphabet_port", "3270_symbol_port", "3270_function_port", "3270_command_port", "3270_alphabet_land",
        "3270_symbol_land", "3270_command_land", "VT_alphabet_port", "VT_numeric_port", "VT_symbol_port", "VT_function_port", "VT_control_port",
        "VT_alphabet_land", "VT_symbol_land", "VT_control_land", "VT_function_land", "WEB_alphabet_port", "WEB_numeric_port",
        "WEB_symbol_port", "WEB_function_port", "WEB_alphabet_land", "WEB_symbol_land", "WEB_function_land", "ORACLE_alphanum_port",
        "ORACLE_alphanum_land", "ORACLE_numeric_port"};

        private int _comboBoxChangeCount = 0;
        public Dictionary<string, string> EditTextBoxChanges;
        public Dictionary<string, string> StyleChange;
        public Dictionary<string, int> _keyboardChangeCount = null;

        /// <summary>
        /// Gets a listing of all currently opened keyboards while the keyboard editor is running.
        /// </summary>
        public List<string> LayoutNames = new List<string>();


        /// <summary>
        /// Holds the entire library of velocity console keyboards
        /// </summary>
        public KeyboardSet libraryKeyboardSet = new KeyboardSet();

        private KeyboardViewModel _keyboardViewModel = null;
       
        /// <summary>
        /// Open keyboards and layouts that are selected for deployment
        /// </summary>
        public Dictionary<string, bool> _savedKeyboardLayouts = null;


        public KeyboardManager()
        { }

       
        public KeyboardManager(KeyboardViewModel keyboardViewModel)
        {
            UpdateKeyboardViewModel(keyboardViewModel);            
        }

        public KeyboardSet LoadedKeyboardSet { get; set; }

        public void UpdateKeyboardViewModel(KeyboardViewModel keyboardViewModel)
        {
            this._keyboardViewModel = keyboardViewModel;

            // Setting a view model resets the edit, style, change-count and saved-layout tracking,
            // so changes recorded earlier are lost.
            this.EditTextBoxChanges = new Dictionary<string, string>();
            this.StyleChange = new Dictionary<string, string>();
            this._keyboardChangeCount = new Dictionary<string, int>();
            this._savedKeyboardLayouts = new Dictionary<string, bool>();
        }


        /// <summary>
        /// Loads the list of the names of the keyboards that are stored
        /// in the library
        /// </summary>
        /// <param name="keyboardLibXml">sets the keyboards from the library</param>
        public void LoadNamesOfKeyboards(string keyboardLibXml)
        {
            this.libraryKeyboardSet = KeyboardSet.Load(keyboardLibXml);

            this.LoadNames(this.libraryKeyboardSet);
        }

        public void LoadNames(KeyboardSet keyboardSet)
        {
            foreach (KeyboardLayout layout in keyboardSet.Layouts)
            {
                // Names are only appended. Names of layouts that left the library stay in
                // LayoutNames.
                if (!LayoutNames.Contains(layout.Name))
                {
                    LayoutNames.Add(layout.Name);
                }
            }
        }

        /// <summary>
        /// Makes a directory based on a current directory
        /// </summary>
        /// <param name="currentDir">path of the directory in which to create another directory in</param>
        /// <param name="nameOfDir">name of the directory to add</param>
        /// <returns>a string of none and directory name</returns>
        public string mkdir(string currentDir, string nameOfDir)
        {
            try
            {
                // This changes the process-wide working directory as a side effect. It returns
                // null both when the directory exists and on any error.
                Directory.SetCurrentDirectory(currentDir); //the current directory
                if (Directory.Exists(nameOfDir)) //if directory exists
                {
                    log.Info("The path provided already exists.");
                    return null;
                }
                else
                {
                    //create the directory
                    return Directory.CreateDirectory(nameOfDir).ToString();
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Selects the most appropriate keyboard layouts from the layout library
        /// </summary>
        /// <param name="desiredLayouts">List of identifiers representing the desired layouts</param>
        /// <returns>A keyboard set with the correct layouts from the library</returns>
        public KeyboardSet CreateKeyboardSet(List<string> desiredLayouts)
        {
            // An empty request gives null rather than an empty set. A null list throws.
            if (desiredLayouts.Count < 1) { return null; }

            List<KeyboardLayout> filteredLayouts = new List<KeyboardLayout>();

            foreach (KeyboardLayout layout in this.libraryKeyboardSet.Layouts)
            {
                if (desiredLayouts.Contains(layout.Name))
                {
                    filteredLayouts.Add(layout);                     
                }
            }
            
            // The styles list is shared with the library set, not copied, so changing styles on
            // the returned set changes the library.
            KeyboardSet newSet = new KeyboardSet() { 
                Layouts = filteredLayouts, 
                Styles = this.libraryKeyboardSet.Styles 
            };

            return newSet;
        }

        /// <summary>
        /// Adds the edited or saved keyboards to the temp directory or the project
        /// </summary>
        /// <param name="tmpdir">the temp directory of the project</param>
        /// <param name="basePath">the deployed path of the project</param>
        private void prepareResourceToTmpDir(string tmpdir, string basePath)
        {
            KeyboardSet set = new KeyboardSet();
            ObservableCollection<string> layoutNames = new ObservableCollection<string>();            

            if (_keyboardViewModel == null)
            {
                // this case means to add the existing keyboard set
                string orgKeyboardsetPath = Path.Combine(basePath, KEYBOARDS_XML);
                if (File.Exists(orgKeyboardsetPath)) 
                {
                    set = KeyboardSet.Load(orgKeyboardsetPath);
                    if (set != null)
                    {
                        foreach (KeyboardLayout layout in set.Layouts)
                            layoutNames.Add(layout.Name);
                    }                   
                }
            }
            else
            {
                // this case means to add the changed keyboard set
                layoutNames = _keyboardViewModel.LayoutNames;
                // The view model's own LayoutNames collection is used here, not a copy.
                set = _keyboardViewModel.Set;
            }              

            foreach (string name in layoutNames)
            {
                // Images are collected per open layout name. A name with no matching layout adds
                // nothing.
                AddKeyboardImages(tmpdir, name, set.Layouts);
            }
           
            // The minimize image is always added, whether or not any layout uses it.
            AddSingleKeyboardImage("keyboard_minimize.png", tmpdir, basePath);
        }


        public void refreshFileListForExportOrDeploy()
        {           
            ProjectManager pm = ProjectManager.Instance;
            string basePath = Path.Combine(pm.GetProjectsPath(), pm.CurrentProject.Name, BundleService.KeyboardsFolder);            
            string tmpPath = Path.Combine(basePath, "tmp");
            List<FileDescription> list;

            // The tmp folder is emptied before each rebuild, so images from layouts removed since
            // the last export do not linger. Failures to create or clear it are ignored.
            try
            {
                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);

                foreach (string file in Directory.GetFiles(tmpPath))
                    File.Delete(file);
            }
            catch (Exception e)
            { }           
           
            // copy keyboards to tmp folder
            prepareResourceToTmpDir(tmpPath, basePath);

            list = pm.CurrentProject.KeyboardListInfo;
            // This clears the project's own list object, which is then refilled in place.
            list.Clear();

            // get keyboard images to tmp folder
            try
            {
                foreach (string file in Directory.GetFiles(tmpPath))
                {
                    FileDescription currentFile = new FileDescription();
                    currentFile.Path = file;
                    currentFile.Name = Path.GetFileName(file);
                    list.Add(currentFile);
                }
            }
            catch (Exception e)
            { }


            // add keyboards.xml to deployment list
            tmpPath = Path.Combine(basePath, KEYBOARDS_XML);
            // Without a keyboards.xml, the list is emptied again, so images alone are never
            // deployed.
            if (File.Exists(tmpPath))
            {
                FileDescription keyboardsXML = new FileDescription();
                keyboardsXML.Path = tmpPath;
                keyboardsXML.Name = KEYBOARDS_XML;
                list.Add(keyboardsXML);
            }
            else // if keyboards.xml does not exist, have to clear list;
                list.Clear();           
        }

        public string Merge(string mergeDest, string destPath, string importPath)
        {
            string destFolder = Path.GetDirectoryName(destPath);
            DirectoryInfo destDir = new DirectoryInfo(destPath);
            DirectoryInfo importDir = new DirectoryInfo(importPath);
            FileInfo[] destFileList = destDir.GetFiles();
            FileInfo[] importFileList = importDir.GetFiles();
            string keyboardsFile = "";
            KeyboardSet destXml = new KeyboardSet();
            KeyboardSet importXml = new KeyboardSet();
          
            try
            {
                // find layout data and images
                foreach (FileInfo i in importFileList)
                {
                    // Import files are compared by exact extension, so ".XML" is not treated as
                    // layout data and is copied like an image. When several .xml files are
                    // present, the last one loaded wins.
                    if (i.Extension.Equals(".xml"))
                        importXml = KeyboardSet.Load(
                            Path.Combine(importPath, i.Name));
                    else if (!FileContains(destFileList, i))
                        i.CopyTo(Path.Combine(destPath, i.Name));

                }
                // With no .xml in the destination, the import set is written as keyboards.xml, and
                // keyboardsFile stays "". Only the first destination .xml gets merged. Any failure
                // inside the try makes Merge return null.
                if (!Array.Exists(destFileList, p => p.Extension.Equals(".xml")))
                {
                    importXml.SaveToFile(Path.Combine(destPath, KEYBOARDS_XML));
                }
                else
                {

                    // merge keyboard sets
                    foreach (FileInfo d in destFileList)
                    {
                        if (d.Extension.Equals(".xml"))
                        {
                            keyboardsFile = d.FullName;

                            try
                            {
                                destXml = KeyboardSet.Load(d.FullName);
                                // The merged set overwrites the destination file in place.
                                MergeXmlFiles(destXml, importXml).SaveToFile(d.FullName);
                            }
                            catch { return null; }
                            break;
                        }
                    }
                }
            }
            catch { return null; }
            return keyboardsFile;
        }

        public KeyboardSet MergeXmlFiles(KeyboardSet destXml, KeyboardSet importXml)
        {
            // styles already exist in javascript selectKeyboardLayout() other wise styles does not exist in keyboard set
            if (0 == _keyboardViewModel.Styles.Count)
            {
                if (null == _keyboardViewModel.Set)
                {
                    _keyboardViewModel.Set = new KeyboardSet();
                }
                _keyboardViewModel.Styles.Add(_keyboardViewModel.CreateNewStyle("normal"));
            }

            foreach (KeyboardLayout layout in importXml.Layouts)
            {
                // Layouts are matched by name only. An imported layout whose name already exists
                // in the destination is dropped, and the existing one is kept.
                if (!KeyboardSetContains(destXml.Layouts, layout))
                    destXml.Layouts.Add(layout);
            }

            for (int i = 0, n = importXml.Styles.Count; i < n; ++i)
            {
                KeyboardStyle styleToAdd = importXml.Styles.ElementAt(i);                

                // The name clash is checked against the view model's styles, not against
                // destXml.Styles.
                if (_keyboardViewModel.ContainsStyleName(styleToAdd.Name))
                {
                    string renamed = _keyboardViewModel.RenameStyle(styleToAdd.Name, importXml.Layouts, destXml.Styles);

                    // set the new name a layout's default bindings
                    if (styleToAdd.Name.Equals("normal"))
                    {
                        for (int j = 0, layoutsCount = importXml.Layouts.Count; j < layoutsCount; j++)
                        {
                            KeyboardLayout layout = importXml.Layouts.ElementAt(j);
                            if (layout.DefaultStyle.Equals(styleToAdd.Name))
                            {
                                layout.DefaultStyle = renamed;
                            }                         
                        }
                    }

                    // in case there is any problem in renaming, do not add the style.
                    if (null != renamed)
                    {
                        styleToAdd.Name = renamed;
                        destXml.Styles.Add(styleToAdd);
                    }
                }
                // add the style as it is
                else
                {
                    destXml.Styles.Add(styleToAdd);
                }
            }

            return destXml;
        }


        public bool KeyboardSetContains(List<KeyboardLayout> layouts, KeyboardLayout impKl)
        {
            foreach (KeyboardLayout kl in layouts)
            {
                if (impKl.Name.Equals(kl.Name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// checks to see if a file exist based on the name
        /// </summary>
        /// <param name="destFiles">the current directory path where the selected file is in</param>
        /// <param name="importFile">the file to check if the current directory contains</param>
        /// <returns>true or false based on if the directory contains the file</returns>
        public bool FileContains(FileInfo[] destFiles, FileInfo importFile)
        {
            foreach (FileInfo info in destFiles)
            {
                if (info.Name.Equals(importFile.Name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// look in directory for xml file if it exist
        /// </summary>
        /// <param name="dirPath">path of directory to look in</param>
        /// <returns>only returns null or a path to a xml file found in that directory</returns>
        public string findXmlFile(string dirPath)
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            foreach (FileInfo file in dir.GetFiles())
            {
                if (file.Extension.Equals(".xml"))
                    return file.FullName;
            }
            return null;
        }

        /// <summary>
        /// Fixes duplicates of layouts from the keyboard set. Assures that the layouts in the key pool are unique.        
        /// </summary>
        /// <param name="kbm">the keyboard manager</param>
        /// <returns>A unique list of layouts (ViewModels) of the keyboard pool</returns>
        public Dictionary<string, LayoutViewModel> LoadKeyPool(KeyboardViewModel kbm)
        {
            // A later layout with the same name replaces the earlier one, so the last occurrence
            // wins.
            Dictionary<string, LayoutViewModel> uniqueLayouts = new Dictionary<string, LayoutViewModel>();

            foreach (KeyboardLayout kb in kbm.Set.Layouts)
            {
                //checks to see if the keys already contains the name of the layout
                if (!uniqueLayouts.Keys.Contains(kb.Name))
                    uniqueLayouts.Add(kb.Name, new LayoutViewModel(kbm, kb, true));
                else
                    //replace the key if it already exists
                    uniqueLayouts[kb.Name] = new LayoutViewModel(kbm, kb, true);
            }

            return uniqueLayouts;
        }

        /// <summary>
        /// Open Keyboards from the defined keyboard path
        /// </summary>
        /// <param name="nameOfCurrentProject">the string path of to this projects keyboards</param>
        public void Open(string nameOfCurrentProject)
        {
            // The set is reset first, so a missing or unreadable file yields null rather than the
            // previous project's keyboards.
            LoadedKeyboardSet = null;
            string keyboardPath = Path.Combine(
                nameOfCurrentProject,
                BundleService.KeyboardsFolder);

            if (!Directory.Exists(keyboardPath))
                Directory.CreateDirectory(keyboardPath);

            string keyboardsXmlPath = Path.Combine(keyboardPath, KEYBOARDS_XML);

            try
            {
                // The file name here is always KEYBOARDS_XML, so this check never throws. Any load
                // failure leaves LoadedKeyboardSet null.
                if (!Path.GetFileName(keyboardsXmlPath).Equals(KEYBOARDS_XML))
                    throw new Exception();

                if (File.Exists(keyboardsXmlPath))
                {
                    LoadedKeyboardSet = KeyboardSet.Load(keyboardsXmlPath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Saves all the actively open keyboards
        /// </summary>
        /// <param name="nameOfCurrentProject">path to where to save the active function keys, <see cref="BundleService"/></param>
        /// <param name="optionalPath">use a path that is not the default keyboard path in the project for the active state of the keyboard manager </param>
        public bool Save(string nameOfCurrentProject, string optionalPath = "")
        {
            string keyboardPath = string.Empty;

            if (string.IsNullOrWhiteSpace(optionalPath))
            {
                keyboardPath = Path.Combine(nameOfCurrentProject, BundleService.KeyboardsFolder);
            }
            else
            {
                keyboardPath = optionalPath;
            }

            // verify the directory has been created
            if (!Directory.Exists(keyboardPath))
                Directory.CreateDirectory(keyboardPath);

            // get the file path
            string keyboardsXmlFile = Path.Combine(keyboardPath, KEYBOARDS_XML);

            // if the view model is not active. do not clean it (ProjIO will only return the url
            if (_keyboardViewModel == null)
            {
                if (File.Exists(keyboardsXmlFile))
                {
                    return true; // assume it remains                    
                }
                return false; // assume that deployment is disabled for keyboards                
            }

            // With no open layouts, the project's keyboards.xml is deleted and false is returned,
            // so deployment leaves keyboards out.
            if (null == _keyboardViewModel.LayoutNames || 0 == _keyboardViewModel.LayoutNames.Count)
            {
                if (File.Exists(keyboardsXmlFile))
                    File.Delete(keyboardsXmlFile);
                return false;
            }


            _keyboardViewModel.Set.Layouts.ForEach(p => 
            {
                // Everything from the first "*" on is cut off each layout name before saving. For
                // example, "QWERTY*" becomes "QWERTY". This renames the layouts in the live view
                // model too, not only in the file.
                p.Name = Regex.Split(p.Name, @"\*")[0];
            });
            _keyboardViewModel.Set.SaveToFile(keyboardsXmlFile);            
           
            // The library is saved beside the project keyboards.xml as KeyboardLibrary.xml each
            // time there are open layouts to save.
            libraryKeyboardSet.SaveToFile(Path.Combine(keyboardPath, KEYBOARD_LIBRARY_XML));
            
            return true;
        }

        public void MarkSavedState()
        {
            if (this._keyboardViewModel != null &&
                this._keyboardViewModel.LayoutNames != null &&
                this._keyboardViewModel.LayoutNames.Any())
                this._keyboardViewModel.Modified = false;
        }

        public string SaveAs(string destFileName, string destDirectory, string nameOfCurrentProject)
        {
            // A null result from mkdir, because the folder exists or creation failed, makes
            // Path.Combine return destDirectory itself, so the files are copied straight into
            // destDirectory. A copy that hits an existing file throws, and SaveAs returns null.
            string destName = mkdir(destDirectory, destFileName);
            
            // Full path.
            destFileName = Path.Combine(destDirectory, destName ?? string.Empty);

            // Every file in the folder holding nameOfCurrentProject is copied, not only
            // keyboards.xml.
            DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(nameOfCurrentProject));
            FileInfo[] currProject = dirInfo.GetFiles();

            // copy files to dest path
            try
            {
                foreach (FileInfo f in currProject)
                {
                    string srcPath = Path.Combine(destFileName, f.Name);
                    f.CopyTo(srcPath);
                }
            }
            catch
            {
                return null;
            }
            // return the path to the keyboard xml.
            return Path.Combine(destFileName, KEYBOARDS_XML);
        }

        /// <summary>
        /// Provides a deep copy of the keyboard layout which lives on the library library.        
        /// </summary>
        /// <param name="NameOfLayout">The name of the layout to retrieve from the library</param>
        /// <returns>A deep copy</returns>
        public KeyboardLayout GetDeepCopyOfXml(string NameOfLayout)
        {
            KeyboardLayout kl = libraryKeyboardSet.GetLayout(NameOfLayout);
            // A name missing from the library passes null to the copy constructor.
            return new KeyboardLayout(kl);
        }

        public int comboBoxChangeCount
        {
            get
            {
                return _comboBoxChangeCount;
            }
            set
            {
                _comboBoxChangeCount = value;
            }
        }

        /// <summary>
        /// changes the layoutname from what is currently given to the new layout
        /// </summary>
        /// <param name="LayoutName">the current name of the function keys in the keyboardset</param>
        /// <param name="newLayoutName">the new name of selectedLayoutName</param>
        public void RenameKeyboard(string LayoutName, string newLayoutName)
        {
            foreach (KeyboardLayout keyboard in _keyboardViewModel.Set.Layouts)
            {
                if (keyboard.Name.Equals(LayoutName))
                {
                    keyboard.Name = newLayoutName;
                }
            }

            // Each matching entry is removed and the new name is inserted at the same index, which
            // keeps the position. If newLayoutName equals LayoutName, the loop keeps finding the
            // same entry.
            for (int i = 0; i < _keyboardViewModel.LayoutNames.Count; i++)
            {
                if (_keyboardViewModel.LayoutNames.ElementAt(i).Equals(LayoutName))
                {
                    _keyboardViewModel.LayoutNames.Remove(LayoutName);
                    _keyboardViewModel.LayoutNames.Insert(i, newLayoutName);
                }
            }
        }

        /// <summary>
        /// Builds a keyboard name from an abbreviation of the project name and the given name
        /// </summary>
        /// <param name="projectName">name of the project</param>
        /// <param name="name">name of the keyboard</param>
        /// <returns>the abbreviation, "::" and the name</returns>
        public string NewkeyboardName(string projectName, string name)
        {
            // Splitting on single spaces means two spaces in a row give an empty word. An empty
            // second word throws on [0]. An empty first word gives an empty prefix. For example,
            // "Main Store" becomes "MaiS::name".
            string[] words = Regex.Split(projectName, " ");
            string newName = "";
            
            if (words.Length > 0)
            {
                newName = words[0].Substring(0, Math.Min(3, words[0].Length));   // Fist 3 letters from first word
                if (words.Length > 1)
                {
                    // First letter from second word
                    newName = newName + words[1][0];
                }
            }
            return newName + "::" + name;
        }



        /// <summary>
        /// Opens the preference file and checks for a bool value
        /// that indicates if the default keyboard language was changed manually.
        /// </summary>
        /// <returns>a value depending on if the default language was changed manually</returns>
        public static bool LanguageChangedByUser(string filePath)
        {
            if (!File.Exists(filePath))
                return false;

            string line;
            StreamReader file =
                   new StreamReader(filePath);

            // Only the first DefaultLanguageChanged line holding LAN_true or LAN_false decides.
            // Lines without ":" are skipped.
            while ((line = file.ReadLine()) != null)
            {
                string[] parts = Regex.Split(line, @":");

                if (parts.Length < 2)
                    continue;

                if (parts[0].Equals("DefaultLanguageChanged"))
                {
                    if (parts[1].Equals("LAN_true"))
                    {
                        file.Close();
                        return true;
                    }
                    else if (parts[1].Equals("LAN_false"))
                    {
                        file.Close();
                        return false;
                    }
                }
            }
            file.Close();
            return false;
        }

        /// <summary>
        /// Opens the preference file and loads the data
        /// that is saved in it.       
        /// </summary>
        /// <returns>A string of either en or ja to indicate the default keyboard language</returns>
        public static string LanguageSelected(string filePath)
        {
            // A missing file throws. A "SelectedLanguage" line with no ":" throws
            // IndexOutOfRangeException. When no such line exists, "en" is returned.
            string line;
            StreamReader file =
                   new StreamReader(filePath);

            while ((line = file.ReadLine()) != null)
            {
                string[] parts = Regex.Split(line, @":");
                if (parts[0].Equals("SelectedLanguage"))
                {
                    file.Close();
                    return parts[1];
                }
            }
            file.Close();
            return "en";
        }

        /// <summary>
        /// Takes the updated information to the preferences saved
        /// to the preference file.
        /// </summary>
        /// <param name="oldLanguage">current laguage</param>
        /// <param name="newLanguage">new language to change to</param>
        public static void SetLanguage(string oldLanguage, string newLanguage, string filePath)
        {
            // Nothing is written when the language is unchanged, so DefaultLanguageChanged stays
            // as it was.
            if (!oldLanguage.Equals(newLanguage))
            {
                string toWrite;

                if (File.Exists(filePath))
                    toWrite = File.ReadAllText(filePath);
                else
                    toWrite = "SelectedLanguage:en\nDefaultLanguageChanged:LAN_false";

                // The old language code is replaced wherever it appears in the file, not only on
                // the SelectedLanguage line. An old code of "en" would also rewrite any other text
                // containing "en".
                toWrite = toWrite.Replace(oldLanguage, newLanguage);
                // Any language change also records that the user picked the language, which
                // LanguageChangedByUser later reads as "LAN_true".
                toWrite = toWrite.Replace("LAN_false", "LAN_true");

                try
                {
                    File.WriteAllText(filePath, toWrite);
                }
                catch { }
            }
        }

        public bool getShiftState(string keyboardEditorSavedDataPath)
        {
            // Shift state defaults to true on a missing file, a missing key or any read error.
            // Anything other than exactly "true" counts as false.
            try
            {
                string line;
                StreamReader file =
                       new StreamReader(keyboardEditorSavedDataPath);

                while ((line = file.ReadLine()) != null)
                {
                    string[] parts = Regex.Split(line, @":");
                    if (parts[0].Equals("AddShiftState"))
                    {
                        file.Close();
                        return parts[1].Equals("true") ? true : false;
                    }
                }
                file.Close();
                return true;
            }
            catch
            {
                return true;
            }
        }

        public void setShiftState(string keyboardEditorSavedDataPath, bool addShiftState)
        {
            string toWrite;

            if (File.Exists(keyboardEditorSavedDataPath))
                toWrite = File.ReadAllText(keyboardEditorSavedDataPath);
            else
                toWrite = "SelectedLanguage:en\nDefaultLanguageChanged:LAN_false\nAddShiftState:true";

            string[] lines = Regex.Split(toWrite, @"\n");
            // checkState is the opposite of the requested state, because it is the text to
            // replace. If the line already holds the requested value, the Replace finds nothing
            // and the line stays as it is.
            bool checkState = addShiftState ? false : true;
            string ts = "";
            bool found = false;

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Contains("AddShiftState"))
                {
                    found = true;
                    line = line.Replace(checkState.ToString().ToLower(), addShiftState.ToString().ToLower());
                    lines[i] = line;
                }
                ts += line + "\n";

            }

            if (!found)
                ts += "AddShiftState:" + addShiftState.ToString().ToLower() + "\n";

            File.WriteAllText(keyboardEditorSavedDataPath, ts);
        }

        /// <summary>
        /// adds a keyboards images to the tmp directory
        /// </summary>
        /// <param name="DirPath">directory path of the tmp project directory</param> 
        public void AddKeyboardImages(string DirPath, string selectedItem, List<KeyboardLayout> Layouts)
        {
            CopyImagesToFile(getImageList(selectedItem, Layouts), DirPath);
        }

        /// <summary>
        /// Go through the layout looking for any images. It adds the image then to the list of file names
        /// and returns them. This only checks the current layout, and not a library. 
        /// </summary>
        /// <param name="SelectedKeyboard">The name of the current keyboard layout</param>
        /// <param name="Layouts">The layouts</param>
        /// <returns>a list of file names that are used within a layout</returns>
        public List<string> getImageList(string SelectedKeyboard, List<KeyboardLayout> Layouts)
        {
            List<string> ImageList = new List<string>();
            foreach (KeyboardLayout kl in Layouts)
            {
                if (kl.Name.Equals(SelectedKeyboard))
                {
                    foreach (KeyboardButton kb in kl.Buttons)
                    {
                        foreach (KeyboardKey k in kb.Keys)
                        {
                            string content = k.Content;

                            // Only content that starts with "{image:" is treated as an image tag.
                            // Any other content, such as "{hex:...}" or plain text, is skipped.
                            if (content != null && Regex.IsMatch(content, "^({image:)"))
                            {
                                IEnumerable<string> imageNames = GetImageName(content);
                                ImageList.AddRange(imageNames);
                            }
                            foreach(KeyboardLongKeyPress keyLongPress in k.LongPressKeys)
                            {
                                string longContent = keyLongPress.Content;
                                if (longContent != null && Regex.IsMatch(longContent, "^({image:)"))
                                {
                                    IEnumerable<string> imageNames = GetImageName(longContent);
                                    ImageList.AddRange(imageNames);
                                }
                            }

                        }
                    }
                }
            }
            return ImageList;
        }

        /// <summary>
        /// Go through the library and find all the images and add them to a list of string names
        /// </summary>
        /// <param name="SelectedKeyboard">The name of the layout whose images to return</param>
        /// <returns>A list of all the images that are used in the layout</returns>
        public List<string> GetImageList(string SelectedKeyboard)
        {
            List<string> ImageList = new List<string>();
            foreach (KeyboardLayout kl in libraryKeyboardSet.Layouts)
            {
                if (kl.Name.Equals(SelectedKeyboard))
                {
                    foreach (KeyboardButton kb in kl.Buttons)
                    {
                        foreach (KeyboardKey k in kb.Keys)
                        {
                            string content = k.Content;

                            // This library search checks only the main key content, not long-press
                            // keys, unlike getImageList.
                            if (content != null && Regex.IsMatch(k.Content, "^({image:)"))
                            {
                                IEnumerable<string> imageNames = GetImageName(k.Content);
                                ImageList.AddRange(imageNames);
                            }

                        }
                    }
                }
            }
            return ImageList;
        }

        /// <summary>
        /// helper method, given { image:image1.jpg:image2.jpg } extracts the name of the image using regex
        /// </summary>
        private IEnumerable<string> GetImageName(string imageContentTag)
        {
            const string IMAGE_CONTENT = "{image:";
            int start = IMAGE_CONTENT.Length;
            // The length to take is the tag length minus the prefix and the closing brace. For
            // "{image:a.png:b.png}" (19 characters) that is 19 - 7 - 1 = 11, giving "a.png:b.png",
            // which splits into "a.png" and "b.png". The tag must end with "}", or the last
            // character of the final name is dropped. A tag shorter than 8 characters makes
            // Substring throw.
            int end = imageContentTag.Length - IMAGE_CONTENT.Length - "}".Length;


            IEnumerable<string> imageNames = imageContentTag.Substring(start, end).Split(':');

            return imageNames;
        }

        /// <summary>
        /// copies the file from source to destination based on a list
        /// </summary>
        /// <param name="imageList">list of the file names to copy</param>
        /// <param name="tempDirectory">directory to copy the files to</param>
        private void CopyImagesToFile(List<string> imageList, string tempDirectory)
        {
            // at this point all images are in the keyboard library and in the images
            IEnumerable<string> imageLibraryList = Directory.GetFiles(AppImageLibraryPath).Select(Path.GetFileName);

            foreach (string file in imageLibraryList)
            {
                if (imageList.Contains(file))
                {
                    File.Copy(Path.Combine(AppImageLibraryPath,file), 
                        Path.Combine(tempDirectory, file), true);
                }
            }           
        }

        /// <summary>
        /// copies the given image to the temp folder
        /// </summary>
        /// <param name="imageName">The name of the image to copy</param>
        /// <param name="dirPath">The path to where the image is stored</param>
        public void AddSingleKeyboardImage(string imageName, string dirPath, string basePath)
        {
            
            IEnumerable<string> fileList = null;
            try
            {
                fileList = Directory.GetFiles(AppImageLibraryPath).Select(Path.GetFileName);
               
            }
            catch {
                return;
            }
            
            foreach (string file in fileList)
             {
                if (file.Equals(imageName))
                {
                    string currentFile = Path.Combine(AppImageLibraryPath, imageName);
                    string newFilePath = Path.Combine(dirPath, imageName);

                    File.Copy(currentFile, newFilePath, true);
                   
                }
            }
        }

        /// <summary>
        /// Gets the view model for the keyboard editor
        /// </summary>
        public KeyboardViewModel KeyboardViewModel
        {
            get
            {
                return _keyboardViewModel;
            }
            set
            {
                _keyboardViewModel = value;
            }
        }

        private KeyboardViewModel CreateViewModel()
        {
            // create keyboard set :
            XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(KeyboardSet));
            // This is a built-in starter set: two styles, "normal" and "disabled", and two
            // layouts, alphabet and numeric, loaded when no project view model exists.
            KeyboardSet keyboardSet = (serializer.Deserialize(new StringReader(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                "<keyboards xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n" +
                "  <style name=\"normal\" textColor=\"ffffff\" keyColor=\"000000\" pressColor=\"ff0000\" fontWeight=\"bold\" />\r\n" +
                "  <style name=\"disabled\" textColor=\"999999\" keyColor=\"505050\" pressColor=\"505050\" fontWeight=\"normal\" />\r\n" +
                "  <layout name=\"alphabet\" defaultModifier=\"normal\" defaultStyle=\"normal\" percentOfScreen=\"35\" selectorText=\"abc\" rotateTo=\"alphanum\" autoReturn=\"false\" modes=\"VT,port\" tags=\"echo\" background=\"333333\">\r\n" +
                "    <button x=\"0\" y=\"0\" h=\"2\" w=\"4\">\r\n" +
                "      <key modifier=\"*\" content=\"{image:scanner.png}\" value=\"{special:scan}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"4\" y=\"0\" h=\"2\" w=\"2\">\r\n" +
                "      <key modifier=\"*\" content=\"{image:arrow_left.png}\" value=\"{hex:4B00}\" style=\"disabled\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"6\" y=\"0\" h=\"2\" w=\"4\">\r\n" +
                "      <key modifier=\"*\" content=\"123\" value=\"{layout:numeric}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"0\" y=\"2\" h=\"2\" w=\"2\">\r\n" +
                "      <key modifier=\"normal\" content=\"q\" value=\"q\" style=\"normal\">\r\n" +
                "        <longPressKey content=\"x\" value=\"x\"/>\r\n" +
                "      </key>\r\n" +
                "      <key modifier=\"shift\" content=\"Q\" value=\"Q\" style=\"normal\" />\r\n" +
                "      <key modifier=\"control\" content=\"{hex:0011}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"2\" y=\"2\" h=\"2\" w=\"2\">\r\n" +
                "      <key modifier=\"normal\" content=\"w\" value=\"w\" style=\"normal\" />\r\n" +
                "      <key modifier=\"shift\" content=\"W\" value=\"W\" style=\"normal\" />\r\n" +
                "      <key modifier=\"control\" content=\"{hex:0017}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "  </layout>\r\n" +
                "  <layout name=\"numeric\" defaultModifier=\"normal\" defaultStyle=\"normal\" percentOfScreen=\"35\" selectorText=\"123\" rotateTo=\"alphanum\" autoReturn=\"false\" background=\"333333\">\r\n" +
                "    <button x=\"0\" y=\"0\" h=\"2\" w=\"4\">\r\n" +
                "      <key modifier=\"*\" content=\"{image:scanner.png}\" value=\"{special:scan}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"4\" y=\"0\" h=\"2\" w=\"3\">\r\n" +
                "      <key modifier=\"*\" content=\"/\" value=\"/\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"7\" y=\"0\" h=\"2\" w=\"3\">\r\n" +
                "      <key modifier=\"*\" content=\"1\" value=\"1\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"0\" y=\"2\" h=\"2\" w=\"3\">\r\n" +
                "      <key modifier=\"*\" content=\"{image:keyboard.png}\" value=\"{special:keyboard}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"3\" y=\"2\" h=\"2\" w=\"3\">\r\n" +
                "      <key modifier=\"*\" content=\"Reset\" value=\"{hex:001B}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "    <button x=\"6\" y=\"2\" h=\"2\" w=\"4\">\r\n" +
                "      <key modifier=\"*\" content=\"{image:return.png}\" value=\"{hex:000A}\" style=\"normal\" />\r\n" +
                "    </button>\r\n" +
                "  </layout>\r\n" +
                "</keyboards>")) as KeyboardSet);
            
            KeyboardViewModel kbm = new KeyboardViewModel()
            {
                Set = keyboardSet
            };
            return kbm;
        }

        public void AssignKeyboardViewModel()
        {
            KeyboardViewModel kbm = CreateViewModel();
            // Replacing the view model also resets all the change-tracking dictionaries.
            UpdateKeyboardViewModel(kbm);
        }

        public void AddKeyboardNamesToListByOrientation(string projectName, 
            Collection<string> portraitList, 
            Collection<string> landscapeList)
        {
            KeyboardSet keyboardSet = null;

            if (this._keyboardViewModel != null)
            {
                keyboardSet = this._keyboardViewModel.Set;
            }
            else
            {
                string xmlPath = Path.Combine(
                    Path.Combine(projectName, BundleService.KeyboardsFolder), KEYBOARDS_XML);

                if (File.Exists(xmlPath))
                {
                    keyboardSet = KeyboardSet.Load(xmlPath);
                }
            }

            Collection<string> currentlyOpenPortraitKeyboards = 
                new Collection<string>();
            Collection<string> currentlyOpenLandscapeKeyboards = 
                new Collection<string>();

            if (keyboardSet != null &&
                keyboardSet.Layouts.Count > 0)
            {
                foreach (KeyboardLayout kl in keyboardSet.Layouts)
                {
                    // Layouts with no Modes appear in neither orientation list.
                    if (kl.Modes == null)
                    {
                        continue;
                    }

                    string name = kl.Name;

                    // A single trailing "*" is dropped so a marked layout lists under its plain
                    // name, the same way Save strips it.
                    if (name.EndsWith("*"))
                    {
                        name = name.Remove(name.Length - 1);
                    }

                    // A layout whose Modes holds both "port" and "land" is added to both lists.
                    if (kl.Modes.Contains("port"))
                    {
                        if (!portraitList.Contains(name))
                        {
                            portraitList.Add(name);
                        }

                        if (!currentlyOpenPortraitKeyboards.Contains(name))
                        {
                            currentlyOpenPortraitKeyboards.Add(name);
                        }
                    }

                    if (kl.Modes.Contains("land"))
                    {
                        if (!landscapeList.Contains(name))
                        {
                            landscapeList.Add(name);
                        }

                        if (!currentlyOpenLandscapeKeyboards.Contains(name))
                        {
                            currentlyOpenLandscapeKeyboards.Add(name);
                        }
                    }
                }
            }
            else // Fall back to defaults
            {                
                foreach (string item in DEFAULT_KEYBOARDS)
                {
                    if (item.Contains("_port"))
                    {
                        if (!portraitList.Contains(item))
                        {
                            portraitList.Add(item);
                        }

                        if (!currentlyOpenPortraitKeyboards.Contains(item))
                        {
                            currentlyOpenPortraitKeyboards.Add(item);
                        }
                    }

                    if (item.Contains("_land"))
                    {
                        if (!landscapeList.Contains(item))
                        {
                            landscapeList.Add(item);
                        }

                        if (!currentlyOpenLandscapeKeyboards.Contains(item))
                        {
                            currentlyOpenLandscapeKeyboards.Add(item);
                        }
                    }
                }
            }
            // CHG0046000 removes them from the list so it does not allow for the context menu to show
            for (int i = 0; i < portraitList.Count; i++)
            {
                string name = portraitList[i];
                if (!currentlyOpenPortraitKeyboards.Contains(name))
                {
                    portraitList.Remove(name);
                    i--;
                }
            }
            for (int i = 0; i < landscapeList.Count; i++)
            {
                string name = landscapeList[i];
                if (!currentlyOpenLandscapeKeyboards.Contains(name))
                {
                    landscapeList.Remove(name);
                    i--;
                }
            }


        }
    }

}
