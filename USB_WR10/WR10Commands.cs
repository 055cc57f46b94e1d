using System;
using System.Linq;
using HidSharp;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;

namespace USB_WR10
{
    public partial class WR10Commands
    {
        /// <summary>
        /// Uploads filedata into user program slot 1, 2 or 3 and reports progress on the passed
        /// labels and progress bar; it differs from WriteUserProgramData only in how the progress
        /// maximum is chosen. The controls are set and repainted directly, so WinForms requires the
        /// call on the thread that created them, and that thread stays busy until the upload ends.
        /// </summary>
        public void WriteUserProgramData_old(HidDevice device, string FileName, string file_Path, byte[] filedata, byte programno, ref int ErrNom, ref Label from, ref Label total, ref ProgressBar progbar)
        {
             
            // Resetting the bar before any check means it reads 0 even when the method returns
            // early.
            progbar.Value = 0;
          

            byte No_Delete = 0;
            byte Max_Programs_Number = 3;
            int address = 0;
            int last_flagged_address = 0;
            // Distance in device addresses after which the next packet carries the bulk flag
            // again; at 256 addresses per packet that is every 128 packets.
            int _16Mbit_conversion = 0x8000;

            // Flag byte sent in every packet: 1 on the first packet and on each packet that starts
            // a new 0x8000 span, 0 otherwise.
            byte bulk = 1;

            // The source file's last-write time, not the current time, is what gets stored with
            // the program specification.
            DateTime dt = System.IO.File.GetLastWriteTime(file_Path);
            string Date = null;
            string Time = null;
            // The fourteen-digit form lets fixed substrings split it: the first 8 characters hold
            // year, month and day, the last 6 hold hour, minute and second.
            string formatteddatetime = dt.ToString("yyyyMMddHHmmss");
            Date = formatteddatetime.Substring(0, 8);
            Time = formatteddatetime.Substring(8, 6);

            int count = filedata.Length;


            // With empty data, or a program number outside 1..3, the method returns without any
            // I/O and with ErrNom set to ERROR_PARAMETER.
            ErrNom = Error_Response.ERROR_PARAMETER;
            if (count > 0)
            {
               if (programno >= 1 && programno <= Max_Programs_Number)
               {
                    // Each slot number maps to its own fixed start address, which becomes the
                    // device address of the first data packet.
                    if (programno == 1)
                    {
                        address = up1_start_address;
                    }
                    else if (programno == 2)
                    {
                        address = up2_start_address;
                    }
                    else if (programno == 3)
                    {
                        address = up3_start_address;
                    }

                    //=========Write User Program Specification=========

                    WriteUserProgramsSpecification(device, programno, FileName, count, Date, Time, address, up_status_Deleted, No_Delete, ref ErrNom);
                    // The specification is sent with the full byte count, the file date and time,
                    // the start address and up_status_Deleted before any data; if it fails, no
                    // data packet is sent.
                    if (ErrNom != Error_Response.ErrNone)
                    {
                        return;
                    }

                    int index = 0;
                    int packet_data_number;
                    int i;

                    // Each data packet carries at most 256 bytes; 600 bytes, for example, go out
                    // as packets of 256, 256 and 88.
                    int num_each_packet = 256;

                    // bulk_size is count divided by maxPacketSize but never below 1, so small
                    // files still give a nonzero divisor for max_temp.
                    long bulk_size = Math.Max(1, (long) count / maxPacketSize);


                    int command_out = 10113;
                    // Fixed part of a packet frame: the command frame plus 3 address bytes and 1
                    // bulk byte; each packet's data length is added to it.
                    int out_frame_size = constant_command_frame_len + 3 + 1;
                    //---------------------
                    last_flagged_address = address;
                    bulk = 1;
                    //====================
                    int max_temp = Convert.ToInt32((count / bulk_size)) * Convert.ToInt32(bulk_size);

                    // max_temp rounds count down to a multiple of bulk_size; count 1000 with
                    // bulk_size 3 gives 333 * 3 = 999, so a step that would pass 999 is skipped
                    // and the bar is filled after the loop instead.
                    progbar.Maximum = max_temp;

                    // Integer division, so totals under 1024 bytes show as 0 KB and 1500 bytes as
                    // 1 KB.
                    int from_value = count / 1024;

                    total.Text = from_value.ToString() + " KB";

                    // Invalidate followed by Update repaints the label at once, because the upload
                    // loop keeps the calling thread busy and ordinary paint messages would wait
                    // until the method returns.
                    total.Invalidate();
                    total.Update();

                    while (index < count) // going to while loop
                    {
                        // Full packets are sent until 256 bytes or fewer remain, then one packet
                        // carries the rest, so index ends exactly at count.
                        if (count - index > num_each_packet)
                        {
                            packet_data_number = num_each_packet;
                        }
                        else
                        {
                            packet_data_number = count - index;
                        }

                        // The frame is sized for this packet's own data, so the last, shorter
                        // packet gets a shorter frame.
                        byte[] Out_frame = Prepare_frame_part((out_frame_size + packet_data_number), command_out);

                        // 24-bit device address, least significant byte first: 0x012345 becomes
                        // 0x45, 0x23, 0x01. An address of 0x1000000 or more makes Convert.ToByte
                        // throw OverflowException on the top byte.
                        Out_frame[frame_data_offset] = Convert.ToByte((address % 256));
                        Out_frame[frame_data_offset + 1] = Convert.ToByte(((address / 256) % 256));
                        Out_frame[frame_data_offset + 2] = Convert.ToByte(((address / 256) / 256));
                        Out_frame[frame_data_offset + 3] = bulk;

                        // pd_ind counts the copied bytes and equals packet_data_number after the
                        // loop, so it also locates the checksum slot.
                        int pd_ind = 0;
                        for (i = index; i < (index + packet_data_number); i++)
                        {
                            Out_frame[frame_data_offset + 4 + pd_ind] = filedata[i];
                            pd_ind++;
                        }
                        //=====================
                        index = index + packet_data_number;

                        // Progress is shown before the packet is sent, so the label and bar
                        // already count the packet in flight.
                        from_value = index / 1024;

                        from.Text = from_value.ToString() + "KB";
                        from.Invalidate();
                        from.Update();

                        // Steps that would pass max_temp are skipped rather than clamped, because
                        // setting Value above Maximum throws ArgumentOutOfRangeException.
                        if ((progbar.Value + packet_data_number) <= max_temp)
                        {
                            progbar.Value = progbar.Value + packet_data_number;

                            progbar.Invalidate();
                            progbar.Update();
                        }

                        // Checksum and terminator follow the data directly; calculate_checksum
                        // receives the whole frame, so it runs only after the address, flag and
                        // data bytes are in place.
                        Out_frame[frame_data_offset + 4 + pd_ind] = calculate_checksum(Out_frame);
                        Out_frame[frame_data_offset + 4 + pd_ind + 1] = Terminator_H11;

                        // The connection is checked again before every packet, so a lost device
                        // ends the upload at the next packet with the error from
                        // Check_Device_Connection.
                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone)
                        {
                            return;
                        }
                        if (write_usb(Out_frame))
                        {
                            //==========
                            int ErrorNumber = Error_Response.ErrNone;

                            // The reply status is read directly from byte frame_data_offset + 1
                            // without check_Data_Receive_Validate, and any nonzero status value
                            // itself becomes ErrNom.
                            byte[] In_frame = Read_Usb_Received(ref ErrorNumber);

                            if (ErrorNumber == Error_Response.ErrNone)
                            {
                                int Response_offset = frame_data_offset + 1;
                                if (In_frame[Response_offset] != 0)
                                {
                                    ErrNom = In_frame[Response_offset];
                                    return;
                                }
                            }
                            else
                            {
                                ErrNom = ErrorNumber;
                                return;
                            }
                        }
                        else
                        {
                            ErrNom = Error_Response.Err_Stream_Write;
                            return;
                        }
                        // The device address advances by the full 256 even though the last packet
                        // can be shorter; no packet follows that one.
                        address = address + num_each_packet;

                        // With the 256 step, address - last_flagged_address reaches 0x8000 after
                        // packet 128, so packets 1, 129, 257 and so on carry bulk 1 and the rest
                        // carry 0.
                        if ((address - last_flagged_address) >= _16Mbit_conversion)
                        {
                            last_flagged_address = address;
                            bulk = 1;
                        }
                        else
                            bulk = 0;

                        Out_frame = null;
                    } //end of while loop

                    // Fills the bar, covering any step skipped by the max_temp guard.
                    progbar.Value = max_temp;

                    progbar.Invalidate();
                    progbar.Update();

                    // The loop leaves only with index equal to count, so this runs after every
                    // complete transfer; a failed packet has already returned, leaving
                    // up_status_Deleted as the last status sent.
                    if (index >= count)
                    {
                        // The slot is marked up_status_Valid only after all data is accepted, and
                        // WriteUserProgramsInformation runs only if that succeeds; its error, if
                        // any, is left in ErrNom.
                        Set_User_Program_Status(device, programno, up_status_Valid, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone)
                        {
                            return;
                        }

                        WriteUserProgramsInformation(device, programno, ref ErrNom);

                        progbar.Value = max_temp;

                        progbar.Invalidate();
                        progbar.Update();

                    }
                } //end of [if (programno >= 1 && programno <= Max_Programs_Number)]
            } // end of [if (filedata.Length > 0)]
        } //end of [WriteUserProgramData_old]

