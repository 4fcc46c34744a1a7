#region Using Directives
using System;
using System.IO;
using Xunit;
#endregion

namespace Symbol.Cradle.PersonalShopper.Tests
{
    /// <summary>
    /// Runs each job of the library through the stand-in cradle. The tests share its device file,
    /// so they stay in this one class, which xunit runs one test at a time.
    /// </summary>
    public class CradleTests
    {
        #region Class Attributes
        /// <summary>
        /// A device file with every key, fast charging off
        /// </summary>
        private const String FullDevice =
            "serial=SN-0042\npart=PN-CRD-7\nday=25\nmonth=12\nyear=2024\nhardware=0x0103\n" +
            "capi=0x00020005\ndriver=0x00010000\nfirmware=0x0003000A\nrow=1\ncolumn=3\nwall=2\nfastcharge=0\n";
        #endregion

        #region Class Methods
        /// <summary>
        /// Writes the device file that the stand-in reads, or deletes it when contents is null
        /// </summary>
        /// <param name="contents">The device file's lines</param>
        private static void WriteDevice(String contents)
        {
            String path = Environment.GetEnvironmentVariable("CRADLE_DEVICE") ?? "cradle.txt";
            if (contents == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, contents);
            }
        }
        #endregion

        #region Jobs
        /// <summary>
        /// Opening the cradle reads its information, the date as month/day/year
        /// </summary>
        [Fact]
        public void OpenReadsInformation()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal("SN-0042", cradle.CradleInfo.SerialNumber);
                Assert.Equal("PN-CRD-7", cradle.CradleInfo.PartNumber);
                Assert.Equal("12/25/2024", cradle.CradleInfo.Manufacture.DateOfManufacture);
                Assert.Equal(0x0103u, cradle.CradleInfo.HardwareID);
            }
        }

        /// <summary>
        /// Versions are read as major.minor from the high and low 16 bits
        /// </summary>
        [Fact]
        public void VersionReadsMajorAndMinor()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal("2.5", cradle.CradleVersion.CAPI);
                Assert.Equal("1.0", cradle.CradleVersion.Driver);
                Assert.Equal("3.10", cradle.CradleVersion.Firmware);
            }
        }

        /// <summary>
        /// The slot configuration is read on open
        /// </summary>
        [Fact]
        public void ConfigReadsSlot()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal(1, cradle.CradleConfig.RowID);
                Assert.Equal(3, cradle.CradleConfig.ColumnID);
                Assert.Equal(2, cradle.CradleConfig.WallID);
            }
        }

        /// <summary>
        /// A slot configuration that is set is read back by a later Get
        /// </summary>
        [Fact]
        public void ConfigSetWritesSlot()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                cradle.CradleConfig.RowID = 7;
                cradle.CradleConfig.ColumnID = 8;
                cradle.CradleConfig.WallID = 9;
                Assert.Equal(Results.SUCCESS, cradle.CradleConfig.Set());
                Assert.Equal(Results.SUCCESS, cradle.CradleConfig.Get());
                Assert.Equal(7, cradle.CradleConfig.RowID);
                Assert.Equal(8, cradle.CradleConfig.ColumnID);
                Assert.Equal(9, cradle.CradleConfig.WallID);
            }
        }

        /// <summary>
        /// Unlock succeeds with LED information and without it
        /// </summary>
        [Fact]
        public void UnlockWithAndWithoutLED()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal(Results.SUCCESS, cradle.Unlock(5000, new Cradle.UnlockLEDInfo(500, 250)));
                Assert.Equal(Results.SUCCESS, cradle.Unlock(5000, null));
            }
        }

        /// <summary>
        /// Fast charging that is switched on reads back on
        /// </summary>
        [Fact]
        public void FastChargingSwitchesOn()
        {
            WriteDevice(FullDevice);
            using (Cradle cradle = new Cradle())
            {
                Assert.False(cradle.FastChargingState);
                cradle.FastChargingState = true;
                Assert.True(cradle.FastChargingState);
            }
        }

        /// <summary>
        /// A use after Dispose throws with the disposed object text
        /// </summary>
        [Fact]
        public void UseAfterDisposeThrows()
        {
            WriteDevice(FullDevice);
            Cradle cradle = new Cradle();
            cradle.Dispose();
            InvalidUsageException e = Assert.Throws<InvalidUsageException>(() => cradle.CradleInfo);
            Assert.Equal("The object has been disposed, therefore you cannot access it's members.", e.Message);
        }
        #endregion

        #region Error Paths
        /// <summary>
        /// With no cradle the constructor fails with ERROR_NOTCONNECTED
        /// </summary>
        [Fact]
        public void NoCradleFailsToOpen()
        {
            WriteDevice(null);
            OperationFailureException e = Assert.Throws<OperationFailureException>(() => new Cradle());
            Assert.Equal((UInt32)Results.ERROR_NOTCONNECTED, e.Result);
            Assert.Equal("Failed to open connection to cradle.", e.Message);
        }

        /// <summary>
        /// Fields past the end of a short read keep their reset values
        /// </summary>
        [Fact]
        public void ShortReadsLeaveTheRestUnread()
        {
            WriteDevice("serial=SN-1\ncapi=0x00010001\nrow=4\n");
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal("SN-1", cradle.CradleInfo.SerialNumber);
                Assert.Equal("", cradle.CradleInfo.PartNumber);
                Assert.Equal("", cradle.CradleInfo.Manufacture.DateOfManufacture);
                Assert.Equal("1.1", cradle.CradleVersion.CAPI);
                Assert.Equal("", cradle.CradleVersion.Driver);
                Assert.Equal(4, cradle.CradleConfig.RowID);
                Assert.Equal(-1, cradle.CradleConfig.ColumnID);
                Assert.Equal(-1, cradle.CradleConfig.WallID);
            }

            WriteDevice("serial=SN-2\npart=PN-2\nday=3\nmonth=7\nyear=2020\ncapi=1\ndriver=2\nrow=4\ncolumn=5\n");
            using (Cradle cradle = new Cradle())
            {
                Assert.Equal("7/3/2020", cradle.CradleInfo.Manufacture.DateOfManufacture);
                Assert.Equal(0u, cradle.CradleInfo.HardwareID);
                Assert.Equal("", cradle.CradleVersion.Firmware);
                Assert.Equal(5, cradle.CradleConfig.ColumnID);
                Assert.Equal(-1, cradle.CradleConfig.WallID);
            }
        }

        /// <summary>
        /// A cradle without fast charging fails both to get and to set it
        /// </summary>
        [Fact]
        public void FastChargingNotSupportedThrows()
        {
            WriteDevice("serial=SN-3\n");
            using (Cradle cradle = new Cradle())
            {
                OperationFailureException get = Assert.Throws<OperationFailureException>(() => cradle.FastChargingState);
                Assert.Equal("The cradle failed to retrieve fast charge information.", get.Message);
                Assert.Equal((UInt32)Results.ERROR_NOTSUPPORTED, get.Result);

                OperationFailureException set = Assert.Throws<OperationFailureException>(() => cradle.FastChargingState = true);
                Assert.Equal("The cradle failed to set the fast charge settings.", set.Message);
                Assert.Equal((UInt32)Results.ERROR_NOTSUPPORTED, set.Result);
            }
        }
        #endregion
    }
}
