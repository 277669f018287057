using System;
using System.Management;
using System.Runtime.CompilerServices;

namespace POS
{
    /// <summary>
    /// 取本机硬件标识（CPU 编号、硬盘序列号），机台号按它找 B_POSInfo.FPC_IP。
    /// 只有 Windows 有这些标识（WMI），其它系统上都返回空串
    /// </summary>
    public class GetHardwareInfo
    {
        /// <summary>CPU 编号（Win32_Processor.ProcessorId）</summary>
        public string GetCpuID()
        {
            return GetWmiValue("Win32_Processor", "ProcessorId");
        }

        /// <summary>第一块硬盘的序列号（Win32_PhysicalMedia.SerialNumber）</summary>
        public string GetDiskSerialNumber()
        {
            return GetWmiValue("Win32_PhysicalMedia", "SerialNumber");
        }

        private static string GetWmiValue(string sClass, string sProperty)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return "";
            return WmiValue(sClass, sProperty);
        }

        // 单独成一个方法：非 Windows 上不载入 System.Management
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string WmiValue(string sClass, string sProperty)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + sProperty + " FROM " + sClass))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        object value = mo[sProperty];
                        if (value != null && value.ToString().Trim() != "") return value.ToString().Trim();
                    }
                }
            }
            catch
            {
            }
            return "";
        }
    }
}
