/*
 * Screen that loads the native theme page, asks ScreenService to rebuild the native theme template
 * first, and reloads whenever native screen content changes.
 */
using Cyvivia.Classes;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Resources.Controls
{
    public class NativeThemePreviewScreen : ModernScreen
    {
        const string address = "local://web/nativeThemeDocument.html";

        public NativeThemePreviewScreen() : base(address)
        {
            Title = "Native Theme Preview Screen";
            ScreenService.Service.UpdateNativeThemeTemplate();
            ScreenService.NativeScreenContentUpdated += Service_ReloadScreen;
        }
    }
}
