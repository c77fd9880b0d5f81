/*
 * Shows the local what's-new page; the private constructor means the static Screen property holds
 * its one instance.
 */
using Cyvivia.Classes;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Resources.Controls
{
    public class WhatsNewScreen : ModernScreen
    {
        const string address = "local://web/whatsnew.html";

        public static WhatsNewScreen Screen { get; } = new WhatsNewScreen();
       
        private WhatsNewScreen() : base(address)
        {
            Title = "What's New";
        }
    }
}
