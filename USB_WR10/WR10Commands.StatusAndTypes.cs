/*
 * Declares the shared WR10Commands state (frame offsets, firmware slot addresses, buffer sizes),
 * parses status files read from the instrument into display strings, converts dates to the Persian
 * calendar, and defines the report record types and error code tables. The three status readers
 * all call ReadFileBulk with a null byte array and the ErrNom reference. They parse only when
 * ErrNom comes back equal to Error_Response.ErrNone. Parsing reads fixed byte ranges as characters
 * holding hex digits and reformats them as year/month/day or hh:mm:ss text, returned through ref
 * parameters. The Pack=1 sequential classes map raw bytes onto their fields in declared order
 * through FromBytes.
 */
using System;
using System.Windows.Forms;

using HidSharp;


using System.Runtime.InteropServices;

using System.Linq;
using System.Data.SqlClient;

using Microsoft.VisualBasic;

using System.Globalization;

namespace USB_WR10
{
    /// <summary>
    /// For receiving and sending commands
    /// </summary>
    public partial class WR10Commands
    {
        /// <summary>
        /// The three slot start addresses are evenly spaced: 0x38000 - 0x10000 and 0x60000 -
        /// 0x38000 are both 0x28000, which is 163840 bytes per slot.
        /// </summary>
        private int up1_start_address = 0x10000;
        private int up2_start_address = 0x38000;
        private int up3_start_address = 0x60000;
        /// <summary>
        /// Single-letter status codes. The trailing comments name the matching constants they
        /// mirror, so keep the letters in step with those.
        /// </summary>
        private char up_status_Deleted = 'D';//APPLICATION_UPDATE.APP_STATUS_DELETED
        private char up_status_Valid = 'V';//APPLICATION_UPDATE.APP_STATUS_VALID
        private char up_status_Inactive = 'I';//APPLICATION_UPDATE.APP_STATUS_INACTIVE
        private byte Header_H11 = 0x11;
        private byte Terminator_H11 = 0x22;
        /// <summary>
        /// The command-frame offsets below run from 0 (header) to 8 (terminator), which accounts
        /// for exactly the 9 bytes given here.
        /// </summary>
        private byte constant_command_frame_len = 0x09;//out
        private byte constant_response_len = 0x0a;//in
        private byte response_frame_data_offset = 0x08;//in
        /// <summary>
        /// Offsets are byte positions within one frame. The checksum and data offsets share the
        /// value 7 because, per their comments, one applies only to command frames and the other
        /// only to response frames.
        /// </summary>
        private byte frame_length_offset = 0x01;
        private byte frame_node_id_offset = 0x03;
        private byte frame_command_code_offset = 0x05;
        private byte frame_data_offset = 0x07;//only in response frame
        private byte frame_checksum_offset = 0x07;//only in cammand frame
        private byte frame_terminator_offset = 0x08;//only in cammand frame

        byte F_Len = 19;

        HidStream stream;
        private byte frame_header_offset = 0x00;
        private int Def_NodeID = 0;
        int total_received_packet = 0;

        /// <summary>
        /// A new device loader is created for every WR10Commands instance, not shared between them.
        /// </summary>
        HidSharp.HidDeviceLoader loader = new HidSharp.HidDeviceLoader();
        public WR10Commands()
        {
            

        }
        /// <summary>
        /// Public and per instance, so callers can change the read and write timeouts on one
        /// command object without affecting others.
        /// </summary>
        public int ReadTimeOut = 5000;
        public int WriteTimeOut = 5000;


        /// <summary>
        /// Static, so the value is shared by every instance. 20 * 1024 + 500 = 20980, which leaves
        /// 500 bytes above the 20480-byte maxPacketSize below.
        /// </summary>
        public static int BufferSize = 20 * 1024 + 500;
        int maxPacketSize = 20 * 1024;
        /// <summary>
        /// Static and public: assigning it changes the cluster size seen by all instances. 0x100 is
        /// 256 bytes.
        /// </summary>
        public static int cluster_data_len = 0x100;//size of each cluster
        int packet_Size = 64;



