/*
 * Builds command frames for a USB HID device and exchanges them with it to handle files and data
 * flash: bulk file write and read, ranged file reads, flash page read and write, erase, format,
 * open, close-all, and a query for the first empty sector. Each command method follows the same
 * path: check the connection, validate and pad any file name, fill a frame from Prepare_frame_part
 * with little-endian numeric fields, append a checksum and terminator, call write_usb, then read
 * the reply and inspect its status byte. A zero status means success; any other value makes the
 * first reply data byte the error code returned in ErrNom. A bulk write runs in two phases: a
 * header frame with the name and size, then Send_Packet_WriteFileBulk streams the content in
 * chunks and waits for an acknowledgement after each one. Overloads that take WinForms labels and
 * a progress bar pass them on so progress can be shown during the transfer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HidSharp; 
using System.IO;

namespace USB_WR10
{
    public partial class WR10Commands
    {
        #region Command Functions
        #region Write File with Full Progress Bar
        /// <summary>
        /// Writes FileContent to the device under FileName in two phases. First the header frame
        /// (command 60107) carries the padded name and a three-byte size. Only when the device
        /// answers that frame with a zero status is the content streamed, by the progress overload
        /// of Send_Packet_WriteFileBulk. ErrNom is the only result: each failure returns at once
        /// with the first error code seen, and a full success leaves it as the streaming step set
        /// it.
        /// </summary>
        public void WriteFileBulk(HidDevice device, string FileName, byte[] FileContent, ref int ErrNom, ref Label from, ref Label total, ref ProgressBar progbar)
        {

            // Send_Packet_WriteFileBulk only adds steps to progbar.Value and finally sets it to
            // the Maximum it computes, so the value must start from 0 for the steps to line up
            // with that Maximum.
            progbar.Value = 0;
            ErrNom = 0;

            byte[] RValue = new byte[1];

            // Check_Device_Connection reports through ErrNom; any value other than ErrNone ends
            // the call before a frame is built.
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            // A null name, an empty name or a name made only of whitespace is rejected with
            // InvalidFileName_Empty before anything is sent.
            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            // Names of 1 to 19 characters are padded with spaces to exactly 19, so "LOG.TXT" (7
            // characters) gains 12 spaces; a 20-character name fails with InvalidFileName_Len. The
            // copy loop below reads F_Len characters from the padded string, so it depends on
            // F_Len not exceeding 19.
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }

            ///// Command Frame for all packets

            int Command = 60107;
            // The data area holds F_Len name bytes plus three size bytes; the checksum and
            // terminator take the next two positions after them.
            int Frame_len = constant_command_frame_len + F_Len + 3;


            int file_size;
            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            // The counter is declared outside the loop so that its final value, F_Len, can serve
            // as the offset of every field written after the name.
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                // Convert.ToByte(char) throws OverflowException for any character above 255, so
                // the name must stay within single-byte characters.
                command_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }

            // The size is sent as three little-endian bytes, so 70000 bytes become 112, 17, 1
            // (70000 = 1*65536 + 17*256 + 112). At 16777216 bytes or more, file_size / 65536
            // exceeds 255 and Convert.ToByte throws OverflowException.
            file_size = FileContent.Length;
            command_frame[frame_data_offset + i] = Convert.ToByte(file_size % 256);
            command_frame[frame_data_offset + i + 1] = Convert.ToByte((file_size / 256) % 256);
            command_frame[frame_data_offset + i + 2] = Convert.ToByte(file_size / 65536);

            // The checksum is taken only after every data byte is in place, because
            // calculate_checksum receives the frame as it stands at that moment; the terminator is
            // added afterwards.
            command_frame[frame_data_offset + i + 3] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + i + 4] = Terminator_H11;


            // If write_usb returns false, no reply is read and ErrNom becomes Err_Stream_Write.
            if (write_usb(command_frame))
            {

                ////// we should have received the size of each packet in here
                //// we set WR10Commands.Error_Response.ErrNone Value && progbar.Value = 0; before starting this function
                int Return_ErrNom = WR10Commands.Error_Response.ErrNone;
                // Read errors land in the separate Return_ErrNom, and ErrNom is overwritten with
                // it only on the branches where a failure is detected.
                Byte[] recived_Buffer = Read_Usb_Received(ref Return_ErrNom);

                
                if (Return_ErrNom == WR10Commands.Error_Response.ErrNone)
                {

                    // check_Data_Receive_Validate takes both the sent frame and the reply; on a
                    // false result its error code goes to the caller unchanged.
                    if (check_Data_Receive_Validate(command_frame, recived_Buffer, ref Return_ErrNom) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(recived_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(recived_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, recived_Buffer);

                        // The raw reply byte at frame_data_offset + 1 is the status. Zero lets
                        // streaming begin; any other value ends the call with the first byte from
                        // get_Receive_Data as the error code.
                        if (recived_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                        {
                            int num_of_sent_packet = 0;

                            // command_frame is handed to Receive_Ack for every chunk. ErrNom is
                            // passed by reference, so the code of the first failing chunk becomes
                            // this method's result.
                            Send_Packet_WriteFileBulk(device, command_frame, ref num_of_sent_packet, FileContent, ref ErrNom, ref from, ref total, ref progbar);

                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            return;


                        }
                    }
                    else
                    {
                        ErrNom = Return_ErrNom;
                        return;
                    }
                }

                else
                {
                    ErrNom = Return_ErrNom;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion



        #region Read File 
        /////// Read File using the function according to maximum information received in one command based on Packet Size , 
        /////// so all other information passed to this function is used for progress bar only 
        public void ReadFileBulk(HidDevice device, string FileName, long fileSize, ref byte[] RValue, ref int ErrNom)
        {
            // RValue starts null and is assigned only on full success, so null means no data;
            // ErrNom tells why.
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            // The connection is checked before the name is validated, so a missing device is
            // reported even when the name is also invalid.
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }

            ///// Command Frame for all packets

            int Command = 60108;
            // Command 60108 carries only the F_Len name bytes. The checksum goes at
            // frame_data_offset + F_Len and the terminator right after it.
            int Frame_len = constant_command_frame_len + F_Len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            byte i;
            for (i = 0; i < F_Len; i++)
            {
                command_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }


            // After the loop i equals F_Len, which places the checksum directly after the name
            // bytes.
            command_frame[frame_data_offset + i] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + i + 1] = Terminator_H11;


            if (write_usb(command_frame))
            {
                ////// we should have received the size of each packet in here
                //// we set WR10Commands.Error_Response.ErrNone Value && progbar.Value = 0; before starting this function
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // Read_Usb_Received2 receives the expected fileSize; this overload passes no UI
                // controls. Unlike most commands in this class, the bulk read reply is not passed
                // through check_Data_Receive_Validate, so only the status byte decides success.
                Byte[] Received_Buffer = Read_Usb_Received2(ref Returned_Error_Value, fileSize);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                    int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                    int Write_File_status_indx = frame_data_offset + 1;

                    byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                    // Zero at frame_data_offset + 1 means the read succeeded; any other value ends
                    // the call with the first byte from get_Receive_Data as the error code.
                    if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                    {

                        // The connection is checked again after the transfer. If that check fails,
                        // RValue stays null even though bytes were received.
                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != WR10Commands.Error_Response.ErrNone)
                        {
                            return;
                        }

                        // The first packet_Size + 1 bytes of the raw buffer are dropped and the
                        // rest is returned. With packet_Size 64 the result starts at buffer index
                        // 65, and a buffer of 65 bytes or fewer yields an empty array rather than
                        // null.
                        RValue =Received_Buffer. Skip (packet_Size + 1).ToArray();

                    }
                    else
                    {
                        ErrNom = Receive_Data[0];
                        return;


                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }


        /// <summary>
        /// Same frame, checks and result handling as the overload above, but the two labels and the
        /// progress bar are passed on to Read_Usb_Received2.
        /// </summary>
        public void ReadFileBulk(HidDevice device, string FileName, long fileSize, ref byte[] RValue, ref int ErrNom, ref Label from, ref Label total, ref ProgressBar progbar)
        {
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }

            ///// Command Frame for all packets

            int Command = 60108;
            int Frame_len = constant_command_frame_len + F_Len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            byte i;
            for (i = 0; i < F_Len; i++)
            {
                command_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }

            command_frame[frame_data_offset + i] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + i + 1] = Terminator_H11;


            if (write_usb(command_frame))
            {
                ////// we should have received the size of each packet in here
                //// we set WR10Commands.Error_Response.ErrNone Value && progbar.Value = 0; before starting this function
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // Only this call differs from the first overload: it adds the from, total and
                // progbar references.
                Byte[] Received_Buffer = Read_Usb_Received2(ref Returned_Error_Value, fileSize, ref from, ref total, ref progbar);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                    int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                    int Write_File_status_indx = frame_data_offset + 1;

                    byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                    if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                    {

                        // As in the other bulk reads, a lost connection at this point leaves
                        // RValue null and returns the connection error.
                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != WR10Commands.Error_Response.ErrNone)
                        {
                            return;
                        }

                        // Same trimming rule: the packet_Size + 1 leading bytes of the raw buffer
                        // are removed before the data is returned.
                        RValue = Received_Buffer.Skip(packet_Size + 1).ToArray();

                    }
                    else
                    {
                        ErrNom = Receive_Data[0];
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }






        /// <summary>
        /// Third bulk read variant, which passes only the progress bar to Read_Usb_Received2. It
        /// uses an int loop counter and writes the checksum and terminator at offsets computed from
        /// F_Len directly.
        /// </summary>
        public void ReadFileBulk(HidDevice device, string FileName, long fileSize, ref byte[] RValue, ref int ErrNom, ref ProgressBar progbar)
        {
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }

            ///// Command Frame for all packets

            int Command = 60108;
            int Frame_len = constant_command_frame_len + F_Len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);


            for (int i = 0; i < F_Len; i++)
            {
                command_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }

            // frame_data_offset + F_Len is the same slot the other variants reach through their
            // loop counter, so all three send identical frames.
            command_frame[frame_data_offset + F_Len] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + (F_Len + 1)] = Terminator_H11;


            if (write_usb(command_frame))
            {
                ////// we should have received the size of each packet in here
                //// we set WR10Commands.Error_Response.ErrNone Value && progbar.Value = 0; before starting this function
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // Only the progress bar reference is passed here; the result handling below
                // matches the other two overloads.
                Byte[] Received_Buffer = Read_Usb_Received2(ref Returned_Error_Value, fileSize,  ref progbar);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {
                    int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                    int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                    int Write_File_status_indx = frame_data_offset + 1;

                    byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                    if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                    {

                        Check_Device_Connection(device,ref ErrNom);
                        if (ErrNom != WR10Commands.Error_Response.ErrNone)
                        {
                            return;
                        }

                        RValue = Received_Buffer.Skip(packet_Size + 1).ToArray();

                    }
                    else
                    {
                        ErrNom = Receive_Data[0];
                        return;


                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }

        #endregion




        #region Read File 
        //// - The Software Triggers the Generation Of this Command
        //// -- Introductiuon Of File Name , File Id , Offset , number of bytes to read in the Command 
        //// --- The device send number of data back , equals to requested number of bytes
        public void ReadFile(HidDevice device, string FileName, int FileNo, int start_offset, int num_of_bytes, ref byte[] RValue, ref int ErrNom, ref Label txtfrom, ref Label txttottal, ref ProgressBar progbar)
        {
            // Reads num_of_bytes from start_offset of an open file (command 60112). The name is
            // only validated and padded here; the frame itself carries FileNo, start_offset and
            // num_of_bytes.
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }


            ///// Command Frame for all packets

            int Command = 60112;
            // Six data bytes: one file-number byte, three offset bytes and two count bytes, all
            // little-endian.
            int Frame_len = constant_command_frame_len + 6;
            int temp;



            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            // FileNo must fit in 0..255, or Convert.ToByte throws OverflowException before
            // anything is sent.
            command_frame[frame_data_offset + 0] = Convert.ToByte(FileNo);
            // start_offset is sent as three bytes, so 131072 becomes 0, 0, 2. Values of 16777216
            // or more, and negative values, throw OverflowException in Convert.ToByte.
            temp = start_offset;
            command_frame[frame_data_offset + 1] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 2] = Convert.ToByte((temp / 256) % 256);
            command_frame[frame_data_offset + 3] = Convert.ToByte(temp / 65536);
            // num_of_bytes is sent as two bytes, so 600 becomes 88, 2. From 65536 up, num_of_bytes
            // / 256 exceeds 255 and the conversion throws.
            temp = num_of_bytes;
            command_frame[frame_data_offset + 4] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 5] = Convert.ToByte(temp / 256);


            // The checksum and terminator follow the six data bytes at offsets 6 and 7.
            command_frame[frame_data_offset + 6] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 7] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // This overload passes the expected byte count, both labels and the progress bar
                // to Read_Usb_Received.
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value, num_of_bytes, ref txtfrom, ref txttottal, ref progbar);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    // Unlike the bulk reads, ranged reads validate the reply against the sent
                    // frame before the status byte is checked.
                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                        {
                           
                            // RValue receives the data portion extracted by get_Receive_Data, not
                            // the raw buffer. The bulk reads, by contrast, trim the raw buffer
                            // themselves.
                            RValue =  Receive_Data;

                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            return;


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }

        /// <summary>
        /// Same command and frame as the overload above, with only the progress bar passed to
        /// Read_Usb_Received.
        /// </summary>
        public void ReadFile(HidDevice device, string FileName, int FileNo, int start_offset, int num_of_bytes, ref byte[] RValue, ref int ErrNom, ref ProgressBar progbar)
        {
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }


            ///// Command Frame for all packets

            int Command = 60112;
            int Frame_len = constant_command_frame_len + 6;
            int temp;



            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            // Encoding is the same as above: FileNo in one byte, the offset in three bytes and the
            // count in two, with the same overflow limits.
            command_frame[frame_data_offset + 0] = Convert.ToByte(FileNo);
            temp = start_offset;
            command_frame[frame_data_offset + 1] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 2] = Convert.ToByte((temp / 256) % 256);
            command_frame[frame_data_offset + 3] = Convert.ToByte(temp / 65536);
            temp = num_of_bytes;
            command_frame[frame_data_offset + 4] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 5] = Convert.ToByte(temp / 256);


            command_frame[frame_data_offset + 6] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 7] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // Only the read call differs between the three ReadFile overloads: here the
                // expected count and the progress bar are passed.
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value, num_of_bytes, ref progbar);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                        {

                            RValue = Receive_Data;
                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            return;


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }

        /// <summary>
        /// Same command again without UI parameters, using the Read_Usb_Received overload that
        /// takes only the expected byte count.
        /// </summary>
        public void ReadFile(HidDevice device, string FileName, int FileNo, int start_offset, int num_of_bytes, ref byte[] RValue, ref int ErrNom)
        {
            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }


            ///// Command Frame for all packets

            int Command = 60112;
            int Frame_len = constant_command_frame_len + 6;
            int temp;



            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            command_frame[frame_data_offset + 0] = Convert.ToByte(FileNo);
            temp = start_offset;
            command_frame[frame_data_offset + 1] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 2] = Convert.ToByte((temp / 256) % 256);
            command_frame[frame_data_offset + 3] = Convert.ToByte(temp / 65536);
            temp = num_of_bytes;
            command_frame[frame_data_offset + 4] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 5] = Convert.ToByte(temp / 256);


            // The positions match the other ReadFile overloads: checksum at data offset 6,
            // terminator at 7.
            command_frame[frame_data_offset + 6] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 7] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // The byte count is still passed so the read knows how much data to expect, even
                // without progress reporting.
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value, num_of_bytes);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                        {

                            RValue = Receive_Data;

                        }
                        else
                        {
                            ErrNom = Receive_Data[0];
                            return;


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;


        }

        #endregion



        #region Read DFlash Page
        /// <summary>
        /// Reads RdNumOfBytes bytes from offset RdOffset of flash page PageNum (command 10120) and
        /// returns the data portion of the reply in RValue. Each argument is first narrowed with
        /// Convert.ToInt16, so values above 32767 throw OverflowException before anything is sent,
        /// and negative values then throw in Convert.ToByte.
        /// </summary>
        public void ReadDFlashPage(HidDevice device, int PageNum, int RdOffset, int RdNumOfBytes, ref byte[] RValue, ref int ErrNom)
        {

            RValue = null;
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }



            ///// Command Frame for all packets

            int Command = 10120;
            // Six data bytes: page, offset and count, each sent as two little-endian bytes.
            int Frame_len = constant_command_frame_len + 6;


            int temp;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);
            // Page 300 is encoded as 44, 1, since 300 = 1*256 + 44.
            temp = Convert.ToInt16(PageNum);
            command_frame[frame_data_offset + 0] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 1] = Convert.ToByte((temp / 256));
            temp = Convert.ToInt16(RdOffset);
            command_frame[frame_data_offset + 2] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 3] = Convert.ToByte((temp / 256));
            temp = Convert.ToInt16(RdNumOfBytes);
            command_frame[frame_data_offset + 4] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 5] = Convert.ToByte((temp / 256));


            command_frame[frame_data_offset + 6] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 7] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // This read takes no expected length, and the reply goes straight to the status
                // check without check_Data_Receive_Validate.
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {


                    int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                    int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                    int Write_File_status_indx = frame_data_offset + 1;

                    byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                    if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                    {

                        // On success RValue holds whatever get_Receive_Data extracted, without any
                        // length check against RdNumOfBytes.
                        RValue = Receive_Data;

                    }
                    else
                    {
                        ErrNom = Receive_Data[0];
                        return;


                    }


                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion






        #region Erase DFlash
        /// <summary>
        /// Sends erase command 10122 with an erase-type byte and a two-byte number. Only a nonzero
        /// reply status changes ErrNom, so a successful erase leaves ErrNom at the value it held
        /// after the connection check.
        /// </summary>
        public void Erase_Dflash(HidDevice device, int erase_type, int Number, ref int ErrNom)
        {
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }



            ///// Command Frame for all packets

            int Command = 10122;
            int Frame_len = constant_command_frame_len + 3;

            byte lowbyte;
            byte highbyte;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            // An erase_type outside 0..255 throws OverflowException.
            command_frame[frame_data_offset] = Convert.ToByte(erase_type);

            // Type 2 sends a zero low byte and Number % 63 as the high byte, so Number 70 becomes
            // 0, 7. Every other type sends Number little-endian, so 513 becomes 1, 2, and a Number
            // of 65536 or more throws in Convert.ToByte.
            if (erase_type == 2)
            {
                lowbyte = 0;
                highbyte = Convert.ToByte(Number % 63);
            }
            else
            {
                lowbyte = Convert.ToByte(Number % 256);
                highbyte = Convert.ToByte(Number / 256);
            }
            command_frame[frame_data_offset + 1] = lowbyte;
            command_frame[frame_data_offset + 2] = highbyte;

            // The checksum covers the type and both number bytes, which are already in place at
            // this point.
            command_frame[frame_data_offset + 3] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 4] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        // Only a failure status is acted on; a successful erase needs no data from
                        // the reply.
                        if (Received_Buffer[Write_File_status_indx] != 0)
                        {
                            ErrNom = Receive_Data[0];
                        }
                    }


                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion



        #region Format DFlash
        /// <summary>
        /// Sends format command 60119, which carries no data bytes, and reports only an error
        /// status.
        /// </summary>
        public void Format_Dflash(HidDevice device,  ref int ErrNom)
        {
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }



            ///// Command Frame for all packets

            int Command = 60119;
            int Frame_len = constant_command_frame_len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

           // With no data bytes, the checksum and terminator take the first two data positions.
           command_frame[frame_data_offset + 0] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 1] = Terminator_H11;

            // ReadTimeOut is an instance field set before write_usb and Read_Usb_Received are
            // called. This method does not set it back, so later calls on the same instance see
            // this value unless other code changes it.
            ReadTimeOut = 180000;

            if (write_usb(command_frame))
            {
                int Returned_Error_Value =  WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        // As with erase, success leaves ErrNom unchanged and only a nonzero status
                        // writes an error code.
                        if (Received_Buffer[Write_File_status_indx] != 0)
                        {

                            ErrNom = Receive_Data[0];


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion

        #region Write DFlash Page
        /// <summary>
        /// Writes the first RdNumOfBytes bytes of FileContent into flash page PageNum at offset
        /// RdOffset as one frame (command 10121). Page, offset and count are encoded the same way
        /// as in ReadDFlashPage, with the same Int16 limits.
        /// </summary>
        public void WriteDFlashPage(HidDevice device, int PageNum, int RdOffset, int RdNumOfBytes, byte[] FileContent, ref int ErrNom)
        {
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }


            // The payload comes from FileContent, so asking for more bytes than it holds fails
            // with Err_FileSize_IsLess before anything is sent; bytes past RdNumOfBytes are
            // ignored.
            if (RdNumOfBytes > FileContent.Length)
            {
                ErrNom = WR10Commands.Error_Response.Err_FileSize_IsLess;
                return;
            }

            int bcount;





            ///// Command Frame for all packets

            int Command = 10121;
            // The frame grows with the payload: six header bytes plus RdNumOfBytes, so 256 payload
            // bytes make 262 data bytes before the checksum and terminator.
            int Frame_len = constant_command_frame_len + 6 + RdNumOfBytes;



            int temp;



            byte[] command_frame = Prepare_frame_part(Frame_len, Command);
            temp = Convert.ToInt16(PageNum);
            command_frame[frame_data_offset + 0] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 1] = Convert.ToByte((temp / 256));
            temp = Convert.ToInt16(RdOffset);
            command_frame[frame_data_offset + 2] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 3] = Convert.ToByte((temp / 256));
            temp = Convert.ToInt16(RdNumOfBytes);
            command_frame[frame_data_offset + 4] = Convert.ToByte(temp % 256);
            command_frame[frame_data_offset + 5] = Convert.ToByte((temp / 256));

            // After the loop bcount equals RdNumOfBytes, which puts the checksum and terminator
            // directly after the payload.
            for (bcount = 0; bcount < RdNumOfBytes; bcount++)
            {
                command_frame[frame_data_offset + 6 + bcount] = FileContent[bcount];
            }

            command_frame[frame_data_offset + 6 + bcount] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + 7 + bcount] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                // This reply is not passed through check_Data_Receive_Validate; only the status
                // byte is consulted.
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {


                    int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                    int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                    int Write_File_status_indx = frame_data_offset + 1;

                    byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                    if (Received_Buffer[Write_File_status_indx] != 0)
                    {

                        ErrNom = Receive_Data[0];


                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion


        #region Open File for Reading
        /// <summary>
        /// Sends command 60113 with the space-padded name and reports the device status through
        /// ErrNom; no data is returned.
        /// </summary>
        public void Open_File(HidDevice device, string FileName, ref int ErrNom)
        {

            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(FileName))
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Empty;
                return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = WR10Commands.Error_File.InvalidFileName_Len;
                return;
            }

            ///// Command Frame for all packets

            int Command = 60113;
            int Frame_len = constant_command_frame_len + F_Len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);

            byte i;
            for (i = 0; i < F_Len; i++)
            {
                command_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }



            // After the loop i equals F_Len, so the checksum follows the last name byte.
            command_frame[frame_data_offset + i] = calculate_checksum(command_frame);
            command_frame[frame_data_offset + i + 1] = Terminator_H11;


            if (write_usb(command_frame))
            {
                int Returned_Error_Value = WR10Commands.Error_Response.ErrNone;
                Byte[] Received_Buffer = Read_Usb_Received(ref Returned_Error_Value);

                if (Returned_Error_Value == WR10Commands.Error_Response.ErrNone)
                {

                    if (check_Data_Receive_Validate(command_frame, Received_Buffer, ref Returned_Error_Value) == true)
                    {

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] != 0)
                        {

                            ErrNom = Receive_Data[0];


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion




        #region Close All Files

        /// <summary>
        /// Sends command 60114 with no data bytes; the only result is the status carried in ErrNom.
        /// </summary>
        public void Close_All_Files(HidDevice device, ref int ErrNom)
        {
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }



            ///// Command Frame for all packets

            int Command = 60114;
            int Frame_len = constant_command_frame_len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);



            // This command uses frame_checksum_offset and frame_terminator_offset rather than
            // offsets counted from frame_data_offset.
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

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);

                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] != 0)
                        {

                            ErrNom = Receive_Data[0];


                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }

                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }
        #endregion


        #region Read First Empty Sector
        /// <summary>
        /// Sends command 60109. On success it fills Num_empty_Sec from the first reply data byte
        /// and Sec_Address from the next three.
        /// </summary>
        public void Read_First_Empty_Sector(HidDevice device, ref int Num_empty_Sec, ref int Sec_Address, ref int ErrNom)
        {
            ErrNom = 0;

            byte[] Wr_Response = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != WR10Commands.Error_Response.ErrNone)
            {
                return;
            }



            ///// Command Frame for all packets

            int Command = 60109;
            int Frame_len = constant_command_frame_len;


            byte[] command_frame = Prepare_frame_part(Frame_len, Command);


            // Same addressing of checksum and terminator as Close_All_Files, since this frame also
            // has no data bytes.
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

                        int Receive_Comm = Convert.ToInt32(Received_Buffer[3]);
                        int Receive_CmmLen = Convert.ToInt32(Received_Buffer[2]);


                        int Write_File_status_indx = frame_data_offset + 1;

                        byte[] Receive_Data = get_Receive_Data(command_frame, Received_Buffer);

                        if (Received_Buffer[Write_File_status_indx] == 0) // No Error Has been Occurred
                        {

                            // Num_empty_Sec comes from a single byte, so it ranges from 0 to 255.
                            Num_empty_Sec = Receive_Data[0];
                            // Sec_Address is three little-endian bytes, so the bytes 16, 2, 1 give
                            // 16 + 512 + 65536 = 66064.
                            Sec_Address = Receive_Data[1]+ Receive_Data[2]*256+ Receive_Data[3]*65536;


                        }
                        else
                        {
                            // On failure both ref values keep whatever the caller passed in,
                            // because they are not reset at the start.
                            ErrNom = Receive_Data[0];
                            return;
                        }
                    }
                    else
                    {
                        ErrNom = Returned_Error_Value;
                        return;
                    }
                }

                else
                {
                    ErrNom = Returned_Error_Value;
                    return;
                }
            }


            else
            {
                ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
            }

            return;

        }


        #endregion

        #endregion



        #region Support Functions



        #region Send Packet to write File



        /// <summary>
        /// Streams FileContent to the device after a header frame has been accepted. The content is
        /// cut into chunks, and for each chunk the connection is checked, the chunk is written, and
        /// Receive_Ack must succeed before the next one starts. The first failure returns with its
        /// code in ErrNom; the loop ends when the sent count equals the file length.
        /// </summary>
        public void Send_Packet_WriteFileBulk(HidDevice device, byte[] Command_frame, ref int num_of_sent_packet, byte[] FileContent, ref int ErrNom)
        {

            long NumByteTo_Send = 0;                 /// Number of Bytes to Send in each slice of data
            long len_total = FileContent.Length;     /// total size of files in bytes 
            long num_of_slices = len_total / 2048;   /// 64Bytes * 32 Buffer Size Max Size of slice
            ///// so total number of slices that will be sent to device
            /// ---> if     len_total % MaxPacketSize == 0
            ///         num_total_Packet = Devided Above
            /// --> else num_total_Packet = Devided Above + 1
            long num_total_Packet = len_total / packet_Size;  //// packet size usually 64 unless vendor set
            // The packet count is rounded up, so 130 bytes with a packet_Size of 64 give 3
            // packets.
            if (len_total % packet_Size != 0)
            {
                num_total_Packet++;
            }
            
            int Bytes_in_time = packet_Size;



                                                                                          ////// No Matter PC Read USB 64 or whatever
                                                                                          /// First of all Slice Data in length of Max packet Size number
                                                                                          /// 64 - 2k
                                                                                          /// send to usb and wait for receiving
            long AllBytes_so_way = 0;                              /// sent Bytes from where start in each slice 
            long Bytes_inside = 0;                                 /// Number of Bytes to be sent really in each slice of data


            // A file no longer than maxPacketSize goes out as a single chunk of its own length.
            // Larger files use BufferSize rounded down to a multiple of cluster_data_len by
            // integer division, so BufferSize 2000 with cluster_data_len 64 gives 31 * 64 = 1984.
            if (len_total <= maxPacketSize)
            {
                num_of_slices = len_total;  /// if the total length to be sent is less than max packt size , 
                                            /// then there is no need for slice 
                                            /// so num_of_slices = total length of file
            }
            else
            {
                           /////// buffer size is defined , and cluster data len is defined packet size is defined
                           /////// bufferSize /clustersize = number of cluster data elements in buffer 
                           /////// multiply by cluster size = maximum transfer between mcu till ack /end transaction is received from mcu
                           /////// now number of cluster data len is the maximum volume of data to be sent in each transaction .
                num_of_slices = BufferSize / cluster_data_len * cluster_data_len;
            }

            // The chunk buffer is allocated once at full chunk size and reused for every chunk.
            byte[] slice_FromFile = new byte[num_of_slices];  /// created a Byte Array for  holding    

            do  /////// Do while (allbyteso_way != len_total) means till all bytes are sent
            {
                // The last chunk is cut to what remains, so 5000 bytes in 1984-byte chunks go out
                // as 1984, 1984 and 1032. An empty file gives a chunk size of 0, one pass that
                // copies nothing, and then the loop ends because 0 equals len_total.
                if ((AllBytes_so_way + num_of_slices) > len_total)
                {
                    NumByteTo_Send = len_total - AllBytes_so_way;  //// meaning beyound the the complete multiple of max packet data
                }                                                   //// in current data to be sent in this loop
                else
                {                            ////// complete multiple of max packet data can exist in the data to be sent in this loop
                    NumByteTo_Send = num_of_slices;
                }


                for (int i = 0; i < NumByteTo_Send; i++)
                {
                    slice_FromFile[i] = FileContent[AllBytes_so_way + i];
                }


                // The connection is checked again before every chunk, so a lost device stops the
                // transfer at the next chunk boundary.
                Check_Device_Connection(device, ref ErrNom);
                if (ErrNom != WR10Commands.Error_Response.ErrNone)
                {
                    return;
                }

                if (write_usb(slice_FromFile))         //// you need to Flush This Buffer (Slice_FromFile) for next pieces of Data
                {
                    // Receive_Ack must leave ErrNom at ErrNone before the next chunk is prepared;
                    // otherwise the method returns with part of the file already sent.
                    Receive_Ack(Command_frame, ref ErrNom);
                    if (ErrNom != WR10Commands.Error_Response.ErrNone)
                        return;
                }
                else
                {
                    ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
                    return;
                }

                // Because the last chunk is capped at the remainder, the running total lands
                // exactly on len_total and the != test ends the loop.
                AllBytes_so_way += NumByteTo_Send;

            } while (AllBytes_so_way != len_total);


            ////////// Now all Data from Slices has been Sent to DEVICE

        }









        /// <summary>
        /// Same chunking, connection checks and acknowledgements as the overload above, plus
        /// progress reporting. The total size is shown in KB, the bar gets one step per
        /// maxPacketSize slice, and the sent label and the bar are updated after each acknowledged
        /// chunk. On the final chunk the bar is set to its Maximum and the method returns from
        /// inside the loop.
        /// </summary>
        public void Send_Packet_WriteFileBulk(HidDevice device, byte[] Command_frame, ref int num_of_sent_packet, byte[] FileContent, ref int ErrNom, ref Label txtfrom, ref Label txttottal, ref ProgressBar progbar)
        {

            double tmpval;
            long NumByteTo_Send = 0;                 /// Number of Bytes to Send in each slice of data
            long len_total = FileContent.Length;     /// total size of files in bytes 
            // Slice count is the ceiling of len_total / maxPacketSize; e.g. 1000 bytes with a
            // maxPacketSize of 512 gives 2. It is used only to size the progress steps; an empty
            // file gives 0, and the step is then 0.
            long num_of_slices = len_total / maxPacketSize;   /// 64Bytes * 8 Buffer Size Max Size of slice
                                                              ///// so total number of slices that will be sent to device
                                                              /// ---> if     len_total % MaxPacketSize == 0
                                                              ///         num_total_Packet = Devided Above
                                                              /// --> else num_total_Packet = Devided Above + 1
            if ((len_total % maxPacketSize) != 0)
            {
                num_of_slices++;
            }

            //// Scince there is No response for each packet , we need to calculate how many response we need to recieve 
            /// to confirm that all device get all bytes
            long num_total_Packet = len_total / packet_Size;  //// packet size usually 64 unless vendor set
            // num_total_Packet is rounded up the same way as the slice count above, but by
            // packet_Size.
            if (len_total % packet_Size != 0)
            {
                num_total_Packet++;
            }
            int Bytes_in_time = packet_Size;



            ////// No Matter PC Read USB 64 or whatever
            /// First of all Slice Data in length of Max packet Size number
            /// 64 - 2k
            /// send to usb and wait for receiving
            long AllBytes_so_way = 0;                              /// sent Bytes from where start in each slice 
            long Bytes_inside = 0;                                 /// Number of Bytes to be sent really in each slice of data
            // len_total / 1024 is long integer division done before the value is stored in the
            // double, so 1500 bytes shows as "1 KB" and anything below 1024 bytes as "0 KB".
            tmpval = len_total / 1024;
            txttottal.Text = tmpval.ToString() + " KB";
            // Invalidate followed by Update repaints the label at once; the transfer runs
            // synchronously on the calling thread, so otherwise the repaint would wait until the
            // method returns.
            txttottal.Invalidate();
            txttottal.Update();

            tmpval = AllBytes_so_way / 1024;
            txtfrom.Text = tmpval.ToString() + "KB";
            txtfrom.Text = AllBytes_so_way.ToString();
            txtfrom.Invalidate();
            txtfrom.Update();

            // One step is len_total / slices and Maximum is step * slices, which can fall slightly
            // below len_total. 1000 bytes in 2 slices give step 500 and Maximum 1000; 1001 bytes
            // with a maxPacketSize of 500 give 3 slices, step 333 and Maximum 999. Math.Max
            // prevents division by zero for an empty file.
            int tmp_progbar = Convert.ToInt32(len_total / Math.Max(num_of_slices, 1));
            int tmp_progbar_calc = tmp_progbar * Convert.ToInt32(num_of_slices);
            progbar.Maximum = tmp_progbar_calc;
            // The first step is added before any chunk is sent, so the bar moves as soon as the
            // transfer starts.
            progbar.Value += tmp_progbar;
            progbar.Invalidate();
            progbar.Update();


            // The progress steps are fixed above from maxPacketSize. From here num_of_slices is
            // reused as the chunk length, chosen by the same rule as in the overload without
            // progress.
            if (len_total <= maxPacketSize)
            {
                num_of_slices = len_total;  /// if the total length to be sent is less than max packt size , 
                                            /// then there is no need for slice 
                                            /// so num_of_slices = total length of file
            }
            else
            {
                /// it is too important that each cluster sends should be multiple of cluster_data len because mcu is waiting that 
                /// cluster data len to get filled to send an ack
                num_of_slices = BufferSize / cluster_data_len * cluster_data_len;

            }

            byte[] slice_FromFile = new byte[num_of_slices];  /// created a Byte Array for  holding    

            do  /////// Do while (allbyteso_way != len_total) means till all bytes are sent
            {
                if ((AllBytes_so_way + num_of_slices) > len_total)
                {
                    NumByteTo_Send = len_total - AllBytes_so_way;  //// meaning beyound the the complete multiple of max packet data
                }                                                   //// in current data to be sent in this loop
                else
                {                            ////// complete multiple of max packet data can exist in the data to be sent in this loop
                    NumByteTo_Send = num_of_slices;
                }


                for (int i = 0; i < NumByteTo_Send; i++)
                {
                    slice_FromFile[i] = FileContent[AllBytes_so_way + i];
                }



                // As in the overload above, a failed connection check returns before the chunk is
                // written, leaving the bar at its last value.
                Check_Device_Connection(device, ref ErrNom);
                if (ErrNom != WR10Commands.Error_Response.ErrNone)
                {
                    return;
                }

                if (write_usb(slice_FromFile))         //// you need to Flush This Buffer (Slice_FromFile) for next pieces of Data
                {
                    Receive_Ack(Command_frame, ref ErrNom);
                    if (ErrNom != WR10Commands.Error_Response.ErrNone)
                        return;
                    
                }

                else
                {
                    ErrNom = WR10Commands.Error_Response.Err_Stream_Write;
                    return;
                }


                // The sent label is rewritten in whole kilobytes after each acknowledged chunk,
                // with the same integer rounding as the total.
                AllBytes_so_way += NumByteTo_Send;
                tmpval = AllBytes_so_way / 1024;
                txtfrom.Text = tmpval.ToString() + " KB"; 
                txtfrom.Invalidate();
                txtfrom.Update();

                // On the last chunk the bar is set exactly to tmp_progbar_calc instead of adding a
                // step, so it always ends at Maximum whatever the chunk count. The method returns
                // here rather than through the loop condition.
                if (AllBytes_so_way == len_total)
                {
                    progbar.Value = tmp_progbar_calc;
                    progbar.Invalidate();
                    progbar.Update();
                    return;
                }
                else
                {
                    // Each intermediate chunk adds one fixed step. Steps are sized by
                    // maxPacketSize slices while chunks follow the BufferSize rule, so how fast
                    // the bar moves per chunk depends on how those two sizes relate.
                    progbar.Value += tmp_progbar;
                    progbar.Invalidate();
                    progbar.Update();
                }

            } while (AllBytes_so_way != len_total);


            ////////// Now all Data from Slices has been Sent to DEVICE

        }



        #endregion

        #endregion
    }


}
