/*
 * Thin wrappers over Uri escaping. Every character except the unreserved ones is percent-encoded,
 * so a space becomes %20 and { becomes %7B; unescaping reverses this.
 */
using System;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// URI 组件编码
    /// </summary>
    public static class UrlEncoder
    {
        public static string escapeURIComponent(string value)
        {
            return Uri.EscapeDataString(value);
        }

        public static string unescapeURIComponent(string value)
        {
            return Uri.UnescapeDataString(value);
        }
    }
}
