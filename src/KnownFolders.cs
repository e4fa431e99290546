/*
 * Fixed paths under the machine-wide application data folder. Each path is built from the one
 * before it, so all of them share the CommonTorritixData root.
 */
namespace Torritix.GalveVex.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// Contains known folders.
    /// </summary>
    public static class KnownFolders
    {
        public static readonly string CommonTorritixData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Torritix");

        public static readonly string TorritixGalveVexPlatform = Path.Combine(CommonTorritixData, @"DTP");

        public static readonly string TorritixGalveVexPlatformLogs = Path.Combine(TorritixGalveVexPlatform, @"Logs");

        public static readonly string Database = Path.Combine(TorritixGalveVexPlatform, @"DB");

        /// <summary>
        /// Resolves to the SecureStore folder inside DB, under the DTP folder.
        /// </summary>
        public static readonly string SecureStore = Path.Combine(Database, @"SecureStore");
    }
}
