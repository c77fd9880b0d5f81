/*
 * Speech provider choices; None is ordinal 0, so the default.
 */
namespace Cyvivia.ViewModels
{
    public enum SpeechProviderItem
    {
        None,
        Speakeasy,
        AccuSpeech
    }
}
