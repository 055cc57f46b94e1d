using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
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
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class test_setting_type
        {
            public int _int1 = 0;
            public int _int2 = 0;
            public short _short1 = 0;
            public long _long1 = 0;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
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

        #region Reports
        /// <summary>
        /// Reads the number of reports the instrument holds (60122). The count comes back in two
        /// little-endian bytes.
        /// </summary>
        public void Read_Report_count(HidDevice device, out int Report_count, out int ErrNom)
        {
            Report_count = 0;
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60122;
            int Frame_len = constant_command_frame_len;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            command_frame[frame_checksum_offset] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            Report_count = Receive_Data[0] + Receive_Data[1] * 256;
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }

        /// <summary>
        /// Reads the instrument's model name (60120), sent as ASCII text. On error the name is
        /// empty.
        /// </summary>
        public void Read_Device_Model2(HidDevice device, out string Model, out int ErrNom)
        {
            Model = "";
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60120;
            int Frame_len = constant_command_frame_len;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            command_frame[frame_checksum_offset] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            // Trailing NUL padding, if any, is not part of the name.
                            Model = Encoding.ASCII.GetString(Receive_Data).TrimEnd('\0');
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }

        /// <summary>
        /// Reads the firmware version (60121) as a little-endian 16-bit number, e.g. 105. On error
        /// Version keeps the value passed in.
        /// </summary>
        public void Read_Firmware_Version(HidDevice device, ref int Version, ref int ErrNom)
        {
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60121;
            int Frame_len = constant_command_frame_len;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            command_frame[frame_checksum_offset] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            Version = Receive_Data[0] + Receive_Data[1] * 256;
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }

        /// <summary>
        /// Reads reports from..to (1-based, inclusive) in one reply (60123). Each report is one
        /// report_type_WR record. A reply with a wrong checksum gives ErrXORRespond_Format and no
        /// reports, so the caller can read the range again.
        /// </summary>
        public void Read_Report_number_wr(HidDevice device, out int ErrNom, int from, int to, out report_type_WR[] Reports)
        {
            Reports = new report_type_WR[0];
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60123;
            // Two data words: the first and the last report number, low byte first.
            int Frame_len = constant_command_frame_len + 4;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);
            command_frame[frame_data_offset] = (byte)(from % 256);
            command_frame[frame_data_offset + 1] = (byte)(from / 256);
            command_frame[frame_data_offset + 2] = (byte)(to % 256);
            command_frame[frame_data_offset + 3] = (byte)(to / 256);

            command_frame[frame_checksum_offset + 4] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset + 4] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            int Report_len = Marshal.SizeOf(typeof(report_type_WR));
                            Reports = new report_type_WR[Receive_Data.Length / Report_len];
                            for (int i = 0; i < Reports.Length; i++)
                            {
                                byte[] one_report = new byte[Report_len];
                                Array.Copy(Receive_Data, i * Report_len, one_report, 0, Report_len);
                                Reports[i] = new report_type_WR().FromBytes(one_report);
                            }
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }

        /// <summary>
        /// Deletes reports from..to (1-based, inclusive) (60124). The reports after them move down
        /// to fill the gap. msg tells what happened.
        /// </summary>
        public void Delete_Report_number(HidDevice device, ref string msg, ref int ErrNom, int from, int to)
        {
            msg = "";
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60124;
            int Frame_len = constant_command_frame_len + 4;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);
            command_frame[frame_data_offset] = (byte)(from % 256);
            command_frame[frame_data_offset + 1] = (byte)(from / 256);
            command_frame[frame_data_offset + 2] = (byte)(to % 256);
            command_frame[frame_data_offset + 3] = (byte)(to / 256);

            command_frame[frame_checksum_offset + 4] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset + 4] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            msg = "Reports " + from.ToString() + " to " + to.ToString() + " deleted";
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            msg = "Reports not deleted, error code :" + ErrNom.ToString();
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }

        /// <summary>
        /// Deletes every report on the instrument (60125). msg tells what happened.
        /// </summary>
        public void Delete_All_Report(HidDevice device, out string msg, out int ErrNom)
        {
            msg = "";
            ErrNom = 0;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            int Command = 60125;
            int Frame_len = constant_command_frame_len;

            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            command_frame[frame_checksum_offset] = calculate_checksum(command_frame);
            command_frame[frame_terminator_offset] = Terminator_H11;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {
                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[frame_data_offset + 1] == 0) // No Error Has been Occurred
                        {
                            msg = "All reports deleted";
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            msg = "Reports not deleted, error code :" + ErrNom.ToString();
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                    }
                }
                else
                {
                    ErrNom = Returned_Error_Value;
                }
            }
            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }
        }
        #endregion Reports

        #region Report Tables
        /// <summary>
        /// Master table of the instrument's reports, one row per report. Row i is numbered
        /// First_number + i, which is the report's number on the instrument when the reports were
        /// read from First_number on; deleting selected rows relies on that numbering.
        /// </summary>
        public DataTable GetmasterDataTable_wr10(report_type_WR[] Reports, int First_number)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("No");
            dt.Columns.Add("Date");
            dt.Columns.Add("Time");
            dt.Columns.Add("Name");
            dt.Columns.Add("Location");
            dt.Columns.Add("Manufacturer");
            dt.Columns.Add("Serial Number");
            dt.Columns.Add("Vector Group");
            dt.Columns.Add("Taps");
            dt.Columns.Add("Windings");
            dt.Columns.Add("Material");

            for (int i = 0; i < Reports.Length; i++)
            {
                report_type_WR rp = Reports[i];
                dt.Rows.Add(First_number + i,
                    rp.year + "/" + rp.month.ToString().PadLeft(2, '0') + "/" + rp.day.ToString().PadLeft(2, '0'),
                    rp.hour.ToString().PadLeft(2, '0') + ":" + rp.minute.ToString().PadLeft(2, '0') + ":" + rp.second.ToString().PadLeft(2, '0'),
                    Report_Text(rp.name), Report_Text(rp.location), Report_Text(rp.manufacturer), Report_Text(rp.sn),
                    Get_VectorName(rp.vector), rp.number_of_taps, rp.num_of_windings, Get_material(rp.material));
            }
            return dt;
        }

        /// <summary>
        /// Detail tables of one report: { HV table, LV table }, eight columns each.
        /// num_of_windings counts the windings of both sides: the first (num_of_windings + 1) / 2
        /// are HV windings (the group size of the Excel export), the rest LV windings. HV rows run
        /// tap by tap (number_of_taps, at least one), with the HV windings within each tap; each LV
        /// winding has one row. The measurement arrays hold the rows in the same order, HV rows
        /// first, and rows past the arrays' 120 entries are left out. Values are shown as stored.
        /// </summary>
        public DataTable[] GetdetailDataTable(report_type_WR rp)
        {
            DataTable[] mdt = new DataTable[] { Detail_Table(), Detail_Table() };
            int hv_windings = (rp.num_of_windings + 1) / 2;
            int taps = Math.Max(1, (int)rp.number_of_taps);
            int k = 0;

            for (int t = 1; t <= taps; t++)
            {
                for (int w = 0; w < hv_windings; w++)
                {
                    Add_Detail_Row(mdt[0], rp, k++, t.ToString(), w);
                }
            }
            for (int w = hv_windings; w < rp.num_of_windings; w++)
            {
                Add_Detail_Row(mdt[1], rp, k++, "-", w);
            }
            return mdt;
        }

        private static DataTable Detail_Table()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Tap");
            dt.Columns.Add("Winding");
            dt.Columns.Add("Current");
            dt.Columns.Add("R Measured");
            dt.Columns.Add("R Corrected");
            dt.Columns.Add("Diff");
            dt.Columns.Add("Temperature");
            dt.Columns.Add("Time");
            return dt;
        }

        private static void Add_Detail_Row(DataTable dt, report_type_WR rp, int k, string tap, int winding)
        {
            if (k >= rp.r_meas.Length)
            {
                return;
            }
            // windings_names holds six names of 8 chars; a winding without a name shows its number.
            string name = "";
            if (winding < rp.windings_names.Length / 8)
            {
                name = Report_Text(rp.windings_names.Skip(winding * 8).Take(8).ToArray());
            }
            if (name == "")
            {
                name = (winding + 1).ToString();
            }
            dt.Rows.Add(tap, name, rp.current[k], rp.r_meas[k], rp.r_corr[k], rp.diff[k], rp.temp[k], rp.time[k]);
        }

        /// <summary>
        /// Text of a NUL-terminated char field, without the NUL padding and outer spaces.
        /// </summary>
        private static string Report_Text(char[] field)
        {
            if (field == null)
            {
                return "";
            }
            return new string(field).Split('\0')[0].Trim();
        }

        /// <summary>
        /// One detail table pair per transformer, for the export of one file per transformer.
        /// Reports with the same name, location, serial number and manufacturer are one
        /// transformer: their rows are appended in report order, and Transformers holds the first
        /// report of each transformer, in the same order as the returned list.
        /// </summary>
        public List<DataTable[]> GetReportDataTables2(report_type_WR[] Reports, out List<report_type_WR> Transformers)
        {
            List<DataTable[]> Ldts = new List<DataTable[]>();
            List<string> keys = new List<string>();
            Transformers = new List<report_type_WR>();

            foreach (report_type_WR rp in Reports)
            {
                string key = Report_Text(rp.name) + "\0" + Report_Text(rp.location) + "\0" + Report_Text(rp.sn) + "\0" + Report_Text(rp.manufacturer);
                DataTable[] mdt = GetdetailDataTable(rp);
                int i = keys.IndexOf(key);
                if (i < 0)
                {
                    keys.Add(key);
                    Transformers.Add(rp);
                    Ldts.Add(mdt);
                }
                else
                {
                    Ldts[i][0].Merge(mdt[0]);
                    Ldts[i][1].Merge(mdt[1]);
                }
            }
            return Ldts;
        }

        /// <summary>
        /// Master table of report_type records: "No" (First_number + i) and one column per
        /// report_type property. An empty slot (null) gives a row with only its number.
        /// </summary>
        public DataTable GetmasterDataTable(report_type[] Reports, int First_number)
        {
            DataTable dt = new DataTable();
            PropertyInfo[] props = typeof(report_type).GetProperties();
            dt.Columns.Add("No");
            foreach (PropertyInfo p in props)
            {
                dt.Columns.Add(p.Name);
            }

            for (int i = 0; i < Reports.Length; i++)
            {
                DataRow row = dt.NewRow();
                row["No"] = First_number + i;
                if (Reports[i] != null)
                {
                    foreach (PropertyInfo p in props)
                    {
                        row[p.Name] = p.GetValue(Reports[i]) ?? "";
                    }
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Unpacks one 244-byte report_type record: ASCII text, padded with NULs, its fields
        /// separated by commas in the order of report_type's properties. index is the record's
        /// place in the caller's list and gives test_number (index + 1) when the record has none.
        /// </summary>
        public report_type getreport_type(byte[] data, int index)
        {
            report_type rp = new report_type();
            PropertyInfo[] props = typeof(report_type).GetProperties();
            string[] fields = Encoding.ASCII.GetString(data).TrimEnd('\0').Split(',');

            for (int i = 0; i < fields.Length && i < props.Length; i++)
            {
                props[i].SetValue(rp, fields[i].Trim('\0', ' '));
            }
            if (string.IsNullOrEmpty(rp.test_number))
            {
                rp.test_number = (index + 1).ToString();
            }
            return rp;
        }

        /// <summary>
        /// Sample detail tables for the test export: a blank two-side report with three HV and
        /// three LV windings and one tap.
        /// </summary>
        public DataTable[] GetReportDataTables_test()
        {
            report_type_WR rp = new report_type_WR().FromBytes(new byte[Marshal.SizeOf(typeof(report_type_WR))]);
            rp.num_of_windings = 6;
            rp.number_of_taps = 1;
            return GetdetailDataTable(rp);
        }

        /// <summary>
        /// Vector group name of the instrument's vector code; an unknown code is shown as its
        /// number.
        /// </summary>
        public string Get_VectorName(byte vector)
        {
            string[] names = { "Yy0", "Yd1", "Yd5", "Yd11", "Dy1", "Dy5", "Dy11", "Dd0", "Yz1", "Yz5", "Yz11", "Dz0" };
            if (vector < names.Length)
            {
                return names[vector];
            }
            return vector.ToString();
        }

        /// <summary>
        /// Winding material of the instrument's material code (0 copper, 1 aluminium); an unknown
        /// code is shown as its number.
        /// </summary>
        public static string Get_material(byte material)
        {
            if (material == 0)
            {
                return "Copper";
            }
            if (material == 1)
            {
                return "Aluminium";
            }
            return material.ToString();
        }
        #endregion Report Tables
    }
}
