// Stand-in for SharpDX.XAudio2's engine and mastering voice (the package is not served here):
// there is no audio device, so these only exist for the source voices to be made from.
namespace SharpDX.XAudio2
{
    /// <summary>
    /// The audio engine; it plays nothing.
    /// </summary>
    public class XAudio2
    {
    }

    /// <summary>
    /// The final mix the source voices would feed.
    /// </summary>
    public class MasteringVoice
    {
        public MasteringVoice(XAudio2 device)
        {
        }
    }
}
