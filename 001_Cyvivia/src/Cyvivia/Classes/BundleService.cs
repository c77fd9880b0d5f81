/*
 * Packs a project into zip archives and unpacks such archives back into a project.
 * CreateDeployment writes project files under fixed folder names and adds generated script and CSS
 * text. When the voice provider is VoiceProviderType.Speakeasy, it also rewrites and compiles .bnf
 * grammars in a temporary folder and adds the results. When encryption is on, a SecureBundle is
 * saved as the first entry and the same bundle encrypts every later entry through CopyToArchive.
 * ExportProject and ImportProject move raw project files out and back under the same folder
 * constants, both gated by an IProjectResourceFilter. Project-relative paths resolve against
 * project.BasePath through MakePath.
 */
using HostProfiles_Shared;
using Cyvivia.Models;
using Cyvivia.Util;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Dorvoza.ComponentModel;
using Dorvoza.Speakeasy;
using Dorvoza.ScriptFramework;
using Dorvoza.ScriptIO;
using Dorvoza.Voice;
using File = System.IO.File;

namespace Cyvivia.Classes
{
    /// <summary>
    /// All members are static and the class keeps no per-call state. The folder and file name
    /// constants below are the archive layout that the writers use and that ImportProject matches
    /// against, so changing one moves entries on both sides.
    /// </summary>
    public class BundleService
    {
        public static readonly string DeploymentExtension = ".wldep";
        public static readonly string VoicePackageExtension = ".wlvpk";
        /// <summary>
        /// Top-level entry folders. ImportProject routes entries with StartsWith on these names, so
        /// an added folder name must not be a prefix of another one.
        /// </summary>
        public static readonly string ScreenCapturesFolder = "screen-captures";
        public static readonly string KeyboardsFolder = "keyboards";
        public static readonly string RulesFolder = "rules";
        public static readonly string ImagesFolder = "images";
        public static readonly string ThemesFolder = "themes";
        public static readonly string HostsFolder = "hosts";
        public static readonly string LicensesFolder = "licenses";
        public static readonly string ScriptsFolder = "scripts";
        public static readonly string SettingsFolder = "settings";
        public static readonly string ResourcesFolder = "resources";
        public static readonly string GrammarsFolder = "grammars";
        public static readonly string StylesFolder = "styles";

        /// <summary>
        /// ThemeFileName, NativeThemeFileName and ScriptFileName name content that CreateDeployment
        /// generates. ThemeFileXml and NativeThemeXml are matched with Contains on import.
        /// </summary>
        public static readonly string ProjectSettingsFileName = "projectsettings.xml";
        public static readonly string ThemeFileName = "theme.css";
        public static readonly string ThemeFileXml = "themes.xml";
        public static readonly string NativeThemeFileName = "nativetheme.css";
        public static readonly string NativeThemeXml = "nativetheme.xml";
        public static readonly string ScriptFileName = "session.js";
        public static readonly string CustomCssFile = "customCss.css";
        /// <summary>
        /// Taken from ProjectManager so that the root-level manifest ImportProject looks for is the
        /// same name the project manager uses.
        /// </summary>
        public static readonly string ManifestFileName = ProjectManager.manifestFileName;

        /// <summary>
        /// In the shown code this logger is only used to report grammar compiler failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("velocity.console.BundleService");

