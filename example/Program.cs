#region Using Directives
using System;
#endregion

namespace Symbol.Cradle.PersonalShopper.Example
{
    /// <summary>
    /// Uses the cradle as a caller would: reads its information, version and slot configuration,
    /// optionally writes the configuration and the fast charging state, and unlocks the device.
    /// </summary>
    public static class Program
    {
        #region Class Methods
        /// <summary>
        /// Runs the example
        /// </summary>
        /// <param name="args">Nothing, or row column wall, optionally followed by on or off</param>
        /// <returns>0 on success, 1 when the cradle can't be opened, 2 for a usage error</returns>
        public static int Main(String[] args)
        {
            Int32 row = 0, column = 0, wall = 0;
            if ((args.Length != 0 && args.Length != 3 && args.Length != 4) ||
                (args.Length >= 3 && !(Int32.TryParse(args[0], out row) && Int32.TryParse(args[1], out column) &&
                                       Int32.TryParse(args[2], out wall))) ||
                (args.Length == 4 && args[3] != "on" && args[3] != "off"))
            {
                Console.WriteLine("usage: example [row column wall [on|off]]");
                return 2;
            }

            Cradle cradle;
            try
            {
                cradle = new Cradle();
            }
            catch (OperationFailureException e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine((Results)e.Result);
                return 1;
            }

            using (cradle)
            {
                Console.WriteLine("Serial number: " + cradle.CradleInfo.SerialNumber);
                Console.WriteLine("Part number: " + cradle.CradleInfo.PartNumber);
                Console.WriteLine("Date of manufacture: " + cradle.CradleInfo.Manufacture.DateOfManufacture);
                Console.WriteLine("Hardware id: " + cradle.CradleInfo.HardwareID);
                Console.WriteLine("CAPI version: " + cradle.CradleVersion.CAPI);
                Console.WriteLine("Driver version: " + cradle.CradleVersion.Driver);
                Console.WriteLine("Firmware version: " + cradle.CradleVersion.Firmware);
                PrintConfig(cradle.CradleConfig);

                if (args.Length >= 3)
                {
                    cradle.CradleConfig.RowID = row;
                    cradle.CradleConfig.ColumnID = column;
                    cradle.CradleConfig.WallID = wall;
                    Console.WriteLine("Set: " + cradle.CradleConfig.Set());
                    cradle.CradleConfig.Get();
                    PrintConfig(cradle.CradleConfig);
                }

                try
                {
                    if (args.Length == 4)
                    {
                        cradle.FastChargingState = args[3] == "on";
                    }
                    Console.WriteLine("Fast charging: " + cradle.FastChargingState);
                }
                catch (OperationFailureException e)
                {
                    Console.WriteLine(e.Message + " " + (Results)e.Result);
                }

                Console.WriteLine("Unlock: " + cradle.Unlock(5000, new Cradle.UnlockLEDInfo(500, 500)));
            }
            return 0;
        }

        /// <summary>
        /// Prints the slot configuration
        /// </summary>
        /// <param name="config">Cradle configuration</param>
        private static void PrintConfig(Cradle.Config config)
        {
            Console.WriteLine("Row: " + config.RowID + ", column: " + config.ColumnID + ", wall: " + config.WallID);
        }
        #endregion
    }
}
