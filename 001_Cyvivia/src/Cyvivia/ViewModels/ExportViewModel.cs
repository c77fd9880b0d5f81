namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One node of the export tree (ModelBuilder.BuildApplicationSelector): the project at the
    /// root, one child per part of the project that can be exported. ProjectResourceFilter
    /// exports the parts whose node is Selected, so the whole project is exported unless the user
    /// unticks parts.
    /// </summary>
    public class ExportViewModel : SelectionTreeNode<ExportViewModel>
    {
    }
}
