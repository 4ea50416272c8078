/*
 * Gets the shell icon for a file name through SHGetFileInfo and converts it to a WPF ImageSource,
 * destroying the native icon handle afterwards.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 系统为文件类型关联的图标
    /// </summary>
    public static class IconHelper
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// Field order and fixed string lengths follow the native SHFILEINFO layout; 260 is
            /// MAX_PATH.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 按扩展名取图标，文件不必存在；取不到时为 null
        /// </summary>
        public static ImageSource FindIconForFilename(string fileName, bool large)
        {
            var info = new SHFILEINFO();
            // With SHGFI_USEFILEATTRIBUTES and FILE_ATTRIBUTE_NORMAL the shell answers from the
            // name alone without touching the disk. So a missing file still yields the icon for
            // its extension.
            var flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (large ? SHGFI_LARGEICON : SHGFI_SMALLICON);
            // Only the file name is passed, and a null name becomes empty.
            SHGetFileInfo(Path.GetFileName(fileName ?? ""), FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
            // A zero handle means the shell returned no icon.
            if (info.hIcon == IntPtr.Zero) return null;
            try
            {
                return Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                // The caller owns the returned handle; it is released even if the conversion
                // throws.
                DestroyIcon(info.hIcon);
            }
        }
    }
}
