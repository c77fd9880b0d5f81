/*
 * Decides which files inside an import bundle are taken in, by matching each path against known
 * bundle folders and file names. A path is accepted if its tree node in the import header view
 * model is selected, or if the project type is one that always takes that part. The branches run
 * in order and the first one that matches decides. A path that matches no branch is rejected,
 * except for the manifest, which is always accepted.
 */
using Cyvivia.Models;
using Cyvivia.ViewModels;
using System;
using System.Linq;

namespace Cyvivia.Classes
{
	public class ImportProjectFilter : IProjectResourceFilter
	{
		private readonly Project _project;
		private readonly ImportHeaderViewModel _rootNode;

		/// <summary>
		/// This field is built from ProjectResourceFilter with two nulls, not from this class. It
		/// is a shared static instance.
		/// </summary>
		public static readonly IProjectResourceFilter AcceptAll = new ProjectResourceFilter(null, null);

		public ImportProjectFilter(Project project, ImportHeaderViewModel rootNode)
		{
			_project = project;
			_rootNode = rootNode;
		}

		public bool AcceptFile(string pathToFile)
		{
			// With no tree to consult, every path, including null, is accepted.
			if (_rootNode == null)
				return true;

			if (pathToFile == null)
				return false;

			if (pathToFile.StartsWith(BundleService.ManifestFileName))
				return true;

			// The branches below are exclusive. For example, a path starting with the scripts
			// folder reaches only the Scripts check, even if it also contains the theme file name.
			if (pathToFile.StartsWith(BundleService.ScreenCapturesFolder))
			{
				var node = FindNode(_rootNode, AppResources.Properties.Resources.ScreenCaptures);

				// Comparing with true means only an explicit true accepts; a missing node rejects.
				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.KeyboardsFolder))
			{
				var node = FindNode(_rootNode, AppResources.Properties.Resources.Keyboards);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.ImagesFolder))
			{
				if (CurrentProjectTypeEquals("Web"))
					return true;

				var node = FindNode(_rootNode, AppResources.Properties.Resources.FormattingRules);

				if (node != null && node.Selected == true)
					return true;

				// Images are also kept when a node literally named "Theme" is selected. That name
				// is matched as plain text, not through a resource string.
				node = FindNode(_rootNode, "Theme");

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.RulesFolder))
			{
				if (CurrentProjectTypeEquals("Web"))
					return true;

				var node = FindNode(_rootNode, AppResources.Properties.Resources.FormattingRules);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.Contains(BundleService.ThemeFileXml) ||
				pathToFile.Contains(BundleService.CustomCssFile) ||
				pathToFile.Contains(ProjectManager.stylesFileName) ||
				(pathToFile.StartsWith(System.IO.Path.Combine(BundleService.ThemesFolder, BundleService.StylesFolder))))
			{
				if (CurrentProjectTypeEquals("Web"))
					return true;

				var node = FindNode(_rootNode, AppResources.Properties.Resources.ModernTheme);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.Contains(BundleService.NativeThemeXml))
			{
				// Both Web and Oracle SIM projects take the native theme file without looking at
				// the tree.
				if (CurrentProjectTypeEquals("Web") || CurrentProjectTypeEquals("Oracle SIM"))
					return true;

				var node = FindNode(_rootNode, AppResources.Properties.Resources.NativeTheme);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.HostsFolder))
			{
				var node = FindNode(_rootNode, AppResources.Properties.Resources.HostProfile);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.ScriptsFolder))
			{
				var node = FindNode(_rootNode, AppResources.Properties.Resources.Scripts);

				if (node != null && node.Selected == true)
					return true;
			}
			else if (pathToFile.StartsWith(BundleService.ResourcesFolder))
			{
				var node = FindNode(_rootNode, AppResources.Properties.Resources.Resources_);

				if (node != null && node.Selected == true)
					return true;
			}

			return false;
		}
		
		/// <summary>
		/// Does a depth-first, pre-order search that returns the first node whose File.Name equals
		/// the given text exactly. The second parameter holds a node label, not a path. It returns
		/// null when nothing matches. parentNode must be non-null, which AcceptFile ensures by
		/// checking the root first.
		/// </summary>
		private ImportHeaderViewModel FindNode(ImportHeaderViewModel parentNode, string pathToFile)
		{
			if (parentNode.File.Name.Equals(pathToFile))
				return parentNode;

			foreach (var childNode in parentNode.Children)
			{
				var node = FindNode(childNode, pathToFile);

				if (node != null)
					return node;
			}

			return null;
		}

		private bool CurrentProjectTypeEquals(string type)
		{
			// Uses case-sensitive string equality against the manifest's Type, so _project and its
			// Manifest must be non-null once a branch reaches this call.
			return ((type == _project.Manifest.Type));
		}
	}
}
