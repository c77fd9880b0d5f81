// Stand-in for AvalonEdit (the ICSharpCode text editor control), which no registry serves: the
// document that holds an editor's text.
namespace ICSharpCode.AvalonEdit.Document
{
    public class TextDocument
    {
        public string Text { get; set; } = "";
    }
}
