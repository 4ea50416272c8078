/*
 * Emoji set kinds numbered from 0, with plain emoji as the default.
 */
using QuavoTor.Module.IM.Contact;

namespace QuavoTor.Module.IM
{
    /// <summary>
    ///  La emoji
    /// </summary>
    public enum EmojiType
    {
        emoji = 0,
        ajmd = 1,
        lt = 2,
        xxy = 3
    }
}
