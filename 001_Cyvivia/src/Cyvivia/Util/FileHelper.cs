/*
 * Static helpers for the application's file work. They save and load UTF-8 text, list a folder's
 * files by extension, and copy files, folders and streams in 8 KB chunks. They also delete files
 * quietly, convert images to and from Base64 text, and read the manifest type from a zipped
 * project. CopyFolder, CopyFileWithNewName and CopyFile(path, folder) call CreateFolder first, so
 * the destination exists before any file is written. IsValidProject depends entirely on
 * GetProjectTypeFromZip: that method opens the archive and deserializes its manifest entry, and
 * any exception counts as an invalid project. CopyFolder is the only method here that shows
 * anything to the user, a message box when the destination cannot be created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using AppResources.Properties;
using Cyvivia.Classes;
using Cyvivia.Models;

namespace Cyvivia.Util
{
    using Resources = AppResources.Properties.Resources;
    public static class FileHelper
    {
        /// <summary>
        /// FileMode.Create truncates an existing file or creates a new one, so the content fully
        /// replaces whatever was there. Encoding.UTF8 makes the writer put a byte-order mark before
        /// the text.
        /// </summary>
        private static void SaveToFileUTF8(string filePath, string content)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(content);
                sw.Flush();//将缓冲区中的数据写到流中并输出。 
                sw.Close();
            }
        }

        /// <summary>
        /// Creates the folder, including any missing parents, if it does not exist yet. It then
        /// joins the parts with a backslash, so folder "out" and name "a.txt" give "out\a.txt".
        /// </summary>
        public static void SaveToFileUTF8(string folderPath, string fileName, string content)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            SaveToFileUTF8(folderPath + '\\' + fileName, content);
        }

        /// <summary>
        /// A null path and a missing file both return an empty string, the same result as an
        /// existing empty file, so the return value alone cannot tell these cases apart. The reader
        /// skips a leading UTF-8 byte-order mark.
        /// </summary>
        public static string ReadFileUTF8(string filePath)
        {
            if (null == filePath || !File.Exists(filePath))
            {
                return string.Empty;
            }
            string content = "";
            using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
            {
                content = reader.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// FileInfo only parses the path text, so the file need not exist. A relative path is
        /// resolved against the current working directory before its directory part is returned.
        /// </summary>
        public static string GetFolder(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            return fi.DirectoryName;
        }

        /// <summary>
        /// Returns the last path segment with its extension, without checking that the file exists.
        /// </summary>
        public static string GetFileName(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            return fi.Name;
        }

        /// <summary>
        /// Only the folder's top level is searched. FileInfo.Extension includes the leading dot, so
        /// fileExtension must too: ".xml" matches "A.XML" because case is ignored, but "xml"
        /// matches nothing. A missing folder yields an empty list, not an exception.
        /// </summary>
        public static List<string> GetFilePathList(string folderPath, string fileExtension)
        {
            var filePathList = new List<string>();
            DirectoryInfo theFolder = new DirectoryInfo(folderPath);
            if (theFolder.Exists)
            {
                foreach (FileInfo fileInfo in theFolder.GetFiles())
                {
                    if (fileInfo.Extension.Equals(fileExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        filePathList.Add(fileInfo.FullName);
                    }
                }
            }
            return filePathList;
        }

        /// <summary>
        /// Opens the file read-only and keeps the file and archive open only while the manifest is
        /// read. A missing file, or a file that is not a zip archive, throws from here.
        /// </summary>
        public static string GetProjectTypeFromZip(string projectFileName)
        {
            using (var fileStream = new FileStream(projectFileName, FileMode.Open, FileAccess.Read))
            {
                using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Read))
                {
                    return GetProjectTypeFromZip(archive);
                }
            }
        }

        public static string GetProjectTypeFromZip(ZipArchive archive)
        {
            // The manifest must sit at exactly the entry name BundleService.ManifestFileName. An
            // archive without that entry is rejected with InvalidDataException rather than
            // returning null.
            var manifestEntry = archive.GetEntry(BundleService.ManifestFileName);
            if (manifestEntry == null)
            {
                throw new InvalidDataException("Zip archive entry null pointer");
            }
            using (var stream = manifestEntry.Open())
            {
                // XML that does not fit the Manifest shape makes Deserialize throw
                // InvalidOperationException, which IsValidProject also turns into false.
                var deserializer = new XmlSerializer(typeof(Manifest));
                var manifest = (Manifest)deserializer.Deserialize(stream);
                return manifest.Type;
            }
        }

        /// <summary>
        /// Checks Whether the file path is a valid project
        /// </summary>
        /// <param name="projectPath"></param>
        /// <returns></returns>
        public static bool IsValidProject(string projectPath)
        {
            // Any failure while opening the file, reading the zip or parsing the manifest counts
            // as invalid. The manifest's Type value is not checked, so a manifest with an empty
            // type still passes.
            try
            {
                GetProjectTypeFromZip(projectPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static bool FolderExists(string folderPath) 
        {
            return Directory.Exists(folderPath);
        }
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Copy folder to folder
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        public static void CopyFolder(string sourceFolder, string destFolder)
        {
            // Only a denied folder creation is handled here. Other exceptions propagate, such as
            // DirectoryNotFoundException from Directory.GetDirectories when sourceFolder is
            // missing.
            try
            {
                CreateFolder(destFolder);
            }
            catch (UnauthorizedAccessException)
            {
                // The dialog offers only OK, so dismissing it ends this call and nothing is copied
                // into destFolder. Each recursive call has its own handler, so a denied subfolder
                // skips only that subtree and the parent goes on with the rest.
                if (MessageBox.Show(string.Format(Resources.UnauthorizedAccessException + ": {0}", destFolder), Resources.SystemException,
                    MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    return;
                }
            }

            foreach (var directory in Directory.GetDirectories(sourceFolder))
            {
                // Copies depth-first, handling subfolders before this folder's files. The
                // destination keeps each subfolder's own name: "src\img" copied into "dst" becomes
                // "dst\img".
                CopyFolder(directory, destFolder + @"\" + Path.GetFileName(directory));
            }

            foreach (var file in Directory.GetFiles(sourceFolder))
            {
                // Passing true overwrites files already at the destination.
                File.Copy(file, destFolder + @"\" + Path.GetFileName(file), true);
            }
        }

        /// <summary>
        /// Copy a file new
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destFolder"></param>
        /// <param name="newName"></param>
        public static void CopyFileWithNewName(string sourceFilePath, string destFolder, string newName)
        {
            // The destination folder is created even when the source file is missing. A missing
            // source is then skipped without error, and an existing file named newName is
            // overwritten.
            CreateFolder(destFolder);

            if (File.Exists(sourceFilePath))
            {
                File.Copy(sourceFilePath, Path.Combine(destFolder, newName), true);
            }
        }

        /// <summary>
        /// Copy a file
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destFolder"></param>
        public static void CopyFile(string sourceFilePath, string destFolder)
        {
            // Same steps as CopyFileWithNewName, but the copy keeps the source file's own name.
            CreateFolder(destFolder);

            if (File.Exists(sourceFilePath))
            {
                File.Copy(sourceFilePath, Path.Combine(destFolder, Path.GetFileName(sourceFilePath)), true);
            }
        }

        /// <summary>
        /// Reads the file in 8 KB chunks and writes each chunk at the stream's current position.
        /// The stream is not rewound, flushed or disposed here, so the caller keeps ownership of
        /// it. A missing file throws.
        /// </summary>
        public static void CopyFile(string sourceFile, Stream stream)
        {
            using (FileStream source = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer = new byte[8192];
                int bytesRead;
                while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, bytesRead);
                }
            }
        }

        /// <summary>
        /// Reads from the stream's current position to its end, so a stream that was already read
        /// to the end produces an empty file. The FileStream opened here is the write target, and
        /// FileMode.Create replaces any existing file. The input stream is left open.
        /// </summary>
        public static void CopyFile(Stream stream, string targetFile)
        {
            using (FileStream source = new FileStream(targetFile, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[8192];
                int bytesRead;
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    source.Write(buffer, 0, bytesRead);
                }
            }
        }

        /// <summary>
        /// Delete file
        /// If file not exists or file delete failed, no exception will be throw.
        /// Call logMethod to log error.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="logMethod">log method</param>
        public static void DeleteFile(string path, Action<object> logMethod = null)
        {
            // A missing file is a no-op. Any exception from the check or the delete, such as a
            // locked file or denied access, is swallowed, and its message reaches logMethod only
            // when one is given.
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                if (logMethod != null)
                {
                    logMethod("Error while deleting file: " + e.Message);
                }
            }
        }

        /// <summary>
        /// 转换成base64
        /// </summary>
        /// <param name="filepath">图片路径</param>
        /// <returns></returns>
        public static string ConvertBitmapToBase64(string filepath)
        {
            string base64Str = string.Empty;
            try
			{
                // Bitmap loads any format GDI+ can decode, and the image is re-encoded as PNG, so
                // the returned text encodes PNG data whatever the source format.
                Bitmap bt = new Bitmap(filepath);
                MemoryStream ms = new MemoryStream();
                bt.Save(ms, ImageFormat.Png);
                // The buffer is sized from the stream length after saving. Position is reset to 0
                // because Save leaves it at the end, and without the reset Read would copy no
                // bytes.
                byte[] arr = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(arr, 0, (int)ms.Length);
                ms.Close();
                base64Str = Convert.ToBase64String(arr);
            } 
            catch(Exception)
			{
                // A missing file, an unreadable image or any other failure gives an empty string.
                base64Str = string.Empty;
			}

            return base64Str;
        }

        /// <summary>
        /// base64编码的文本 转为图片
        /// </summary>
        /// <param name="strBase64">编码</param>
        /// <returns></returns>
        public static ImageSource ConvertBase64ToBitmap(string strBase64)
        {
            ImageSource imgSource = null;
            // Null or empty input returns null without decoding. Invalid Base64, or bytes that are
            // not a recognised image, are swallowed and also give null.
            if (!string.IsNullOrEmpty(strBase64))
            {
                try
                {
                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(strBase64));
                    ImageSourceConverter converter = new ImageSourceConverter();
                    // ImageSourceConverter identifies the format from the image bytes, so PNG text
                    // from ConvertBitmapToBase64 round-trips through here.
                    imgSource = (ImageSource)converter.ConvertFrom(ms);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return imgSource;
        }

        public static void CopyStream(Stream source, Stream target)
        {
            // Copies from the source's current position to its end in 8 KB chunks. Neither stream
            // is rewound, flushed or disposed, so position and lifetime stay with the caller.
            var buffer = new byte[8192];
            int bytesRead;
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="dirPath"></param>
        public static void CreateFolder(string dirPath)
        {
            // Null, empty or whitespace paths are ignored instead of reaching CreateDirectory,
            // which would throw on them. CreateDirectory also creates any missing parent folders.
            if (!string.IsNullOrWhiteSpace(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        /// <summary>
        /// Attempts to extract file from assembly
        /// </summary>
        /// <param name="resourcePath"></param>
        /// <param name="outputFilename"></param>
        /// <returns></returns>
        private static string ExtractFileFromAssembly(string resourcePath, string outputFilename)
        {
            // Reads the whole file at resourcePath into one array sized from its length, then
            // writes it to outputFilename, creating or replacing that file. The returned string is
            // the output stream's Name, its absolute path.
            string fileNamePath = "";
            // Allocate memory to store binary assembly object.
            using (FileStream sourceStream = new FileStream(resourcePath, FileMode.Open, FileAccess.Read))
            {
                byte[] read = new byte[sourceStream.Length];
                sourceStream.Read(read, 0, (int)sourceStream.Length);

                // Write all bytes to new file.
                using (FileStream stream = new FileStream(outputFilename, FileMode.Create))
                {
                    fileNamePath = stream.Name;
                    stream.Write(read, 0, read.Length);
                    return fileNamePath;
                }
            }
        }
    }
}
