/*
 * Scans the system font registrations under HKLM and deletes each entry whose file no longer
 * exists. It then reports through the callback whether every deletion succeeded. Opening the key
 * for writing needs administrator rights; a failure there is caught, logged and reported as false.
 */
using System;
using System.IO;
using Microsoft.Win32;
using QuavoTor.Common.Logging;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 打印时 WPF 因注册表中登记的字体文件不存在而抛出 ArgumentException：删去这些登记
    /// </summary>
    public static class FontsClearup
    {
        private const string FontsKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";

        public static void FixRegistryFonts(Action<bool> fixAction)
        {
            var fixedAll = true;
            try
            {
                var fontsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                using (var key = Registry.LocalMachine.OpenSubKey(FontsKey, true))
                {
                    foreach (var name in key.GetValueNames())
                    {
                        var file = key.GetValue(name) as string;
                        // Relative names are looked up in the Windows Fonts folder. Path.Combine
                        // returns an absolute path unchanged, so full paths are checked as stored.
                        // Empty values are left alone.
                        if (string.IsNullOrEmpty(file) || File.Exists(Path.Combine(fontsFolder, file)))
                        {
                            continue;
                        }
                        try
                        {
                            key.DeleteValue(name);
                            Logger.LogInfo("删除无效字体登记：" + name);
                        }
                        catch (Exception ex)
                        {
                            // One failed delete does not stop the scan; it only makes the reported
                            // result false.
                            fixedAll = false;
                            Logger.LogException("删除无效字体登记失败：" + name, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                fixedAll = false;
                Logger.LogException("修复字体登记失败", ex);
            }
            // Called once in every case, on the calling thread.
            fixAction?.Invoke(fixedAll);
        }
    }
}
