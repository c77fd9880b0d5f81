/*
 * Moves keyboard and project data from older folders into the current ones, keyboards first and
 * then projects. When the keyboard editor install folder exists but the library folder does not,
 * it creates the library folders. It then copies in the old editor folder, deletes that folder,
 * and copies the install folder. When the install path is set but missing, it copies a
 * KeyboardLibrary folder found above the working directory into local app data instead. For
 * projects, it rewrites custom CSS paths in the old .pro files, copies them into the current
 * projects path and deletes the old product folder.
 */
using System.IO;
using System;
using System.Xml;

namespace Cyvivia.Classes;
public class Migration
{
    /// <summary>
    /// Lives under the machine-wide common application data folder.
    /// </summary>
    private static readonly string oldProductPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dorvoza", "Velocity Console", "Projects");

    public static void Migrate()
    {
        MigrateKeyboards();
        MigrateProjects();
    }

    private static void MigrateKeyboards()
    {
        if (!string.IsNullOrEmpty(KeyboardManager.AppKeyboardEditorInstallPath) && Directory.Exists(KeyboardManager.AppKeyboardEditorInstallPath))
        {
            // The folder that will hold the library file; its parent and grandparent are created
            // below before anything is copied in.
            var keyboardLibraryDirInfo = new FileInfo(KeyboardManager.AppKeyboardLibraryPath).Directory;
            if (!Directory.Exists(keyboardLibraryDirInfo.FullName))
            {
                var velocityConsoleDirInfo = keyboardLibraryDirInfo.Parent;
                {
                    Directory.CreateDirectory(velocityConsoleDirInfo.Parent.FullName);
                    Directory.CreateDirectory(velocityConsoleDirInfo.FullName);

                    if (Directory.Exists(KeyboardManager.OLD_KEYBOARD_EDITOR_PATH))
                    {
                        // The old editor folder is deleted right after it is copied, so later runs
                        // skip this step; the install folder is copied after it.
                        Helpers.CopyDirectory(KeyboardManager.OLD_KEYBOARD_EDITOR_PATH, keyboardLibraryDirInfo.FullName);
                        Helpers.DeleteDirectory(KeyboardManager.OLD_KEYBOARD_EDITOR_PATH);
                    }

                    if (Directory.Exists(KeyboardManager.AppKeyboardEditorInstallPath))
                    {
                        Helpers.CopyDirectory(KeyboardManager.AppKeyboardEditorInstallPath, keyboardLibraryDirInfo.FullName);
                    }
                }
            }
        }
        else if (!string.IsNullOrEmpty(KeyboardManager.AppKeyboardEditorInstallPath) && !Directory.Exists(KeyboardManager.AppKeyboardEditorInstallPath))
        {
            var velocityHDDPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToString(), "Dorvoza", "Velocity Console", "KeyboardEditor");
            // Goes four levels up from the working directory; for example, C:\a\b\c\d\e resolves
            // to C:\a\KeyboardLibrary.
            var keyboardLibraryPath = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "..\\..\\..\\..\\KeyboardLibrary"));
            Directory.CreateDirectory(velocityHDDPath);
            Helpers.CopyDirectory(keyboardLibraryPath, velocityHDDPath);
        }
    }

    static void MigrateProjects()
    {
        try
        {
            if(Directory.Exists(oldProductPath))
            {
                // Paths are rewritten in the old folder before the copy, so the copied files
                // already hold the new path.
                ChangeCustomCSSPath(oldProductPath);

                Helpers.CopyDirectory(oldProductPath, ProjectManager.Instance.GetProjectsPath());

                // Deletes the parent of the Projects folder, which removes the whole old product
                // folder.
                Helpers.DeleteDirectory(new DirectoryInfo(oldProductPath).Parent.FullName);
            }
        }
        catch(Exception ex)
        {
            // Failures are only written to the console; Migrate does not stop for them.
            Console.WriteLine(ex.Message);
        }
    }

    static void ChangeCustomCSSPath(string projectsPath)
    {
        try
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(projectsPath);
            foreach (FileInfo file in directoryInfo.GetFiles("*.pro"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file.FullName);

                // Reads the path attribute of a CustomCssInfo element directly under the root;
                // files without one, or with an empty value, are left unchanged, and changed files
                // are saved in place.
                var customCssNode = doc?.DocumentElement.SelectSingleNode("CustomCssInfo")?.Attributes.GetNamedItem("path");
                if(customCssNode != null && !string.IsNullOrEmpty(customCssNode.Value))
                {
                    customCssNode.Value = BundleService.CustomCssFile;
                    doc.Save(Path.Combine(projectsPath, file.Name));
                }
            }
        }
        catch(Exception ex)
        {
            Console.WriteLine("Problem updating customCSS path." + ex.Message);
        }
    }
}