        /// <summary>
        /// Reads the same byte ranges as PowerOffStatus but with no try blocks. The first short
        /// Data or non-hex field throws out to the caller, and the ref outputs already rebuilt keep
        /// their new values while the later ones stay untouched.
        /// </summary>
        public void PowerOffStatus_Old(HidSharp.HidDevice device , string FileName, int fileSize, ref string TypeOfPowerOff, ref string DateUser, ref string TimeUser, ref string DateAPF, ref string TimeAPF, ref string DateLP, ref string TimeLP, ref int ErrNom)
        {
            byte[] Data = null;

            // Data starts as null and ErrNom is passed by reference, so the result of ReadFileBulk
            // decides whether any parsing happens.
            ReadFileBulk(device , FileName, fileSize, ref Data, ref ErrNom);

            // On any other error code all ref outputs are left exactly as the caller passed them.
            if (ErrNom == Error_Response.ErrNone)
            {
                int Y, M, d, h, m, s;
                //'********
                for (int i = 19; i <= 26; i++)
                {
                    // Bytes 19 through 26 give eight characters. They are appended to whatever
                    // DateUser already holds, so the Substring offsets below assume the caller
                    // passes it in empty or null.
                    DateUser = DateUser + Strings.Chr(Data[i]);
                }

                // The eight characters are four hex digits of year, two of month and two of day.
                // For example, a month field of "0C" parses to 12 and a day field of "09" parses
                // to 9.
                Y = System.Convert.ToInt32(DateUser.Substring(0, 4), 16);
                M = System.Convert.ToInt32(DateUser.Substring(4, 2), 16);
                d = System.Convert.ToInt32(DateUser.Substring(6, 2), 16);

                // Month and day are zero-padded to two digits but the year is not, so a parsed day
                // of 9 prints as "09".
                DateUser = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));

                //'********
                for (int i = 27; i <= 32; i++)
                {
                    // Bytes 27 through 32 give six hex characters for hours, minutes and seconds,
                    // again appended to the incoming TimeUser.
                    TimeUser = TimeUser + Strings.Chr(Data[i]);
                }

                // Worked example: the text "0A1E2D" yields h = 10, m = 30 and s = 45, which the
                // next line formats as "10:30:45".
                h = System.Convert.ToInt32(TimeUser.Substring(0, 2), 16);
                m = System.Convert.ToInt32(TimeUser.Substring(2, 2), 16);
                s = System.Convert.ToInt32(TimeUser.Substring(4, 2), 16);

