/*
 * P/Invoke declarations for the Windows device APIs, loaded only from System32.
 * SetupDiGetClassDevs opens a device information set for a class, SetupDiEnumDeviceInfo walks it
 * by index, SetupDiGetDeviceProperty reads a member's property, and CM_Get_DevNode_Status reads a
 * device node's status. Each set opened must be freed with SetupDiDestroyDeviceInfoList.
 */
namespace Torritix.GalveVex.Common.Utilities.WindowsPlatform
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Windows native calls used to enumerate devices and read their status.
    /// </summary>
    public static class WindowsNativeMethods
    {
        private const string SetupApiDllPath = "setupapi.dll";

        private const string CfgMgr32DllPath = "cfgmgr32.dll";

        [DllImport(SetupApiDllPath, EntryPoint = "SetupDiGetClassDevs", CharSet = CharSet.Unicode)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern nint SetupDiGetClassDevs(ref Guid classGuid, string enumerator, IntPtr hwndParent, WindowsNativeConstants.DiGetClassFlags flags);

        /// <summary>
        /// Returns false once memberIndex passes the last device; the struct's cbSize must be set
        /// before the call.
        /// </summary>
        [DllImport(SetupApiDllPath, EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern bool SetupDiEnumDeviceInfo(nint deviceInfoSet, uint memberIndex, ref WindowsNativeConstants.SP_DEVINFO_DATA deviceInfoData);

        /// <summary>
        /// With too small a buffer it fails and writes the needed byte count to requiredSize, so
        /// the caller can size the buffer and call again.
        /// </summary>
        [DllImport(SetupApiDllPath, EntryPoint = "SetupDiGetDeviceProperty", CharSet = CharSet.Unicode, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern bool SetupDiGetDeviceProperty(nint deviceInfoSet, ref WindowsNativeConstants.SP_DEVINFO_DATA deviceInfoData,
            ref WindowsNativeConstants.DEVPROPKEY propertyKey, ref WindowsNativeConstants.DEVPROPTYPE propertyType,
            byte[] propertyBuffer, uint propertyBufferSize, ref uint requiredSize, uint flags);

        [DllImport(SetupApiDllPath, EntryPoint = "SetupDiDestroyDeviceInfoList", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern bool SetupDiDestroyDeviceInfoList(nint deviceInfoSet);

        /// <summary>
        /// Returns a CONFIGRET code, 0 on success; devInst is the DevInst of a device's
        /// SP_DEVINFO_DATA.
        /// </summary>
        [DllImport(CfgMgr32DllPath, EntryPoint = "CM_Get_DevNode_Status")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern int CM_Get_DevNode_Status(ref uint status, ref uint problemNumber, uint devInst, uint flags);
    }
}
