/*
 * Drives a HID device through HidSharp: it builds byte command frames, writes them, reads one or
 * two reply frames and decodes fields from them, and it reports errors through a ref ErrNom code
 * rather than exceptions. A typical command opens the device with Check_Device_Connection, which
 * keeps the open stream in the shared stream field. It then builds the header, length, node ID and
 * command code with Prepare_frame_part, fills the data bytes, and adds the XOR value from
 * calculate_checksum and the terminator. Finally it calls write_usb and then Read_Usb_Received. A
 * reply counts as successful when its byte at frame_data_offset + 1 is zero, and some commands
 * also run check_Data_Receive_Validate and take their payload from get_Receive_Data. The ComboBox
 * helpers list devices from loader in enumeration order, the select_Device overloads map a name or
 * list position back to a device, and the Read_Voltage overloads parse text fields out of a buffer
 * from ReadFileBulk.
 */
using System;
using System.Linq;
using HidSharp;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using System.Threading;
using Microsoft.VisualBasic;

namespace USB_WR10
{
    public partial class WR10Commands
    {
        //*****************************
        public void Receive_Ack(byte[] Command_frame, ref int ErrNom)
        {
            // Only reads and checks a reply; nothing is written here, so the caller must already
            // have sent Command_frame with write_usb. ErrNom is assigned only on failure paths, so
            // on success it keeps whatever value the caller passed in, and callers should set it
            // to ErrNone first.
            int Err = Error_Response.ErrNone;
            byte[] Receive_Data;
            Receive_Data = Read_Usb_Received(ref Err);


            if (Err == Error_Response.ErrNone)
            {
                // Compares the reply's header and both command code bytes with the ones sent, then
                // checks the reply's XOR byte. On the first mismatch Err gets the matching error
                // code and the payload is never parsed.
                if (check_Data_Receive_Validate(Command_frame, Receive_Data, ref Err))
                {
                    int Rec_len = Convert.ToInt32(Receive_Data[3]);
                    int Rec_Code = Convert.ToInt32(Receive_Data[2]);
                    int Rec_status_Index = frame_data_offset + 1;


                    // The payload starts two bytes after frame_data_offset, just past the status
                    // byte. Its length comes from reply bytes 2 to 4 less constant_response_len.
                    byte[] bytearray = get_Receive_Data(Command_frame, Receive_Data);
                    // A nonzero status byte means the device did not carry out the command. The
                    // device's own error code is the first payload byte, and it is passed through
                    // unchanged as ErrNom.
                    if (Receive_Data[Rec_status_Index] != 0)
                    {
                        ErrNom = bytearray[0];
                        return;
                    }
                    else
                    {

                        return;
                    }

                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Err;
                return;
            }

        }
        //*****************************
        public void ReadUsb_BufferSize(HidDevice device, ref int BufferSize, ref int ErrNom)
        {

            // Both outputs are reset first, so any early return leaves BufferSize at zero and only
            // ErrNom tells why.
            BufferSize = 0;
            ErrNom = 0;

            byte[] source = new byte[1];

            // Prepare_frame_part splits this code low byte first: 0xEAD3 is stored as 0xD3 and
            // then 0xEA.
            int comm_code = 0xEAD3;


            // The frame carries no data bytes, so the checksum and terminator go at the fixed
            // frame_checksum_offset and frame_terminator_offset slots.
            int command_len = constant_command_frame_len;

            // Opens the device into the shared stream field. Any nonzero code here means nothing
            // is written to the device.
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            // The checksum is set after the header, length, node ID and code bytes because
            // calculate_checksum XORs every byte from the node ID up to the last two. The
            // terminator sits in the final slot, outside that range.
            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));
            Command_frame[frame_terminator_offset] = (Terminator_H11);


            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                // Unlike Receive_Ack, this path skips check_Data_Receive_Validate and trusts the
                // reply once its status byte reads zero.
                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        // Reads a 16-bit little-endian value from reply bytes 9 (low) and 10
                        // (high). For example, byte 9 = 0x00 and byte 10 = 0x02 give 2 * 256 + 0 =
                        // 512.
                        BufferSize = Receive_Data[10] * 256 + Receive_Data[9];


                    }
                    else
                    {
                        // A device-side failure is reported only as the generic Err_Execute; the
                        // device's own error byte is not copied out.
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }
        //*****************************
        public void ReadDFlashSize(HidDevice device, ref int FlashSize, ref int ErrNom)
        {
            FlashSize = 0;
            ErrNom = 0;

            byte[] source = new byte[1];

            // Same request layout as the buffer size query (no data bytes) but with command code
            // 0xEAD4, sent as 0xD4 then 0xEA.
            int comm_code = 0xEAD4;


            int command_len = constant_command_frame_len;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));
            Command_frame[frame_terminator_offset] = (Terminator_H11);


            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        // Reads a 32-bit little-endian value from reply bytes 9 to 12, with byte 9
                        // lowest. For example, bytes 9..12 = 0x00, 0x00, 0x10, 0x00 give 0x10 *
                        // 65536 = 1,048,576.
                        FlashSize = Convert.ToInt32(Receive_Data[12]) * Convert.ToInt32(Math.Pow(256, 3)) + Convert.ToInt32(Receive_Data[11]) * Convert.ToInt32(Math.Pow(256, 2)) + Convert.ToInt32(Receive_Data[10]) * 256 + Convert.ToInt32(Receive_Data[9]);
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }

        //*****************************
        public void ReadUniqueID(HidDevice device, Byte security1, Byte security2, Byte security3, Byte security4, Byte security5, ref string Id, ref int ErrNom)
        {
            // Id is appended to, never cleared, so the caller must pass an empty string to get
            // only this device's ID.
            ErrNom = 0;

            byte[] source = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            int comm_code = 0x2AF8;


            // The frame is five bytes longer than a bare command, one byte for each security
            // value.
            int command_len = constant_command_frame_len + 5;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);
            // The five security bytes fill the data area in argument order. The checksum and
            // terminator are then placed directly after them.
            Command_frame[frame_data_offset] = (security1);
            Command_frame[frame_data_offset + 1] = (security2);
            Command_frame[frame_data_offset + 2] = (security3);
            Command_frame[frame_data_offset + 3] = (security4);
            Command_frame[frame_data_offset + 4] = (security5);


            Command_frame[frame_data_offset + 5] = (calculate_checksum(Command_frame));
            Command_frame[frame_data_offset + 6] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    // The reply is validated for header, command code and XOR before any payload
                    // byte is read.
                    if (check_Data_Receive_Validate(Command_frame, Receive_Data, ref Err))
                    {
                        int Rec_len = Convert.ToInt32(Receive_Data[3]);
                        int Rec_Code = Convert.ToInt32(Receive_Data[2]);
                        int Rec_status_Index = frame_data_offset + 1;

                        byte[] bytearray = get_Receive_Data(Command_frame, Receive_Data);
                        if (Receive_Data[Rec_status_Index] == 0)
                        {
                            // Every nonzero payload byte becomes one character and zero bytes are
                            // skipped rather than ending the string. For example, payload 0x41,
                            // 0x00, 0x42 yields "AB".
                            for (int i = 0; i < bytearray.Length; i++)
                            {
                                if (bytearray[i] != 0)
                                {
                                    Id = Id + ((char)bytearray[i]).ToString();

                                }
                            }
                        }
                        else
                        {
                            // On a nonzero status the first payload byte is the device's error
                            // code.
                            ErrNom = bytearray[0];
                            return;
                        }

                    }
                    else
                    {
                        ErrNom = Err;
                        return;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }
        //**********************************
        public void WriteUniqueID(HidDevice device, bool EraseSector, Byte security1, Byte security2, Byte security3, Byte security4, Byte security5, string NewId, ref string PerId, ref int ErrNom)
        {
            // PerId is only appended to, and only when the device reports an error with extra
            // payload, so callers should pass an empty string.
            ErrNom = Error_Response.ErrNone;

            byte[] source = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }


            int comm_code = 0x2AF9;


            // Data area layout: five security bytes, one erase flag byte, then ten ID bytes.
            int command_len = constant_command_frame_len + 5 + 1 + 10;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);
            Command_frame[frame_data_offset] = (security1);
            Command_frame[frame_data_offset + 1] = (security2);
            Command_frame[frame_data_offset + 2] = (security3);
            Command_frame[frame_data_offset + 3] = (security4);
            Command_frame[frame_data_offset + 4] = (security5);
            // Convert.ToByte on a bool gives 1 for true and 0 for false.
            Command_frame[frame_data_offset + 5] = Convert.ToByte(EraseSector);
            int j;
            // Copies exactly the first ten characters of NewId. A shorter string throws
            // IndexOutOfRangeException, and a character above 255 makes Convert.ToByte throw
            // OverflowException, before anything is written.
            for (j = 0; j < 10; j++)
            {
                Command_frame[frame_data_offset + 6 + j] = Convert.ToByte(NewId[j]);
            }

            // After the loop j is 10, so the checksum lands at frame_data_offset + 16 and the
            // terminator right after it.
            Command_frame[frame_data_offset + 6 + j] = (calculate_checksum(Command_frame));
            Command_frame[frame_data_offset + 6 + j + 1] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Command_frame, Receive_Data, ref Err))
                    {
                        int Rec_len = Convert.ToInt32(Receive_Data[3]);
                        int Rec_Code = Convert.ToInt32(Receive_Data[2]);
                        int Rec_status_Index = frame_data_offset + 1;


                        byte[] bytearray = get_Receive_Data(Command_frame, Receive_Data);


                        // Only a nonzero status is acted on. ErrNom then takes the device's error
                        // byte, and payload bytes 1 to 10 are read as an ID from the device and
                        // appended to PerId with zero bytes skipped. On success ErrNom stays
                        // ErrNone and PerId is untouched.
                        if (Receive_Data[Rec_status_Index] != 0)
                        {
                            ErrNom = bytearray[0];

                            // Indices up to 10 are read, so any payload longer than one byte must
                            // carry at least eleven bytes.
                            if (bytearray.Length > 1)
                            {
                                for (int i = 1; i < 11; i++)
                                {
                                    if (bytearray[i] != 0)
                                    {
                                        PerId = PerId + ((char)bytearray[i]).ToString();

                                    }
                                }
                            }

                        }


                    }
                    else
                    {
                        ErrNom = Err;
                        return;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }
        //********************************************************************
        //*****************************
        private void Check_Device_Connection_old1(HidDevice device, ref int ErrNom)
            // in this subroutine check if device connection is valid for sending another command or not
        {
            // Makes a single TryOpen attempt with no retry, using the same error codes as
            // Check_Device_Connection.
            if (device == null)
            {
                ErrNom = Error_Response.ERROR_DeviceSelected;
                return;
            }
            if (!device.TryOpen(out stream))
            {
                ErrNom = Error_Response.Err_OpenDevice;
                return;
            }

            if (stream == null)
            {
                ErrNom = Error_Response.ERROR_streem_Null;
                return;
            }

            if (!stream.CanWrite)
            {
                ErrNom = Error_Response.ERROR_streem_CanWrite;
                return;
            }
        }
        /// <summary>
        /// Opens the device into the shared stream field before each command, retrying up to 50
        /// times at 100 ms intervals. It returns ERROR_DeviceSelected for a null device,
        /// Err_OpenDevice when every attempt fails, and a stream error code when the stream is
        /// missing or not writable.
        /// </summary>
        private void Check_Device_Connection(HidDevice device, ref int ErrNom)
        // in this subroutine check if device connection is valid for sending another command or not
        {

            int i;

            ErrNom = Error_Response.ErrNone;

            if (device == null)
            {
                ErrNom = Error_Response.ERROR_DeviceSelected;
                return;
            }

            // The counter runs down from 50, so a successful open breaks out with i above zero and
            // exhausting all tries leaves i at 0. For example, success on the third try leaves i
            // at 48.
            for (i = 50; i > 0; i--)
            {

                if (device.TryOpen(out stream))
                {

                    break;
                }
                // Sleeps only after a failed attempt. The worst case blocks the calling thread for
                // about 50 * 100 ms = 5 seconds before Err_OpenDevice is returned.
                Thread.Sleep(100);

            }
            if (i == 0)
            {
                ErrNom = Error_Response.Err_OpenDevice;
                return;
            }

            // TryOpen reporting success is not taken alone; the stream field is still checked for
            // null.
            if (stream == null)
            {
                ErrNom = Error_Response.ERROR_streem_Null;
                return;
            }

            // Every command writes before it reads, so a stream that cannot be written is rejected
            // here.
            if (!stream.CanWrite)
            {
                ErrNom = Error_Response.ERROR_streem_CanWrite;
                return;
            }
        }
        //***********************************
        private byte calculate_checksum(byte[] b)
        {
            // XORs the bytes from frame_node_id_offset through b.Length - 3. This skips the bytes
            // before the node ID and the last two slots, which hold the checksum and terminator.
            // Because the checksum slot is outside the range, it can be recomputed after it is
            // filled. For example, covered bytes 0x01, 0xD3, 0xEA give 0x01 ^ 0xD3 = 0xD2, then
            // 0xD2 ^ 0xEA = 0x38.
            byte checksum = 0;
            int i;
            for (i = frame_node_id_offset; i < b.Length - 2; i++)
            {
                checksum ^= b[i];
            }
            return checksum;
        }
        //***********************************
        private byte[] get_Receive_Data(byte[] Command_frame, byte[] Response_frame)
        {

            int sent_len = Convert.ToInt32(Command_frame[3]);
            int sent_Code = Convert.ToInt32(Command_frame[2]);
            int Rec_Code = Convert.ToInt32(Command_frame[1]);
            // The reply length is a 24-bit little-endian value in bytes 2, 3 and 4, reduced by
            // constant_response_len to leave only the payload. For example, 0x0C, 0x01, 0x00 gives
            // 12 + 256 = 268 before the subtraction.
            int bytearray_len = Convert.ToInt32(Response_frame[4]) * 65536 + Convert.ToInt32(Response_frame[3]) * 256 + Convert.ToInt32(Response_frame[2]) - constant_response_len;
            // The payload begins two bytes past frame_data_offset, skipping the status byte at
            // frame_data_offset + 1.
            int send_Index = frame_data_offset + 1 + 1;

            byte[] bytearray= new byte[bytearray_len];

            for (int i = 0; i < bytearray_len; i++)
            {
                bytearray[i] = Response_frame[send_Index + i];

            }

            return bytearray;
        }

        //***********************************
        private byte[] Prepare_frame_part(int command_len, int command_code)
        {
            // A new array starts all zero, so the data, checksum and terminator slots are zero
            // until the caller fills them.
            byte[] command_frame=new byte[command_len];

            command_frame[frame_header_offset] = Header_H11;
            // The length is stored little-endian. For example, command_len 300 becomes 0x2C (300 %
            // 256 = 44) followed by 0x01 (300 / 256 = 1).
            command_frame[frame_length_offset] = (byte)((command_len) % 256);
            command_frame[frame_length_offset + 1] = (byte)((command_len) / 256);
            // Def_NodeID is split the same way, low byte first.
            command_frame[frame_node_id_offset] = (byte)((Def_NodeID) % 256);
            command_frame[frame_node_id_offset + 1] = (byte)((Def_NodeID) / 256);
            // The command code is split low byte first, so 0x4E34 is stored as 0x34 and then 0x4E.
            command_frame[frame_command_code_offset] = (byte)((command_code) % 256);
            command_frame[frame_command_code_offset + 1] = (byte)((command_code) / 256);
            return command_frame;
        }
        //***********************************
        private bool check_Data_Receive_Validate(byte[] Command_frame, byte[] Response_frame, ref int Err)
        {
            Err = Error_Response.ErrNone;
            bool Result = false;
            // The reply's own length is read as 16-bit little-endian from bytes 2 and 3. It
            // locates the reply's XOR byte at Rec_len - 1.
            int Rec_len = Convert.ToInt32(Response_frame[3]) * 256 + Convert.ToInt32(Response_frame[2]);

            // Reply fields are read one position later than the same fields in the command frame.
            // The reply header is compared at frame_header_offset + 1 and the code bytes at
            // frame_command_code_offset + 1 and + 2.
            if (Command_frame[frame_header_offset] != Response_frame[frame_header_offset + 1])
            {
                Err = Error_Response.ErrHeader1_Format;
                return Result;
            }
            // The header is checked first, then the low and then the high code byte, so the first
            // mismatch decides which error code is reported.
            if (Command_frame[frame_command_code_offset] != Response_frame[frame_command_code_offset + 1])
            {
                Err = Error_Response.ErrCommandCodelow_Format;
                return Result;
            }
            if (Command_frame[frame_command_code_offset + 1] != Response_frame[frame_command_code_offset + 2])
            {
                Err = Error_Response.ErrCommandCodeHigh_Format;
                return Result;
            }
            int i;
            byte checksum = 0;
            // The reply checksum XORs from frame_node_id_offset + 1 up to Rec_len - 2. For
            // example, Rec_len 12 covers indices from node offset + 1 through 10 and compares the
            // result with byte 11.
            for (i = frame_node_id_offset + 1; i < Rec_len - 1; i++)
            {
                checksum ^= Response_frame[i];
            }
            // On a checksum mismatch the method sets ErrXORRespond_Format and returns false, so
            // callers do not parse the frame.
            if (Response_frame[Rec_len - 1] != checksum)
            {
                Err = Error_Response.ErrXORRespond_Format;
                Result = false;
                return Result;
            }


            Result = true;
            return Result;

        }
        //***********************************
        public void fillDeviceList(ComboBox cmbDeviceList)    //fill usb devices in combobox
        {
            // Adds one item per HID device in enumeration order, so a list position matches the
            // same position in a fresh loader.GetDevices() call while the attached devices stay
            // the same.
            cmbDeviceList.Items.Clear();



            HidDevice[] devices = loader.GetDevices().ToArray();

            for (int i = 0; i < devices.Length; i++)
            {
                cmbDeviceList.Items.Add(devices[i].ProductName.ToString());
            }
        }
        //********************
        public void fillDeviceList(ComboBox cmbDeviceList, string usb_Name)    //fill lab usb devices in combobox
        {
            // The first pass counts devices whose product name equals usb_Name exactly. The second
            // pass adds exactly one item per device in either branch, which keeps list positions
            // aligned with device order.
            int same_name_index = 0, same_name_count = 0;
            cmbDeviceList.Items.Clear();
            cmbDeviceList.Text = "";



            HidDevice[] devices = loader.GetDevices().ToArray();

            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].ProductName.ToString() == usb_Name)
                {
                    same_name_count = same_name_count + 1;
                }
            }


            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].ProductName.ToString() == usb_Name)
                {
                    // When more than one device shares usb_Name, each gets a running suffix in
                    // enumeration order. For example, two devices named "X" appear as "X 0" and "X
                    // 1", while a single one appears as plain "X".
                    if (same_name_count > 1)
                    {
                        cmbDeviceList.Items.Add(devices[i].ProductName.ToString() + " " + same_name_index.ToString());
                        same_name_index = same_name_index + 1;
                    }
                    else
                    {
                        cmbDeviceList.Items.Add(devices[i].ProductName.ToString());
                    }
                }
                else
                {
                    // Other devices are labelled with the first value that is not blank, checked
                    // in this order: product name, product ID, serial number, manufacturer. If all
                    // are blank the label is "UnKnown Device".
                    if (!string.IsNullOrWhiteSpace(devices[i].ProductName.ToString()))
                    {
                        cmbDeviceList.Items.Add(devices[i].ProductName.ToString());
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(devices[i].ProductID.ToString()))
                        {
                            cmbDeviceList.Items.Add(devices[i].ProductID.ToString());
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(devices[i].SerialNumber.ToString()))
                            {
                                cmbDeviceList.Items.Add(devices[i].SerialNumber.ToString());
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(devices[i].Manufacturer.ToString()))
                                {
                                    cmbDeviceList.Items.Add(devices[i].Manufacturer.ToString());
                                }
                                else
                                {
                                    cmbDeviceList.Items.Add("UnKnown Device");
                                }
                            }
                        }
                    }

                }
            }
        }
        //*************************
        public bool Check_Usb_Exist(string UsbName)
        // check if a usb device whose product name contains the given name is connected
        {
            // Matching is a case-sensitive substring test on the product name, so an empty UsbName
            // matches any connected device. The loop keeps going after a match, but that does not
            // change the result.
            bool result = false;
            HidDevice[] devices = loader.GetDevices().ToArray();
            foreach (HidDevice device in devices)
            {
                if (device.ProductName.ToString().Contains(UsbName))
                {
                    result = true;
                }
            }
            return result;
        }
        //**************************
        public void select_Device(string UsbName, ref HidDevice device, ref string DeviceName, ref int P_id, ref int V_id)   //select usb device in combobox
        {

            // Every matching device overwrites the outputs, so the last match in enumeration order
            // wins. If none match, P_id and V_id keep the caller's values and the serial number
            // stays empty.
            HidDevice[] devices = loader.GetDevices().ToArray();
            string serialNumber = "";
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].ProductName.ToString().Contains(UsbName))
                {
                    serialNumber = devices[i].SerialNumber;
                    P_id = devices[i].ProductID;
                    V_id = devices[i].VendorID;
                    DeviceName = devices[i].ProductName.ToString();
                }
            }
            // Looks the device up again by vendor ID, product ID, the fixed value 0x100 and the
            // serial number. FirstOrDefault returns null when nothing matches, leaving device
            // null.
            device = loader.GetDevices(V_id, P_id, 0x100, serialNumber).FirstOrDefault();
        }
        //*****************************
        public void select_Device(ComboBox cmbDeviceList, ref HidDevice device, ref Label lblDeviceName, ref int P_id, ref int V_id)   //select usb device in combobox
        {

            HidDevice[] devices = loader.GetDevices().ToArray();
            string serialNumber = "";
            for (int i = 0; i < devices.Length; i++)
            {
                // Requires exact, case-sensitive equality with the combo text, unlike the
                // substring test of the string overload. The last matching device wins.
                if (devices[i].ProductName.ToString() == cmbDeviceList.Text)
                {
                    serialNumber = devices[i].SerialNumber;
                    P_id = devices[i].ProductID;
                    V_id = devices[i].VendorID;
                    lblDeviceName.Text = devices[i].ProductName.ToString();
                }
            }
            device = loader.GetDevices(V_id, P_id, 0x100, serialNumber).FirstOrDefault();
        }
        //*****************************
        public void select_Device(ComboBox cmbDeviceList, String usb_Name, ref HidDevice device, ref Label lblDeviceName, ref int P_id, ref int V_id)   //select lab usb device in combobox
        {
            try
            {
                // Indexes a fresh enumeration by the combo's SelectedIndex, which relies on the
                // list having been filled from the same device order.
                HidDevice[] devices = loader.GetDevices().ToArray();
                int i = 0;
                string serialNumber = "";
                // With no selection SelectedIndex is -1 and indexing throws. That exception, or an
                // empty lookup below, is caught and leaves device null.
                serialNumber = devices[cmbDeviceList.SelectedIndex].SerialNumber;
                P_id = devices[cmbDeviceList.SelectedIndex].ProductID;
                V_id = devices[cmbDeviceList.SelectedIndex].VendorID;
                lblDeviceName.Text = devices[cmbDeviceList.SelectedIndex].ProductName.ToString();
                // ElementAt(0) throws when the filtered lookup is empty, so this path ends in the
                // catch rather than returning a null from the query.
                device = loader.GetDevices(V_id, P_id, 0x100, serialNumber).ElementAt(i);
            }
            catch
            {
                device = null;


            }
        }
        //**********************
        public void Set_RF_Type(HidDevice device, int typeNUm, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }


            int comm_code = 0x4E38;


            // One data byte carries the type number.
            int command_len = constant_command_frame_len + 1;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);
            // Convert.ToByte throws OverflowException for values outside 0 to 255. That happens
            // before any write and is not caught here.
            Command_frame[frame_data_offset] = Convert.ToByte(typeNUm);

            // The checksum and terminator move one slot past their positions in a command with no
            // data, making room for the single data byte.
            Command_frame[frame_checksum_offset + 1] = (calculate_checksum(Command_frame));
            Command_frame[frame_terminator_offset + 1] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    // Only the status byte is checked. Any nonzero status becomes Err_Execute,
                    // without the device's own code.
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }
        //*****************************
        public void RF_ON(HidDevice device, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            // A command with no data bytes; success means only that the reply status byte is zero.
            int comm_code = 0x4E34;


            int command_len = constant_command_frame_len;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));
            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_terminator_offset] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }
        //*******************************************
        public void RF_OFF(HidDevice device, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            // Same frame and reply handling as RF_ON, with command code 0x4E35.
            int comm_code = 0x4E35;


            int command_len = constant_command_frame_len;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_terminator_offset] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    // No other reply bytes are read; a nonzero status maps to Err_Execute.
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }

        //*************************************
        public void RF_Scan(HidDevice device, ref long strSerialNO, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            // The reply holds a count byte at frame_data_offset + 2, followed by that many serial
            // number bytes.
            int comm_code = 0x4E36;


            int command_len = constant_command_frame_len;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_terminator_offset] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;

                        // Rec_index points at the count byte n. SNLoop starts at n - 1, so n bytes
                        // after it are read most significant first.
                        int Rec_index = frame_data_offset + 1 + 1;

                        int SNLoop = Receive_Data[Rec_index] - 1;

                        int end_index = Rec_index + 1 + SNLoop;

                        for (int ii = Rec_index + 1; ii <= end_index; ii++)
                        {
                            // Adds each byte times 256 to the power SNLoop onto strSerialNO, so
                            // the caller must pass 0. For example, n = 3 with bytes 0x01, 0x02,
                            // 0x03 gives 65536 + 512 + 3 = 66051.
                            strSerialNO = strSerialNO + Receive_Data[ii] * Convert.ToInt64(Math.Pow(256, SNLoop));
                            SNLoop = SNLoop - 1;

                        }


                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }
        //*************************************
        public void RF_Scan(HidDevice device, ref long strSerialNO, ref int country_Code, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            // Same request as the other RF_Scan, but the reply is decoded as a fixed-width serial
            // number followed by a country code.
            int comm_code = 0x4E36;


            int command_len = constant_command_frame_len;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));

            Command_frame[frame_terminator_offset] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    if (Receive_Data[Rec_status_Index] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;

                        int Rec_index = frame_data_offset + 1 + 1;
                        // The count byte at Rec_index is not read here; exactly five bytes from
                        // Rec_index + 1 to Rec_index + 5 form the serial number.
                        int End_SN_Index = Rec_index + 1 + 4;

                        int SNLoop = 0;
                        for (int i = Rec_index + 1; i <= End_SN_Index; i++)
                        {
                            // This decode is little-endian, the reverse of the count-prefixed
                            // overload. For example, bytes 0x10, 0x00, 0x00, 0x00, 0x00 give 16,
                            // and the sum is added onto the caller's starting value.
                            strSerialNO = strSerialNO + Receive_Data[i] * Convert.ToInt64(Math.Pow(256, SNLoop));
                            SNLoop = SNLoop + 1;

                        }

                        // The country code is 16-bit little-endian from the two bytes after the
                        // serial number. For example, 0x22, 0x01 give 34 + 256 = 290.
                        country_Code = (Receive_Data[End_SN_Index + 1]) + (Receive_Data[End_SN_Index + 1 + 1] * 256);


                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }
        //----------------------
        public void RF_Read(HidDevice device, int wait_time, ref long strSerialNO, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            int comm_code = 0x4E37;


            // Two data bytes carry wait_time.
            int command_len = constant_command_frame_len + 2;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));
            Command_frame[frame_command_code_offset] = (byte)((comm_code) % 256);
            Command_frame[frame_command_code_offset + 1] = (byte)((comm_code) / 256);

            // wait_time is stored little-endian, so 1000 becomes 0xE8 then 0x03. Only 0 to 65535
            // survive, because both halves are cast to byte.
            Command_frame[frame_command_code_offset + 2] = (byte)((wait_time) % 256);
            Command_frame[frame_command_code_offset + 3] = (byte)((wait_time) / 256);

            // The checksum and terminator go right after the two wait_time bytes, and the checksum
            // is computed once both are set.
            Command_frame[frame_command_code_offset + 4] = (calculate_checksum(Command_frame));

            Command_frame[frame_command_code_offset + 5] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    // A zero status on the first reply only acknowledges the request. The serial
                    // number arrives in a second frame, read after reopening the device with
                    // Check_Device_Connection.
                    if (Receive_Data[Rec_status_Index] == 0)
                    {

                        //check validation of scan SN
                        ErrNom = Error_Response.ErrNone;

                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone) return;

                        Err = Error_Response.ErrNone;

                        byte[] Scan_Data = Read_Usb_Received(ref Err);

                        if (Err == Error_Response.ErrNone)
                        {
                            int Scan_status_Index = frame_data_offset + 1;

                            // On failure the scan frame's error code is the byte after the status
                            // byte. That is the same position get_Receive_Data returns as its
                            // first byte.
                            if (Scan_Data[Scan_status_Index] == 0)
                            {
                                ErrNom = Error_Response.ErrNone;

                                ErrNom = Error_Response.ErrNone;

                                int Rec_index = frame_data_offset + 1 + 1;

                                // Same count-prefixed, most-significant-first decode as the first
                                // RF_Scan overload, added onto the caller's strSerialNO.
                                int SNLoop = Scan_Data[Rec_index] - 1;

                                int end_index = Rec_index + 1 + SNLoop;

                                for (int ii = Rec_index + 1; ii <= end_index; ii++)
                                {
                                    strSerialNO = strSerialNO + Scan_Data[ii] * Convert.ToInt64(Math.Pow(256, SNLoop));
                                    SNLoop = SNLoop - 1;

                                }

                            }
                            else
                            {
                                // Unlike a failure of the first reply, which maps to Err_Execute,
                                // a failed scan reports the device's own error code.
                                ErrNom = Scan_Data[Scan_status_Index + 1];
                            }
                        }
                        else
                        {
                            ErrNom = Err;
                            return;
                        }
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }
        //--------------
        public void RF_Read(HidDevice device, int wait_time, ref long strSerialNO, ref int country_Code, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            int comm_code = 0x4E37;


            int command_len = constant_command_frame_len + 2;

            //** fill command buffer *********************
            byte[] Command_frame = Prepare_frame_part(command_len, comm_code);

            Command_frame[frame_checksum_offset] = (calculate_checksum(Command_frame));
            Command_frame[frame_command_code_offset] = (byte)((comm_code) % 256);
            Command_frame[frame_command_code_offset + 1] = (byte)((comm_code) / 256);

            Command_frame[frame_command_code_offset + 2] = (byte)((wait_time) % 256);
            Command_frame[frame_command_code_offset + 3] = (byte)((wait_time) / 256);

            Command_frame[frame_command_code_offset + 4] = (calculate_checksum(Command_frame));

            Command_frame[frame_command_code_offset + 5] = (Terminator_H11);



            if (write_usb(Command_frame))
            {
                int Err = Error_Response.ErrNone;

                byte[] Receive_Data = Read_Usb_Received(ref Err);


                if (Err == Error_Response.ErrNone)
                {
                    int Rec_status_Index = frame_data_offset + 1;
                    // The first reply acknowledges the request. The scan result is read as a
                    // second frame after the device is reopened.
                    if (Receive_Data[Rec_status_Index] == 0)
                    {

                        //check validation of scan SN
                        ErrNom = Error_Response.ErrNone;

                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone) return;

                        Err = Error_Response.ErrNone;

                        byte[] Scan_Data = Read_Usb_Received(ref Err);

                        if (Err == Error_Response.ErrNone)
                        {
                            int Scan_status_Index = frame_data_offset + 1;

                            if (Scan_Data[Scan_status_Index] == 0)
                            {
                                ErrNom = Error_Response.ErrNone;

                                ErrNom = Error_Response.ErrNone;

                                int Rec_index = frame_data_offset + 1 + 1;
                                // Five little-endian serial number bytes from Rec_index + 1 are
                                // followed by a two-byte little-endian country code, as in the
                                // matching RF_Scan overload.
                                int End_SN_Index = Rec_index + 1 + 4;

                                int SNLoop = 0;
                                for (int i = Rec_index + 1; i <= End_SN_Index; i++)
                                {
                                    strSerialNO = strSerialNO + Scan_Data[i] * Convert.ToInt64(Math.Pow(256, SNLoop));
                                    SNLoop = SNLoop + 1;

                                }

                                country_Code = (Scan_Data[End_SN_Index + 1]) + (Scan_Data[End_SN_Index + 1 + 1] * 256);

                            }
                            else
                            {
                                // A failed scan reports the device's error byte taken from just
                                // after the status byte.
                                ErrNom = Scan_Data[Scan_status_Index + 1];
                            }
                        }
                        else
                        {
                            ErrNom = Err;
                            return;
                        }
                    }
                    else
                    {
                        ErrNom = Error_Response.Err_Execute;
                    }
                }
                else
                {
                    ErrNom = Err;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }


        }


        //++++++++++++++++++++++++++++++++++++++++++
        public void Read_Voltage(HidDevice device, string FileName, int fileSize, ref string Voltage, ref int ErrNom)
        {

            // FileName and fileSize are handed to ReadFileBulk. Received_Data is parsed only when
            // ErrNom comes back as ErrNone.
            byte[] Received_Data=null;
            ReadFileBulk(device, FileName, fileSize, ref Received_Data, ref ErrNom);



            if (ErrNom == Error_Response.ErrNone)
            {
                // Bytes 14 to 18 are five characters appended to Voltage, so the caller must pass
                // an empty string. A shorter buffer throws, because this loop has no try.
                for (int i = 14; i <= 18; i++)
                {
                    Voltage = Voltage + Strings.Chr(Received_Data[i]);
                }
            }
        }

        //++++++++++++++++++++++++++++++++++++++++++

        public void Read_Voltage(HidDevice device, string FileName, int fileSize, ref string Voltage, ref string voltage_date, ref string voltage_time, ref int ErrNom)
        {
            // The buffer holds date text in bytes 0 to 7, time text in bytes 8 to 13 and voltage
            // text in bytes 14 to 18.
            byte[] Received_Data=null;
            ReadFileBulk(device, FileName, fileSize, ref Received_Data, ref ErrNom);

            if (ErrNom == Error_Response.ErrNone)
            {
                // Any failure while reading the voltage or the date, such as non-hexadecimal text,
                // is swallowed. voltage_date then keeps the raw eight characters, and time parsing
                // still runs.
                try
                {
                    for (int i = 14; i <= 18; i++)
                    {
                        Voltage = Voltage + Strings.Chr(Received_Data[i]);
                    }

                    // The date characters are appended to the caller's voltage_date, so it must
                    // start empty or the substring offsets below shift.
                    for (int i = 0; i <= 7; i++)
                    {
                        voltage_date = voltage_date + Strings.Chr(Received_Data[i]);
                    }


                    // Each date field is read as hexadecimal text, not decimal: four characters
                    // for the year, then two for the month and two for the day. For example, a
                    // month field of "0C" parses as 12.
                    int year = System.Convert.ToInt32(voltage_date.Substring(0, 4), 16);
                    int month = System.Convert.ToInt32(voltage_date.Substring(4, 2), 16);
                    int day = System.Convert.ToInt32(voltage_date.Substring(6, 2), 16);

                    // The month and day are zero-padded to two digits and joined with "/" after
                    // the year.
                    voltage_date = Convert.ToString(year) + "/" + Convert.ToString(month.ToString("00")) + "/" + Convert.ToString(day.ToString("00"));
                }
                catch
                {

                }
                // The time has its own try, so a bad date does not stop the time from being
                // parsed.
                try
                {

                    // Bytes 8 to 13 hold six hexadecimal characters, two each for hours, minutes
                    // and seconds.
                    for (int i = 8; i <= 13; i++)
                    {
                        voltage_time = voltage_time + Strings.Chr(Received_Data[i]);
                    }

                    // For example, an hour field of "0A" parses as 10 and a minute field of "1E"
                    // as 30.
                    int hour = System.Convert.ToInt32(voltage_time.Substring(0, 2), 16);
                    int min = System.Convert.ToInt32(voltage_time.Substring(2, 2), 16);
                    int sec = System.Convert.ToInt32(voltage_time.Substring(4, 2), 16);


                    // Each part is zero-padded to two digits and joined with ":". If parsing
                    // fails, voltage_time keeps the raw six characters.
                    voltage_time = Convert.ToString(hour.ToString("00")) + ":" + Convert.ToString(min.ToString("00")) + ":" + Convert.ToString(sec.ToString("00"));

                }
                catch
                {
                }
            }
        }
    }
}
