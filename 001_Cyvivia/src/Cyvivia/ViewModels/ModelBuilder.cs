/*
 * Builds the two selection trees used to choose parts of a project: one for export, from the open
 * project, and one for import, from the entry names of a zip archive. Both builders are static and
 * return a new root node named for the project, with one child per part found. The export builder
 * decides from the project's lists, paths and manifest type. The import builder decides from entry
 * names and the project type passed in. Both trees label each part with the same Resources string
 * and leave out rules, the modern theme and the native theme for "Web", and the native theme for
 * "Oracle SIM".
 */
using System.IO.Compression;
using System.Linq;
using AppResources.Properties;
using Cyvivia.Classes;
using Cyvivia.Models;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;
    /// <summary>
    /// Holds no state, so nothing carries over between calls and each call builds a fresh tree.
    /// </summary>
    public class ModelBuilder
    {
        public ModelBuilder()
        {
        }

        /// <summary>
        /// Builds the export tree: a root "Project" node with one child per part the open project
        /// actually holds. Parts that are empty or have no path are left out, so the tree offers
        /// only what can be exported.
        /// </summary>
        public static ExportViewModel BuildApplicationSelector(Project project)
        {
            // The root has a name but no path. The project, its lists, its info objects, Styles
            // and Manifest are read without null checks, so a null among them throws
            // NullReferenceException.
            ExportViewModel projectHeader = new ExportViewModel
            {
                File = new FileDescription
                {
                    Name = Resources.Project
                }
            };

            //screen captures
            if (project.ScreenCaptureListInfo.Count > 0)
            {
                // The node's path is the first capture's path. Captures are offered as a single
                // node, not one node per file.
                ExportViewModel screenCaptureHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.ScreenCaptures,
                        Path = project.ScreenCaptureListInfo[0].Path
                    }
                };
                // Children are added in a fixed order (captures, keyboards, host profile, scripts,
                // rules, modern theme, native theme, resources), whatever order the project holds
                // them in.
                projectHeader.Children.Add(screenCaptureHeader);
            }


            //keyboards
            if (project.KeyboardListInfo.Count > 0)
            {
                // As with captures, a single node stands for every keyboard and carries the first
                // keyboard's path.
                ExportViewModel keyboardHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.Keyboards,
                        Path = project.KeyboardListInfo[0].Path
                    }
                };
                projectHeader.Children.Add(keyboardHeader);

            }

            //host profile
            if (!string.IsNullOrEmpty(project.HostProfileInfo.Path))
            {
                // The project's path only decides whether the node appears. The node itself gets
                // the fixed name hostprofile.xml, and scripts and rules below work the same way
                // with their own fixed names.
                ExportViewModel hostProfileHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.HostProfile,
                        Path = "hostprofile.xml"
                    }
                };
                projectHeader.Children.Add(hostProfileHeader);

            }

            //scripts
            if (!string.IsNullOrEmpty(project.ScriptInfo.Path))
            {
                ExportViewModel scriptHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.Scripts,
                        Path = "scripts.xml"
                    }
                };
                projectHeader.Children.Add(scriptHeader);

            }

            // Formatting rules are never offered for "Web" projects, even when a rules file
            // exists.
            if (!string.IsNullOrEmpty(project.RulesInfo.Path) && project.Manifest.Type != "Web")
            {
                ExportViewModel scriptHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.FormattingRules,
                        Path = "rules.xml"
                    }
                };
                projectHeader.Children.Add(scriptHeader);

            }

            //theme
            if (!string.IsNullOrEmpty(project.ThemeInfo.Path) || project.Styles.AllCustomCssInfo.Count > 0)
            {
                // "Web" projects never get a modern theme node, even when the outer condition
                // holds.
                if (project.Manifest.Type != "Web")
                {
                    // The outer test passes on a theme file or on any custom CSS entry, so a
                    // project with only custom CSS still gets this node. Its path is always
                    // BundleService.ThemeFileXml.
                    ExportViewModel themeHeader = new ExportViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.ModernTheme,
                            Path = BundleService.ThemeFileXml
                        }
                    };
                    projectHeader.Children.Add(themeHeader);
                }
            }

            //native theme
            if (!string.IsNullOrEmpty(project.NativeThemeInfo.Path) && project.Manifest.Type != "Web" && project.Manifest.Type != "Oracle SIM")
            {
                // Project types are compared by exact, case-sensitive string equality, so a type
                // written with different letter case is not excluded.
                ExportViewModel themeHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.NativeTheme,
                        Path = BundleService.NativeThemeXml
                    }
                };
                projectHeader.Children.Add(themeHeader);

            }

            //resources
            if (project.WebResourceListInfo.Count > 0)
            {
                // As with captures and keyboards, a single node stands for all resources, with the
                // first resource's path.
                string path = project.WebResourceListInfo[0].Path;

                ExportViewModel resourcesHeader = new ExportViewModel
                {
                    File = new FileDescription
                    {
                        Name = Resources.Resources_,
                        Path = path
                    }
                };
                projectHeader.Children.Add(resourcesHeader);

            }

            // A project with empty lists and no paths gives a root with no children.
            return projectHeader;
        }

        /// <summary>
        /// Builds the import tree by scanning archive entry names. The tests form an else-if chain,
        /// so each entry adds at most one node. The folder tests come before the theme name tests,
        /// so a theme-named file inside one of those folders is counted under that folder.
        /// </summary>
        public static ImportHeaderViewModel BuildApplicationImportSelector(ZipArchive archive, string projectType)
        {
            // As in the export tree, the root carries only the project name.
            ImportHeaderViewModel projectHeader = new ImportHeaderViewModel
            {
                File = new FileDescription
                {
                    Name = Resources.Project
                }
            };
            // These flags keep capture, keyboard and resource nodes to one each, however many
            // entries sit under those folders.
            bool hasKeyboard = false;
            bool hasScreenCapture = false;
            bool hasResource = false;

            // Entries are tested in archive order. The folder tests use StartsWith, which is
            // case-sensitive, so a folder name in different letter case matches none of them.
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // Once a flag is set, later entries in that folder fail their test and fall
                // through to the tests below instead of being skipped. This holds for captures,
                // keyboards and resources alike.
                if (entry.FullName.StartsWith(BundleService.ScreenCapturesFolder) && !hasScreenCapture)
                {
                    // Capture and keyboard nodes carry no path. The other import nodes carry the
                    // full name of the entry that created them.
                    ImportHeaderViewModel screenCaptureHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.ScreenCaptures
                        }
                    };
                    projectHeader.Children.Add(screenCaptureHeader);
                    hasScreenCapture = true;
                }
                else if (entry.FullName.StartsWith(BundleService.KeyboardsFolder) && !hasKeyboard)
                {
                    ImportHeaderViewModel keyboardHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.Keyboards
                        }
                    };
                    projectHeader.Children.Add(keyboardHeader);
                    hasKeyboard = true;

                }
                else if (entry.FullName.StartsWith(BundleService.HostsFolder))
                {

                    // Host profile, scripts, rules and native theme have no flag, so each matching
                    // entry adds its own node. For example, two entries under the hosts folder
                    // give two Host Profile nodes.
                    ImportHeaderViewModel hostProfileHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.HostProfile,
                            Path = entry.FullName
                        }
                    };
                    projectHeader.Children.Add(hostProfileHeader);


                }
                else if (entry.FullName.StartsWith(BundleService.ScriptsFolder))
                {
                    ImportHeaderViewModel scriptHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.Scripts,
                            Path = entry.FullName
                        }
                    };
                    projectHeader.Children.Add(scriptHeader);


                }
                else if (entry.FullName.StartsWith(BundleService.RulesFolder) && projectType != "Web")
                {
                    // In a "Web" project a rules entry fails this test and goes on to the later
                    // tests. The theme tests also exclude "Web", so it adds a node only if it also
                    // starts with the resources folder.
                    ImportHeaderViewModel rulesHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.FormattingRules,
                            Path = entry.FullName
                        }
                    };
                    projectHeader.Children.Add(rulesHeader);
                }

                else if ((entry.FullName.Contains(BundleService.ThemeFileXml) || entry.FullName.Contains(BundleService.CustomCssFile) || entry.FullName.Contains(ProjectManager.stylesFileName)) && projectType != "Web")
                {
                    // The theme tests use Contains rather than StartsWith, so a theme file name
                    // anywhere in the entry name matches, including inside a subfolder. Any of
                    // three names (theme XML, custom CSS, styles file) counts.
                    ImportHeaderViewModel themeHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.ModernTheme,
                            Path = entry.FullName
                        }
                    };
                    // Only the first matching entry becomes the modern theme node. Later matches
                    // are skipped, so the node's path is the first theme-related entry in archive
                    // order.
                    if (projectHeader.Children.Count(c => c.File.Name.Equals(Resources.ModernTheme)) != 0)
                    {
                        continue;
                    }
                    projectHeader.Children.Add(themeHeader);
                }
                else if (entry.FullName.Contains(BundleService.NativeThemeXml) && projectType != "Web" && projectType != "Oracle SIM")
                {
                    ImportHeaderViewModel themeHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.NativeTheme,
                            Path = entry.FullName
                        }
                    };
                    projectHeader.Children.Add(themeHeader);
                }
                else if (entry.FullName.StartsWith(BundleService.ResourcesFolder) && !hasResource)
                {
                    // The resource node's path is the first entry found under the resources folder
                    // in archive order.
                    ImportHeaderViewModel resourcesHeader = new ImportHeaderViewModel
                    {
                        File = new FileDescription
                        {
                            Name = Resources.Resources_,
                            Path = entry.FullName
                        }
                    };
                    projectHeader.Children.Add(resourcesHeader);
                    hasResource = true;
                }

            }

            // An archive with no matching entries gives a root with no children. A null archive
            // throws when Entries is read.
            return projectHeader;
        }
    }
}
