/*
 * Makes the native cradle library's exports available to the rest of the assembly through internal
 * static wrappers. Each wrapper forwards its arguments to a private P/Invoke declaration and
 * returns the native uint status unchanged, without checking it or throwing. The handle that
 * CradleOpen writes into its ref argument is the value each other wrapper passes first. The nested
 * structs mirror the native parameter blocks field by field, so their field order and sizes fix
 * the memory layout the library reads and writes.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Cradle.PersonalShopper
{
    /// <summary>
    /// This class wraps CradleAPI32.dll dll for .NET.
    /// </summary>
    internal class CAPIAccess
    {
        /// <summary>
        /// One less than the 16-character szSerialNumber buffer, because ByValTStr keeps the last
        /// slot for the terminating null.
        /// </summary>
        internal const int MAX_LENGTH_SERIAL_NUM = 15;
        /// <summary>
        /// Likewise one less than the 20-character szPartNumber buffer.
        /// </summary>
        internal const int MAX_LENGTH_PART_NUM = 19;

        #region dllimports
        /// <summary>
        /// SetLastError makes the runtime save the thread's last Win32 error after the call, so
        /// Marshal.GetLastWin32Error can read it afterwards; every import here sets it.
        /// </summary>
        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_Open(ref nint lphCradleInstance);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_Close(nint lphCradleInstance);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_Unlock(nint lphCradleInstance, uint dwTimeout, ref CradleUnlockLEDInfo lpCradleUnlockLEDInfo);

        /// <summary>
        /// Second declaration of the same export: the LED block goes as a raw pointer instead of a
        /// marshalled struct, so a zero pointer can stand in for the whole block.
        /// </summary>
        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_Unlock(nint lphCradleInstance, uint dwTimeout, nint ipCradleUnlockLEDInfo);
        
        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_GetVersion(nint lphCradleInstance, ref CradleVersionInfo lpCradleVersionInfo);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_GetCradleInfo(nint lphCradleInstance, ref CradleDeviceInfo lpCradleDeviceInfo);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_GetCradleConfig(nint lphCradleInstance, ref CradleMatrixConfig lpCradleMatrixConfig);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_SetCradleConfig(nint lphCradleInstance, ref CradleMatrixConfig lpCradleMatrixConfig);

        /// <summary>
        /// A bool parameter marshals by default as a four-byte Win32 BOOL, so the native side reads
        /// and writes 32 bits here and in Cradle_SetFastChargeState.
        /// </summary>
        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_GetFastChargeState(nint lphCradleInstance, ref bool pbFastChargeState);

        [DllImport("CradleAPI32.dll", SetLastError = true)]
        private static extern uint Cradle_SetFastChargeState(nint lphCradleInstance, bool bFastChargeState);
        #endregion

        /// <summary>
        /// Holds no state; every wrapper is static.
        /// </summary>
        internal CAPIAccess()
        {
        }

        #region structures
        /// <summary>
        /// Placed first in each of the four parameter structs below; nothing in this class fills
        /// dwAllocated or dwUsed, so the native call receives whatever the caller left there.
        /// </summary>
        internal struct StructInfo
        {
            internal UInt32 dwAllocated;
            internal UInt32 dwUsed;
        }

        /// <summary>
        /// Field order is the native layout: header, two inline UTF-16 buffers, the nested
        /// manufacture struct, then the hardware ID; moving a field shifts every offset after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct CradleDeviceInfo
        {
            internal StructInfo structInfo;
            /// <summary>
            /// Fixed 16-character inline buffer; with CharSet.Unicode, strings marshal as UTF-16,
            /// two bytes per character.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal String szSerialNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            internal String szPartNumber;
            /// <summary>
            /// Embedded by value, so its three UInt32 fields sit inline at this offset rather than
            /// behind a pointer.
            /// </summary>
            internal CradleManufactureInfo cradleManufactureInfo;
            internal UInt32 dwHardwareID;
        }

        internal struct CradleManufactureInfo
        {
            internal UInt32 dwDate;
            internal UInt32 dwMonth;
            internal UInt32 dwYear;
        }

        /// <summary>
        /// With no StructLayout attribute a struct still defaults to sequential layout, so here and
        /// in the next two structs the UInt32 fields follow the header in declared order.
        /// </summary>
        internal struct CradleMatrixConfig
        {
            internal StructInfo structInfo;
            internal UInt32 dwRowID;
            internal UInt32 dwColumnID;
            internal UInt32 dwWallID;
        }

        internal struct CradleUnlockLEDInfo
        {
            internal StructInfo structInfo;
            internal UInt32 dwOnDuration;
            internal UInt32 dwOffDuration;
        }
        internal struct CradleVersionInfo
        {
            internal StructInfo structInfo;
            internal UInt32 dwCAPIVersion;
            internal UInt32 dwDriverVersion;
            internal UInt32 dwFirmwareVersion;
        }
        #endregion

#region CAPI functions
        /// <summary>
        /// CAPI Function Cradle_Open.
        /// This function connects to the usb cradle and returns an instance referenced by lphCradleInstance
        /// </summary>
        /// <param name="lphCradleInstance">Pointer to a Cradle Instance.</param>
        /// <returns>uint Value.</returns>
        internal static uint CradleOpen(ref nint lphCradleInstance)
        {
            // The native side writes the new handle through the ref, so the caller's variable
            // holds it once the call returns.
            return Cradle_Open(ref lphCradleInstance);
        }

        /// <summary>
        /// CAPI Function Cradle_Close.
        /// </summary>
        internal static uint CradleClose(nint lphCradleInstance)
        {
            return Cradle_Close(lphCradleInstance);
        }
        
        /// <summary>
        /// CAPI function Cradle_Unlock
        /// </summary>
        internal static uint CradleUnlock(nint lphCradleInstance, uint dwTimeout, ref CradleUnlockLEDInfo lpCradleUnlockLEDInfo)
        {
            // The struct goes by reference, so fields the native call writes are copied back into
            // the caller's struct.
            return Cradle_Unlock(lphCradleInstance, dwTimeout, ref lpCradleUnlockLEDInfo);
        }

        /// <summary>
        /// CAPI function Cradle_Unlock
        /// </summary>
        internal static uint CradleUnlock(nint lphCradleInstance, uint dwTimeout, ref nint ipCradleUnlockLEDInfo)
        {
            // Only the pointer's value reaches the native call; nothing is assigned back, so the
            // caller's variable keeps its value.
            return Cradle_Unlock(lphCradleInstance, dwTimeout, ipCradleUnlockLEDInfo);
        }
        
        /// <summary>
        /// CAPI function Cradle_GetVersion
        /// </summary>
        internal static uint GetCradleVersion(nint lphCradleInstance, ref CradleVersionInfo lpCradleVersionInfo)
        {
            return Cradle_GetVersion(lphCradleInstance, ref lpCradleVersionInfo);
        }

        /// <summary>
        /// CAPI function Cradle_GetCradleInfo
        /// </summary>
        internal static uint GetCradleInfo(nint lphCradleInstance, ref CradleDeviceInfo lpCradleDeviceInfo)
        {
            // Besides the numeric fields, both strings are read back from their fixed buffers up
            // to the first null character.
            return Cradle_GetCradleInfo(lphCradleInstance, ref lpCradleDeviceInfo);
        }

        /// <summary>
        /// CAPI function Cradle_GetCradleConfig
        /// </summary>
        internal static uint GetCradleConfig(nint lphCradleInstance, ref CradleMatrixConfig lpCradleMatrixConfig)
        {
            return Cradle_GetCradleConfig(lphCradleInstance, ref lpCradleMatrixConfig);
        }

        /// <summary>
        /// CAPI function Cradle_SetCradleConfig
        /// </summary>
        internal static uint SetCradleConfig(nint lphCradleInstance, ref CradleMatrixConfig lpCradleMatrixConfig)
        {
            return Cradle_SetCradleConfig(lphCradleInstance, ref lpCradleMatrixConfig);
        }

        /// <summary>
        /// CAPI function Cradle_GetFastChargeState
        /// </summary>
        internal static uint GetCradleFastChargeState(nint lphCradleInstance, ref bool pbFastChargeState)
        {
            // The charge state comes back through pbFastChargeState; the returned uint is only the
            // call's status.
            return Cradle_GetFastChargeState(lphCradleInstance, ref pbFastChargeState);
        }

        /// <summary>
        /// CAPI function Cradle_SetFastChargeState
        /// </summary>
        internal static uint SetCradleFastChargeState(nint lphCradleInstance, bool bFastChargeState)
        {
            return Cradle_SetFastChargeState(lphCradleInstance, bFastChargeState);
        }
  #endregion
    }
}
