/*
 * Member names spell WMI class names, so a member's ToString() can name the class in a WMI query.
 */
using System.Management;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// WMI类别枚举
    /// </summary>
    internal enum WmiType
    {
        Win32_Processor,
        Win32_PerfFormattedData_PerfOS_Memory,
        Win32_PhysicalMemory,
        Win32_NetworkAdapterConfiguration,
        Win32_LogicalDisk
    }
}
