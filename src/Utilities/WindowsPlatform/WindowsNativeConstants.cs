namespace Torritix.GalveVex.Common.Utilities.WindowsPlatform
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Class for Windows Native constants used in Windows operations.
    /// </summary>
    public static class WindowsNativeConstants
    {
        #region Marshal

        /// <summary>
        /// The invalid handle value.
        /// </summary>
        public static readonly nint INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Buffer size for native call operations.
        /// </summary>
        public static readonly uint BUFFER_SIZE = 512;

        #endregion

        #region HID

        /// <summary>
        /// Unknown HID device.
        /// </summary>
        public static readonly ushort HID_USAGE_ZERO = 0x00;

        /// <summary>
        /// HID device on the Generic Page (0x01).
        /// </summary>
        public static readonly ushort HID_USAGE_PAGE_GENERIC = 0x01;

        /// <summary>   
        /// Mouse device on the Generic Page (0x01).
        /// </summary>
        public static readonly ushort HID_USAGE_GENERIC_MOUSE = 0x02;

        /// <summary>
        /// Gamepad device on the Generic Page (0x01).
        /// </summary>
        public static readonly ushort HID_USAGE_GENERIC_GAMEPAD = 0x05;

        /// <summary>
        /// Keyboard device on the Generic Page (0x01).
        /// </summary>
        public static readonly ushort HID_USAGE_GENERIC_KEYBOARD = 0x06;

        /// <summary>
        /// Digitizer device on the Generic Page (0x01).
        /// </summary>
        public static readonly ushort HID_USAGE_PAGE_DIGITIZER = 0x0D;

        // Device Change Events
        /// <summary>
        /// The DEVICE_NOTIFY_WINDOW_HANDLE constant.
        /// </summary>
        public static readonly int DEVICE_NOTIFY_WINDOW_HANDLE = 0x00000000;

        /// <summary>
        /// The RID_INPUT constant.
        /// </summary>
        public static readonly uint RID_INPUT = 0x10000003;

        /// <summary>
        /// The RIDI_DEVICENAME constant.
        /// </summary>
        public static readonly uint RIDI_DEVICENAME = 0x20000007;

        /// <summary>
        /// The RIDEV_NOFLAGS constant.
        /// </summary>
        public static readonly int RIDEV_NOFLAGS = 0x00000000;

        /// <summary>
        /// The RIDEV_PAGEONLY constant.
        /// </summary>
        public static readonly int RIDEV_PAGEONLY = 0x00000020;

        /// <summary>
        /// The RIDEV_INPUTSINK constant.
        /// </summary>
        public static readonly int RIDEV_INPUTSINK = 0x00000100;

        // HID device Type Events

        /// <summary>
        /// The RIDEV_REMOVE constant.
        /// </summary>
        public static readonly int RIDEV_REMOVE = 0x00000001;

        // Window Message Events

        /// <summary>
        /// The WM_INPUT constant.
        /// </summary>
        public static readonly int WM_INPUT = 0x00FF;

        /// <summary>
        /// The WM_KEYDOWN constant.
        /// </summary>
        public static readonly int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// The WM_KEYUP constant.
        /// </summary>
        public static readonly int WM_KEYUP = 0x0101;

        /// <summary>
        /// The WM_LBUTTONDOWN constant.
        /// </summary>
        public static readonly int WM_LBUTTONDOWN = 0x0201;

        /// <summary>
        /// The WM_MBUTTONDOWN constant.
        /// </summary>
        public static readonly int WM_MBUTTONDOWN = 0x0207;

        /// <summary>
        /// The WM_RBUTTONDOWN constant.
        /// </summary>
        public static readonly int WM_RBUTTONDOWN = 0x0204;

        /// <summary>
        /// The WM_POWERBROADCAST constant.
        /// </summary>
        public static readonly int WM_POWERBROADCAST = 0x218;

        /// <summary>
        /// The WM_INPUTLANGCHANGEREQUEST constant.
        /// </summary>
        public static readonly uint WM_INPUTLANGCHANGEREQUEST = 0x0050;

        /// <summary>
        /// The PBT_POWERSETTINGCHANGE constant.
        /// </summary>
        public static readonly int PBT_POWERSETTINGCHANGE = 0x8013;

        /// <summary>
        /// The WM_CLOSE constant.
        /// </summary>
        public static readonly uint WM_CLOSE = 0x10;

        #endregion

        #region Input

        /// <summary>
        /// The KLF_ACTIVATE constant.
        /// </summary>
        public static readonly uint KLF_ACTIVATE = 0x00000001;

        /// <summary>
        /// The KeyboardLanguage for the default keyboard language LCID hex.
        /// </summary>
        public static readonly string DefaultKeyboardLanguageLCIDHex = "00000409";

        /// <summary>
        /// The KL_NAMELENGTH constant.
        /// </summary>
        public static readonly int KL_NAMELENGTH = 9;

        /// <summary>
        /// A point with x and y coordinates.
        /// </summary>
        public struct PointWrapper
        {
            /// <summary>
            /// X.
            /// </summary>
            public int x;

            /// <summary>
            /// Y.
            /// </summary>
            public int y;
        }

        /// <summary>
        /// The PowerSetting constant for user inactivity.
        /// </summary>
        public static readonly int USER_INACTIVITY_NOTIFY = 15;

        /// <summary>
        /// The low-level keyboard hook identifier used with SetWindowsHookEx.
        /// </summary>
        public static readonly int WH_KEYBOARD_LL = 13;

        /// <summary>
        /// Screen border dimensions.
        /// </summary>
        public static readonly int CXFRAME = 0x20;

        /// <summary>
        /// Screen border dimensions.
        /// </summary>
        public static readonly int CYFRAME = 0x21;

        /// <summary>
        /// The SW_HIDE constant.
        /// </summary>
        public static readonly int SW_HIDE = 0;

        /// <summary>
        /// The SW_SHOW constant.
        /// </summary>
        public static readonly int SW_SHOW = 1;

        /// <summary>
        /// Represents a rectangle defined by coordinates of its corners.
        /// </summary>
        public struct RECT
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RECT"/> struct.
            /// </summary>
            /// <param name="left">X coordinate of the top left corner.</param>
            /// <param name="top">Y coordinate of the top left corner.</param>
            /// <param name="right">X coordinate of the bottom right corner.</param>
            /// <param name="bottom">Y coordinate of the bottom right corner.</param>
            public RECT(int left, int top, int right, int bottom)
            {
                // The properties are get-only, so this constructor is the only place the corners
                // can be set. default(RECT) leaves all four corners at zero. Right is not checked
                // against Left, nor Bottom against Top, so an inverted rectangle is accepted as
                // given.
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }

            /// <summary>
            /// X coordinate of the top left corner.
            /// </summary>
            public int Left { get; }

            /// <summary>
            /// Y coordinate of the top left corner.
            /// </summary>
            public int Top { get; }

            /// <summary>
            /// X coordinate of the bottom right corner.
            /// </summary>
            public int Right { get; }

            /// <summary>
            /// Y coordinate of the bottom right corner.
            /// </summary>
            public int Bottom { get; }
        }

        /// <summary>
        /// Available keyboard input mapping types for the Microsoft Windows MapVirtualKey native call.
        /// </summary>
        public enum MapType : uint
        {
            /// <summary>
            /// The uCode parameter is a virtual-key code and is translated into a scan code. If it is a virtual-key code that does not distinguish between left- and right-hand keys, the left-hand scan code is returned.
            /// </summary>
            MAPVK_VK_TO_VSC = 0x00,

            /// <summary>
            /// The uCode parameter is a scan code and is translated into a virtual-key code that does not distinguish between left- and right-hand keys.
            /// </summary>
            MAPVK_VSC_TO_VK = 0x01,

            /// <summary>
            /// The uCode parameter is a virtual-key code and is translated into an unshifted character value in the low-order word of the return value. Dead keys (diacritics) are indicated by setting the top bit of the return value. If there is no translation, the function returns 0.
            /// </summary>
            MAPVK_VK_TO_CHAR = 0x02,

            /// <summary>
            /// The uCode parameter is a scan code and is translated into a virtual-key code that distinguishes between left- and right-hand keys. If there is no translation, the function returns 0.
            /// </summary>
            MAPVK_VSC_TO_VK_EX = 0x03,
        }

        /// <summary>
        /// LowLevel Keyboard Event data.
        /// </summary>
        public struct KBDLLHOOKSTRUCT
        {
            /// <summary>
            /// The virtual key code.
            /// </summary>
            public int vkCode;

            /// <summary>
            /// The scan code.
            /// </summary>
            public int scanCode;

            /// <summary>
            /// The keyboard key input flags.
            /// </summary>
            public int flags;

            /// <summary>
            /// The time stamp of the event.
            /// </summary>
            public int time;

            /// <summary>
            /// Pointer to extra keyboard event data.
            /// </summary>
            public nint dwExtraInfo;
        }

        #endregion

        #region PnP

        /// <summary>
        /// The DN_NO_SHOW_IN_DM constant.
        /// </summary>
        public static readonly ulong DN_NO_SHOW_IN_DM = 0x40000000;

        /// <summary>
        /// The CR_SUCCESS constant.
        /// </summary>
        public static readonly int CR_SUCCESS = 0;

        /// <summary>
        ///  Mark problem codes.
        /// </summary>
        public static readonly ulong CM_PROB_NOT_CONFIGURED = 0x00000001;

        /// <summary>
        /// The CM_PROB_OUT_OF_MEMORY constant.
        /// </summary>
        public static readonly ulong CM_PROB_OUT_OF_MEMORY = 0x00000003;

        /// <summary>
        /// The CM_PROB_INVALID_DATA constant.
        /// </summary>
        public static readonly ulong CM_PROB_INVALID_DATA = 0x00000009;

        /// <summary>
        /// The CM_PROB_FAILED_START constant.
        /// </summary>
        public static readonly ulong CM_PROB_FAILED_START = 0x0000000A;

        /// <summary>
        /// The CM_PROB_NORMAL_CONFLICT constant.
        /// </summary>
        public static readonly ulong CM_PROB_NORMAL_CONFLICT = 0x0000000C;

        /// <summary>
        /// The CM_PROB_NEED_RESTART constant.
        /// </summary>
        public static readonly ulong CM_PROB_NEED_RESTART = 0x0000000E;

        /// <summary>
        /// The CM_PROB_PARTIAL_LOG_CONF constant.
        /// </summary>
        public static readonly ulong CM_PROB_PARTIAL_LOG_CONF = 0x00000010;

        /// <summary>
        /// The CM_PROB_REINSTALL constant.
        /// </summary>
        public static readonly ulong CM_PROB_REINSTALL = 0x00000012;

        /// <summary>
        /// The Windows registry information for the device might be corrupted.
        /// </summary>
        public static readonly ulong CM_PROB_REGISTRY = 0x00000013;

        /// <summary>
        /// The CM_PROB_WILL_BE_REMOVED constant.
        /// </summary>
        public static readonly ulong CM_PROB_WILL_BE_REMOVED = 0x00000015;

        /// <summary>
        /// The device is disabled.
        /// </summary>
        public static readonly ulong CM_PROB_DISABLED = 0x00000016;

        /// <summary>
        /// The CM_PROB_DEVICE_NOT_THERE constant.
        /// </summary>
        public static readonly ulong CM_PROB_DEVICE_NOT_THERE = 0x00000018;

        /// <summary>
        /// The CM_PROB_FAILED_INSTALL constant.
        /// </summary>
        public static readonly ulong CM_PROB_FAILED_INSTALL = 0x0000001C;

        /// <summary>
        /// The device is disabled.
        /// </summary>
        public static readonly ulong CM_PROB_HARDWARE_DISABLED = 0x0000001D;

        /// <summary>
        /// The CM_PROB_FAILED_ADD constant.
        /// </summary>
        public static readonly ulong CM_PROB_FAILED_ADD = 0x0000001F;

        /// <summary>
        /// The CM_PROB_DISABLED_SERVICE constant.
        /// </summary>
        public static readonly ulong CM_PROB_DISABLED_SERVICE = 0x00000020;

        /// <summary>
        /// The CM_PROB_TRANSLATION_FAILED constant.
        /// </summary>
        public static readonly ulong CM_PROB_TRANSLATION_FAILED = 0x00000021;

        /// <summary>
        /// The CM_PROB_NO_SOFTCONFIG constant.
        /// </summary>
        public static readonly ulong CM_PROB_NO_SOFTCONFIG = 0x00000022;

        /// <summary>
        /// The CM_PROB_BIOS_TABLE constant.
        /// </summary>
        public static readonly ulong CM_PROB_BIOS_TABLE = 0x00000023;

        /// <summary>
        /// The CM_PROB_IRQ_TRANSLATION_FAILED constant.
        /// </summary>
        public static readonly ulong CM_PROB_IRQ_TRANSLATION_FAILED = 0x00000024;

        /// <summary>
        /// The CM_PROB_FAILED_DRIVER_ENTRY constant.
        /// </summary>
        public static readonly ulong CM_PROB_FAILED_DRIVER_ENTRY = 0x00000025;

        /// <summary>
        /// The CM_PROB_DRIVER_FAILED_PRIOR_UNLOAD constant.
        /// </summary>
        public static readonly ulong CM_PROB_DRIVER_FAILED_PRIOR_UNLOAD = 0x00000026;

        /// <summary>
        /// The CM_PROB_DRIVER_FAILED_LOAD constant.
        /// </summary>
        public static readonly ulong CM_PROB_DRIVER_FAILED_LOAD = 0x00000027;

        /// <summary>
        /// The CM_PROB_DRIVER_SERVICE_KEY_INVALID constant.
        /// </summary>
        public static readonly ulong CM_PROB_DRIVER_SERVICE_KEY_INVALID = 0x00000028;

        /// <summary>
        /// The CM_PROB_LEGACY_SERVICE_NO_DEVICES constant.
        /// </summary>
        public static readonly ulong CM_PROB_LEGACY_SERVICE_NO_DEVICES = 0x00000029;

        /// <summary>
        /// The CM_PROB_DUPLICATE_DEVICE constant.
        /// </summary>
        public static readonly ulong CM_PROB_DUPLICATE_DEVICE = 0x0000002A;

        /// <summary>
        /// The CM_PROB_FAILED_POST_START constant.
        /// </summary>
        public static readonly ulong CM_PROB_FAILED_POST_START = 0x0000002B;

        /// <summary>
        /// The CM_PROB_HALTED constant.
        /// </summary>
        public static readonly ulong CM_PROB_HALTED = 0x0000002C;

        /// <summary>
        /// The CM_PROB_PHANTOM constant.
        /// </summary>
        public static readonly ulong CM_PROB_PHANTOM = 0x0000002D;

        /// <summary>
        /// The CM_PROB_SYSTEM_SHUTDOWN constant.
        /// </summary>
        public static readonly ulong CM_PROB_SYSTEM_SHUTDOWN = 0x0000002E;

        /// <summary>
        /// The CM_PROB_HELD_FOR_EJECT constant.
        /// </summary>
        public static readonly ulong CM_PROB_HELD_FOR_EJECT = 0x0000002F;

        /// <summary>
        /// The CM_PROB_DRIVER_BLOCKED constant.
        /// </summary>
        public static readonly ulong CM_PROB_DRIVER_BLOCKED = 0x00000030;

        /// <summary>
        /// The CM_PROB_REGISTRY_TOO_LARGE constant.
        /// </summary>
        public static readonly ulong CM_PROB_REGISTRY_TOO_LARGE = 0x00000031;

        /// <summary>
        /// The CM_PROB_SETPROPERTIES_FAILED constant.
        /// </summary>
        public static readonly ulong CM_PROB_SETPROPERTIES_FAILED = 0x00000032;

        /// <summary>
        /// The CM_PROB_WAITING_ON_DEPENDENCY constant.
        /// </summary>
        public static readonly ulong CM_PROB_WAITING_ON_DEPENDENCY = 0x00000033;

        /// <summary>
        /// The CM_PROB_UNSIGNED_DRIVER constant.
        /// </summary>
        public static readonly ulong CM_PROB_UNSIGNED_DRIVER = 0x00000034;

        /// <summary>
        /// The CM_PROB_USED_BY_DEBUGGER constant.
        /// </summary>
        public static readonly ulong CM_PROB_USED_BY_DEBUGGER = 0x00000035;

        /// <summary>
        /// The CM_PROB_DEVICE_RESET constant.
        /// </summary>
        public static readonly ulong CM_PROB_DEVICE_RESET = 0x00000036;

        /// <summary>
        /// The CM_PROB_CONSOLE_LOCKED constant.
        /// </summary>
        public static readonly ulong CM_PROB_CONSOLE_LOCKED = 0x00000037;

        /// <summary>
        /// The CM_PROB_NEED_CLASS_CONFIG constant.
        /// </summary>
        public static readonly ulong CM_PROB_NEED_CLASS_CONFIG = 0x00000038;

        /// <summary>
        /// The CM_PROB_GUEST_ASSIGNMENT_FAILED constant.
        /// </summary>
        public static readonly ulong CM_PROB_GUEST_ASSIGNMENT_FAILED = 0x00000039;

        // Guid Windows device helpers

        /// <summary>
        /// GUID_DEVCLASS_1394 // {6bdd1fc1-810f-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_1394 = new Guid("{6bdd1fc1-810f-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_1394DEBUG // {66f250d6-7801-4a64-b139-eea80a450b24}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_1394DEBUG = new Guid("{66f250d6-7801-4a64-b139-eea80a450b24}");

        /// <summary>
        /// GUID_DEVCLASS_61883 // {7ebefbc0-3200-11d2-b4c2-00a0c9697d07}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_61883 = new Guid("{7ebefbc0-3200-11d2-b4c2-00a0c9697d07}");

        /// <summary>
        /// GUID_DEVCLASS_ADAPTER // {4d36e964-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_ADAPTER = new Guid("{4d36e964-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_APMSUPPORT // {d45b1c18-c8fa-11d1-9f77-0000f805f530}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_APMSUPPORT = new Guid("{d45b1c18-c8fa-11d1-9f77-0000f805f530}");

        /// <summary>
        /// GUID_DEVCLASS_AVC // {c06ff265-ae09-48f0-812c-16753d7cba83}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_AVC = new Guid("{c06ff265-ae09-48f0-812c-16753d7cba83}");

        /// <summary>
        /// GUID_DEVCLASS_BATTERY // {72631e54-78a4-11d0-bcf7-00aa00b7b32a}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_BATTERY = new Guid("{72631e54-78a4-11d0-bcf7-00aa00b7b32a}");

        /// <summary>
        /// GUID_DEVCLASS_BIOMETRIC // {53d29ef7-377c-4d14-864b-eb3a85769359}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_BIOMETRIC = new Guid("{53d29ef7-377c-4d14-864b-eb3a85769359}");

        /// <summary>
        /// GUID_DEVCLASS_BLUETOOTH // {e0cbf06c-cd8b-4647-bb8a-263b43f0f974}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_BLUETOOTH = new Guid("{e0cbf06c-cd8b-4647-bb8a-263b43f0f974}");

        /// <summary>
        /// GUID_DEVCLASS_CAMERA // {ca3e7ab9-b4c3-4ae6-8251-579ef933890f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_CAMERA = new Guid("{ca3e7ab9-b4c3-4ae6-8251-579ef933890f}");

        /// <summary>
        /// GUID_DEVCLASS_CDROM // {4d36e965-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_CDROM = new Guid("{4d36e965-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_COMPUTEACCELERATOR // {f01a9d53-3ff6-48d2-9f97-c8a7004be10c}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_COMPUTEACCELERATOR = new Guid("{f01a9d53-3ff6-48d2-9f97-c8a7004be10c}");

        /// <summary>
        /// GUID_DEVCLASS_COMPUTER // {4d36e966-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_COMPUTER = new Guid("{4d36e966-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_DECODER // {6bdd1fc2-810f-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_DECODER = new Guid("{6bdd1fc2-810f-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_DISKDRIVE // {4d36e967-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_DISKDRIVE = new Guid("{4d36e967-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_DISPLAY // {4d36e968-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_DISPLAY = new Guid("{4d36e968-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_DOT4 // {48721b56-6795-11d2-b1a8-0080c72e74a2}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_DOT4 = new Guid("{48721b56-6795-11d2-b1a8-0080c72e74a2}");

        /// <summary>
        /// GUID_DEVCLASS_DOT4PRINT // {49ce6ac8-6f86-11d2-b1e5-0080c72e74a2}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_DOT4PRINT = new Guid("{49ce6ac8-6f86-11d2-b1e5-0080c72e74a2}");

        /// <summary>
        /// GUID_DEVCLASS_EHSTORAGESILO // {9da2b80f-f89f-4a49-a5c2-511b085b9e8a}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_EHSTORAGESILO = new Guid("{9da2b80f-f89f-4a49-a5c2-511b085b9e8a}");

        /// <summary>
        /// GUID_DEVCLASS_ENUM1394 // {c459df55-db08-11d1-b009-00a0c9081ff6}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_ENUM1394 = new Guid("{c459df55-db08-11d1-b009-00a0c9081ff6}");

        /// <summary>
        /// GUID_DEVCLASS_EXTENSION // {e2f84ce7-8efa-411c-aa69-97454ca4cb57}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_EXTENSION = new Guid("{e2f84ce7-8efa-411c-aa69-97454ca4cb57}");

        /// <summary>
        /// GUID_DEVCLASS_FDC // {4d36e969-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FDC = new Guid("{4d36e969-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_FIRMWARE // {f2e7dd72-6468-4e36-b6f1-6488f42c1b52}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FIRMWARE = new Guid("{f2e7dd72-6468-4e36-b6f1-6488f42c1b52}");

        /// <summary>
        /// GUID_DEVCLASS_FLOPPYDISK // {4d36e980-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FLOPPYDISK = new Guid("{4d36e980-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_GENERIC // {ff494df1-c4ed-4fac-9b3f-3786f6e91e7e}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_GENERIC = new Guid("{ff494df1-c4ed-4fac-9b3f-3786f6e91e7e}");

        /// <summary>
        /// GUID_DEVCLASS_GPS // {6bdd1fc3-810f-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_GPS = new Guid("{6bdd1fc3-810f-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_HDC // {4d36e96a-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_HDC = new Guid("{4d36e96a-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_HIDCLASS // {745a17a0-74d3-11d0-b6fe-00a0c90f57da}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_HIDCLASS = new Guid("{745a17a0-74d3-11d0-b6fe-00a0c90f57da}");

        /// <summary>
        /// GUID_DEVCLASS_HOLOGRAPHIC // {d612553d-06b1-49ca-8938-e39ef80eb16f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_HOLOGRAPHIC = new Guid("{d612553d-06b1-49ca-8938-e39ef80eb16f}");

        /// <summary>
        /// GUID_DEVCLASS_IMAGE // {6bdd1fc6-810f-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_IMAGE = new Guid("{6bdd1fc6-810f-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_INFINIBAND // {30ef7132-d858-4a0c-ac24-b9028a5cca3f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_INFINIBAND = new Guid("{30ef7132-d858-4a0c-ac24-b9028a5cca3f}");

        /// <summary>
        /// GUID_DEVCLASS_INFRARED // {6bdd1fc5-810f-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_INFRARED = new Guid("{6bdd1fc5-810f-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_KEYBOARD // {4d36e96b-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_KEYBOARD = new Guid("{4d36e96b-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_LEGACYDRIVER // {8ecc055d-047f-11d1-a537-0000f8753ed1}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_LEGACYDRIVER = new Guid("{8ecc055d-047f-11d1-a537-0000f8753ed1}");

        /// <summary>
        /// GUID_DEVCLASS_MEDIA // {4d36e96c-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MEDIA = new Guid("{4d36e96c-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MEDIUM_CHANGER // {ce5939ae-ebde-11d0-b181-0000f8753ec4}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MEDIUM_CHANGER = new Guid("{ce5939ae-ebde-11d0-b181-0000f8753ec4}");

        /// <summary>
        /// GUID_DEVCLASS_MEMORY // {5099944a-f6b9-4057-a056-8c550228544c}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MEMORY = new Guid("{5099944a-f6b9-4057-a056-8c550228544c}");

        /// <summary>
        /// GUID_DEVCLASS_MODEM // {4d36e96d-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MODEM = new Guid("{4d36e96d-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MONITOR // {4d36e96e-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MONITOR = new Guid("{4d36e96e-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MOUSE // {4d36e96f-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MOUSE = new Guid("{4d36e96f-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MTD // {4d36e970-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MTD = new Guid("{4d36e970-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MULTIFUNCTION // {4d36e971-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MULTIFUNCTION = new Guid("{4d36e971-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_MULTIPORTSERIAL // {50906cb8-ba12-11d1-bf5d-0000f805f530}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_MULTIPORTSERIAL = new Guid("{50906cb8-ba12-11d1-bf5d-0000f805f530}");

        /// <summary>
        /// GUID_DEVCLASS_NET // {4d36e972-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NET = new Guid("{4d36e972-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_NETCLIENT // {4d36e973-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NETCLIENT = new Guid("{4d36e973-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_NETDRIVER // {87ef9ad1-8f70-49ee-b215-ab1fcadcbe3c}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NETDRIVER = new Guid("{87ef9ad1-8f70-49ee-b215-ab1fcadcbe3c}");

        /// <summary>
        /// GUID_DEVCLASS_NETSERVICE // {4d36e974-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NETSERVICE = new Guid("{4d36e974-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_NETTRANS // {4d36e975-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NETTRANS = new Guid("{4d36e975-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_NETUIO // {78912bc1-cb8e-4b28-a329-f322ebadbe0f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NETUIO = new Guid("{78912bc1-cb8e-4b28-a329-f322ebadbe0f}");

        /// <summary>
        /// GUID_DEVCLASS_NODRIVER // {4d36e976-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_NODRIVER = new Guid("{4d36e976-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_PCMCIA // {4d36e977-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PCMCIA = new Guid("{4d36e977-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_PNPPRINTERS // {4658ee7e-f050-11d1-b6bd-00c04fa372a7}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PNPPRINTERS = new Guid("{4658ee7e-f050-11d1-b6bd-00c04fa372a7}");

        /// <summary>
        /// GUID_DEVCLASS_PORTS // {4d36e978-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PORTS = new Guid("{4d36e978-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_PRIMITIVE // {242681d1-eed3-41d2-a1ef-1468fc843106}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PRIMITIVE = new Guid("{242681d1-eed3-41d2-a1ef-1468fc843106}");

        /// <summary>
        /// GUID_DEVCLASS_PRINTER // {4d36e979-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PRINTER = new Guid("{4d36e979-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_PRINTERUPGRADE // {4d36e97a-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PRINTERUPGRADE = new Guid("{4d36e97a-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_PRINTQUEUE // {1ed2bbf9-11f0-4084-b21f-ad83a8e6dcdc}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PRINTQUEUE = new Guid("{1ed2bbf9-11f0-4084-b21f-ad83a8e6dcdc}");

        /// <summary>
        /// GUID_DEVCLASS_PROCESSOR // {50127dc3-0f36-415e-a6cc-4cb3be910B65}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_PROCESSOR = new Guid("{50127dc3-0f36-415e-a6cc-4cb3be910B65}"); // GUID_DEVCLASS_PROCESSOR_PKEY

        /// <summary>
        /// GUID_DEVCLASS_SBP2 // {d48179be-ec20-11d1-b6b8-00c04fa372a7}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SBP2 = new Guid("{d48179be-ec20-11d1-b6b8-00c04fa372a7}");

        /// <summary>
        /// GUID_DEVCLASS_SCMDISK // {53966cb1-4d46-4166-bf23-c522403cd495}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SCMDISK = new Guid("{53966cb1-4d46-4166-bf23-c522403cd495}");

        /// <summary>
        /// GUID_DEVCLASS_SCMVOLUME // {53ccb149-e543-4c84-b6e0-bce4f6b7e806}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SCMVOLUME = new Guid("{53ccb149-e543-4c84-b6e0-bce4f6b7e806}");

        /// <summary>
        /// GUID_DEVCLASS_SCSIADAPTER // {4d36e97b-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SCSIADAPTER = new Guid("{4d36e97b-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_SECURITYACCELERATOR // {268c95a1-edfe-11d3-95c3-0010dc4050a5}
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SECURITYACCELERATOR = new Guid("{268c95a1-edfe-11d3-95c3-0010dc4050a5}");

        /// <summary>
        /// GUID_DEVCLASS_SENSOR // {5175d334-c371-4806-b3ba-71fd53c9258d}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SENSOR = new Guid("{5175d334-c371-4806-b3ba-71fd53c9258d}");

        /// <summary>
        /// GUID_DEVCLASS_SIDESHOW // {997b5d8d-c442-4f2e-baf3-9c8e671e9e21}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SIDESHOW = new Guid("{997b5d8d-c442-4f2e-baf3-9c8e671e9e21}");

        /// <summary>
        /// GUID_DEVCLASS_SMARTCARDREADER // {50dd5230-ba8a-11d1-bf5d-0000f805f530}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SMARTCARDREADER = new Guid("{50dd5230-ba8a-11d1-bf5d-0000f805f530}");

        /// <summary>
        /// GUID_DEVCLASS_SMRDISK // {53487c23-680f-4585-acc3-1f10d6777e82}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SMRDISK = new Guid("{53487c23-680f-4585-acc3-1f10d6777e82}");

        /// <summary>
        /// GUID_DEVCLASS_SMRVOLUME // {53b3cf03-8f5a-4788-91b6-d19ed9fcccbf}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SMRVOLUME = new Guid("{53b3cf03-8f5a-4788-91b6-d19ed9fcccbf}");

        /// <summary>
        /// GUID_DEVCLASS_SOFTWARECOMPONENT // {5c4c3332-344d-483c-8739-259e934c9cc8}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SOFTWARECOMPONENT = new Guid("{5c4c3332-344d-483c-8739-259e934c9cc8}");

        /// <summary>
        /// GUID_DEVCLASS_SOUND // {4d36e97c-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SOUND = new Guid("{4d36e97c-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_SYSTEM // {4d36e97d-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_SYSTEM = new Guid("{4d36e97d-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_TAPEDRIVE // {6d807884-7d21-11cf-801c-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_TAPEDRIVE = new Guid("{6d807884-7d21-11cf-801c-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_UNKNOWN // {4d36e97e-e325-11ce-bfc1-08002be10318}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_UNKNOWN = new Guid("{4d36e97e-e325-11ce-bfc1-08002be10318}");

        /// <summary>
        /// GUID_DEVCLASS_UCM // {e6f1aa1c-7f3b-4473-b2e8-c97d8ac71d53}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_UCM = new Guid("{e6f1aa1c-7f3b-4473-b2e8-c97d8ac71d53}");

        /// <summary>
        /// GUID_DEVCLASS_USB // {36fc9e60-c465-11cf-8056-444553540000}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_USB = new Guid("{36fc9e60-c465-11cf-8056-444553540000}");

        /// <summary>
        /// GUID_DEVCLASS_VOLUME // {71a27cdd-812a-11d0-bec7-08002be2092f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_VOLUME = new Guid("{71a27cdd-812a-11d0-bec7-08002be2092f}");

        /// <summary>
        /// GUID_DEVCLASS_VOLUMESNAPSHOT // {533c5b84-ec70-11d2-9505-00c04f79deaf}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_VOLUMESNAPSHOT = new Guid("{533c5b84-ec70-11d2-9505-00c04f79deaf}");

        /// <summary>
        /// GUID_DEVCLASS_WCEUSBS // {25dbce51-6c8f-4a72-8a6d-b54c2b4fc835}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_WCEUSBS = new Guid("{25dbce51-6c8f-4a72-8a6d-b54c2b4fc835}");

        /// <summary>
        /// GUID_DEVCLASS_WPD // {eec5ad98-8080-425f-922a-dabf3de3f69a}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_WPD = new Guid("{eec5ad98-8080-425f-922a-dabf3de3f69a}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_TOP // {b369baf4-5568-4e82-a87e-a93eb16bca87}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_TOP = new Guid("{b369baf4-5568-4e82-a87e-a93eb16bca87}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_ACTIVITYMONITOR // {b86dff51-a31e-4bac-b3cf-e8cfe75c9fc2}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ACTIVITYMONITOR = new Guid("{b86dff51-a31e-4bac-b3cf-e8cfe75c9fc2}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_UNDELETE // {fe8f1572-c67a-48c0-bbac-0b5c6d66cafb}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_UNDELETE = new Guid("{fe8f1572-c67a-48c0-bbac-0b5c6d66cafb}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_ANTIVIRUS // {b1d1a169-c54f-4379-81db-bee7d88d7454}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ANTIVIRUS = new Guid("{b1d1a169-c54f-4379-81db-bee7d88d7454}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_REPLICATION // {48d3ebc4-4cf8-48ff-b869-9c68ad42eb9f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_REPLICATION = new Guid("{48d3ebc4-4cf8-48ff-b869-9c68ad42eb9f}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_CONTINUOUSBACKUP // {71aa14f8-6fad-4622-ad77-92bb9d7e6947}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CONTINUOUSBACKUP = new Guid("{71aa14f8-6fad-4622-ad77-92bb9d7e6947}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_CONTENTSCREENER // {3e3f0674-c83c-4558-bb26-9820e1eba5c5}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CONTENTSCREENER = new Guid("{3e3f0674-c83c-4558-bb26-9820e1eba5c5}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_QUOTAMANAGEMENT // {8503c911-a6c7-4919-8f79-5028f5866b0c}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_QUOTAMANAGEMENT = new Guid("{8503c911-a6c7-4919-8f79-5028f5866b0c}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_SYSTEMRECOVERY // {2db15374-706e-4131-a0c7-d7c78eb0289a}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SYSTEMRECOVERY = new Guid("{2db15374-706e-4131-a0c7-d7c78eb0289a}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_CFSMETADATASERVER // {cdcf0939-b75b-4630-bf76-80f7ba655884}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CFSMETADATASERVER = new Guid("{cdcf0939-b75b-4630-bf76-80f7ba655884}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_HSM // {d546500a-2aeb-45f6-9482-f4b1799c3177}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_HSM = new Guid("{d546500a-2aeb-45f6-9482-f4b1799c3177}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_COMPRESSION // {f3586baf-b5aa-49b5-8d6c-0569284c639f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_COMPRESSION = new Guid("{f3586baf-b5aa-49b5-8d6c-0569284c639f}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_ENCRYPTION // {a0a701c0-a511-42ff-aa6c-06dc0395576f}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ENCRYPTION = new Guid("{a0a701c0-a511-42ff-aa6c-06dc0395576f}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_VIRTUALIZATION // {f75a86c0-10d8-4c3a-b233-ed60e4cdfaac}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_VIRTUALIZATION = new Guid("{f75a86c0-10d8-4c3a-b233-ed60e4cdfaac}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_PHYSICALQUOTAMANAGEMENT // {6a0a8e78-bba6-4fc4-a709-1e33cd09d67e}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_PHYSICALQUOTAMANAGEMENT = new Guid("{6a0a8e78-bba6-4fc4-a709-1e33cd09d67e}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_OPENFILEBACKUP // {f8ecafa6-66d1-41a5-899b-66585d7216b7}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_OPENFILEBACKUP = new Guid("{f8ecafa6-66d1-41a5-899b-66585d7216b7}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_SECURITYENHANCER // {d02bc3da-0c8e-4945-9bd5-f1883c226c8c}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SECURITYENHANCER = new Guid("{d02bc3da-0c8e-4945-9bd5-f1883c226c8c}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_COPYPROTECTION // {89786ff1-9c12-402f-9c9e-17753c7f4375}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_COPYPROTECTION = new Guid("{89786ff1-9c12-402f-9c9e-17753c7f4375}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_BOTTOM // {37765ea0-5958-4fc9-b04b-2fdfef97e59e}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_BOTTOM = new Guid("{37765ea0-5958-4fc9-b04b-2fdfef97e59e}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_SYSTEM // {5d1b9aaa-01e2-46af-849f-272b3f324c46}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SYSTEM = new Guid("{5d1b9aaa-01e2-46af-849f-272b3f324c46}");

        /// <summary>
        /// GUID_DEVCLASS_FSFILTER_INFRASTRUCTURE // {e55fa6f9-128c-4d04-abab-630c74b1453a}.
        /// </summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_INFRASTRUCTURE = new Guid("{e55fa6f9-128c-4d04-abab-630c74b1453a}");

        /// <summary>
        /// Device property key.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEVPROPKEY
        {
            /// <summary>
            /// fmtid.
            /// </summary>
            public Guid fmtid;

            /// <summary>
            /// pid.
            /// </summary>
            public uint pid;
        }

        /// <summary>
        /// Device Property Types.
        /// </summary>
        [Flags]
        public enum DEVPROPTYPE : ulong
        {
            /// <summary>
            /// Modifier bits sit in the 0xF000 nibble, apart from the base type in the low 12 bits,
            /// so a modifier can be ORed onto any base type without overlap. For example, ARRAY |
            /// BYTE = 0x1000 | 0x0003 = 0x1003.
            /// </summary>
            DEVPROP_TYPEMOD_ARRAY = 0x00001000, // array of fixed-sized data elements
            /// <summary>
            /// LIST shares the modifier nibble with ARRAY (0x2000 vs 0x1000). Combining both gives
            /// 0x3000, which is not one of the named values here.
            /// </summary>
            DEVPROP_TYPEMOD_LIST = 0x00002000, // list of variable-sized data elements

            /// <summary>
            /// Because EMPTY is zero in a [Flags] enum, HasFlag(DEVPROP_TYPE_EMPTY) is true for
            /// every value. Test for it by equality instead.
            /// </summary>
            DEVPROP_TYPE_EMPTY = 0x00000000,
            /// <summary>
            /// NULL and the types below are sequential base codes, not single bits. So testing one
            /// with HasFlag can match unrelated types: 0x03 contains the bits of 0x01 and 0x02.
            /// Compare after masking with DEVPROP_MASK_TYPE.
            /// </summary>
            DEVPROP_TYPE_NULL = 0x00000001,
            DEVPROP_TYPE_SBYTE = 0x00000002,
            DEVPROP_TYPE_BYTE = 0x00000003,
            DEVPROP_TYPE_INT16 = 0x00000004,
            DEVPROP_TYPE_UINT16 = 0x00000005,
            DEVPROP_TYPE_INT32 = 0x00000006,
            DEVPROP_TYPE_UINT32 = 0x00000007,
            DEVPROP_TYPE_INT64 = 0x00000008,
            DEVPROP_TYPE_UINT64 = 0x00000009,
            DEVPROP_TYPE_FLOAT = 0x0000000A,
            DEVPROP_TYPE_DOUBLE = 0x0000000B,
            DEVPROP_TYPE_DECIMAL = 0x0000000C,
            DEVPROP_TYPE_GUID = 0x0000000D,
            DEVPROP_TYPE_CURRENCY = 0x0000000E,
            DEVPROP_TYPE_DATE = 0x0000000F,
            DEVPROP_TYPE_FILETIME = 0x00000010,
            DEVPROP_TYPE_BOOLEAN = 0x00000011,
            /// <summary>
            /// STRING is the base that STRING_LIST builds on. Changing its value also changes
            /// STRING_LIST.
            /// </summary>
            DEVPROP_TYPE_STRING = 0x00000012,
            /// <summary>
            /// This is a composite of the STRING base and the LIST modifier: 0x0012 | 0x2000 =
            /// 0x2012. Masking 0x2012 with DEVPROP_MASK_TYPE gives back 0x12, and masking it with
            /// DEVPROP_MASK_TYPEMOD gives 0x2000.
            /// </summary>
            DEVPROP_TYPE_STRING_LIST = DEVPROP_TYPE_STRING | DEVPROP_TYPEMOD_LIST,
            /// <summary>
            /// This base code follows STRING (0x12) even though STRING_LIST is declared between
            /// them. Only the numeric values matter, not the declaration order.
            /// </summary>
            DEVPROP_TYPE_SECURITY_DESCRIPTOR = 0x00000013,
            DEVPROP_TYPE_SECURITY_DESCRIPTOR_STRING = 0x00000014,
            DEVPROP_TYPE_DEVPROPKEY = 0x00000015,
            DEVPROP_TYPE_DEVPROPTYPE = 0x00000016,
            /// <summary>
            /// BINARY is built from BYTE and the ARRAY modifier: 0x0003 | 0x1000 = 0x1003. A value
            /// read as 0x1003 is therefore a byte array, not a single BYTE.
            /// </summary>
            DEVPROP_TYPE_BINARY = DEVPROP_TYPE_BYTE | DEVPROP_TYPEMOD_ARRAY,
            DEVPROP_TYPE_ERROR = 0x00000017,
            DEVPROP_TYPE_NTSTATUS = 0x00000018,
            /// <summary>
            /// This is the highest base code. If a higher one is added, MAX_DEVPROP_TYPE must be
            /// raised to match.
            /// </summary>
            DEVPROP_TYPE_STRING_INDIRECT = 0x00000019,

            /// <summary>
            /// This shares the value 0x19 with STRING_INDIRECT. Because two names map to one
            /// number, ToString or Enum.GetName on 0x19 may return either name. A range check such
            /// as (value &amp; DEVPROP_MASK_TYPE) &lt;= MAX_DEVPROP_TYPE depends on this staying
            /// equal to the last base code.
            /// </summary>
            MAX_DEVPROP_TYPE = 0x00000019, // range of base property types
            /// <summary>
            /// This equals DEVPROP_TYPEMOD_LIST (0x2000), so the same rule applies: a name lookup
            /// on 0x2000 can return either name.
            /// </summary>
            MAX_DEVPROP_TYPEMOD = 0x00002000, // range of property type modifiers

            /// <summary>
            /// This mask keeps the low 12 bits that hold the base type. For example, 0x1003 &amp;
            /// 0x0FFF = 0x0003 (BYTE).
            /// </summary>
            DEVPROP_MASK_TYPE = 0x00000FFF, // mask for base property type
            /// <summary>
            /// This mask keeps the high nibble of the low 16 bits, which holds the modifier. For
            /// example, 0x1003 &amp; 0xF000 = 0x1000 (ARRAY), and a plain base type gives 0.
            /// </summary>
            DEVPROP_MASK_TYPEMOD = 0x0000F000, // mask for property type modifier
        }

        /// <summary>
        /// Struct used by SetupDiGetDeviceInterfaceDetail.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SP_DEVINFO_DATA
        {
            /// <summary>
            /// cbSize.
            /// </summary>
            public uint cbSize;

            /// <summary>
            /// ClassGuid.
            /// </summary>
            public Guid ClassGuid;

            /// <summary>
            /// DevInst.
            /// </summary>
            public uint DevInst;

            /// <summary>
            /// Reserved.
            /// </summary>
            public nint Reserved;
        }

        /// <summary>
        /// DiGetClassFlags.
        /// </summary>
        [Flags]
        public enum DiGetClassFlags : uint
        {
            /// <summary>
            /// DIGCF_DEFAULT.
            /// </summary>
            DIGCF_DEFAULT = 0x00000001, // only valid with DIGCF_DEVICEINTERFACE (https://docs.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdigetclassdevsw#parameters)

            /// <summary>
            /// DIGCF_PRESENT.
            /// </summary>
            DIGCF_PRESENT = 0x00000002, // return only devices that are currently present in a system

            /// <summary>
            /// DIGCF_ALLCLASSES.
            /// </summary>
            DIGCF_ALLCLASSES = 0x00000004,

            /// <summary>
            /// DIGCF_PROFILE.
            /// </summary>
            DIGCF_PROFILE = 0x00000008,

            /// <summary>
            /// DIGCF_DEVICEINTERFACE.
            /// </summary>
            DIGCF_DEVICEINTERFACE = 0x00000010, // return devices that support device interfaces for the specified device interface classes
        }
        #endregion

        #region Power Management

        /// <summary>
        /// Contains information about power management broadcast transitions.
        /// </summary>
        /// <remarks>
        /// See https://msdn.microsoft.com/en-us/library/windows/desktop/dd362847(v=vs.85).aspx.
        /// </remarks>
        public struct PowerBroadcast_Setting
        {
            /// <summary>
            /// Contains the power setting GUID.
            /// </summary>
            public Guid PowerSetting;

            /// <summary>
            /// Specifies the length, in bytes, of the Data array.
            /// </summary>
            public uint DataLength;

            /// <summary>
            /// An array of power setting data. The contents of the array are defined by the power setting Guid.
            /// </summary>
            public byte Data;
        }

        /// <summary>
        /// Power Mangement system policy structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct SystemPowerPolicy
        {
            /// <summary>
            /// The Revision.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint Revision;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The PowerButton.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionPolicy PowerButton;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The SleepButton.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionPolicy SleepButton;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The LidClose.
            /// </summary>
            public PowerActionPolicy LidClose;

            /// <summary>
            /// The LidOpenWake SystemPowerState.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerState LidOpenWake;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The Reserved.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint Reserved;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The Idle.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionPolicy Idle;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The IdleTimeout.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint IdleTimeout;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The IdleSensitivity.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte IdleSensitivity;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The DynamicThrottle.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte DynamicThrottle;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The Spare2.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte[] Spare2;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The MinSleep SystemPowerState.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerState MinSleep;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The MaxSleep SystemPowerState.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerState MaxSleep;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The ReducedLatencySleep SystemPowerState.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerState ReducedLatencySleep;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The WinLogonFlags.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint WinLogonFlags;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The Spare3.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint Spare3;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The DozeS4Timeout.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint DozeS4Timeout;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The BroadcastCapacityResolution.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint BroadcastCapacityResolution;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The DischargePolicy array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerLevel[] DischargePolicy;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The VideoTimeout.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint VideoTimeout;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The VideoDimDisplay.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte VideoDimDisplay;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The VideoReserved array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint[] VideoReserved;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The SpindownTimeout.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint SpindownTimeout;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The OptimizeForPower.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte OptimizeForPower;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The FanThrottleTolerance.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte FanThrottleTolerance;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The ForcedThrottle.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte ForcedThrottle;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The MinThrottle.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte MinThrottle;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The OverThrottled.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionPolicy OverThrottled;
#pragma warning restore S4487 // Unread "private" fields should be removed
        }

        /// <summary>
        /// Power Mangement system power level structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct SystemPowerLevel
        {
            /// <summary>
            /// The Enable.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte Enable;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The Spare array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly byte[] Spare;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The BatteryLevel.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly uint BatteryLevel;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The PowerPolicy.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionPolicy PowerPolicy;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The MinSystemState SystemPowerState.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly SystemPowerState MinSystemState;
#pragma warning restore S4487 // Unread "private" fields should be removed
        }

        /// <summary>
        /// Power Mangement power action policy structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct PowerActionPolicy
        {
            /// <summary>
            /// The Action PowerAction.
            /// </summary>
            public PowerAction Action;

            /// <summary>
            /// The Flags.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionFlags Flags;
#pragma warning restore S4487 // Unread "private" fields should be removed

            /// <summary>
            /// The EventCode.
            /// </summary>
#pragma warning disable S4487 // Unread "private" fields should be removed
            private readonly PowerActionEventCode EventCode;
#pragma warning restore S4487 // Unread "private" fields should be removed
        }

        /// <summary>
        /// Available values for Microsoft Windows power actions.
        /// </summary>
        public enum PowerAction : uint
        {
            /// <summary>
            /// No action.
            /// </summary>
            PowerActionNone = 0,

            /// <summary>
            /// Reserved.
            /// </summary>
            PowerActionReserved = 1,

            /// <summary>
            /// PowerActionSleep.
            /// </summary>
            PowerActionSleep = 2,

            /// <summary>
            /// PowerActionHibernate.
            /// </summary>
            PowerActionHibernate = 3,

            /// <summary>
            /// PowerActionShutdown.
            /// </summary>
            PowerActionShutdown = 4,

            /// <summary>
            /// PowerActionShutdownReset.
            /// </summary>
            PowerActionShutdownReset = 5,

            /// <summary>
            /// PowerActionShutdownOff.
            /// </summary>
            PowerActionShutdownOff = 6,

            /// <summary>
            /// PowerActionWarmEject.
            /// </summary>
            PowerActionWarmEject = 7,
        }

        /// <summary>
        /// Available values for Microsoft Windows power action flags.
        /// </summary>
        [Flags]
        public enum PowerActionFlags : uint
        {
            /// <summary>
            /// PowerActionQueryAllowed.
            /// </summary>
            PowerActionQueryAllowed = 0x00000001,

            /// <summary>
            /// PowerActionUiAllowed.
            /// </summary>
            PowerActionUiAllowed = 0x00000002,

            /// <summary>
            /// PowerActionOverrideApps.
            /// </summary>
            PowerActionOverrideApps = 0x00000004,

            /// <summary>
            /// PowerActionLightestFirst.
            /// </summary>
            PowerActionLightestFirst = 0x10000000,

            /// <summary>
            /// PowerActionLockConsole.
            /// </summary>
            PowerActionLockConsole = 0x20000000,

            /// <summary>
            /// PowerActionDisableWakes.
            /// </summary>
            PowerActionDisableWakes = 0x40000000,

            /// <summary>
            /// PowerActionCritical.
            /// </summary>
            PowerActionCritical = 0x80000000,
        }

        /// <summary>
        /// Available values for Microsoft Windows power action event codes.
        /// </summary>
        [Flags]
        public enum PowerActionEventCode : uint
        {
            /// <summary>
            /// PowerLevelUserNotifyText.
            /// </summary>
            PowerLevelUserNotifyText = 0x00000001,

            /// <summary>
            /// PowerLevelUserNotifySound.
            /// </summary>
            PowerLevelUserNotifySound = 0x00000002,

            /// <summary>
            /// PowerLevelUserNotifyExec.
            /// </summary>
            PowerLevelUserNotifyExec = 0x00000004,

            /// <summary>
            /// PowerUserNotifyButton.
            /// </summary>
            PowerUserNotifyButton = 0x00000008,

            /// <summary>
            /// PowerUserNotifyShutdown.
            /// </summary>
            PowerUserNotifyShutdown = 0x00000010,

            /// <summary>
            /// PowerForceTriggerReset.
            /// </summary>
            PowerForceTriggerReset = 0x80000000,
        }

        /// <summary>
        /// Available values for Microsoft Windows power system states.
        /// </summary>
        public enum SystemPowerState : uint
        {
            /// <summary>
            /// PowerSystemUnspecified.
            /// </summary>
            PowerSystemUnspecified = 0,

            /// <summary>
            /// PowerSystemWorking.
            /// </summary>
            PowerSystemWorking = 1,

            /// <summary>
            /// PowerSystemSleeping1.
            /// </summary>
            PowerSystemSleeping1 = 2,

            /// <summary>
            /// PowerSystemSleeping2.
            /// </summary>
            PowerSystemSleeping2 = 3,

            /// <summary>
            /// PowerSystemSleeping3.
            /// </summary>
            PowerSystemSleeping3 = 4,

            /// <summary>
            /// PowerSystemHibernate.
            /// </summary>
            PowerSystemHibernate = 5,

            /// <summary>
            /// PowerSystemShutdown.
            /// </summary>
            PowerSystemShutdown = 6,

            /// <summary>
            /// PowerSystemMaximum.
            /// </summary>
            PowerSystemMaximum = 7,
        }

        /// <summary>
        /// Power Setting types for C# Wrapper.
        /// </summary>
        public enum PowerTypes
        {
            /// <summary>
            /// SystemPowerPolicyAc.
            /// </summary>
            SystemPowerPolicyAc,

            /// <summary>
            /// SystemPowerPolicyDc.
            /// </summary>
            SystemPowerPolicyDc,
        }

        /// <summary>
        /// Sleep states constant.
        /// </summary>
        public enum SleepStates
        {
            /// <summary>
            /// ModernStandby.
            /// </summary>
            ModernStandby = 0x00,

            /// <summary>
            /// Sleep.
            /// </summary>
            Sleep = 0x01,

            /// <summary>
            /// Hibernate.
            /// </summary>
            Hibernate = 0x02,
        }
        #endregion

        // Raw input HID device type events

        #region HID Devices

        /// <summary>
        /// Device Type Events: RawInputHeader, RawMouse, RAWHID, RAWKEYBOARD.
        /// </summary>
        public enum RawInputType
        {
            /// <summary>
            /// Windows HID Mouse Device.
            /// </summary>
            Mouse = 0,

            /// <summary>
            /// Windows HID Keyboard Device.
            /// </summary>
            Keyboard = 1,

            /// <summary>
            /// Windows HID Device.
            /// </summary>
            HID = 2,
        }

        /// <summary>
        /// RawMouseFlags.
        /// </summary>
        [Flags]
        public enum RawMouseFlags : ushort
        {
            /// <summary>
            /// MoveRelative.
            /// </summary>
            MoveRelative = 0x00,

            /// <summary>
            /// MoveAbsolute.
            /// </summary>
            MoveAbsolute = 0x01,

            /// <summary>
            /// VirtualDesktop.
            /// </summary>
            VirtualDesktop = 0x02,

            /// <summary>
            /// AttributesChanged.
            /// </summary>
            AttributesChanged = 0x04,
        }

        /// <summary>
        /// RawMouseButtons.
        /// </summary>
        [Flags]
        public enum RawMouseButtons : ushort
        {
            /// <summary>
            /// None.
            /// </summary>
            None = 0x0,

            /// <summary>
            /// LeftDown.
            /// </summary>
            LeftDown = 0x0001, // left btn down

            /// <summary>
            /// LeftUp.
            /// </summary>
            LeftUp = 0x0002, // left btn up

            /// <summary>
            /// RightDown.
            /// </summary>
            RightDown = 0x0004, // right btn down

            /// <summary>
            /// RightUp.
            /// </summary>
            RightUp = 0x0008, // right btn up

            /// <summary>
            /// MiddleDown.
            /// </summary>
            MiddleDown = 0x0010, // middle btn down

            /// <summary>
            /// MiddleUp.
            /// </summary>
            MiddleUp = 0x0020, // middle btn up

            /// <summary>
            /// Button4Down.
            /// </summary>
            Button4Down = 0x0040,

            /// <summary>
            /// Button4Up.
            /// </summary>
            Button4Up = 0x0080,

            /// <summary>
            /// Button5Down.
            /// </summary>
            Button5Down = 0x0100,

            /// <summary>
            /// Button5Up.
            /// </summary>
            Button5Up = 0x0200,

            /// <summary>
            /// MouseWheel.
            /// </summary>
            MouseWheel = 0x0400, // vertical wheel scroll
        }

        /// <summary>
        /// RAWINPUTDEVICE.
        /// </summary>
        public struct RAWINPUTDEVICE
        {
            /// <summary>
            /// usUsagePage.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort usUsagePage;

            /// <summary>
            /// usUsage.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort usUsage;

            /// <summary>
            /// dwFlags.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int dwFlags;

            /// <summary>
            /// hwndTarget.
            /// </summary>
            public nint hwndTarget;
        }

        /// <summary>
        /// RawInputHeader.
        /// </summary>
        public struct RawInputHeader
        {
            /// <summary>
            /// The Type of Raw Input.
            /// </summary>
            public RawInputType Type;

            /// <summary>
            /// The Size of the Raw Input Buffer.
            /// </summary>
            public int Size;

            /// <summary>
            /// The Raw Input Device handle.
            /// </summary>
            public nint Device;

            /// <summary>
            /// The wParam value of the input message.
            /// </summary>
            public nint wParam;
        }

        /// <summary>
        /// RawMouse.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RawMouse
        {
            /// <summary>
            /// Flags.
            /// </summary>
            [FieldOffset(0)]
            public RawMouseFlags Flags;

            /// <summary>
            /// ButtonFlags.
            /// </summary>
            [FieldOffset(4)]
            public RawMouseButtons ButtonFlags;

            /// <summary>
            /// ButtonData.
            /// </summary>
            [FieldOffset(6)]
            public ushort ButtonData;

            /// <summary>
            /// RawButtons.
            /// </summary>
            [FieldOffset(8)]
            public uint RawButtons;

            /// <summary>
            /// LastX.
            /// </summary>
            [FieldOffset(12)]
            public int LastX;

            /// <summary>
            /// LastY.
            /// </summary>
            [FieldOffset(16)]
            public int LastY;

            /// <summary>
            /// ExtraInformation.
            /// </summary>
            [FieldOffset(20)]
            public uint ExtraInformation;
        }

        /// <summary>
        /// RAWHID.
        /// </summary>
        public struct RAWHID
        {
            /// <summary>
            /// dwSizeHid.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int dwSizHid;

            /// <summary>
            /// dwCount.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int dwCount;
        }

        /// <summary>
        /// RAWKEYBOARD.
        /// </summary>
        public struct RAWKEYBOARD
        {
            /// <summary>
            /// MakeCode.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort MakeCode;

            /// <summary>
            /// Flags.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort Flags;

            /// <summary>
            /// Reserved.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort Reserved;

            /// <summary>
            /// VKey.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort VKey;

            /// <summary>
            /// Message.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public uint Message;

            /// <summary>
            /// ExtraInformation.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public uint ExtraInformation;
        }

        /// <summary>
        /// RawInput, as laid out in a 64-bit process, whose header takes 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RawInput
        {
            /// <summary>
            /// Header.
            /// </summary>
            [FieldOffset(0)]
            public RawInputHeader Header;

            /// <summary>
            /// Mouse.
            /// </summary>
            [FieldOffset(24)]
            public RawMouse Mouse;

            /// <summary>
            /// Keyboard.
            /// </summary>
            [FieldOffset(24)]
            public RAWKEYBOARD Keyboard;

            /// <summary>
            /// Hid.
            /// </summary>
            [FieldOffset(24)]
            public RAWHID Hid;
        }
        #endregion
    }
}