        /// <summary>
        /// Uploads filedata into user program slot 1, 2 or 3 in the same steps as
        /// WriteUserProgramData_old, but with the progress-bar maximum equal to the byte count. The
        /// labels and bar are written and repainted directly, so WinForms requires the call on the
        /// thread that created them, and the interface does not respond until it returns.
        /// </summary>
        public void WriteUserProgramData(HidDevice device, string FileName, string file_Path, byte[] filedata, byte programno, ref int ErrNom, ref Label from, ref Label total, ref ProgressBar progbar)
        {

            // Cleared first, so the bar shows 0 even when validation makes the method return
            // early.
            progbar.Value = 0;


            byte No_Delete = 0;
            byte Max_Programs_Number = 3;
            int address = 0;
            int last_flagged_address = 0;
            // 0x8000 device addresses, which is 128 packets of 256, between packets that carry
            // bulk 1.
            int _16Mbit_conversion = 0x8000;

            byte bulk = 1;

            // The file's last-write time is stored with the program; the fourteen-digit string
            // below is split into an 8-digit date and a 6-digit time.
            DateTime dt = System.IO.File.GetLastWriteTime(file_Path);
            string Date = null;
            string Time = null;
            string formatteddatetime = dt.ToString("yyyyMMddHHmmss");
            Date = formatteddatetime.Substring(0, 8);
            Time = formatteddatetime.Substring(8, 6);

            int count = filedata.Length;


            // With empty data, or a program number outside 1..3, the method returns with ErrNom
            // set to ERROR_PARAMETER.
            ErrNom = Error_Response.ERROR_PARAMETER;
            if (count > 0)
            {
                if (programno >= 1 && programno <= Max_Programs_Number)
                {
                    // Slot numbers 1 to 3 select fixed start addresses; the chosen one is both
                    // sent in the specification and used for the first packet.
                    if (programno == 1)
                    {
                        address = up1_start_address;
                    }
                    else if (programno == 2)
                    {
                        address = up2_start_address;
                    }
                    else if (programno == 3)
                    {
                        address = up3_start_address;
                    }

                    //=========Write User Program Specification=========

                    WriteUserProgramsSpecification(device, programno, FileName, count, Date, Time, address, up_status_Deleted, No_Delete, ref ErrNom);
                    // The specification carries the byte count, file date and time, start address
                    // and the up_status_Deleted status; a failure here stops before any data is
                    // sent.
                    if (ErrNom != Error_Response.ErrNone)
                    {
                        return;
                    }

                    int index = 0;
                    int packet_data_number;
                    int i;

                    // At most 256 data bytes per packet; 600 bytes go out as 256, 256 and 88.
                    int num_each_packet = 256;                

                    int command_out = 10113;
                    // Frame size without data: the command frame plus 3 address bytes and 1 bulk
                    // flag byte.
                    int out_frame_size = constant_command_frame_len + 3 + 1;
                    //---------------------
                    last_flagged_address = address;
                    // Starting with bulk 1 and last_flagged_address at the start address marks the
                    // first packet.
                    bulk = 1;
                    //====================
                    int max_temp = count;

                    // With Maximum equal to count, each packet's byte count adds exactly, so the
                    // bar reaches its maximum on the last packet.
                    progbar.Maximum = max_temp;

                    // Whole kilobytes by integer division: 600 bytes shows 0 KB, 2500 bytes shows
                    // 2 KB.
                    int from_value = count / 1024;

                    total.Text = from_value.ToString() + " KB";

                    // Repaints at once, since the loop below blocks the thread that would
                    // otherwise process paint messages.
                    total.Invalidate();
                    total.Update();

                    while (index < count) // going to while loop
                    {
                        // A packet takes 256 bytes while more than 256 remain, otherwise all
                        // remaining bytes, so the loop always ends with index equal to count.
                        if (count - index > num_each_packet)
                        {
                            packet_data_number = num_each_packet;
                        }
                        else
                        {
                            packet_data_number = count - index;
                        }

                        // Prepare_frame_part receives the fixed part plus this packet's data
                        // length; the data area starts at frame_data_offset.
                        byte[] Out_frame = Prepare_frame_part((out_frame_size + packet_data_number), command_out);

                        // Little-endian 24-bit address: 0x020100 gives 0x00, 0x01, 0x02. Addresses
                        // from 0x1000000 upward overflow the third Convert.ToByte and throw.
                        Out_frame[frame_data_offset] = Convert.ToByte((address % 256));
                        Out_frame[frame_data_offset + 1] = Convert.ToByte(((address / 256) % 256));
                        Out_frame[frame_data_offset + 2] = Convert.ToByte(((address / 256) / 256));
                        // The fourth data byte carries the bulk flag computed after the previous
                        // packet.
                        Out_frame[frame_data_offset + 3] = bulk;

                        int pd_ind = 0;
                        // Copies filedata[index] through filedata[index + packet_data_number - 1]
                        // right after the 4 header bytes.
                        for (i = index; i < (index + packet_data_number); i++)
                        {
                            Out_frame[frame_data_offset + 4 + pd_ind] = filedata[i];
                            pd_ind++;
                        }
                        //=====================
                        index = index + packet_data_number;

                        from_value = index / 1024;

                        from.Text = from_value.ToString() + "KB";
                        from.Invalidate();
                        from.Update();

                        // Keeps Value within Maximum, since a larger Value throws
                        // ArgumentOutOfRangeException; with max_temp equal to count no step is
                        // skipped.
                        if ((progbar.Value + packet_data_number) <= max_temp)
                        {
                            progbar.Value = progbar.Value + packet_data_number;

                            progbar.Invalidate();
                            progbar.Update();
                        }

                        // The checksum is computed over the finished frame, so it must stay after
                        // the data copy; pd_ind here equals the data length.
                        Out_frame[frame_data_offset + 4 + pd_ind] = calculate_checksum(Out_frame);
                        Out_frame[frame_data_offset + 4 + pd_ind + 1] = Terminator_H11;

                        // Checking the connection before each packet returns its error without
                        // writing if the device has gone.
                        Check_Device_Connection(device, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone)
                        {
                            return;
                        }
                        // A failed write returns Err_Stream_Write, a failed read returns the read
                        // error, and a reply with a nonzero status byte returns that byte as
                        // ErrNom; only a zero status lets the loop go on.
                        if (write_usb(Out_frame))
                        {
                            //==========
                            int ErrorNumber = Error_Response.ErrNone;

                            byte[] In_frame = Read_Usb_Received(ref ErrorNumber);

                            if (ErrorNumber == Error_Response.ErrNone)
                            {
                                int Response_offset = frame_data_offset + 1;
                                if (In_frame[Response_offset] != 0)
                                {
                                    ErrNom = In_frame[Response_offset];
                                    return;
                                }
                            }
                            else
                            {
                                ErrNom = ErrorNumber;
                                return;
                            }
                        }
                        else
                        {
                            ErrNom = Error_Response.Err_Stream_Write;
                            return;
                        }
                        // Advances by 256 addresses per packet, the full packet size.
                        address = address + num_each_packet;

                        // The flag is 1 for packets 1, 129, 257 and so on, and 0 for the packets
                        // between.
                        if ((address - last_flagged_address) >= _16Mbit_conversion)
                        {
                            last_flagged_address = address;
                            bulk = 1;
                        }
                        else
                            bulk = 0;

                        Out_frame = null;
                    } //end of while loop

                    // Sets the bar to its maximum once the loop ends.
                    progbar.Value = max_temp;

                    progbar.Invalidate();
                    progbar.Update();

                    // index equals count whenever the loop finishes, so this follows every
                    // complete transfer; earlier failures returned before reaching it.
                    if (index >= count)
                    {
                        // Only now is up_status_Valid sent in place of the up_status_Deleted value
                        // from the specification; WriteUserProgramsInformation runs only if that
                        // status write succeeds.
                        Set_User_Program_Status(device, programno, up_status_Valid, ref ErrNom);
                        if (ErrNom != Error_Response.ErrNone)
                        {
                            return;
                        }

                        WriteUserProgramsInformation(device, programno, ref ErrNom);

                        progbar.Value = max_temp;

                        progbar.Invalidate();
                        progbar.Update();

                    }
                } //end of [if (programno >= 1 && programno <= Max_Programs_Number)]
            } // end of [if (filedata.Length > 0)]
        } //end of [WriteUserProgramData]

