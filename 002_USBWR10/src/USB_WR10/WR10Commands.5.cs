using System.Windows.Forms;
using HidSharp;
using USB_WR10;
using System.IO.Ports;
using System.Runtime.InteropServices;
namespace USB_WR10
{
	public partial class WR10Commands
	{
        #region ErrorList
        public partial class Error_File
        {
            /// <summary>
            /// Values mirror the instrument's error codes, so changing one breaks decoding of
            /// replies. Codes that look alike stay distinct: ERROR_TIME_OUT is 0x17 and
            /// ERROR_TIMEOUT is 0x61.
            /// </summary>
            public static int ErrNone = 0x00;
            
            public static int ERROR_READ_DFLASH = 0x08;
            public static int ERROR_WRITE_DFLASH = 0x09;
            public static int ERROR_FILE_NOT_FOUND = 0x0A;
            public static int ERROR_MAX_NOF = 0x0B;
            public static int ERROR_MAX_NOUC = 0x0C;
            public static int ERROR_REPETITIVE_FILE_NAME = 0x0D;
            public static int ERROR_EMPTY_FILE_PROPERTY_NOT_FOUND = 0x0E;
            public static int ERROR_EMPTY_CLUSTER_NOT_FOUND = 0x0F;
            public static int ERROR_FILE_IS_OPEN = 0x10;
            public static int ERROR_FILE_ISNOT_OPEN = 0x11;
            public static int ERROR_EOF_OCCURED = 0x12;
            public static int ERROR_HARD_FULL = 0x13;
            public static int ERROR_CLUSTER_XOR = 0x14;
            public static int ERROR_DELETE_FILE = 0x15;
            /// <summary>
            /// This code and InvalidFileName_Len (0x3EE) are above 0xFF, so a single reply byte can
            /// never carry them.
            /// </summary>
            public static int InvalidFileName_Empty = 0x3F8;
            public static int ERROR_FILE_IS_EMPTY = 0x16;
            public static int ERROR_TIME_OUT = 0x17;
            public static int ERROR_FATAL = 0x63;
            public static int ERROR_PARAMETER = 0x64;
            public static int InvalidFileName_Len = 0x3EE;
            public static int ERROR_DFLASH_TIMEOUT = 0x18;
            public static int ERROR_DFLASH_BUSY_TIMEOUT = 0x19;
            public static int ERROR_DFLASH_WRITE = 0x1A;
            public static int ERROR_DFLASH_ERASE = 0x1B;
            
            public static int ERROR_FLASH_WRITE = 0x05;
            public static int ERROR_NORESPONSE = 0x5F;
            public static int ERROR_FRAME = 0x60;
            public static int ERROR_TIMEOUT = 0x61;
            public static int ERROR_START_DOWNLOAD_NOT_RECEIVED = 0x62;
            public static int ERROR_SERIAL_FRAME = 0x65;
            public static int ERROR_SERIAL_CHECKSUM = 0x66;
            public static int ERROR_SERIAL_COMMAND = 0x67;
            
        }
        #endregion ErrorList

        #region Structures
        /// <summary>
        /// With Pack = 1 these fields take 4 + 4 + 2 + 8 = 18 bytes; reordering or retyping them
        /// moves every later offset.
        /// </summary>
        public class test_setting_type
        {
            public int _int1 = 0;
            public int _int2 = 0;
            public short _short1 = 0;
            public long _long1 = 0;
        }

        public class transformer_test_type
        {
            public int _mint1 = 0;
            public int _mint2 = 0;
        }
 
		/// <summary>
		/// Sequential layout with Pack = 1 means field order and declared types alone fix the byte
		/// offsets, with no padding between fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class Wr10_report_type
        {
            public test_setting_type setting;
            public transformer_test_type test;

            /// <summary>
            /// Builds and returns a new instance and leaves this one unchanged. The array must be
            /// at least the marshaled size of the type.
            /// </summary>
            public Wr10_report_type FromBytes(byte[] bytes)
            {
                // Pinning stops the garbage collector from moving the array while its raw address
                // is read.
                var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                var theStructure = (Wr10_report_type)Marshal.PtrToStructure(
                                        handle.AddrOfPinnedObject(), typeof(Wr10_report_type));
                // The copy is already complete here, so the pin can be released.
                handle.Free();
                return theStructure;
            }
        }

        #endregion Structures	
    }
}