                TimeUser = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));


                //'********
                for (int i = 38; i <= 45; i++)
                {
                    // The second date/time pair starts at byte 38, so bytes 33 through 37 are not
                    // read. The layout is the same eight date characters followed by six time
                    // characters.
                    DateAPF = DateAPF + Strings.Chr(Data[i]);
                }

                Y = System.Convert.ToInt32(DateAPF.Substring(0, 4), 16);
                M = System.Convert.ToInt32(DateAPF.Substring(4, 2), 16);
                d = System.Convert.ToInt32(DateAPF.Substring(6, 2), 16);

                DateAPF = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                //'********
                for (int i = 46; i <= 51; i++)
                {
                    TimeAPF = TimeAPF + Strings.Chr(Data[i]);
                }


                h = System.Convert.ToInt32(TimeAPF.Substring(0, 2), 16);
                m = System.Convert.ToInt32(TimeAPF.Substring(2, 2), 16);
                s = System.Convert.ToInt32(TimeAPF.Substring(4, 2), 16);

                TimeAPF = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));
                //'********
                for (int i = 57; i <= 64; i++)
                {
                    // The third pair uses bytes 57 through 64 for the date and 65 through 70 for
                    // the time, with the same hex layout as the first two.
                    DateLP = DateLP + Strings.Chr(Data[i]);
                }


                Y = System.Convert.ToInt32(DateLP.Substring(0, 4), 16);
                M = System.Convert.ToInt32(DateLP.Substring(4, 2), 16);
                d = System.Convert.ToInt32(DateLP.Substring(6, 2), 16);

                DateLP = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                //'********
                for (int i = 65; i <= 70; i++)
                {
                    TimeLP = TimeLP + Strings.Chr(Data[i]);
                }

                h = System.Convert.ToInt32(TimeLP.Substring(0, 2), 16);
                m = System.Convert.ToInt32(TimeLP.Substring(2, 2), 16);
                s = System.Convert.ToInt32(TimeLP.Substring(4, 2), 16);

                TimeLP = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));

                // A single byte at index 90 becomes a one-character string. Nothing here validates
                // its value.
                TypeOfPowerOff = Strings.Chr(Data[90]).ToString();


                //'********

            }//if (ErrNom == Error_Response.ErrNone)

        }

        /// <summary>
        /// Each field is parsed in its own try block, so one bad field does not stop the others. A
        /// failure after some characters were appended leaves that output holding the raw appended
        /// text, or part of it, instead of the formatted value.
        /// </summary>
        public void PowerOffStatus(HidSharp.HidDevice device, string FileName, int fileSize, ref string TypeOfPowerOff, ref string DateUser, ref string TimeUser, ref string DateAPF, ref string TimeAPF, ref string DateLP, ref string TimeLP, ref int ErrNom)
        {
            byte[] Data = null;

            ReadFileBulk(device, FileName, fileSize, ref Data, ref ErrNom);

            // When ErrNom is not ErrNone, nothing is parsed and every ref output keeps the
            // caller's value.
            if (ErrNom == Error_Response.ErrNone)
            {
                int Y, M, d, h, m, s;
                //'********
                try
                {
                    // If Data is shorter than 27 bytes, the indexing throws inside this loop and
                    // the catch below swallows it.
                    for (int i = 19; i <= 26; i++)
                    {
                        DateUser = DateUser + Strings.Chr(Data[i]);
                    }

                    Y = System.Convert.ToInt32(DateUser.Substring(0, 4), 16);
                    M = System.Convert.ToInt32(DateUser.Substring(4, 2), 16);
                    d = System.Convert.ToInt32(DateUser.Substring(6, 2), 16);

                    // Only reached when all three hex parses succeed. Otherwise the catch leaves
                    // DateUser as the concatenated characters.
                    DateUser = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                }
                catch
                {

                }
                //'********
                try
                {
                    // The time field follows the same pattern: six hex characters from bytes 27 to
                    // 32, formatted as hh:mm:ss.
                    for (int i = 27; i <= 32; i++)
                    {
                        TimeUser = TimeUser + Strings.Chr(Data[i]);
                    }

                    h = System.Convert.ToInt32(TimeUser.Substring(0, 2), 16);
                    m = System.Convert.ToInt32(TimeUser.Substring(2, 2), 16);
                    s = System.Convert.ToInt32(TimeUser.Substring(4, 2), 16);

                    TimeUser = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));
                }
                catch
                {

                }

                //'********
                try
                {
                    // The date fields for the APF and LP pairs reuse the Y, M and d locals. Each
                    // block assigns them before use, so values from an earlier block never leak
                    // into a later one.
                    for (int i = 38; i <= 45; i++)
                    {
                        DateAPF = DateAPF + Strings.Chr(Data[i]);
                    }

                    Y = System.Convert.ToInt32(DateAPF.Substring(0, 4), 16);
                    M = System.Convert.ToInt32(DateAPF.Substring(4, 2), 16);
                    d = System.Convert.ToInt32(DateAPF.Substring(6, 2), 16);

                    DateAPF = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                }
                catch
                {

                }
                //'********
                try
                {
                    for (int i = 46; i <= 51; i++)
                    {
                        TimeAPF = TimeAPF + Strings.Chr(Data[i]);
                    }


                    h = System.Convert.ToInt32(TimeAPF.Substring(0, 2), 16);
                    m = System.Convert.ToInt32(TimeAPF.Substring(2, 2), 16);
                    s = System.Convert.ToInt32(TimeAPF.Substring(4, 2), 16);

                    TimeAPF = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));
                }
                catch
                {

                }
                //'********
                try
                {
                    for (int i = 57; i <= 64; i++)
                    {
                        DateLP = DateLP + Strings.Chr(Data[i]);
                    }


                    Y = System.Convert.ToInt32(DateLP.Substring(0, 4), 16);
                    M = System.Convert.ToInt32(DateLP.Substring(4, 2), 16);
                    d = System.Convert.ToInt32(DateLP.Substring(6, 2), 16);

                    DateLP = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                }
                catch
                {

                }
                //'********
                try
                {
                    for (int i = 65; i <= 70; i++)
                    {
                        TimeLP = TimeLP + Strings.Chr(Data[i]);
                    }

                    h = System.Convert.ToInt32(TimeLP.Substring(0, 2), 16);
                    m = System.Convert.ToInt32(TimeLP.Substring(2, 2), 16);
                    s = System.Convert.ToInt32(TimeLP.Substring(4, 2), 16);

                    TimeLP = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));
                }
                catch
                {

                }
                // A Data array of 90 bytes or fewer leaves TypeOfPowerOff unchanged instead of
                // throwing.
                try
                {
                    TypeOfPowerOff = Strings.Chr(Data[90]).ToString();
                }
                catch
                {
                }


                //'********

            }//if (ErrNom == Error_Response.ErrNone)

        }
        /// <summary>
        /// Parses an error record from the same kind of status file. It reads a hex date at bytes
        /// 95 to 102, a hex time at 103 to 108, and a three-character code at 109 to 111. The code
        /// is then split into four 0/1 flags returned through ref ints.
        /// </summary>
        public void ErrorsOffStatus(HidSharp.HidDevice device, string FileName, int fileSize, ref string CharErr, ref string DateErr, ref string TimeErr, ref int ErrNom, ref int WifiErr, ref int FlashErr, ref int RTCErr, ref int LowPowerLowErr)
        {
            byte[] Data = null;

            ReadFileBulk(device, FileName, fileSize,ref Data,ref ErrNom);

            if (ErrNom == Error_Response.ErrNone)
            {
                int Y, M, d, h, m, s;
                //'********
                try
                {
                    // Same hex layout as the power-off dates: four year digits, then two month
                    // digits and two day digits, appended to the incoming DateErr.
                    for (int i = 95; i <= 102; i++)
                    {
                        DateErr = DateErr + Strings.Chr(Data[i]);
                    }

                    Y = System.Convert.ToInt32(DateErr.Substring(0, 4), 16);
                    M = System.Convert.ToInt32(DateErr.Substring(4, 2), 16);
                    d = System.Convert.ToInt32(DateErr.Substring(6, 2), 16);

                    DateErr = System.Convert.ToString(Y) + "/" + System.Convert.ToString(M.ToString("00")) + "/" + System.Convert.ToString(d.ToString("00"));
                }
                catch
                {
                }

                //'********
                try
                {
                    // The six hex characters become hh:mm:ss in the same way as the power-off
                    // times.
                    for (int i = 103; i <= 108; i++)
                    {
                        TimeErr = TimeErr + Strings.Chr(Data[i]);
                    }

                    h = System.Convert.ToInt32(TimeErr.Substring(0, 2), 16);
                    m = System.Convert.ToInt32(TimeErr.Substring(2, 2), 16);
                    s = System.Convert.ToInt32(TimeErr.Substring(4, 2), 16);

                    TimeErr = System.Convert.ToString(h.ToString("00")) + ":" + System.Convert.ToString(m.ToString("00")) + ":" + System.Convert.ToString(s.ToString("00"));
                }
                catch
                {
                }
                //'********
                try
                {
                    // Unlike the date and time outputs, CharErr is replaced rather than appended.
                    // If this line throws, CharErr keeps the caller's value, and the flag block
                    // below parses that value instead.
                    CharErr = Strings.Chr(Data[109]).ToString() + Strings.Chr(Data[110]).ToString() + Strings.Chr(Data[111]).ToString();
                }
                catch
                {
                }

                //'********
                try
                {
                    // CharErr is parsed as a decimal number, not hex, then written in base 2 and
                    // left-padded to four digits. For example, "005" becomes 5, then "101", then
                    // "0101".
                    string Bits = Convert.ToString(System.Convert.ToInt32(CharErr), 2).ToString().PadLeft(4, '0');
                    // The flags come from the last four binary digits, lowest bit first. With
                    // "0101", WifiErr = 1, FlashErr = 0, RTCErr = 1 and LowPowerLowErr = 0. Values
                    // of 16 or more produce a longer string, and only its low four bits are read.
                    WifiErr = System.Convert.ToInt32(Bits.Substring(Bits.Length - 1, 1));
                    FlashErr = System.Convert.ToInt32(Bits.Substring(Bits.Length - 2, 1));
                    RTCErr = System.Convert.ToInt32(Bits.Substring(Bits.Length - 3, 1));
                    LowPowerLowErr = System.Convert.ToInt32(Bits.Substring(Bits.Length - 4, 1));
                }
                catch
                {
                }


            }//if (ErrNom == Error_Response.ErrNone)
        }
        /// <summary>
        /// Parses the text with DateTime.Parse, which follows the current culture and throws on
        /// unparseable input. It then reads year, month and day from PersianCalendar.
        /// </summary>
        public string gregorianToShamsi(string input)
        {
            DateTime date =DateTime.Parse( input);

            PersianCalendar p = new PersianCalendar();
            // Month and day are padded to two digits, so Persian month 7 and day 3 come out as
            // "/07/03".
            string output = string.Format("{0}/{1}/{2}",
                    p.GetYear(date),
                    p.GetMonth(date).ToString().PadLeft(2, '0'),
                    p.GetDayOfMonth(date).ToString().PadLeft(2, '0'));

            return output;

        }
        /// <summary>
        /// Returns the picker's current value. If reading it throws, the message is shown and the
        /// current local time is returned instead.
        /// </summary>
        private DateTime getGregorianDate(DateTimePicker mainInput)
        {
            try
            {
                return mainInput.Value;
            }
            catch (Exception ex)//if error then return today
            {
                MessageBox.Show(ex.Message);
                return System.DateTime.Now;

            }

        }
        /// <summary>
        /// Same conversion as gregorianToShamsi except month and day are not padded, so month 7 and
        /// day 3 give "/7/3". Callers that compare or sort these strings must not mix the two
        /// forms.
        /// </summary>
        public string ToShamsi(string input)
        {
            DateTime date = DateTime.Parse(input);

            PersianCalendar p = new PersianCalendar();
            string output = string.Format("{0}/{1}/{2}",
                    p.GetYear(date),
                    p.GetMonth(date),
                    p.GetDayOfMonth(date));

            return output;

        }

        /// <summary>
        /// Holds three index values with the names as they stand. month_StatInex has no
        /// initializer, so the set is 0, 1 and 2.
        /// </summary>
        public class report_type_index
        {
            public int month_StatInex;
            public int day_StatInex = 1;
            public int hour_StatInex = 2;

        }

        /// <summary>
        /// The report records and the raw bytes are two separate arrays.
        /// </summary>
        public class USB_report_type
        {
            /// <summary>
            /// The array only reserves 1000 slots. Every element is null until assigned, since
            /// complete_report_type is a class.
            /// </summary>
            public complete_report_type[] strct = new complete_report_type[1000];
            public byte[] array = new byte[(8 * 12500)];//100 KB

        }

        /// <summary>
        /// With sequential layout and Pack = 1 there is no padding, so the marshaled size is 4 + 4
        /// + 2 + 8 = 18 bytes in declared field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class MyData_st
        {

            public int _int1;

            public int _int2;
            
            public short _short1;
            

            public long _long1;

            //this is just for explain about memory run
            public MyData_st FromBytes(byte[] bytes)
            {
                // The array is pinned so its address stays fixed while PtrToStructure copies from
                // it. The input must hold at least the 18 marshaled bytes, read in the machine's
                // native byte order.
                GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                MyData_st data = (MyData_st)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(MyData_st));
                // Freeing right after the copy is correct because PtrToStructure builds a new
                // managed object, so the returned data does not depend on the pinned buffer.
                gcHandle.Free();
                return data;
            }


        }


        /// <summary>
        /// Field declaration order here is the byte order of the record. With Pack = 1 each field
        /// follows the previous one with no gaps, so moving, adding or retyping any field shifts
        /// every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class report_type_WR
        {

            /// <summary>
            /// The attribute applies to every name in this declaration, so each of the four arrays
            /// is a fixed 21-element block placed in the order name, location, sn, manufacturer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            public char[] name, location, sn, manufacturer;
            byte _material;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] nominal_tap;
            /// <summary>
            /// Single-byte fields sit back to back. The short, int and ushort fields that follow
            /// land on whatever offset these bytes produce, with no alignment padding.
            /// </summary>
            byte _number_of_taps, _vector, _hv_amper, _lv_amper, _tc_time, _set_tap, _tc_type, _obj_tmp_type, _num_of_windings;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] taps_of_windings;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public char[] windings_names;
            byte _stability_time, _stability_percent, _reserve1;
            short _manual_temp, _ref_temp;
            byte _reserve2, _reserve3;
            int _time_out;
            byte _second, _minute, _hour, _day, _month, _reserve4;
            ushort _year;

            /// <summary>
            /// Each of these five arrays is a fixed block of 120 Int16 values, placed one after
            /// another in the order listed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
            public Int16[] diff, temp, time, slope, ripple;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
            public int[] voltage;

            /// <summary>
            /// Three more fixed blocks of 120 ints follow voltage, in the order current, r_meas,
            /// r_corr.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
            public int[] current, r_meas, r_corr;


            /// <summary>
            /// The properties below are plain get/set wrappers over the private layout fields. They
            /// add no conversion or checks, and properties do not affect the marshaled layout.
            /// </summary>
            public byte material
            {
                get
                {
                    return this._material;
                }
                set
                {
                    this._material = value;
                }
            }
            public byte number_of_taps
            {
                get
                {
                    return this._number_of_taps;
                }
                set
                {
                    this._number_of_taps = value;
                }
            }
            public byte vector
            {
                get
                {
                    return this._vector;
                }
                set
                {
                    this._vector = value;
                }
            }
            public byte hv_amper
            {
                get
                {
                    return this._hv_amper;
                }
                set
                {
                    this._hv_amper = value;
                }
            }
            public byte lv_amper
            {
                get
                {
                    return this._lv_amper;
                }
                set
                {
                    this._lv_amper = value;
                }
            }
            public byte tc_time
            {
                get
                {
                    return this._tc_time;
                }
                set
                {
                    this._tc_time = value;
                }
            }
            public byte set_tap
            {
                get
                {
                    return this._set_tap;
                }
                set
                {
                    this._set_tap = value;
                }
            }
            public byte tc_type
            {
                get
                {
                    return this._tc_type;
                }
                set
                {
                    this._tc_type = value;
                }
            }
            public byte obj_tmp_type
            {
                get
                {
                    return this._obj_tmp_type;
                }
                set
                {
                    this._obj_tmp_type = value;
                }
            }
            public byte num_of_windings
            {
                get
                {
                    return this._num_of_windings;
                }
                set
                {
                    this._num_of_windings = value;
                }
            }


            public byte stability_time
            {
                get
                {
                    return this._stability_time;
                }
                set
                {
                    this._stability_time = value;
                }
            }
            public byte stability_percent
            {
                get
                {
                    return this._stability_percent;
                }
                set
                {
                    this._stability_percent = value;
                }
            }
            public byte reserve1
            {
                get
                {
                    return this._reserve1;
                }
                set
                {
                    this._reserve1 = value;
                }
            }

            public short manual_temp
            {
                get
                {
                    return this._manual_temp;
                }
                set
                {
                    this._manual_temp = value;
                }
            }
            
            public short ref_temp
            {
                get
                {
                    return this._ref_temp;
                }
                set
                {
                    this._ref_temp = value;
                }
            }
            public byte reserve2
            {
                get
                {
                    return this._reserve2;
                }
                set
                {
                    this._reserve2 = value;
                }
            }
            public byte reserve3
            {
                get
                {
                    return this._reserve3;
                }
                set
                {
                    this._reserve3 = value;
                }
            }

            public int time_out
            {
                get
                {
                    return this._time_out;
                }
                set
                {
                    this._time_out = value;
                }
            }

            public byte second
            {
                get
                {
                    return this._second;
                }
                set
                {
                    this._second = value;
                }
            }
            public byte minute
            {
                get
                {
                    return this._minute;
                }
                set
                {
                    this._minute = value;
                }
            }
            public byte hour
            {
                get
                {
                    return this._hour;
                }
                set
                {
                    this._hour = value;
                }
            }
            public byte day
            {
                get
                {
                    return this._day;
                }
                set
                {
                    this._day = value;
                }
            }
            public byte month
            {
                get
                {
                    return this._month;
                }
                set
                {
                    this._month = value;
                }
            }


            public byte reserve4
            {
                get
                {
                    return this._reserve4;
                }
                set
                {
                    this._reserve4 = value;
                }
            }

            /// <summary>
            /// The year is held as a full ushort, unlike the other date and time parts, which are
            /// single bytes.
            /// </summary>
            public ushort year
            {
                get
                {
                    return this._year;
                }
                set
                {
                    this._year = value;
                }
            }

            //this is just for explain about memory run
            public report_type_WR FromBytes(byte[] bytes)
            {                
                // Same pin, copy and free sequence as MyData_st.FromBytes. The byte array must be
                // at least as long as this class's marshaled size, or the copy reads beyond it.
                GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                report_type_WR data = (report_type_WR)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(report_type_WR));
                gcHandle.Free();
                return data;                
            }
            

        }

        /// <summary>
        /// Every field is a string with no parsing or validation, so any conversion to numbers or
        /// dates has to happen where it is filled or read.
        /// </summary>
        public class report_type
        {
            public string customerid { get; set; }
            public string test_number { get; set; }
            public string rec_status { get; set; }
            public string processed { get; set; }
            public string measure_status { get; set; }
            public string ir_range { get; set; }
            public string chrcksum2 { get; set; }
            public string date { get; set; }
            public string time { get; set; }
            public string site { get; set; }
            public string sn { get; set; }
            public string device { get; set; }
            public string ir_im { get; set; }
            public string checksum1 { get; set; }
            public string volt_set { get; set; }
            public string volt_meen { get; set; }
            public string curr_meen { get; set; }
            public string ir { get; set; }
            public string dar { get; set; }
            public string pi { get; set; }
            public string t1 { get; set; }
            public string t2 { get; set; }
            public string t3 { get; set; }
            public string run_time { get; set; }
            public string mobile { get; set; }
            public string devicemodel { get; set; }

        }

        /// <summary>
        /// Initializers give fixed array lengths: three entries per array for coninuity, nomi_tap,
        /// angle, current, the voltages, dev and the ratios, and six for connections.
        /// </summary>
        public class report_type_TTR
        {
            public byte[] coninuity = new byte[3], nomi_tap = new byte[3];
            public byte month { get; set; }
            public byte day { get; set; }
            public byte hour { get; set; }
            public byte minute { get; set; }
            public byte second { get; set; }
            public string name { get; set; }
            public string location { get; set; }
            public string manufacturer { get; set; }
            public string serial { get; set; }
            public byte tc_time { get; set; }
            public byte vector { get; set; }
            public byte test_volt { get; set; }
            public byte mbb_tested { get; set; }
            public byte mbb_set { get; set; }

            public byte taps { get; set; }
            public byte tested_tap { get; set; }
            public byte high_tap { get; set; }
            public byte ratio_type { get; set; }
            public byte tc_type { get; set; }
            public ushort year { get; set; }
            public Int32 hv { get; set; }
            public Int32 lv { get; set; }
            public Int32 tap_dev { get; set; }

            public Int16[] angle = new Int16[3];

            public Int32[] current = new Int32[3];
            public Int32[] hv_applied_v = new Int32[3];
            public Int32[] lv_measured_v = new Int32[3];

            /// <summary>
            /// The six strings start as null until assigned.
            /// </summary>
            public string[] connections = new string[6];

            public Int16[] dev = new Int16[3];

            public int[] t_ratio = new int[3];
            public int[] v_ratio = new int[3];
        }
        /// <summary>
        /// The fields are private and no member in this class reads or writes them, so outside code
        /// cannot reach them.
        /// </summary>
        public class generated_report_type
        {
            private char[,] connections=new char[6,8];
            private Int16[] dev = new Int16[3];
            private Int32[] t_ratio = new Int32[3];
            private Int32[] v_ratio = new Int32[3];
        }

        /// <summary>
        /// Every instance gets its own new report_type and generated_report_type objects through
        /// the field initializers.
        /// </summary>
        public class complete_report_type
        {
            private report_type compressed = new report_type();
            private generated_report_type generated = new generated_report_type();
        }


        /// <summary>
        /// Error codes are static int fields compared with ==, and ErrNone is 0. Some values repeat
        /// in Error_Spi (0x15 and 0x17 appear in both), so a bare int cannot tell which table it
        /// came from.
        /// </summary>
        public class Error_Response
        {
            /// <summary>
            /// No error.
            /// </summary>
            public static int ErrNone = 0;

            /// <summary>
            /// fail in executing command
            /// </summary>
            public static int Err_Execute = 0x1f;
            /// <summary>
            /// wrong answer xor
            /// </summary>
            public static int ErrXORRespond_Format = 0x1a;

            /// <summary>
            /// command code low format error
            /// </summary>
            public static int ErrCommandCodelow_Format = 0x18;

            /// <summary>
            /// command code high format error
            /// </summary>
            public static int ErrCommandCodeHigh_Format = 0x19;

            /// <summary>
            /// Wrong length format.
            /// </summary>
            public static int ErrLen_Format = 0x17;

            /// <summary>
            /// wrong header1 format.
            /// </summary>
            public static int ErrHeader1_Format = 0x15;

            /// <summary>
            /// The instrument is not responding.
            /// </summary>
            public static int ErrNoRespond = 0x1;

            /// <summary>
            /// wrong parameter.
            /// </summary>
            public static int ERROR_PARAMETER = 0x64;

            /// <summary>
            /// write to device was timed out.
            /// </summary>
            public static int ERROR_Send_TIMEOUT = 0x61;

            /// <summary>
            /// read from device was timed out.
            /// </summary>
            public static int ERROR__Receive_TIMEOUT = 0x62;

            /// <summary>
            /// device is not selected.
            /// </summary>
            public static int ERROR_DeviceSelected = 0xc8;

            public static int ERROR_streem_Null = 0xc9;
            public static int ERROR_streem_CanWrite = 0xca;
            /// <summary>
            /// can't write to opened file.
            /// </summary>
            public static int Err_Stream_Write = 0xcb;
            /// <summary>
            /// can't opened file to read.
            /// </summary>
            public static int Err_Stream_Read = 0xcc;
            /// <summary>
            /// Failed to open the device
            /// </summary>
            public static int Err_OpenDevice = 0xcd;
            public static int Err_DayOfWeek = 0xce;

            /// <summary>
            /// if user selected power off status file for reading, and file is empty or not saved yet, this error occur.
            /// </summary>
            public static int Err_FileSize_IsLess = 0xcf;

        }//public class Error_Response



        /// <summary>
        /// Defines the port error.
        /// </summary>
        public class Error_Spi
        {

            /// <summary>
            /// no error
            /// </summary>
            public static int ErrNone = 0;

            /// <summary>
            /// SPI Mode error.
            /// </summary>
            public static int ERROR_SPI_MODE_FAULT = 0x14;

            /// <summary>
            ///SPI overrun error
            /// </summary>
            public static int ERROR_SPI_OVERRUN = 0x15;

            /// <summary>
            /// SPI Mode error
            /// </summary>
            public static int ERROR_SPI_MODE = 0x16;

            /// <summary>
            /// SPI Collision error
            /// </summary>
            public static int ERROR_SPI_WRITE_COLLISION = 0x17;

            /// <summary>
            /// port is Aborted.
            /// </summary>
            public static int ERROR_SPI_ABORT = 0x1d;

        }//public class Error_Spi



        public partial class Error_File
        {
        }//public class Error_File

    }//public class WR10Commands
}//namespace USB_WR10