        /// <summary>
        /// Asks the device to run the user program at program_address, which is sent as three
        /// little-endian bytes with no other data. The reply goes through
        /// check_Data_Receive_Validate, and a nonzero status byte replaces ErrNom with the first
        /// byte from get_Receive_Data.
        /// </summary>
        public void ExecuteUserProgram(HidDevice device, int program_address, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            byte[] In_frame = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            int command_out = 10114;

            // Three address bytes of data; the checksum and terminator go right after them.
            int out_frame_size = constant_command_frame_len + 3;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);

            int address = program_address;

            // program_address 0x010000 is sent as 0x00, 0x00, 0x01; values of 0x1000000 or more,
            // or negative values, make Convert.ToByte throw OverflowException.
            Out_frame[frame_data_offset] = Convert.ToByte((address % 256));
            Out_frame[frame_data_offset + 1] = Convert.ToByte(((address / 256) % 256));
            Out_frame[frame_data_offset + 2] = Convert.ToByte((address / 256) / 256);

            Out_frame[frame_data_offset + 3] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + 4] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber != Error_Response.ErrNone)
                {
                    ErrNom = ErrorNumber;
                    return;
                }
                else
                {

                    // When the validation returns false, the ErrorNumber it filled through its ref
                    // argument becomes ErrNom.
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        // A zero status leaves ErrNom at ErrNone; otherwise the first reply data
                        // byte is the error code.
                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Sends a raw handshake buffer that is not built with Prepare_frame_part and has no
        /// checksum or terminator. The reply is accepted only if bytes 3, 4 and 5 are each 0x68; a
        /// wrong byte sets ERROR_PARAMETER, and write or read failures set Err_Stream_Write or the
        /// read error.
        /// </summary>
        public void ConnectToH11(HidDevice device, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            byte[] In_frame = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            // Bytes 0 and 1 are reserved for the length, so the payload starts at index 2.
            int out_idx = 2;

            // Splitting on commas leaves leading spaces, which Convert.ToByte accepts, so each of
            // the five entries parses to the byte 80.
            string[] temp = "80, 80, 80, 80, 80".Split(',');
            byte[] outb = new byte[temp.Length + 2];

            foreach (string s in temp)
            {
                outb[out_idx] = Convert.ToByte(s);
                out_idx++;
            }

            // The length prefix excludes its own 2 bytes and is little-endian: 5 payload bytes
            // give 0x05, 0x00.
            int out_b_len = outb.Length - 2;
            outb[0] = (byte)(out_b_len % 256);
            outb[1] = (byte)(out_b_len / 256);

            if (write_usb(outb))
            {
                int ErrorNumber = Error_Response.ErrNone;


                // The reply is read with Read_Usb_Received2 and checked by raw index, without
                // check_Data_Receive_Validate.
                In_frame = Read_Usb_Received2(ref ErrorNumber, 0);

                //=================
                if (ErrorNumber == Error_Response.ErrNone)
                {
                    // Indexes 3 to 5 are read, so the reply must hold at least 6 bytes or indexing
                    // throws.
                    for (int i = 3; i < 3 + 3; i++)
                    {
                        if (In_frame[i] != 0x68)
                        {
                            ErrNom = Error_Response.ERROR_PARAMETER;
                            return;
                        }

                    }
                    // All three bytes matched, so ErrNom keeps the ErrNone set at entry.
                    return;
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
                //=================
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }

        }

        /// <summary>
        /// Retries the handshake up to number times and waits 4 seconds after each failed attempt,
        /// including the last. With number 3 and success on the second try, one wait occurs and
        /// ErrNom ends as ErrNone; with number 0 or less nothing is sent and ErrNom keeps the
        /// caller's value.
        /// </summary>
        public void ConnectToH11(HidDevice device, int number, ref int ErrNom)
        {
            for (int i = 0; i < number; i++)
            {
                // Reset before each attempt so ErrNom reflects only the latest attempt; if all
                // attempts fail it holds the last error.
                ErrNom = Error_Response.ErrNone;
                ConnectToH11(device, ref ErrNom);
                if (ErrNom == Error_Response.ErrNone)
                    break;
                Thread.Sleep(4000);
            }
        }

        /// <summary>
        /// Creates a named file on the device with room for FileMaxSize bytes: the name is
        /// validated and space-padded to 19 characters, and its first F_Len characters are sent
        /// followed by a three-byte little-endian size.
        /// </summary>
        public void Create_File(HidDevice device, string FileName, int FileMaxSize, ref int ErrNom)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            // Null, empty or all-whitespace names give InvalidFileName_Empty; this runs after the
            // connection check, so a disconnected device reports its connection error first.
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            // Names of up to 19 characters are padded with spaces, so "LOG" gains 16 spaces; 20 or
            // more characters give InvalidFileName_Len.
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //==================
            int command_out = 60100;

            // Data area: F_Len name bytes plus 3 size bytes.
            int out_frame_size = constant_command_frame_len + F_Len + 3;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            // i is a byte and equals F_Len after the loop, which positions the size, checksum and
            // terminator. The copy reads FileName[0] to FileName[F_Len - 1] of the padded name,
            // and a character above 255 makes Convert.ToByte throw OverflowException.
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }
            int file_Size = FileMaxSize;
            // FileMaxSize 100000 (0x0186A0) is sent as 0xA0, 0x86, 0x01; sizes of 0x1000000 or
            // more, or negative sizes, throw OverflowException.
            Out_frame[frame_data_offset + i] = Convert.ToByte((file_Size % 256));
            Out_frame[frame_data_offset + i + 1] = Convert.ToByte(((file_Size / 256) % 256));
            Out_frame[frame_data_offset + i + 2] = Convert.ToByte(((file_Size / 256) / 256));

            Out_frame[frame_data_offset + i + 3] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + 4] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    // A valid reply with a nonzero status sets ErrNom to the first reply data
                    // byte; a zero status leaves it at 0.
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Reads the device's hardware properties into NOF, NOUC and Reserve, using a command that
        /// sends no data bytes.
        /// </summary>
        public void ReadHardProperty(HidDevice device, ref int NOF, ref int NOUC, ref string Reserve, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            int command_out = 60101;

            int out_frame_size = constant_command_frame_len; //(0 bytes data)

            // total_received_packet is an instance field that this method only clears before
            // sending.
            total_received_packet = 0;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);

            // With no data bytes, the checksum sits at frame_data_offset and the terminator right
            // after it.
            Out_frame[frame_data_offset] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + 1] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;
                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        //check for error
                        if (In_frame[Response_offset] == 0x0)
                        {
                            // Reply data byte 0 goes to NOF, bytes 1 and 2 form NOUC little-endian
                            // (0x2C, 0x01 gives 300), and bytes 3 to 6 go to Reserve.
                            NOF = Ret_val[0];
                            NOUC = Ret_val[1] + Ret_val[2] * 0x100;
                            // Reserve is appended to rather than replaced, as comma-separated
                            // decimals: starting from "", bytes 1, 2, 3, 4 give "1,2,3,4". A null
                            // Reserve behaves like "" under string concatenation.
                            for (int i = 3; i <= 6; i++)
                            {
                                if (i != 6)
                                {
                                    Reserve = Reserve + Convert.ToString(Ret_val[i]) + ",";
                                }
                                else
                                    Reserve = Reserve + Convert.ToString(Ret_val[i]);
                            }
                        }
                        else
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Writes NOF as one byte and NOUC as two little-endian bytes, followed by four bytes of
        /// 255, seven data bytes in all.
        /// </summary>
        public void WriteHardProperty(HidDevice device, int NOF, int NOUC, ref int ErrNom)
        {
            ErrNom = Error_Response.ErrNone;

            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            int command_out = 60102;

            int out_frame_size = constant_command_frame_len + 7;

            // Cleared here as in ReadHardProperty; nothing in this method reads it.
            total_received_packet = 0;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);

            // NOF must lie in 0 to 255 and NOUC in 0 to 65535, or Convert.ToByte throws
            // OverflowException; NOUC 300 is sent as 0x2C, 0x01.
            Out_frame[frame_data_offset] = Convert.ToByte(NOF);
            Out_frame[frame_data_offset + 1] = Convert.ToByte(NOUC % 0x100);
            Out_frame[frame_data_offset + 2] = Convert.ToByte(NOUC / 0x100);

            // The last four data bytes are always 255, whatever the arguments.
            Out_frame[frame_data_offset + 3] = 255;
            Out_frame[frame_data_offset + 4] = 255;
            Out_frame[frame_data_offset + 5] = 255;
            Out_frame[frame_data_offset + 6] = 255;

            Out_frame[frame_data_offset + 7] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + 8] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;
                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        //check for error
                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Reads the device's file list into dtResult, one row per file, and sets NOF and NOPF. The
        /// columns are added first, even if the connection check then fails, and adding them to a
        /// table that already has them throws DuplicateNameException, so each call needs a table
        /// without these columns.
        /// </summary>
        public void ReadFileProperty(HidDevice device, ref int NOF, ref int NOPF, ref DataTable dtResult, ref int ErrNom)
        {
            //=============
            dtResult.Columns.Add("No");
            dtResult.Columns.Add("Name");
            dtResult.Columns.Add("MaxFileSize");
            dtResult.Columns.Add("Size");
            dtResult.Columns.Add("Date");
            dtResult.Columns.Add("Time");
            dtResult.Columns.Add("1st Cl");
            dtResult.Columns.Add("Ver");
            dtResult.Columns.Add("File Last Cluster");
            //=============
            ErrNom = Error_Response.ErrNone;

            byte[] In_frame = new byte[1];
            //=============            
            int command_out = 60103;
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }

            int out_frame_size = constant_command_frame_len; //(0 bytes data)

            total_received_packet = 0;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);

            // This command places checksum and terminator at frame_checksum_offset and
            // frame_terminator_offset rather than at offsets counted from frame_data_offset.
            Out_frame[frame_checksum_offset] = calculate_checksum(Out_frame);
            Out_frame[frame_terminator_offset] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;
                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);
                        //check for error
                        if (In_frame[Response_offset] == 0x0)
                        {
                            // Ret_val[0] is the row count, bytes 1 and 2 are read little-endian,
                            // and the file records begin at Ret_val[3].
                            NOF = Ret_val[0];// number of file exist on list

                            NOPF = Ret_val[1] + Ret_val[2] * 0x100;// Number of files that could not be processed during initialization of list      

                            int k;
                            // j is the offset of the current record; each record is 0x22 (34)
                            // bytes, so record n starts at Ret_val[3 + 34 * n].
                            int j = 0;
                            string _File_Name = "";
                            int _File_Last_Cluster, _File_Start_Cluster, _File_Version;
                            long _File_Size;
                            long _Max_File_Size = 0;

                            String _F_Date, _F_Time;
                            // Record layout from its start: byte 0 number, bytes 1 to 19 name, 20
                            // to 22 size, 23 to 25 date, 26 to 28 time, 29 and 30 first cluster,
                            // 31 version, 32 and 33 last cluster. Ret_val must hold 3 + 34 * NOF
                            // bytes.
                            for (int i = 0; i < NOF; i++)
                            {
                                dtResult.Rows.Add();

                                dtResult.Rows[dtResult.Rows.Count - 1]["No"] = Ret_val[3 + j];//File number

                                //File Name
                                _File_Name = "";
                                // Zero bytes are dropped wherever they occur; any other byte,
                                // including a space from padding, stays in the name.
                                for (k = 4 + j; k < 4 + j + 19; k++)
                                {
                                    if (Ret_val[k] != 0)
                                    {
                                        _File_Name = _File_Name + ((char)Ret_val[k]).ToString();
                                    }
                                }
                                dtResult.Rows[dtResult.Rows.Count - 1]["Name"] = _File_Name;
                                //
                                _File_Start_Cluster = Convert.ToInt32(Ret_val[0x20 + j] + Ret_val[0x20 + 1 + j] * 0x100);
                                _File_Version = Convert.ToInt32(Ret_val[0x20 + 2 + j]); //File Version
                                _File_Last_Cluster = Convert.ToInt32(Ret_val[0x20 + 3 + j] + Ret_val[0x20 + 4 + j] * 0x100);
                                // Size is three bytes little-endian, so 0x10, 0x27, 0x00 gives
                                // 10000.
                                _File_Size = Convert.ToInt64(Ret_val[0x17 + j] + Ret_val[0x18 + j] * 0x100 + Ret_val[0x19 + j] * 0x10000);

                                // Capacity counts clusters inclusively: first cluster 10 and last
                                // cluster 13 give 4 * cluster_data_len, computed in int before
                                // being stored in the long.
                                _Max_File_Size = (_File_Last_Cluster - _File_Start_Cluster + 1) * cluster_data_len;
                                dtResult.Rows[dtResult.Rows.Count - 1]["MaxFileSize"] = _Max_File_Size;

                                dtResult.Rows[dtResult.Rows.Count - 1]["Size"] = _File_Size; //File Size

                                // Date is "20" followed by three zero-padded two-digit values
                                // joined by slashes; time is three such values joined by colons.
                                _F_Date = "20" + Ret_val[0x1A + j].ToString("D2") + "/" + Ret_val[0x1B + j].ToString("D2") + "/" + Ret_val[0x1C + j].ToString("D2");

                                _F_Time = Ret_val[0x1D + j].ToString("D2") + ":" + Ret_val[0x1E + j].ToString("D2") + ":" + Ret_val[0x1F + j].ToString("D2"); dtResult.Rows[dtResult.Rows.Count - 1]["Date"] = _F_Date;
                                dtResult.Rows[dtResult.Rows.Count - 1]["Time"] = _F_Time;

                                dtResult.Rows[dtResult.Rows.Count - 1]["1st Cl"] = _File_Start_Cluster;

                                dtResult.Rows[dtResult.Rows.Count - 1]["Ver"] = _File_Version;

                                dtResult.Rows[dtResult.Rows.Count - 1]["File Last Cluster"] = _File_Last_Cluster;

                                //
                                j = j + 0x22;
                            }
                        }
                        else
                        {
                            // A nonzero status leaves dtResult with its columns but no rows.
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Renames FileName to New_FileName. Both names are validated and padded as in Create_File,
        /// then sent back to back as F_Len bytes each, old name first.
        /// </summary>
        public void Rename_File(HidDevice device, string FileName, string New_FileName, ref int ErrNom)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            // The old name is checked first, so when both names are bad the error concerns the old
            // one.
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //======
            if ((String.IsNullOrWhiteSpace(New_FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (New_FileName.Length <= 19)
            {
                New_FileName = New_FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //==================
            int command_out = 60104;

            // Data area: two names of F_Len bytes each.
            int out_frame_size = constant_command_frame_len + (2*F_Len);

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }
            // j keeps F_Len so the second name starts right after the first; after the second loop
            // i is F_Len again, which puts the checksum at frame_data_offset + 2 * F_Len.
            byte j = i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + j + i] = Convert.ToByte(New_FileName[i]);
            }
            //======
            Out_frame[frame_data_offset + i + j] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + j + 1] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Deletes a named file. DeletePhysically is sent as one byte after the name, and a nonzero
        /// FileSize first raises the read timeout for the reply.
        /// </summary>
        public void Delete_File(HidDevice device, string FileName, bool DeletePhysically, int FileSize, ref int ErrNom)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //======
            if (FileSize != 0)
            {
                // The timeout grows by 0.0172 per byte with a floor of 1000: 100000 gives 1720,
                // while 10000 gives 172, which is raised to 1000. FileSize 0 leaves ReadTimeOut
                // unchanged, and the method does not restore it afterwards, so the new value stays
                // set on this instance.
                int temp = (Convert.ToInt32(FileSize * 0.0172));
                if (temp < 1000)
                    temp = 1000;
                this.ReadTimeOut = temp;
            }
            //==================
            int command_out = 60105;

            // Data area: F_Len name bytes and one flag byte.
            int out_frame_size = constant_command_frame_len + F_Len + 1;
            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }
            // Convert.ToByte(bool) gives 1 for true and 0 for false.
            Out_frame[frame_data_offset + i] = Convert.ToByte(DeletePhysically);
            Out_frame[frame_data_offset + i + 1] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + 1 + 1] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Empties a named file, sending only the first F_Len characters of the padded name as
        /// data.
        /// </summary>
        public void Empty_File(HidDevice device, string FileName, ref int ErrNom)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //======
            int command_out = 60106;

            // The data area is the name only, so the checksum lands at frame_data_offset + F_Len.
            int out_frame_size = constant_command_frame_len + F_Len;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[Convert.ToInt32(i)]);
            }
            Out_frame[frame_data_offset + i] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + 1] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        if (In_frame[Response_offset] != 0x0)
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Writes FileContent to a named file in two stages: a header frame with the name and
        /// content length, then, only if the device answers with status zero,
        /// Send_Packet_WriteFileBulk sends the content and sets ErrNom.
        /// </summary>
        public void WriteFileBulk(HidDevice device, string FileName, byte[] FileContent, ref int ErrNom)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //==================
            int command_out = 60107;

            int out_frame_size = constant_command_frame_len + F_Len + 3;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }
            // Content length goes out as three little-endian bytes, so 70000 bytes (0x011170)
            // become 0x70, 0x11, 0x01, and lengths of 0x1000000 or more throw OverflowException. A
            // null FileContent throws here, after the name and connection checks.
            int file_Size = FileContent.Length;
            Out_frame[frame_data_offset + i] = Convert.ToByte((file_Size % 256));
            Out_frame[frame_data_offset + i + 1] = Convert.ToByte(((file_Size / 256) % 256));
            Out_frame[frame_data_offset + i + 2] = Convert.ToByte(((file_Size / 256) / 256));

            Out_frame[frame_data_offset + i + 3] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + 4] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        // The header frame is passed on to Send_Packet_WriteFileBulk, with address
                        // starting at 0 and passed by ref.
                        if (In_frame[Response_offset] == 0x0)
                        {
                            int address = 0;
                            Send_Packet_WriteFileBulk(device, Out_frame, ref address, FileContent, ref ErrNom);
                        }
                        else
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }

        /// <summary>
        /// Performs the same header-then-data exchange as the overload without from and total, with
        /// the same name checks, size encoding and error codes.
        /// </summary>
        public void WriteFileBulk(HidDevice device, string FileName, byte[] FileContent, ref int ErrNom, ref long from, ref long total)
        {
            ErrNom = 0;
            byte[] In_frame = new byte[1];
            //==
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone)
            {
                return;
            }
            if ((String.IsNullOrWhiteSpace(FileName)))
            {
                ErrNom = Error_File.InvalidFileName_Empty; return;
            }
            if (FileName.Length <= 19)
            {
                FileName = FileName.PadRight(19, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len; return;
            }
            //==================
            int command_out = 60107;

            int out_frame_size = constant_command_frame_len + F_Len + 3;

            byte[] Out_frame = Prepare_frame_part(out_frame_size, command_out);
            byte i;
            for (i = 0; i < F_Len; i++)
            {
                Out_frame[frame_data_offset + i] = Convert.ToByte(FileName[i]);
            }
            // Size bytes follow the name: 300 bytes gives 0x2C, 0x01, 0x00.
            int file_Size = FileContent.Length;
            Out_frame[frame_data_offset + i] = Convert.ToByte((file_Size % 256));
            Out_frame[frame_data_offset + i + 1] = Convert.ToByte(((file_Size / 256) % 256));
            Out_frame[frame_data_offset + i + 2] = Convert.ToByte(((file_Size / 256) / 256));

            Out_frame[frame_data_offset + i + 3] = calculate_checksum(Out_frame);
            Out_frame[frame_data_offset + i + 4] = Terminator_H11;

            if (write_usb(Out_frame))
            {
                int ErrorNumber = Error_Response.ErrNone;

                In_frame = Read_Usb_Received(ref ErrorNumber);

                if (ErrorNumber == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(Out_frame, In_frame, ref ErrorNumber))
                    {
                        int Response_offset = frame_data_offset + 1;

                        byte[] Ret_val = get_Receive_Data(Out_frame, In_frame);

                        // A nonzero status stops before any content is sent and returns the first
                        // reply data byte as ErrNom.
                        if (In_frame[Response_offset] == 0x0)
                        {
                            int address = 0;
                            Send_Packet_WriteFileBulk(device, Out_frame, ref address, FileContent, ref ErrNom);
                        }
                        else
                        {
                            ErrNom = Ret_val[0];
                        }
                    }
                    else
                    {
                        ErrNom = ErrorNumber;
                        return;
                    }
                }
                else
                {
                    ErrNom = ErrorNumber;
                    return;
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
                return;
            }
        }
    }
}