        /// <summary>
        /// Builds a deployment archive at pathToArchiveFile, overwriting any existing file. Returns
        /// the SecureBundle that encrypted the entries, or null when EncryptDeployment is off.
        /// Generated content and copied files go in the order of the blocks below, and compiled
        /// grammars go last. The returned bundle comes back after the archive has been closed.
        /// </summary>
        public static SecureBundle CreateDeployment(Project project, string pathToArchiveFile)
        {
            // Stays null when encryption is off; every CopyToArchive call below receives it, and
            // null selects the plain-copy path.
            SecureBundle sb = null;
            using (var fs = new FileStream(pathToArchiveFile, FileMode.Create, FileAccess.Write))
            using (var archive = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                if (project.Settings.EncryptDeployment)
                {
                    sb = new SecureBundle();
                    sb.Init(project.Settings.CopyrightNotice, null);
                    using (var entryStream = archive.CreateEntry("encrypt.bin").Open())
                    {
                        sb.Save(entryStream);
                    }
                }
                //Keyboard
                foreach (var f in project.KeyboardListInfo)
                {
                    // Keyboard descriptions with a null Path are skipped. KeyboardListInfo itself
                    // is enumerated without a null check.
                    if (f.Path != null)
                    {
                        var entryPath = Path.Combine(KeyboardsFolder, Path.GetFileName(f.Path));
                        var entry = archive.CreateEntry(entryPath);
                        CopyToArchive(MakePath(project, f), entry, sb);
                    }
                }
                //Host Profile
                if (project.HostProfileInfo != null && !string.IsNullOrEmpty(project.HostProfileInfo.Path))
                {
                    var entryPath = Path.Combine(HostsFolder, Path.GetFileName(project.HostProfileInfo.Path));
                    var entry = archive.CreateEntry(entryPath);
                    CopyToArchive(MakePath(project, project.HostProfileInfo), entry, sb);
                }
                //Script
                if (project.ScriptInfo != null && !string.IsNullOrEmpty(project.ScriptInfo.Path))
                {
                    // The entry is always named session.js whatever ScriptInfo.Path says.
                    // ScriptInfo.Path only decides whether a script is written; the content is
                    // generated from project.Scripts.
                    var entryPath = Path.Combine(ScriptsFolder, ScriptFileName);
                    var entry = archive.CreateEntry(entryPath);
                    byte[] dataBytes = null;
                    using (var ms = new MemoryStream())
                    {
                        // The writer must be disposed before ToArray so its buffered text reaches
                        // ms. Disposing it also closes ms, but ToArray still works on a closed
                        // MemoryStream.
                        using (var sw = new StreamWriter(ms))
                        {
                            ScriptIO.WrapperScriptList(project.Scripts, sw);
                        }
                        dataBytes = ms.ToArray();
                    }
                    // A fresh MemoryStream over the bytes starts at position 0, which the stream
                    // overload of CopyToArchive reads from.
                    CopyToArchive(new MemoryStream(dataBytes), entry, sb);
                }

                //Script Resources
                if (project.ScriptInfo != null && !string.IsNullOrEmpty(project.ScriptInfo.Path))
                {
                    // Uses the same gate as the script entry, so script resources are only
                    // deployed when a script path is set. Resources from every script are
                    // flattened into one sequence.
                    foreach (var res in project.Scripts.SelectMany(s => s.Resources))
                    {
                        // The extension test is case-insensitive, so both a.BNF and a.bnf go to
                        // grammars/original. A .bnf file under any other voice provider falls
                        // through to the resources folder like any other file.
                        if (project.Profile.VoiceProvider == (int)VoiceProviderType.Speakeasy
                            && Path.GetExtension(res.FileName).ToLowerInvariant() == ".bnf")
                        {
                            var entryPath = Path.Combine(GrammarsFolder, "original", res.FileName);
                            var entry = archive.CreateEntry(entryPath);
                            // Wraps the whole byte array, offset 0 and length Bytes.Length,
                            // without copying the file from disk.
                            CopyToArchive(new MemoryStream(res.Bytes, 0, res.Bytes.Length), entry, sb);
                        }
                        else
                        {
                            var entryPath = Path.Combine(ResourcesFolder, res.FileName);
                            var entry = archive.CreateEntry(entryPath);
                            CopyToArchive(new MemoryStream(res.Bytes, 0, res.Bytes.Length), entry, sb);
                        }
                    }
                }
                
                //Rule
                if (project.RulesInfo != null && !string.IsNullOrEmpty(project.RulesInfo.Path))
                {
                    var entryPath = Path.Combine(RulesFolder, Path.GetFileName(project.RulesInfo.Path));
                    var entry = archive.CreateEntry(entryPath);
                    CopyToArchive(MakePath(project, project.RulesInfo), entry, sb);
                }
                //Images
                if (project.ImagesListInfo != null)
                    foreach (var f in project.ImagesListInfo)
                    {
                        if (f.Path != null)
                        {
                            var entryPath = Path.Combine(ImagesFolder, Path.GetFileName(f.Path));
                            var entry = archive.CreateEntry(entryPath);
                            CopyToArchive(MakePath(project, f), entry, sb);
                        }
                    }
                //Theme
                if (project.ThemeInfo != null && !string.IsNullOrEmpty(project.ThemeInfo.Path))
                {
                    // Two entries are written here: theme.css, generated by BuildThemeCss from
                    // project.Themes, and the theme source file under its own name. Both go into
                    // ThemesFolder.
                    var entryPath = Path.Combine(ThemesFolder, ThemeFileName);
                    var entry = archive.CreateEntry(entryPath);
                    byte[] dataBytes = null;
                    using (var ms = new MemoryStream())
                    {
                        using (var sw = new StreamWriter(ms))
                        {
                            BuildThemeCss.Build(project.Themes, sw);
                        }
                        dataBytes = ms.ToArray();
                    }
                    CopyToArchive(new MemoryStream(dataBytes), entry, sb);

                    // The variables are reused for the second entry, which copies the theme
                    // description file itself.
                    entryPath = Path.Combine(ThemesFolder, Path.GetFileName(project.ThemeInfo.Path));
                    entry = archive.CreateEntry(entryPath);
                    CopyToArchive(MakePath(project, project.ThemeInfo), entry, sb);

                }

                //Native Theme
                if (project.NativeThemeInfo != null && !string.IsNullOrEmpty(project.NativeThemeInfo.Path) && !string.IsNullOrEmpty(project.NativeThemeInfo.Path))
                {
                    var entryPath = Path.Combine(ThemesFolder, NativeThemeFileName);
                    var entry = archive.CreateEntry(entryPath);
                    byte[] dataBytes = null;
                    using (var ms = new MemoryStream())
                    {
                        using (var sw = new StreamWriter(ms))
                        {
                            project.NativeTheme.BuildNativeCss(sw);
                        }
                        dataBytes = ms.ToArray();
                    }
                    CopyToArchive(new MemoryStream(dataBytes), entry, sb);

                    entryPath = Path.Combine(ThemesFolder, Path.GetFileName(project.NativeThemeInfo.Path));
                    entry = archive.CreateEntry(entryPath);
                    CopyToArchive(MakePath(project, project.NativeThemeInfo), entry, sb);
                }

                //Web Resources
                if (project.WebResourceListInfo != null)
                    foreach (var f in project.WebResourceListInfo)
                    {
                        // Uses the same routing rule as script resources: .bnf files go to
                        // grammars/original only for VoiceProviderType.Speakeasy, and every other
                        // file goes to resources under its bare file name.
                        if (f.Path != null)
                        {
                            if (project.Profile.VoiceProvider == (int)VoiceProviderType.Speakeasy
                                && Path.GetExtension(f.Path).ToLowerInvariant() == ".bnf")
                            {
                                var entryPath = Path.Combine(GrammarsFolder, "original", Path.GetFileName(f.Path));
                                var entry = archive.CreateEntry(entryPath);
                                CopyToArchive(MakePath(project, f), entry, sb);
                            }
                            else
                            {
                                var entryPath = Path.Combine(ResourcesFolder, Path.GetFileName(f.Path));
                                var entry = archive.CreateEntry(entryPath);
                                CopyToArchive(MakePath(project, f), entry, sb);
                            }
                        }
                    }

                //Custom Css

                if (project.Styles.CurrentCssInfo != null && !string.IsNullOrEmpty(project.Styles.CurrentCssInfo.Path))
                {
                    // Only the currently selected custom CSS is deployed, and it is renamed to
                    // customCss.css whatever its source name. ExportProject instead copies every
                    // custom CSS file.
                    var entryPath = Path.Combine(ThemesFolder, CustomCssFile);
                    var entry = archive.CreateEntry(entryPath);
                    CopyToArchive(MakePath(project, project.Styles.CurrentCssInfo), entry, sb);
                }

                // Both queries are lazy. They are built for every provider but only run inside the
                // provider branch, and each is enumerated twice, once by Any() and once by its
                // foreach. The ?? turns a null web resource list into an empty one.
                var bnfResources = (project.WebResourceListInfo ?? Enumerable.Empty<FileDescription>()).Where(x => x.Path != null && Path.GetExtension(x.Path).ToLowerInvariant() == ".bnf");
                var bnfScriptResources = project.Scripts.SelectMany(s => s.Resources).Where(r => Path.GetExtension(r.FileName).ToLowerInvariant() == ".bnf");
                if (project.Profile.VoiceProvider == (int)VoiceProviderType.Speakeasy)
                {
                    //Deploy grammars
                    if (bnfResources.Any() || bnfScriptResources.Any())
                    {
                        // The temporary folder has a fixed name under the system temp path. It is
                        // deleted recursively first, so files left by an earlier run are not
                        // compiled again.
                        var tempPath = Path.Combine(Path.GetTempPath(), GrammarsFolder);
                        if (Directory.Exists(tempPath))
                            Directory.Delete(tempPath, true);

                        Directory.CreateDirectory(tempPath);

                        // All grammars end up flat in one folder. Script grammars are written
                        // after web-resource grammars, so a script grammar with the same file name
                        // overwrites the web one, because FileMode.Create truncates.
                        foreach (var f in bnfResources)
                            FileHelper.CopyFile(MakePath(project, f), tempPath);
                        foreach (var r in bnfScriptResources)
                            using (FileStream sw = File.Open(Path.Combine(tempPath, r.FileName), FileMode.Create))
                                sw.Write(r.Bytes, 0, r.Bytes.Length);

                        var grammarDir = new DirectoryInfo(tempPath);

                        var grammarFiles = new List<GrammarFile>();
                        // UseCLC is switched on here. Its file path, and the acoustic model path,
                        // are set later from the voice data loader, before any Execute call.
                        var grammarCompiler = new GrammarCompiler(tempPath);
                        grammarCompiler.UseCLC.Value = true;

                        // Each grammar is read fully as UTF-8, parsed, and written back over the
                        // same file. The read must finish before the FileStream opens, because
                        // FileMode.Create truncates the file. For example, menu.bnf gets output
                        // name menu.fcf. SourcePath and OutputPath hold bare file names, not full
                        // paths.
                        foreach (var chat in grammarDir.EnumerateFiles())
                        {
                            var chatFileContent = File.ReadAllText(chat.FullName, Encoding.UTF8);
                            using (FileStream grammarStream = new FileStream(chat.FullName, FileMode.Create, FileAccess.Write))
                            {
                                var grammarWriter = new GrammarWriter();
                                grammarWriter.Write(new GrammarParser().Parse(chatFileContent), grammarStream);
                            }
                            var outputFile = Path.GetFileNameWithoutExtension(chat.Name) + ".fcf";
                            grammarFiles.Add(new GrammarFile { SourcePath = chat.Name, OutputPath = outputFile });
                        }
                        try
                        {
                            // The recognition language chosen in the profile selects which
                            // acoustic model and common linguistic components are loaded from
                            // GrammarCompiler.ModelsDirectory.
                            var language = project.Profile.Voice.VoiceRecognitionLanguage;
                            var vdl = new VoiceDataLoader(GrammarCompiler.ModelsDirectory, language);
                            grammarCompiler.AcousticModelFilepath.Value = vdl.AcousticModel.FullName;
                            grammarCompiler.CLC_Filepath.Value = vdl.CommonLinguisticComponents.FullName;
                            foreach (var gf in grammarFiles)
                            {
                                grammarCompiler.Execute(gf, false);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("Grammar Compiler threw an exception: " + e.Message);
                            throw e;
                        }

                        // Lists the folder again after the compiler has written into it. Every
                        // file present, the rewritten .bnf sources and whatever the compiler
                        // produced, is added flat under grammars.
                        grammarDir.Refresh();
                        foreach (var gf in grammarDir.EnumerateFiles())
                        {
                            var entryPath = Path.Combine(GrammarsFolder, gf.Name);
                            var entry = archive.CreateEntry(entryPath);
                            CopyToArchive(gf.FullName, entry, sb);
                        }
                        // The temporary grammar folder is removed only on the success path.
                        grammarDir.Delete(true);
                    }

                }
            }
            return sb;
        }

        /// <summary>
        /// Copies a file from disk into an entry. With a bundle, the whole file is first encrypted
        /// into an in-memory buffer and then written to the entry, so the full file passes through
        /// memory. Without one, the file is copied straight into the entry.
        /// </summary>
        private static void CopyToArchive(string sourceFile, ZipArchiveEntry zipArchiveEntry, SecureBundle sb = null)
        {
            if (sb != null)
            {
                byte[] dataBytes = null;

                // The buffer is not in its own using. Its bytes are taken while the encryption
                // stream is still open, so closing that stream afterwards cannot lose them.
                MemoryStream buffer = new MemoryStream();
                using (var encryptionStream = sb.EncryptStream(buffer))
                {
                    using (var file = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
                    {
                        FileHelper.CopyStream(file, encryptionStream);
                    }
                    // FlushFinalBlock must come before ToArray; otherwise the last encrypted block
                    // would not yet be in the buffer and the entry would be truncated.
                    encryptionStream.FlushFinalBlock();
                    dataBytes = buffer.ToArray();
                }

                using (var entryStream = zipArchiveEntry.Open())
                {
                    // Copies from a new stream over the finished ciphertext, positioned at 0.
                    FileHelper.CopyStream(new MemoryStream(dataBytes), entryStream);
                }
            }
            else
                using (var entryStream = zipArchiveEntry.Open())
                {
                    FileHelper.CopyFile(sourceFile, entryStream);
                }
        }

        /// <summary>
        /// The stream overload reads source from its current position and leaves disposing it to
        /// the caller. Every caller here passes a new MemoryStream at position 0.
        /// </summary>
        private static void CopyToArchive(Stream source, ZipArchiveEntry zipArchiveEntry, SecureBundle sb = null)
        {
            if (sb != null)
            {
                byte[] dataBytes = null;

                MemoryStream buffer = new MemoryStream();
                using (var encryptionStream = sb.EncryptStream(buffer))
                {
                    FileHelper.CopyStream(source, encryptionStream);
                    encryptionStream.FlushFinalBlock();
                    dataBytes = buffer.ToArray();
                }

                using (var entryStream = zipArchiveEntry.Open())
                {
                    FileHelper.CopyStream(new MemoryStream(dataBytes), entryStream);
                }

            }
            else
                using (var entryStream = zipArchiveEntry.Open())
                {
                    FileHelper.CopyStream(source, entryStream);
                }
        }

        /// <summary>
        /// Does nothing, and creates no file, unless the voice provider is
        /// VoiceProviderType.Speakeasy. Otherwise it zips the top-level files of
        /// GrammarCompiler.ModelsDirectory that the filter accepts, flat at the archive root and
        /// unencrypted.
        /// </summary>
        public static void CreateVoicePackage(Project project, string pathToArchiveFile, IProjectResourceFilter filter)
        {
            if (project.Profile.VoiceProvider != (int)VoiceProviderType.Speakeasy) return;

            using (var fs = new FileStream(pathToArchiveFile, FileMode.Create, FileAccess.Write))
            using (var archive = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                foreach (var srcPath in Directory.EnumerateFiles(GrammarCompiler.ModelsDirectory))
                {
                    if (filter.AcceptFile(srcPath))
                    {
                        var dstPath = Path.GetFileName(srcPath);
                        using (var entryStream = archive.CreateEntry(dstPath).Open())
                        {
                            FileHelper.CopyFile(srcPath, entryStream);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an unencrypted archive of the project's own source files, not the generated
        /// script or CSS. Each item is gated by filter.AcceptFile on its project path and placed
        /// under the folder that ImportProject looks for.
        /// </summary>
        public static void ExportProject(Project project, string pathToArchiveFile, IProjectResourceFilter filter)
        {
            using (var fs = new FileStream(pathToArchiveFile, FileMode.Create, FileAccess.Write))
            using (var archive = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                //Manifest
                if (project.ManifestInfo != null)
                {
                    // The manifest sits at the archive root so that ImportProject's
                    // StartsWith(ManifestFileName) test matches it.
                    var entryPath = Path.GetFileName(project.ManifestInfo.Path);
                    string incomingManifestSourcePath = MakePath(project, project.ManifestInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingManifestSourcePath);
                }

                //Screen Captures
                foreach (var f in project.ScreenCaptureListInfo)
                {
                    if (filter.AcceptFile(f.Path))
                    {
                        var entryPath = Path.Combine(BundleService.ScreenCapturesFolder, Path.GetFileName(f.Path));
                        string incomingScreenCaptureSourcePath = MakePath(project, f);
                        CopyFileToZipArchive(archive, entryPath, incomingScreenCaptureSourcePath);
                    }
                }
                //Keyboard
                foreach (var f in project.KeyboardListInfo)
                {
                    // The filter is asked about the keyboard list file, not the individual
                    // keyboard. The answer is the same for every iteration, so either all
                    // keyboards are exported or none.
                    string keyboardsListPath = Path.Combine(ProjectManager.keyboardFolder, KeyboardManager.KEYBOARDS_XML);
                    if (filter.AcceptFile(keyboardsListPath))
                    {
                        var entryPath = Path.Combine(BundleService.KeyboardsFolder, Path.GetFileName(f.Path));
                        string incomingKeyboardSourcePath = MakePath(project, f); 
                        CopyFileToZipArchive(archive, entryPath, incomingKeyboardSourcePath);
                    }
                }
                //Host Profile
                if (project.HostProfileInfo != null && filter.AcceptFile(project.HostProfileInfo.Path))
                {
                    var entryPath = Path.Combine(BundleService.HostsFolder, Path.GetFileName(project.HostProfileInfo.Path));
                    string incomingHostProfileSourcePath = MakePath(project, project.HostProfileInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingHostProfileSourcePath);
                }
                //Script
                if (project.ScriptInfo != null && filter.AcceptFile(project.ScriptInfo.Path))
                {
                    // Exported under its real file name, unlike CreateDeployment, which writes
                    // generated content as session.js.
                    var entryPath = Path.Combine(BundleService.ScriptsFolder, Path.GetFileName(project.ScriptInfo.Path));
                    string incomingScriptSourcePath = MakePath(project, project.ScriptInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingScriptSourcePath);
                }
                //Rule
                if (project.RulesInfo != null && filter.AcceptFile(project.RulesInfo.Path))
                {
                    var entryPath = Path.Combine(BundleService.RulesFolder, Path.GetFileName(project.RulesInfo.Path));
                    string incomingRulesSourcePath = MakePath(project, project.RulesInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingRulesSourcePath);
                }
                //Images
                if (project.ImagesListInfo != null)
                    foreach (var f in project.ImagesListInfo)
                    {
                        if (f.Path != null && filter.AcceptFile(f.Path))
                        {
                            var entryPath = Path.Combine(BundleService.ImagesFolder, Path.GetFileName(f.Path));
                            string incomingImageSourcePath = MakePath(project, f);
                            CopyFileToZipArchive(archive, entryPath, incomingImageSourcePath);
                        }
                    }
                //Theme
                if (project.ThemeInfo != null && filter.AcceptFile(project.ThemeInfo.Path))
                {
                    var entryPath = Path.Combine(BundleService.ThemesFolder, Path.GetFileName(project.ThemeInfo.Path));
                    string incomingThemeSourcePath = MakePath(project, project.ThemeInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingThemeSourcePath);
                }
                //Native Theme
                if (project.NativeThemeInfo != null && !string.IsNullOrEmpty(project.NativeThemeInfo.Path) && filter.AcceptFile(project.NativeThemeInfo.Path))
                {
                    var entryPath = Path.Combine(BundleService.ThemesFolder, Path.GetFileName(project.NativeThemeInfo.Path));
                    string incomingNativeThemeSourcePath = MakePath(project, project.NativeThemeInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingNativeThemeSourcePath);
                }
                //Web Resources
                if (project.WebResourceListInfo != null)
                    foreach (var f in project.WebResourceListInfo)
                    {
                        if (f.Path != null && filter.AcceptFile(f.Path))
                        {
                            // The entry uses f.Name rather than the file name of f.Path.
                            // ImportProject rebuilds the path as resources/<name>.
                            var entryPath = Path.Combine(ResourcesFolder, f.Name);
                            string incomingWebResourceSourcePath = MakePath(project, f);
                            CopyFileToZipArchive(archive, entryPath, incomingWebResourceSourcePath);
                        }
                    }
                //Styles
                if (project.StylesInfo != null && filter.AcceptFile(project.StylesInfo.Path))
                {
                    // The styles file goes into ThemesFolder. ImportProject recognises it by
                    // Contains on ProjectManager.stylesFileName.
                    var entryPath = Path.Combine(BundleService.ThemesFolder, Path.GetFileName(project.StylesInfo.Path));
                    string incomingStyleSourcePath = MakePath(project, project.StylesInfo);
                    CopyFileToZipArchive(archive, entryPath, incomingStyleSourcePath);
                }
                //Custom Css
                foreach (var cssInfo in project.Styles.AllCustomCssInfo)
                {
                    if (filter.AcceptFile(cssInfo.Path))
                    {
                        var entryPath = Path.Combine(ThemesFolder, Path.Combine(StylesFolder), Path.GetFileName(cssInfo.Path));
                        string incomingCssSourcePath = MakePath(project, cssInfo);
                        CopyFileToZipArchive(archive, entryPath, incomingCssSourcePath);
                    }
                }
            } //End Using zip archive and then filestream
        }

        /// <summary>
        /// Creates the entry and disposes its stream before returning, so the next CreateEntry on
        /// the same archive can proceed.
        /// </summary>
        private static void CopyFileToZipArchive(ZipArchive archive, string entryPath, string sourcePath)
        {
            var entry = archive.CreateEntry(entryPath);
            using (var entryStream = entry.Open())
            {
                FileHelper.CopyFile(sourcePath, entryStream);
            }
        }

        /// <summary>
        /// Reads each entry the filter accepts and handles it with the first matching rule below,
        /// in order; entries matching no rule are skipped. Screen captures, keyboards and images
        /// are appended to their lists. Single-file fields are replaced, and web resources are
        /// replaced on the first resource entry. Afterwards keyboard images get a second pass and
        /// the project manager reloads resources.
        /// </summary>
        public static void ImportProject(Project project, string pathToArchiveFile, IProjectResourceFilter filter)
        {
            var pm = ProjectManager.Instance;
            bool hasImportedKeyboard = false;
            bool hasImportedWebResource = false;

            using (var fs = new FileStream(pathToArchiveFile, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(fs, ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    if (filter.AcceptFile(entry.FullName))
                    {
                        using (var entryStream = entry.Open())
                        {
                            if (entry.FullName.StartsWith(ScreenCapturesFolder))
                            {
                                // Each capture gets a new GUID name ending in .wltsc, so repeated
                                // imports never overwrite and the archive's file name is dropped.
                                // Path stores the full path from pm.MakePath, whereas images and
                                // web resources store relative paths.
                                var fileName = System.Guid.NewGuid().ToString() + ".wltsc";
                                var path = pm.MakePath(project, Path.Combine(ScreenCapturesFolder, fileName));
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                project.ScreenCaptureListInfo.Add(finfo);
                            }
                            else
                            if (entry.FullName.StartsWith(KeyboardsFolder))
                            {
                                hasImportedKeyboard = true;
                                // A .png under keyboards goes to the shared image library only if
                                // the library lacks it. A .png that already exists there falls to
                                // the else branch and is copied into the project's keyboards
                                // folder and listed as a keyboard, like any non-png entry.
                                if (entry.Name.EndsWith(".png") && !FileHelper.FileExists(Path.Combine(KeyboardManager.AppImageLibraryPath, entry.Name)))
                                {
                                    Directory.CreateDirectory(KeyboardManager.AppImageLibraryPath);
                                    FileHelper.CopyFile(entryStream, Path.Combine(KeyboardManager.AppImageLibraryPath, entry.Name));
                                }
                                else
                                {
                                    var path = pm.MakePath(project, Path.Combine(KeyboardsFolder, entry.Name));
                                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                                    FileHelper.CopyFile(entryStream, path);
                                    var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                    project.KeyboardListInfo.Add(finfo);
                                }
                            }
                            else
                            if (entry.FullName.StartsWith(RulesFolder))
                            {
                                // entry.Name is only the file name, so the rules file is written
                                // to the project root whatever folder it came from.
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                project.RulesInfo = finfo;
                            }
                            else
                            if (entry.FullName.StartsWith(ImagesFolder))
                            {
                                var relPath = Path.Combine(BundleService.ImagesFolder, entry.Name);
                                var path = pm.MakePath(project, relPath);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = entry.Name, Path = relPath };
                                project.ImagesListInfo.Add(finfo);
                            }
                            else
                            if (entry.FullName.Contains(ThemeFileXml))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                project.ThemeInfo = finfo;
                            }
                            else
                            if (entry.FullName.Contains(NativeThemeXml))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                project.NativeThemeInfo = finfo;
                            }
                            else
                            if (entry.FullName.Contains(ProjectManager.stylesFileName))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = path };
                                project.StylesInfo = finfo;
                            }
                            else
                            if (entry.FullName.StartsWith(Path.Combine(ThemesFolder, BundleService.StylesFolder, "")))
                            {
                                var path = pm.MakePath(project, Path.Combine(StylesFolder, entry.Name));
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                            }
                            else
                            if (entry.FullName.Contains(CustomCssFile))
                            {
                                // Written to the project root; no project field records it.
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                            }
                            else
                            if (entry.FullName.StartsWith(HostsFolder))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                // Host profile, script and manifest store only the bare file name
                                // as Path, which MakePath later resolves against BasePath.
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = Path.GetFileName(path) };
                                project.HostProfileInfo = finfo;
                            }
                            else
                            if (entry.FullName.StartsWith(ScriptsFolder))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = Path.GetFileName(path) };
                                project.ScriptInfo = finfo;
                            }
                            else
                            if (entry.FullName.StartsWith(ManifestFileName))
                            {
                                var path = pm.MakePath(project, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(path), Path = Path.GetFileName(path) };
                                project.ManifestInfo = finfo;
                            }
                            else
                            if (entry.FullName.StartsWith(ResourcesFolder))
                            {
                                // On the first resource entry, the existing resources folder is
                                // deleted and the list replaced; later resource entries are
                                // appended. An archive with no resource entries leaves current
                                // resources untouched.
                                if (!hasImportedWebResource)
                                {
                                    var resourcesPath = pm.MakePath(project, BundleService.ResourcesFolder);
                                    if (FileHelper.FolderExists(resourcesPath))
                                        Directory.Delete(resourcesPath, true);

                                    project.WebResourceListInfo = new ObservableCollection<FileDescription>();
                                    hasImportedWebResource = true;
                                }

                                var relPath = Path.Combine(BundleService.ResourcesFolder, entry.Name);
                                var path = pm.MakePath(project, relPath);
                                FileHelper.CreateFolder(Path.GetDirectoryName(path));
                                FileHelper.CopyFile(entryStream, path);
                                var finfo = new FileDescription { Name = Path.GetFileName(relPath), Path = relPath };
                                project.WebResourceListInfo.Add(finfo);
                            }
                        }
                    }
                }
            }
            // A second pass reads the whole archive again, without the filter, to copy .png images
            // into the library.
            if (hasImportedKeyboard)
            {
                ImportImageOfKeyboard(pathToArchiveFile);
            }
            // Runs after the archive is closed and every file has been written, so the reload sees
            // all imported files.
            pm.ReloadProjectResources();
        }

