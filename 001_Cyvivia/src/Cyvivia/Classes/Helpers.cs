/*
 * Static helpers that search up the visual tree for an ancestor of a given type, and copy or
 * delete whole directory trees. The copy builds each target path by replacing the source root text
 * with the destination root.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace Cyvivia.Classes
{
    /// <summary>
    /// Static class for general helper methods
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Tests current itself before walking VisualTreeHelper parents, so a T passed in is
        /// returned as is. It returns null when current is null or the root is reached without a
        /// match.
        /// </summary>
        public static T FindAnchestor<T>(this DependencyObject current) where T : DependencyObject
        {
            if (current == null)
            {
                return default(T);
            }
            do
            {
                if (current is T targetType)
                {
                    return targetType;
                }
                current = VisualTreeHelper.GetParent(current);

            } while (current != null);

            return default(T);
        }

        public static void CopyDirectory(string sourcePath, string destinationPath, bool overwriteAll = false)
        {
            if (!Directory.Exists(destinationPath) | overwriteAll)
                Directory.CreateDirectory(destinationPath);

            //Now Create all of the directories
            foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
            {
                // Every occurrence of sourcePath in the string is replaced. For example, source
                // C:\a with destination D:\b maps C:\a\sub to D:\b\sub.
                string newPath = dirPath.Replace(sourcePath, destinationPath);
                if (!Directory.Exists(newPath) | overwriteAll)
                    Directory.CreateDirectory(newPath);
            }

            //Copy all the files & Replaces any files with the same name
            foreach (string newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
            {
                string newFile = newPath.Replace(sourcePath, destinationPath);
                // Without overwriteAll, files already at the target are left untouched; with it,
                // every file is copied over the target.
                if (!File.Exists(newFile) | overwriteAll)
                    File.Copy(newPath, newFile, true);
            }
        }

        public static void DeleteDirectory(string sourcePath)
        {
            foreach (var path in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            // The files are already gone at this point, so the recursive delete removes the
            // emptied folders and the root.
            Directory.Delete(sourcePath, true);
        }
    }
}
