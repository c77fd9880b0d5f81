using System;
using System.IO;
using System.IO.Compression;
using Cyvivia.Classes;
using Cyvivia.Util;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One node of the import tree (ModelBuilder.BuildApplicationImportSelector): the project at
    /// the root, one child per part that the exported project file (a zip) holds.
    /// ImportProjectFilter imports the parts whose node is Selected, so the whole file is imported
    /// unless the user unticks parts.
    /// </summary>
    public class ImportHeaderViewModel : SelectionTreeNode<ImportHeaderViewModel>
    {
        /// <summary>
        /// Reads an exported project file and builds its import tree. Throws when the file cannot
        /// be read, has no manifest, or holds a project of another type than the open project.
        /// </summary>
        public static ImportHeaderViewModel BuildImportSelector(string pathToArchiveFile)
        {
            using (var stream = new FileStream(pathToArchiveFile, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                var projectType = FileHelper.GetProjectTypeFromZip(archive);
                var currentType = ProjectManager.Instance.CurrentProject?.Manifest?.Type;
                if (currentType != null && !string.Equals(projectType, currentType, StringComparison.Ordinal))
                {
                    throw new InvalidDataException("The project file holds a \"" + projectType +
                        "\" project; the open project is of type \"" + currentType + "\".");
                }
                return ModelBuilder.BuildApplicationImportSelector(archive, projectType);
            }
        }

        /// <summary>
        /// Imports the parts ticked in this tree (this node is the root) from the exported project
        /// file into the open project, which then needs saving.
        /// </summary>
        public void ImportToCurrentProject(string pathToArchiveFile)
        {
            var projectManager = ProjectManager.Instance;
            var project = projectManager.CurrentProject;
            if (project == null)
            {
                throw new InvalidOperationException("No project is open to import into.");
            }
            BundleService.ImportProject(project, pathToArchiveFile, new ImportProjectFilter(project, this));
            projectManager.ProjectChanged = true;
        }
    }
}