        /// <summary>
        /// Path.Combine returns file.Path unchanged when it is rooted, so full paths stored on
        /// import still resolve. For example, BasePath C:\proj with images\a.png gives
        /// C:\proj\images\a.png.
        /// </summary>
        private static string MakePath(Project project, FileDescription file)
        {
            return Path.Combine(project.BasePath, file.Path);
        }

        /// <summary>
        /// Reports true only when the file exists and cannot be opened with FileMode.Open, which
        /// requests read-write access. Any exception counts, so a read-only file or a permission
        /// error also returns true. A missing file returns false.
        /// </summary>
        public static bool IsFileLocked(string file)
        {
            if (FileHelper.FileExists(file))
            {
                try
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open))
                    {
                    }
                }
                catch (Exception)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Copies every entry whose name ends with .png, from any folder, into the shared image
        /// library unless a file with that name is already there. The test is case-sensitive, so
        /// .PNG entries are not copied. Each entry stream is opened even when it is not copied.
        /// </summary>
        private static void ImportImageOfKeyboard(string pathToArchiveFile)
        {
            using (var fs = new FileStream(pathToArchiveFile, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(fs, ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    using (var entryStream = entry.Open())
                    {
                        if (entry.Name.EndsWith(".png") && !FileHelper.FileExists(Path.Combine(KeyboardManager.AppImageLibraryPath, entry.Name)))
                        {
                            Directory.CreateDirectory(KeyboardManager.AppImageLibraryPath);
                            FileHelper.CopyFile(entryStream, Path.Combine(KeyboardManager.AppImageLibraryPath, entry.Name));
                        }
                    }
                }
            }
        }
    }
}
