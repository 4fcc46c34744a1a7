#region Using Directives
using System ;
using Symbol;
using System.Runtime.InteropServices;
#endregion

namespace Symbol.Cradle.PersonalShopper
{
	/// <summary>
	/// Encapsulates cradle related functionality for the application
	/// </summary>
	public class Cradle : IDisposable
	{
		#region Class Declarations
        #region Nested Class Declarations
        /// <summary>
        /// Encapsulates configuration related functionality for the application
        /// </summary>
        public class Config
        {
            #region Innner Class Attributes
            /// <summary>
            /// Represents the row id where the device is placed in the cradle sloat
            /// </summary>
            internal Int32 nRowID ;

            /// <summary>
            /// Reprsents the column id where the device is placed in the cradle sloat
            /// </summary>
            internal Int32 nColumnID ;

            /// <summary>
            /// Represents the id of the wall where the device is placed in the cradle slot
            /// </summary>
            internal Int32 nWallID ;

            /// <summary>
            /// Represents the associated cradle object
            /// </summary>
            private Symbol.Cradle.PersonalShopper.Cradle cradle ;
            #endregion

            #region Inner Class Constructors
            /// <summary>
            /// Creates a new inner class object corresponding to the cradle configuration
            /// </summary>
            /// <param name="cradle">Associated cradle object</param>
            internal Config(Symbol.Cradle.PersonalShopper.Cradle cradle)
            {
                // Populate the various configuration parameters
                Reset() ;

                // Store the associated cradle class object
                this.cradle = cradle ;

                // Get the cradle configuration
                Get() ;
            }
            #endregion

            #region Inner Class Methods
            /// <summary>
            /// Reset configuration parameters
            /// </summary>
            internal void Reset()
            {
                // A value of -1 means the field was not read. Get calls Reset before every query,
                // so a failed or short read leaves -1 rather than the previous value.
                nRowID = -1 ;
                nColumnID = -1 ;
                nWallID = -1 ;
            }

            /// <summary>
            /// Retrieves the current cradle configuration
            /// </summary>
            /// <returns>Operation results</returns>
            public Results Get()
            {//1
                // Check whether the object has already been disposed
                if (this.cradle.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // Reset the configuration values
                Reset() ;

                // Open the cradle
                if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                {//3
                    // Cradle is not open - attempt to open the cradle
                    Results result = this.cradle.Open() ;
                    if (result != Results.SUCCESS)
                    {
                        // Get returns the open failure as a result instead of throwing, and the
                        // fields are already reset to -1. The constructor ignores this result, so
                        // creating a Cradle does not fail here.
                        return result ;
                    }
                }//3

                // Fill up the object information structure
                CAPIAccess.CradleMatrixConfig matrixConfig = new CAPIAccess.CradleMatrixConfig();
                // dwAllocated tells the native call how large the whole buffer is, while dwUsed
                // starts at the header size alone, so after the call dwUsed shows how far the
                // native side actually filled the structure.
                matrixConfig.structInfo.dwAllocated = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.CradleMatrixConfig));
                matrixConfig.structInfo.dwUsed = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.StructInfo));
                matrixConfig.dwRowID = 0;matrixConfig.dwColumnID = 0;
                matrixConfig.dwWallID = 0;

                // Query for cradle information
                Results operationResult = (Results)CAPIAccess.GetCradleConfig(this.cradle.ipCradleInstance, ref matrixConfig) ;
                if (operationResult == Results.SUCCESS)
                {//8
                    // This is the payload bytes written past the header. For example, if only row
                    // and column were filled, dwUsed comes back as header plus 8, this is 8, and
                    // the wall id keeps its reset value of -1.
                    UInt32 uBytesRead = (matrixConfig.structInfo.dwUsed - (UInt32)Marshal.SizeOf(
                        typeof(CAPIAccess.StructInfo))); 
                    
                    // Populate the various cradle information attributes
                    if (uBytesRead >= sizeof(UInt32))
                    {//9
                        this.nRowID = (Int32)matrixConfig.dwRowID ;
                        if (uBytesRead >= 2*sizeof(UInt32))
                        {//10
                            this.nColumnID = (Int32)matrixConfig.dwColumnID ;
                            if (uBytesRead >= 3 * sizeof(UInt32))
                            {//11
                                this.nWallID = (Int32)matrixConfig.dwWallID;
                            }//11
                        }//10
                    }//9
                }

