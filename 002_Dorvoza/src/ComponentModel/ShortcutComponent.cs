/*
 * A keyboard shortcut mapping a Key to a Label, with hide, global and voice-recognition settings.
 * It defaults to position (0, 0), which ListComponentContainer.SmartAdd appends to the end without
 * ordering unless the shortcut has already been routed to a root context menu. The copy
 * constructor copies every setting, and GetDisplayValue returns the Label.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class ShortcutComponent : Component, IDisplayValue
    {
        public ShortcutComponent(int row = 0, int col = 0)
            : base(row, col)
        {
        }

        protected ShortcutComponent(ShortcutComponent shortcutComp) : base(shortcutComp.ScreenRow, shortcutComp.ScreenCol)
        {
            Key = shortcutComp.Key;
            Label = shortcutComp.Label;
            IsHide = shortcutComp.IsHide;
            IsGlobal = shortcutComp.IsGlobal;
            IsVoiceEnabled = shortcutComp.IsVoiceEnabled;
            VoiceRecognitionPhrase = shortcutComp.VoiceRecognitionPhrase;
        }

        public override IComponent CopyComponent()
        {
            return new ShortcutComponent(this);
        }

        public string Key { get; set; }
        public string Label { get; set; }
        public bool IsHide { get; set; }
        public bool IsGlobal { get; set; }
        public bool IsVoiceEnabled { get; set; }
        public string VoiceRecognitionPhrase { get; set; }

        public override string ToString()
        {
            return string.Format("Shortcut: {0} => {1}, IsGlobal: {2} IsVoiceEnable: {3}", Key, Label, IsGlobal, IsVoiceEnabled);
        }

        public string GetDisplayValue(ScreenReader screenReader)
        {
            return Label;
        }
    }
}
