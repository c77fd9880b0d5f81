namespace Dorvoza.Voice
{
    /// <summary>
    /// The speech provider of a host profile. The values are the ints stored in
    /// <c>HostProfile.VoiceProvider</c>, in the order of the app's <c>SpeechProviderItem</c> list,
    /// so they must not change.
    /// </summary>
    public enum VoiceProviderType
    {
        None = 0,
        Speakeasy = 1,
        AccuSpeech = 2
    }
}