              return operationResult;
            }//1

            /// <summary>
            /// Sets the cradle configuration
            /// </summary>
            /// <returns>Operation results</returns>
            public Results Set()
            {//1
                // Check whether the object has already been disposed
                if (this.cradle.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // Open the cradle
                if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                {//3
                    // Cradle is not open - attempt to open the cradle
                    Results result = this.cradle.Open() ;
                    if (result != Results.SUCCESS)
                    {
                        return result ;
                    }
                }//3

                // Fill up the configuration structure
                CAPIAccess.CradleMatrixConfig cradleConfig = new CAPIAccess.CradleMatrixConfig();
                cradleConfig.structInfo.dwAllocated = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.CradleMatrixConfig));
                // Set fills all three fields, so dwUsed reports the full structure rather than
                // only the header.
                cradleConfig.structInfo.dwUsed = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.CradleMatrixConfig));
                // Casting -1 to UInt32 in an unchecked context gives 4294967295, so a field never
                // read, or never assigned, is sent with that value.
                cradleConfig.dwRowID = (UInt32)this.nRowID;
                cradleConfig.dwColumnID = (UInt32)this.nColumnID;
                cradleConfig.dwWallID = (UInt32)this.nWallID;
              
                // Invoke set API
                return (Results)CAPIAccess.SetCradleConfig(this.cradle.ipCradleInstance,ref cradleConfig);
            }//1
            #endregion

            #region Inner Class Properties
            /// <summary>
            /// Gets/sets row id of the cradle slot
            /// </summary>
            public Int32 RowID
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This returns the value cached by the last Get. The getter opens the cradle
                    // if needed but does not query it again.
                    return this.nRowID;
                }//1
                set
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This only changes the cached value. Nothing reaches the cradle until Set is
                    // called.
                    this.nRowID = value;
                }//1
            }

            /// <summary>
            /// Gets/sets column id of the cradle slot
            /// </summary>
            public Int32 ColumnID
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This is the cached column id, which is -1 if the last Get read fewer than 8
                    // payload bytes.
                    return this.nColumnID;
                }//1
                set
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    this.nColumnID = value;
                }//1
            }

            /// <summary>
            /// Gets/sets WallID
            /// </summary>
            public Int32 WallID
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS);
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open();
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result);
                        }//4
                    }//3

                    // As with RowID, this returns the cached wall id. It is -1 if the last Get
                    // read fewer than 12 payload bytes.
                    return this.nWallID;
                }//1
                set
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS);
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open();
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result);
                        }//4
                    }//3

                    this.nWallID = value;
                }//1
            }
            #endregion
        }

        /// <summary>
        /// Encapsulates cradle information related functionality for teh application
        /// </summary>
        public class Info
        {
            #region Inner Class Nested Class Declarations
            /// <summary>
            /// Encapsulates manufacturing informatin related functionality for the application
            /// </summary>
            public class ManufactureInfo
            {
                #region Inner Class Attributes
                /// <summary>
                /// Represents the date of manufacture for the cradle in mm/dd/yyyy format
                /// </summary>
                internal String dateOfManufacture ;
                #endregion

                #region Inner Class Constructors
                /// <summary>
                /// Creates a new instance of the class
                /// </summary>
                internal ManufactureInfo()
                {//1
                    // The date stays an empty string until Get reads at least 84 bytes of payload.
                    this.dateOfManufacture = "" ;
                }//1
                #endregion

                #region Inner Class Properties
                /// <summary>
                /// Retrieves the date of manufacture for the cradle in mm/dd/yyyy format
                /// </summary>
                public String DateOfManufacture
                {
                    get
                    {//1
                        return this.dateOfManufacture;
                    }//1
                }
                #endregion
            }
            #endregion

            #region Inner Class Attributes
            /// <summary>
            /// Represents the serial number of the cradle
            /// </summary>
            internal String szSerialNumber ;

            /// <summary>
            /// Represents the part number of the cradle
            /// </summary>
            internal String szPartNumber ;

            /// <summary>
            /// Represents the hardware id of the cradle
            /// </summary>
            internal UInt32 nHardwareID ;

            /// <summary>
            /// Encapsulates the cradle manufacturing data information
            /// </summary>
            internal ManufactureInfo manufactureInfo ;

            /// <summary>
            /// Represents the associated cradle object
            /// </summary>
            private Symbol.Cradle.PersonalShopper.Cradle cradle ;
            #endregion

            #region Inner Class Constructors
            /// <summary>
            /// Creates a new inner class object corresponding to the cradle information
            /// </summary>
            /// <param name="cradle">Associated cradle object</param>
            internal Info(Symbol.Cradle.PersonalShopper.Cradle cradle)
            {//1
                // Populate the various cradle information attributes
                Reset() ;

                // Store the cradle object corresponding to the operations
                this.cradle = cradle ;

                // Get the cradle information
                Get() ;
            }//1
            #endregion

            #region Inner Class Methods
            /// <summary>
            /// Resets the cradle informatin
            /// </summary>
            internal void Reset()
            {//1
                this.szSerialNumber = "" ;
                this.szPartNumber = "" ;
                this.nHardwareID = 0 ;
                // Reset replaces the ManufactureInfo object instead of clearing it. A reference
                // obtained earlier from Manufacture keeps the old date after a later Get.
                this.manufactureInfo = new ManufactureInfo() ;
            }//1

            /// <summary>
            /// Retrieves the cradle information
            /// </summary>
            /// <returns>Operation results</returns>
            public Results Get()
            {//1
                // Check whether the object has already been disposed
                if (this.cradle.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // Reset the cradle information attributes
                Reset() ;

                // Open the cradle
                if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                {//3
                    // Cradle is not open - attempt to open the cradle
                    Results result = this.cradle.Open() ;
                    if (result != Results.SUCCESS)
                    {
                        return result ;
                    }
                }//3

                // Fill up the object information structure
                CAPIAccess.CradleDeviceInfo cradleDeviceInfo = new CAPIAccess.CradleDeviceInfo() ;
                // This uses the same sizing as the configuration query: the full structure is
                // allocated, but only the header is counted as used before the call.
                cradleDeviceInfo.structInfo.dwAllocated = (UInt32)Marshal.SizeOf(
                    typeof(CAPIAccess.CradleDeviceInfo)) ;
                cradleDeviceInfo.structInfo.dwUsed = (UInt32)Marshal.SizeOf(
                    typeof(CAPIAccess.StructInfo)) ;
                // The output fields are cleared before the call, so stale values never reach the
                // caller's structure.
                cradleDeviceInfo.szSerialNumber = "" ;
                cradleDeviceInfo.szPartNumber = "" ;
                cradleDeviceInfo.cradleManufactureInfo.dwDate = 0 ;
                cradleDeviceInfo.cradleManufactureInfo.dwMonth = 0 ;
                cradleDeviceInfo.cradleManufactureInfo.dwYear = 0 ;
                cradleDeviceInfo.dwHardwareID = 0 ;
                
                // Query for cradle information
                Results operationResult = (Results)CAPIAccess.GetCradleInfo(this.cradle.ipCradleInstance, ref cradleDeviceInfo) ;
                if (operationResult == Results.SUCCESS)
                {//8
                    UInt32 uBytesRead = (cradleDeviceInfo.structInfo.dwUsed - (UInt32)Marshal.SizeOf(
                        typeof(CAPIAccess.StructInfo))) ; 

                    // Populate the various cradle information attributes
                    if (uBytesRead >= 32*sizeof(byte))
                    {//9
                        this.szSerialNumber = cradleDeviceInfo.szSerialNumber ;
                        if (uBytesRead >= (32+40)*sizeof(byte))
                        {//10
                            this.szPartNumber = cradleDeviceInfo.szPartNumber ;
                            // The three date fields are complete only at 72 + 12 = 84 bytes.
                            if (uBytesRead >= (32+40)*sizeof(byte) + 3*sizeof(UInt32))
                            {//11
                                // The parts are joined without zero padding, in month/day/year
                                // order, so a month of 3 and a day of 7 produce "3/7/" followed by
                                // the year.
                                this.manufactureInfo.dateOfManufacture = cradleDeviceInfo.cradleManufactureInfo.dwMonth + "/" + 
                                    cradleDeviceInfo.cradleManufactureInfo.dwDate + "/" + 
                                    cradleDeviceInfo.cradleManufactureInfo.dwYear ;
                                // The hardware id needs 72 + 16 = 88 bytes. Below that it stays 0,
                                // which also covers a read that failed.
                                if (uBytesRead >= (32+40)*sizeof(byte) + 4*sizeof(UInt32))
                                {//12
                                    this.nHardwareID = cradleDeviceInfo.dwHardwareID ;
                                }//12
                            }//11
                        }//10
                    }//9
                }
 
              return operationResult;
            }//1
            #endregion

            #region Inner Class Properties
            /// <summary>
            /// Retrieves the cradle serial number
            /// </summary>
            public String SerialNumber
            {
                get
                {//1
                // Check whether the object has already been disposed
                if (this.cradle.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // Open the cradle
                if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                {//3
                    // Cradle is not open - attempt to open the cradle
                    Results result = this.cradle.Open() ;
                    if (result != Results.SUCCESS)
                    {//4
                        throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                    }//4
                }//3
                
                // This returns the serial number cached by the last Info.Get. It is an empty
                // string if that read did not cover the first 32 bytes.
                return this.szSerialNumber ;
                }//1
            }

            /// <summary>
            /// Retrieves the part number of the cradle
            /// </summary>
            public String PartNumber
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This returns the cached part number, which is empty unless the last read
                    // covered 72 bytes.
                    return this.szPartNumber ;
                }//1
            }

            /// <summary>
            /// Retrieves the hardware id of the cradle
            /// </summary>
            public UInt32 HardwareID
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This returns the cached hardware id, which is 0 unless the last read covered
                    // 88 bytes.
                    return this.nHardwareID ;
                }//1
            }

            /// <summary>
            /// Retrieves cradle manufacturing related information
            /// </summary>
            public ManufactureInfo Manufacture
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3
                
                    // This returns the object current after the last Get. Reset creates a new one
                    // on every Get.
                    return this.manufactureInfo ;
                }//1
            }
            #endregion
        }

        /// <summary>
        /// Encapsulates unlock led information related functionality for the application
        /// </summary>
        public class UnlockLEDInfo
        {
            #region Innner Class Attributes
            /// <summary>
            /// Represents the LED on duration expressed in milliseconds
            /// </summary>
            internal Int32 nONDuration;

            /// <summary>
            /// Represents the LED off duration expressed in milliseconds
            /// </summary>
            internal Int32 nOFFDuration;
            #endregion
            #region Inner Class Constructors
            /// <summary>
            /// Creates a new inner class object corresponding to the cradle unlock LED
            /// </summary>
            /// <param name="onDuration">LED on duration expressed in milliseconds</param>
            /// <param name="offDuration">LED off duration expressed in milliseconds</param>
            public UnlockLEDInfo(Int32 onDuration, Int32 offDuration)
            {
                this.nONDuration = onDuration;
                this.nOFFDuration = offDuration;
            }
            #endregion

            #region Inner Class Properties
            /// <summary>
            /// Gets/sets the LED on duration
            /// </summary>
            public Int32 OnDuration
            {
                get
                {//1
                    return this.nONDuration ;
                }//1
                set
                {//1
                    this.nONDuration = value ;
                }//1
            }

            /// <summary>
            /// Gets/sets the LED off duration
            /// </summary>
            public Int32 OffnDuration
            {
                get
                {//1
                    return this.nOFFDuration ;
                }//1
                set
                {//1
                    this.nOFFDuration = value ;
                }//1
            }
            #endregion
        }

        /// <summary>
        /// Encapsulates cradle version information related functionality for the application
        /// </summary>
        public class Version
        {
            #region Inner Class Attributes
            /// <summary>
            /// Represents the cradle API version information
            /// </summary>
            internal String szCAPI ;

            /// <summary>
            /// Represents the cradle Driver Interface version information
            /// </summary>
            internal String szDriver ;

            /// <summary>
            /// Represents the cradle firmware version
            /// </summary>
            internal String szFirmware ;

            /// <summary>
            /// Represents the associated cradle object
            /// </summary>
            private Symbol.Cradle.PersonalShopper.Cradle cradle ;
            #endregion

            #region Inner Class Constructors
            /// <summary>
            /// Creates a new inner class object corresponding to the cradle version information
            /// </summary>
            /// <param name="cradle">Associated cradle object</param>
            internal Version(Symbol.Cradle.PersonalShopper.Cradle cradle)
            {
                // Populate version attributes
                Reset() ;

                // Store the cradle object
                this.cradle = cradle ;

                // Get version information
                Get() ;
            }
            #endregion

            #region Inner Class Methods
            /// <summary>
            /// Reset inner class version information attributes
            /// </summary>
            internal void Reset()
            {
                this.szCAPI = "" ;
                this.szDriver = "" ;
                this.szFirmware = "" ;
            }

            /// <summary>
            /// Retrieves the version information
            /// </summary>
            /// <returns>Operation results</returns>
            public Results Get()
            {//1
                // Check whether the object has already been disposed
                if (this.cradle.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // Reset the attributes
                Reset() ;

                // Open the cradle
                if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                {//3
                    // Cradle is not open - attempt to open the cradle
                    Results result = this.cradle.Open() ;
                    if (result != Results.SUCCESS)
                    {//4
                        // Unlike Config.Get and Info.Get, this throws when the open fails. Because
                        // the Cradle constructor calls Get through the Version constructor, an
                        // open failure here makes constructing a Cradle throw.
                        throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                    }//4
                }//3

                // Fill up the version info structure
                CAPIAccess.CradleVersionInfo versionInfo = new CAPIAccess.CradleVersionInfo() ;
                versionInfo.structInfo.dwAllocated = (UInt32)Marshal.SizeOf(
                    typeof(CAPIAccess.CradleVersionInfo)) ;
                versionInfo.structInfo.dwUsed = (UInt32)Marshal.SizeOf(
                    typeof(CAPIAccess.StructInfo)) ;
                versionInfo.dwCAPIVersion = 0;
                versionInfo.dwDriverVersion = 0;    //Driver version
                versionInfo.dwFirmwareVersion = 0;
              
                // Retrieve version information
                Results operationResult = (Results)CAPIAccess.GetCradleVersion(this.cradle.ipCradleInstance, ref versionInfo) ;
                if (operationResult == Results.SUCCESS)
                {//8
                    UInt32 uBytesRead = (versionInfo.structInfo.dwUsed - (UInt32)Marshal.SizeOf(
                        typeof(CAPIAccess.StructInfo))) ; 
                    
                    // Determine version information
                    if (uBytesRead >= 4*sizeof(byte))
                    {//9
                        UInt32 MajorVCAP = 0, MinorVCAP = 0;
                        // The low 16 bits hold the minor version and the high 16 bits hold the
                        // major version. For example, 0x00020005 is formatted as "2.5".
                        MinorVCAP = (((versionInfo.dwCAPIVersion) & 0xffff)) >> 0;    //Determine minor version of CAPI
                        MajorVCAP = (((versionInfo.dwCAPIVersion) & 0xffff0000)) >> 16;    //Determine Major version of CAPI
                        this.szCAPI = Convert.ToString(Convert.ToInt64(MajorVCAP),10) + "."+ Convert.ToString(Convert.ToInt64(MinorVCAP), 10);    //Format the version

                        if (uBytesRead >= 2*4*sizeof(byte))
                        {//10
                            UInt32 MajorVDriver = 0, MinorVDriver = 0;
                            MinorVDriver = (((versionInfo.dwDriverVersion) & 0xffff)) >> 0;    //Determine minor version of Driver
                            MajorVDriver = (((versionInfo.dwDriverVersion) & 0xffff0000)) >> 16;    //Determine Major version of Driver
                            this.szDriver = Convert.ToString(Convert.ToInt64(MajorVDriver),10) + "." + Convert.ToString(Convert.ToInt64(MinorVDriver), 10);    //Format the version

                            if (uBytesRead >= 3*4*sizeof(byte))
                            {//11
                                UInt32 MajorVFirm = 0, MinorVFirm = 0;
                                MinorVFirm = (((versionInfo.dwFirmwareVersion) & 0xffff)) >> 0;    //Determine minor version of Firmware
                                MajorVFirm = (((versionInfo.dwFirmwareVersion) & 0xffff0000)) >> 16;    //Determine Major version of Firmware
                                this.szFirmware = Convert.ToString(Convert.ToInt64(MajorVFirm),10) + "." + Convert.ToString(Convert.ToInt64(MinorVFirm), 10);    //Format the version
                            }//11
                        }//10
                    }//9
                }

              return operationResult;
            }//1
            #endregion

            #region Inner Class Properties
            /// <summary>
            /// Retrieves the cradle API version information
            /// </summary>
            public String CAPI
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3

                    // This returns the cached CAPI version string, which is empty if the last Get
                    // read fewer than 4 payload bytes.
                    return this.szCAPI ;
                }//1
            }
                            
            /// <summary>
            /// Retrieves the cradle Driver Interface version information
            /// </summary>
            public String Driver
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3

                    return this.szDriver ;
                }//1
            }


            /// <summary>
            /// Retrieves the cradle firmware version information
            /// </summary>
            public String Firmware
            {
                get
                {//1
                    // Check whether the object has already been disposed
                    if (this.cradle.m_bDisposed)
                    {//2
                        // Object already disposed
                        throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                    }//2

                    // Open the cradle
                    if (this.cradle.ipCradleInstance == System.IntPtr.Zero)
                    {//3
                        // Cradle is not open - attempt to open the cradle
                        Results result = this.cradle.Open() ;
                        if (result != Results.SUCCESS)
                        {//4
                            throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE, result) ;
                        }//4
                    }//3

                    return this.szFirmware ;
                }//1
            }
            #endregion
        }
        #endregion        

        #region Class Attributes
        /// <summary>
        /// Represents the cradle instance
        /// </summary>
        internal System.IntPtr ipCradleInstance = System.IntPtr.Zero ;

        /// <summary>
        /// Represents the cradle configuration object
        /// </summary>
        internal Cradle.Config config ;

        /// <summary>
        /// Represents the cradle information object
        /// </summary>
        internal Cradle.Info info ;

        /// <summary>
        /// Represents the cradle version information object
        /// </summary>
        internal Cradle.Version version ;

        /// <summary>
        /// Represents the cradle fast charging state
        /// </summary>
        internal bool bFastChargingState;

        /// <summary>
        /// Flag to indicate whether the object has already been disposed 
        /// </summary>
        internal bool m_bDisposed ;
	    #endregion
	    #endregion

		#region Class Constructors
		/// <summary>
		/// Creates a new instance of the class
		/// </summary>
		public Cradle()
		{//1
            // Initialize the cradle configuration attribute
            this.config = new Cradle.Config(this) ;

            // Initialize the cradle information attribute
            this.info = new Cradle.Info(this) ;

            // Initialize the cradle version attribute
            this.version = new Cradle.Version(this) ;

            // Initialize the charging state
            this.bFastChargingState = false;
            
            // Initialize the disposed object flag
            this.m_bDisposed = false ;
		}//1

		/// <summary>
		/// Destructs teh Cradle object
		/// </summary>
		~Cradle()
		{//1
            // Clean up resources
            Dispose(false) ;
		}//1
		#endregion

		#region Class Destructors
        /// <summary>
        /// Clean up service object resources
        /// </summary>
        public void Dispose()
        {//1
            // Clean up service resources
            Dispose(true) ;
        }//1

		/// <summary>
		/// Clean up service object resources
		/// </summary>
		/// <param name="disposing">Clean up shall be performed synchronously</param>
		private void Dispose(bool disposing)
		{//1
            // Check whether the object has previously already been disposed
            if (!this.m_bDisposed)
            {//2
                // Close the cradle
                if (ipCradleInstance != System.IntPtr.Zero)
                {//3
                    // Close runs before m_bDisposed is set because Close throws once the flag is
                    // true. Setting the flag first would make Dispose throw.
                    this.Close();
                }//3

                // Indicate that object has been disposed
                this.m_bDisposed = true ;
            }//2
        }//1
		#endregion

		#region Class Methods
		/// <summary>
		/// Opens the cradle
		/// </summary>
		/// <returns>Operation results</returns>
		internal Results Open()
		{//1
            // Check whether the object has already been disposed
            if (this.m_bDisposed)
            {//2
                // Object already disposed
                throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
            }//2

            // Open the cradle
            return (Results)CAPIAccess.CradleOpen(ref this.ipCradleInstance);
		}//1

		/// <summary>
		/// Closes the cradle
		/// </summary>
		/// <returns>Operation results</returns>
		internal Results Close()
		{//1
            // Check whether the object has already been disposed
            if (this.m_bDisposed)
            {//2
                // Object already disposed
                throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
            }//2

            // Close the cradle
            Results result = (Results)CAPIAccess.CradleClose(ipCradleInstance);
            if (result == Results.SUCCESS)
            {//2
                // The handle is cleared only when the close succeeds. On failure it stays
                // non-zero, but Dispose still marks the object disposed, so the close is not tried
                // again.
                ipCradleInstance = System.IntPtr.Zero;
            }
            return result;
		}//1

        /// <summary>
        /// Unlock the battery
        /// </summary>
        /// <param name="timeout">Time to wait for unlock,in milliseconds</param>
        /// <param name="unlockLEDInfo">LED unlock ON and OFF duration</param>
        /// <returns>Operation results</returns>
        public Results Unlock(
            Int32 timeout,
            Cradle.UnlockLEDInfo unlockLEDInfo)
        {//2
            // Check whether the object has already been disposed
            if (this.m_bDisposed)
            {//3
                // Object already disposed
                throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
            }//3

            // Check whether the cradle instance is open
            if (ipCradleInstance == System.IntPtr.Zero)
            {//4
                // Open the cradle instance
                Results result = Open();
                if (result != Results.SUCCESS)
                {//5
                    // Unlock reports an open failure as a result, while the property accessors
                    // throw for the same failure.
                    return result;
                }//5
            }//4

            // Prepare the LED to notify during unlock
            if (unlockLEDInfo != null)
            {//6
                // Prepare the unlock LED configuration
                CAPIAccess.CradleUnlockLEDInfo unlockLEDConfiguration = new CAPIAccess.CradleUnlockLEDInfo();
                unlockLEDConfiguration.structInfo.dwAllocated = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.CradleUnlockLEDInfo));
                // The LED structure is fully filled by the caller, so dwUsed equals dwAllocated.
                unlockLEDConfiguration.structInfo.dwUsed = (UInt32)Marshal.SizeOf(typeof(CAPIAccess.CradleUnlockLEDInfo));
                // Negative durations, like a negative timeout, become very large unsigned values
                // after the cast.
                unlockLEDConfiguration.dwOnDuration = (UInt32)unlockLEDInfo.nONDuration;
                unlockLEDConfiguration.dwOffDuration = (UInt32)unlockLEDInfo.nOFFDuration;

                // Request Unlock
                return (Results)CAPIAccess.CradleUnlock(this.ipCradleInstance, (UInt32)timeout, ref unlockLEDConfiguration);
            }//6
            else
            {//7
                // Request Unlock without LED information
                IntPtr ipDummyLEDInfo = System.IntPtr.Zero;
                // Without LED settings, the call goes through the CradleUnlock form that takes an
                // IntPtr by reference. A zero IntPtr is passed in place of the LED structure.
                return (Results)CAPIAccess.CradleUnlock(this.ipCradleInstance, (UInt32)timeout, ref ipDummyLEDInfo);
            }//7
        }//2
		#endregion

		#region Class Properties
        /// <summary>
        /// Provide access to the cradle configuration object
        /// </summary>
        public Cradle.Config CradleConfig
        {
            get
            {//1
                // Check whether the object has already been disposed
                if (this.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                // The same Config object is created once in the constructor and returned every
                // time. Its values come from construction or from the latest Get.
                return this.config ;
            }//1
        }

        /// <summary>
        /// Provide access to the cradle information object
        /// </summary>
        public Cradle.Info CradleInfo
        {
            get
            {//1
                // Check whether the object has already been disposed
                if (this.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                return this.info ;
            }//1
        }

        /// <summary>
        /// Provide access to the cradle version object
        /// </summary>
        public Cradle.Version CradleVersion
        {
            get
            {//1
                // Check whether the object has already been disposed
                if (this.m_bDisposed)
                {//2
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS) ;
                }//2

                return this.version ;
            }//1
        }

        /// <summary>
        /// Determines or sets whether fast charging is running 
        /// (while the portable device is docked in the cradle).
        /// </summary>
        public bool FastChargingState
        {
            get
            {
                // Check whether the object has already been disposed
                if (this.m_bDisposed)
                {
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS);
                }

                // Check whether the cradle instance is open
                if (ipCradleInstance == System.IntPtr.Zero)
                {
                    // Open the cradle instance
                    Results result = Open();
                    if (result != Results.SUCCESS)
                    {
						throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE,result);
				    }
                }

                // Check the fast charging state
                Results operationResult = (Results)CAPIAccess.GetCradleFastChargeState(this.ipCradleInstance,
                                                                                       ref this.bFastChargingState);
                if (operationResult != Results.SUCCESS)
                {
                    throw new OperationFailureException(Resources.FAILURE_GETTING_FAST_CHARGING,operationResult);
                }

                return this.bFastChargingState;
            }
            set
            {
                // Check whether the object has already been disposed
                if (this.m_bDisposed)
                {
                    // Object already disposed
                    throw new InvalidUsageException(Resources.DISPOSED_OBJECT_ACCESS);
                }

                // Check whether the cradle instance is open
                if (ipCradleInstance == System.IntPtr.Zero)
                {
                    // Open the cradle instance
                    Results result = Open();
                    if (result != Results.SUCCESS)
                    {
						throw new OperationFailureException(Resources.FAILURE_OPENING_CRADLE,result);
					}
                }

                // Invoke the set API
                Results operationResult = (Results)CAPIAccess.SetCradleFastChargeState(this.ipCradleInstance,
                                                                                       value);
                if (operationResult != Results.SUCCESS)
                {
                    throw new OperationFailureException(Resources.FAILURE_SETTING_FAST_CHARGING,operationResult);
                }

                // The cached state changes only after the cradle has accepted the new value. A
                // failed set throws and leaves the previous state.
                this.bFastChargingState = value;
            }
        }
        #endregion
    }
}
