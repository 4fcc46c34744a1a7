/*
 * Status codes for the native cradle calls, stored as unsigned values. SUCCESS is zero; each error
 * member ORs the fixed prefix 0xA0000000 with a small index, so ERROR_BUSY is 0xA0000000 | 0x23 =
 * 0xA0000023. The trailing comment on each line gives that index in hex. Generic errors use
 * indices 0x01 to 0x19, and device errors start a second block at 0x20, leaving 0x1A to 0x1F
 * unassigned.
 */
using System;

namespace Symbol.Cradle.PersonalShopper
{
    /// <summary>
    /// The following enumeration defines the result codes returned
    /// by the CAPIAccess class.
    /// </summary>
    public enum Results : UInt32
    {
        /// <summary>
        /// The only member without the prefix, so a status of zero is the only value here that is
        /// not an error.
        /// </summary>
        SUCCESS = 0x00000000,//0

        // All error codes have MSB set, and status codes have it cleared
        ERROR = (0xA0000000 | 0x00000001),//1

        ERROR_ALREADYINITIALIZED = (0xA0000000 | 0x00000002),//2

        ERROR_CREATEEVENTFAILED = (0xA0000000 | 0x00000003),//3

        ERROR_INVALIDINSTANCE = (0xA0000000 | 0x00000004),//4

        ERROR_NOTENOUGHMEMORY = (0xA0000000 | 0x00000005),//5

        ERROR_NOTINITIALIZED = (0xA0000000 | 0x00000006),//6

        ERROR_INVALIDDVCCONTEXT = (0xA0000000 | 0x00000007),//7

        ERROR_INVALIDOPNCONTEXT = (0xA0000000 | 0x00000008),//8

        ERROR_CANTREADREGVALUE = (0xA0000000 | 0x00000009),//9

        ERROR_CANTOPENREGKEY = (0xA0000000 | 0x0000000A),//A

        ERROR_INVALIDIOCTRL = (0xA0000000 | 0x0000000B),//B

        ERROR_NULLPTR = (0xA0000000 | 0x0000000C),//C

        ERROR_BADSTRUCTINFO = (0xA0000000 | 0x0000000D),//D

        ERROR_PARAMMISSING = (0xA0000000 | 0x0000000E),//E

        ERROR_BUFFERTOOSMALL = (0xA0000000 | 0x0000000F),//F

        ERROR_CRAD_MISSINGFIELD = (0xA0000000 | 0x00000010),//10

        ERROR_INVALIDHANDLE = (0xA0000000 | 0x00000011),//11

        ERROR_INVALIDPARAM = (0xA0000000 | 0x00000012),//12

        ERROR_INVALIDDEVICENAME = (0xA0000000 | 0x00000013),//13

        ERROR_NOTSUPPORTED = (0xA0000000 | 0x00000014),//14

        ERROR_INVALIDCONFIGTYPE = (0xA0000000 | 0x00000015),//15

        ERROR_EXCEPTION = (0xA0000000 | 0x00000016),//16

        ERROR_WIN32ERROR = (0xA0000000 | 0x00000017),//17

        ERROR_OUTPUTTIMEOUT = (0xA0000000 | 0x00000018),//18

        /// <summary>
        /// Last generic index; its trailing 19 is hex, so the index is twenty-five in decimal.
        /// </summary>
        ERROR_WRITECMDFAIL = (0xA0000000 | 0x00000019),//19


        /*
         * Device specific Errors
         */
        ERROR_NOTCONNECTED = (0xA0000000 | 0x00000020),//20

        ERROR_JUNKDATA = (0xA0000000 | 0x00000021),//21

        ERROR_IOCTL_ERROR = (0xA0000000 | 0x00000022),//22

        ERROR_BUSY = (0xA0000000 | 0x00000023),//23

        ERROR_DISB_CHRG_FAILED = (0xA0000000 | 0x00000024),//24

        ERROR_ALREADY_UNLOCKED = (0xA0000000 | 0x00000025),//25

        ERROR_INVALID_PASSWORD = (0xA0000000 | 0x00000026),//26

        /// <summary>
        /// Highest index in use, 0x27, giving the value 0xA0000027.
        /// </summary>
        ERROR_OUTSIDE_CRADLE = (0xA0000000 | 0x00000027),//27
    }
}
