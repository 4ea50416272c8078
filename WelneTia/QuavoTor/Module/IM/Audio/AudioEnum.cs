/*
 * Speech synthesis status flags, where the cancel value is 0 and the data flags are 1 and 2, plus
 * five-step speed and volume scales running from 0 to 4.
 */
namespace QuavoTor.Module.IM.Audio
{
    public enum SynthStatus
    {
        MSP_TTS_FLAG_STILL_HAVE_DATA = 1,
        MSP_TTS_FLAG_DATA_END = 2,
        MSP_TTS_FLAG_CMD_CANCELED = 0
    }

    // 语速
    public enum enuSpeed
    {
        x_slow = 0,
        slow = 1,
        medium = 2,
        fast = 3,
        x_fast = 4
    }

    // 音量
    public enum enuVol
    {
        x_soft = 0,
        soft = 1,
        medium = 2,
        loud = 3,
        x_loud = 4
    }
}
