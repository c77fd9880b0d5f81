/*
 * Decides, one project-relative path at a time, whether a file goes into an export, based on a
 * tree of ExportViewModel nodes with Selected flags. Some folders and file names form categories
 * that the project type or a selected category node can accept as a group. Any path not accepted
 * that way is then matched against the node tree by exact path. A null tree accepts everything.
 */
using Cyvivia.Models;
using Cyvivia.ViewModels;
using System.IO;

namespace Cyvivia.Classes
{
    public class ProjectResourceFilter : IProjectResourceFilter
    {
        private readonly Project _project;
        readonly ExportViewModel _rootNode;

        public ProjectResourceFilter(Project project, ExportViewModel rootNode)
        {
            _project = project;
            _rootNode = rootNode;
        }

        /// <summary>
        /// Each category branch can only accept: when it does not return, the path still falls
        /// through to the per-file lookup at the end. The else-if order matters, because a path in
        /// the styles folder that contains the styles file name is handled by the styles-file rule,
        /// not the folder rule.
        /// </summary>
        public bool AcceptFile(string pathToFile)
        {
            if (_rootNode == null)
            {
                // No rootNode, assume they want the whole project.
                return true;
            }


            if (pathToFile == null)
            {
                return false;
            }

            // Images are accepted for Web projects, or when either the formatting-rules node or
            // the theme node is selected.
            if (pathToFile.StartsWith(BundleService.ImagesFolder))
            {
                if (CurrentProjectTypeEquals("Web"))
                {
                    return true;
                }

                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.FormattingRules);
                if (node != null && node.Selected)
                {
                    return true;
                }

                node = FindNodeByName(_rootNode, "Theme");
                if (node != null && node.Selected)
                {
                    return true;
                }
            }
            else if (pathToFile.Contains(BundleService.ThemeFileXml))
            {
                if (CurrentProjectTypeEquals("Web"))
                {
                    return true;
                }
            }
            else if (pathToFile.Contains(ProjectManager.stylesFileName))
            {
                if (CurrentProjectTypeEquals("Web"))
                {
                    return true;
                }
                // Builds projects path / project name / StylesInfo.Path; the styles file is
                // accepted only if that file exists on disk.
                string stylesFilePath = Path.Combine(ProjectManager.Instance.GetProjectsPath(), _project.Name, _project.StylesInfo.Path);
                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.ModernTheme);
                if (node != null && node.Selected && File.Exists(stylesFilePath))
                {
                    return true;
                }
            }
            else if (pathToFile.StartsWith(BundleService.StylesFolder))
            {
                if (CurrentProjectTypeEquals("Web"))
                {
                    return true;
                }
                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.ModernTheme);
                if (node != null && node.Selected)
                {
                    return true;
                }
            }
            else if (pathToFile.Contains(BundleService.NativeThemeXml))
            {
                // Both named project types accept the native theme file; other types fall through
                // to the per-file check.
                if (CurrentProjectTypeEquals("Web") || CurrentProjectTypeEquals("Oracle SIM"))
                {
                    return true;
                }
            }
            else if (pathToFile.StartsWith(BundleService.RulesFolder))
            {
                if (CurrentProjectTypeEquals("Web"))
                {
                    return true;
                }

                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.FormattingRules);
                if (node != null && node.Selected)
                {
                    return true;
                }
            }
            else if (pathToFile.StartsWith(BundleService.ScreenCapturesFolder))
            {
                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.ScreenCaptures);
                if (node != null && node.Selected)
                {
                    return true;
                }
            }
            else if (pathToFile.StartsWith(BundleService.ResourcesFolder))
            {
                var node = FindNodeByName(_rootNode, AppResources.Properties.Resources.Resources_);
                if (node != null && node.Selected)
                {
                    return true;
                }
            }

            // The fallback needs a node whose path equals the whole path, which is selected, and
            // whose file exists on disk.
            var nodeByFile = FindNode(_rootNode, pathToFile);
            if (nodeByFile != null && nodeByFile.Selected && File.Exists(ProjectManager.Instance.MakePath(_project, pathToFile)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Depth-first search that returns the first node whose File.Path equals the whole path;
        /// every node visited must have a non-null File.
        /// </summary>
        private ExportViewModel FindNode(ExportViewModel parentNode, string pathToFile)
        {
            if (parentNode.File.Path.Equals(pathToFile))
            {
                return parentNode;
            }

            foreach (ExportViewModel child in parentNode.Children)
            {
                ExportViewModel result = FindNode(child, pathToFile);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as FindNode, but it compares the node's File.Name with the given text, so a
        /// category is found by its display name; the first match wins.
        /// </summary>
        private ExportViewModel FindNodeByName(ExportViewModel parentNode, string pathToFile)
        {
            if (parentNode.File.Name.Equals(pathToFile))
            {
                return parentNode;
            }

            foreach (ExportViewModel child in parentNode.Children)
            {
                ExportViewModel result = FindNodeByName(child, pathToFile);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// An exact, case-sensitive comparison with the manifest's type string.
        /// </summary>
        private bool CurrentProjectTypeEquals(string type)
        {
            return type == _project.Manifest.Type;
        }
    }
}
