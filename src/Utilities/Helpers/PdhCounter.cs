using Microsoft.Win32.SafeHandles;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    public class PdhCounter : SafeHandleZeroOrMinusOneIsInvalid, IPdhCounter
    {
        public class InvalidValueException : Win32Exception
        {
            internal InvalidValueException(int rc, string msg) : base(rc, msg)
            {
            }
        }

        #region Internal fields

        /// <summary>
        /// This field is set by PdhQuery.CreateCounter after the counter is created and is
        /// otherwise unset.
        /// </summary>
        internal string _path;

        #endregion Internal fields

        #region Private constructors

        private PdhCounter() : base(true)
        {
        }

        #endregion Private constructors

        #region Private fields

        private const string PdhDllPath = "pdh.dll";

        /// <summary>
        /// This status and the negative-value status mean no valid value is available for the
        /// moment, rather than a hard failure; ThrowOnError sorts on them.
        /// </summary>
        private const uint PdhInvalidData = 0xC0000BC6;

        private const uint PdhCalcNegativeValue = 0x800007D8;

        private const uint PdhFmtLong = 0x00000100;

        private const uint PdhFmtDouble = 0x00000200;

        private const uint PdhFmtLarge = 0x00000400;

        #endregion Private fields

        #region Protected methods

        /// <inheritdoc />
        protected override bool ReleaseHandle()
        {
            return PdhRemoveCounter(handle) == 0;
        }

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Returns the current value of the counter as type <typeparamref name="T"/>, where T must be a value type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>The value as <typeparamref name="T"/>.</returns>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// if the value could not be retrieved. 
        /// This exception may be a<see cref="InvalidValueException" /> if the value returned for the counter
        /// is invalid for the moment (<c>PDH_INVALID_DATA</c> or <c>PDH_CALC_NEGATIVE_VALUE</c>), vs. actually being an error.
        /// Retrying after loading new values into the query may render the counter usable again.
        /// 
        /// For more information about these hex constants,
        /// <see href="https://learn.microsoft.com/en-us/windows/win32/perfctrs/pdh-error-and-status-codes">PDH Error and Status Codes</see>.
        /// </exception>
        /// <exception cref="System.NotSupportedException"><typeparamref name="T"/> is not a supported type.</exception>
        public T ReadValue<T>() where T : struct
        {
            TypeCode type = Type.GetTypeCode(typeof(T));

            int rc;
            PdhFmtCounterValue value;
            IntPtr dataType;

            // The PDH status is cast to uint so that it can be compared with the unsigned status
            // constants, which have the high bit set.
            void ThrowOnError(int rc)
            {
                if (rc == 0) { return; }

                uint code = (uint)rc;
                Exception ex = code == PdhCalcNegativeValue || code == PdhInvalidData ?
                    new InvalidValueException(rc, $"failed on {nameof(PdhGetFormattedCounterValue)}, path: {_path}") :
                    new Win32Exception(rc, $"failed on {nameof(PdhGetFormattedCounterValue)}, path: {_path}");

                throw ex;
            }

            switch (type)
            {
                // Integer types up to 32 bits are all read with the long format; a UInt32 value
                // above int.MaxValue cannot arrive here because the long field is a signed 32-bit
                // int.
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                    rc = PdhGetFormattedCounterValue(handle, PdhFmtLong, out dataType, out value);

                    ThrowOnError(rc);

                    // Convert.ChangeType throws OverflowException when the value does not fit T,
                    // for example a value of 300 read as Byte or -1 read as UInt16.
                    return (T)Convert.ChangeType(value.LongValue, typeof(T));
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    rc = PdhGetFormattedCounterValue(handle, PdhFmtLarge, out dataType, out value);

                    ThrowOnError(rc);

                    return (T)Convert.ChangeType(value.LargeValue, typeof(T));
                case TypeCode.Single:
                case TypeCode.Double:
                    rc = PdhGetFormattedCounterValue(handle, PdhFmtDouble, out dataType, out value);

                    ThrowOnError(rc);

                    return (T)Convert.ChangeType(value.DoubleValue, typeof(T));
                default:
                    throw new NotSupportedException($"type {typeof(T)} is not supported, , path: {_path}");
            }
        }

        #endregion Public methods

        #region Private methods

        [DllImport(PdhDllPath, EntryPoint = "PdhRemoveCounter", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhRemoveCounter(IntPtr handle);

        [DllImport(PdhDllPath, EntryPoint = "PdhGetFormattedCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhGetFormattedCounterValue(IntPtr counter,
            uint format,
            out IntPtr dataType,
            out PdhFmtCounterValue dataValue);

        /// <summary>
        /// This mirrors PDH_FMT_COUNTERVALUE: a status at offset 0, then a union at offset 8 that
        /// is aligned for double and long, for 16 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public struct PdhFmtCounterValue
        {
            [FieldOffset(0)]
            public uint CStatus;

            /// <summary>
            /// All three value fields overlap, so only the field that matches the format that was
            /// requested holds a meaningful value.
            /// </summary>
            [FieldOffset(8)]
            public int LongValue;

            [FieldOffset(8)]
            public double DoubleValue;

            [FieldOffset(8)]
            public long LargeValue;
        }

        #endregion Private methods
    }
}
