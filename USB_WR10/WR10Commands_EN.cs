/*
 * Exchanges command frames with a USB HID device through a shared stream. Each public command
 * checks the connection, builds a frame with Prepare_frame_part from a numeric command code,
 * places its data bytes, the checksum from calculate_checksum and Terminator_H11, sends it with
 * write_usb and reads the reply with Read_Usb_Received. write_usb cuts a frame into output reports
 * of packet_Size + 1 bytes with report ID 0, and the read routines join input reports back into
 * one buffer that keeps the report ID at index 0. Most commands pass both frames to
 * check_Data_Receive_Validate and take the reply status from index frame_data_offset + 1, where 0
 * means success. Results and errors return through ref parameters, with ErrNom holding an
 * Error_Response code or the device's own status on failure. WriteUserProgramData chains several
 * of these commands to store a program in one of three slots, and because the stream and
 * total_received_packet are shared, a reply is matched to its request only by order.
 */
using System;
using System.Threading;
using HidSharp;
using System.Windows.Forms;

namespace USB_WR10
{
    public partial class WR10Commands
    {
        #region Commands

        //*************************************************************************
        //resd LCD Contrast
        //*************************************************************************
        public void Read_LCD_Contrast(HidDevice device, ref int Contrast, ref int ErrNom)
        {
            // Reads the contrast with command 11002, which carries no data bytes, so the checksum
            // and terminator sit at the fixed frame_checksum_offset and frame_terminator_offset.
            // Contrast is reset to 0 first, so every failure path leaves it at 0.
            ErrNom = Error_Response.ErrNone;
            Contrast = 0;
            // Check_Device_Connection reports through ErrNom, and any value other than ErrNone
            // returns before the stream is touched.
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            int com_code = 11002;
            byte data_len = constant_command_frame_len;
            byte[] send_Data;

            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_checksum_offset] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_terminator_offset] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                byte[] ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        // Read_Usb_Received keeps the report ID at index 0, so buffer index
                        // frame_data_offset + 1 is the first data byte of the reply frame, which
                        // this command treats as a status where 0 is success.
                        if (ReceivedData[frame_data_offset + 1] == 0)
                        {
                            // The contrast is the byte right after the status, and since it comes
                            // from a single byte it is always in 0..255.
                            Contrast = Convert.ToInt32(ReceivedData[frame_data_offset + 1 + 1]);
                        }
                        else ErrNom = Error_Response.Err_Execute;
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                // write_usb returns false only when a write threw, and that is reported as
                // Err_Stream_Write without reading any reply.
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Write LCD Contrast
        //*************************************************************************
        public void Write_LCD_Contrast(HidDevice device, int Contrast, ref int ErrNom)
        {
            // Sends command 11003 with one data byte, so data_len is one above the empty-frame
            // length and the checksum and terminator sit one position later than in
            // Read_LCD_Contrast.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) { return; }

            int com_code = 11003;
            byte data_len = (byte)(constant_command_frame_len + 1);
            byte[] send_Data;
            byte[] ReqData;
            int H11, L11;

            send_Data = Prepare_frame_part(data_len, com_code);
            // Convert.ToByte throws OverflowException for a Contrast outside 0..255; this happens
            // before anything is sent and is not caught here.
            send_Data[frame_data_offset] = Convert.ToByte(Contrast);
            // The data byte is placed before calculate_checksum runs, so it is already in the
            // array the checksum reads.
            send_Data[frame_data_offset + 1] = calculate_checksum(send_Data);
            send_Data[frame_data_offset + 1 + 1] = Terminator_H11;

            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        H11 = Convert.ToInt32(ReceivedData[3]);
                        L11 = Convert.ToInt32(ReceivedData[2]);

                        ReqData = get_Receive_Data(send_Data, ReceivedData);
                        // Unlike the read commands, a nonzero status is reported as the first byte
                        // get_Receive_Data returns rather than as Err_Execute; on status 0 ErrNom
                        // takes Err as check_Data_Receive_Validate left it.
                        if (ReceivedData[frame_data_offset + 1] != 0)
                        {
                            ErrNom = ReqData[0];
                        }
                        else ErrNom = Err;
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        public void Read_DflashID(HidDevice device, byte dflash_no, ref string deviceModel, ref int ErrNom)
        {
            // Command 60117 sends one byte, dflash_no, and reads three ID bytes back; deviceModel
            // is cleared first so a failed call leaves it empty.
            ErrNom = Error_Response.ErrNone;
            deviceModel = "";
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            int CommandCode = 60117;
            byte byte_requested = 3;//as each byte of Dflash ID is seprate

            byte data_len = (byte)(constant_command_frame_len + 1);
            byte[] send_Data;

            send_Data = Prepare_frame_part(data_len, CommandCode);
            send_Data[frame_data_offset] = dflash_no;
            send_Data[frame_data_offset + 1] = calculate_checksum(send_Data);
            send_Data[frame_data_offset + 2] = Terminator_H11;

            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                byte[] ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        if (ReceivedData[frame_data_offset + 1] == 0)
                        {
                            byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                            // Each byte is written in decimal and followed by a comma, the last
                            // one included: bytes 1, 32 and 255 give "1,32,255,".
                            for (int i = 0; i < byte_requested; i++)
                            {
                                deviceModel += ReqData[i].ToString();
                                deviceModel += ",";
                            }
                        }
                        else ErrNom = Error_Response.Err_Execute;
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Turn off
        //*************************************************************************
        public void Turn_Off(HidDevice device, ref int ErrNom)
        {
            // Sends command 10102 with no data bytes.
            ErrNom = Error_Response.ErrNone;

            byte[] send_Data;
            byte[] received_Data;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            int com_code = 10102;
            byte data_len = constant_command_frame_len;
            int Err;

            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_checksum_offset] = calculate_checksum(send_Data);
            send_Data[frame_terminator_offset] = Terminator_H11;
            if (write_usb(send_Data))
            {
                Err = Error_Response.ErrNone;
                received_Data = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    // Only the status byte is examined; this reply is not passed to
                    // check_Data_Receive_Validate, and any nonzero status becomes Err_Execute.
                    if (received_Data[frame_data_offset + 1] == 0)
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
                }
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //input: data_row to send
        //********************split bytes into packets********************
        public bool write_usb(byte[] bytes)
        {
            // Cuts the frame into output reports of packet_Size + 1 bytes: byte 0 is report ID 0,
            // then up to packet_Size frame bytes follow, and the unused tail of the last report
            // stays 0.
            int count = bytes.Length;

            try
            {
                int remaining_len = bytes.Length;
                int start_offset = 0;

                // The do-while sends at least one report, so an empty array still writes one
                // report of zeros. Example with a frame of packet_Size + 5 bytes: the first report
                // carries packet_Size bytes, the second carries 5 followed by zeros.
                do
                {
                    int number_of_bytes_to_send;

                    // A new array for each report keeps the zero padding of the last report free
                    // of bytes left from the previous one.
                    byte[] tempbytes = new byte[packet_Size + 1];

                    tempbytes[0] = 0;

                    if (remaining_len > packet_Size) number_of_bytes_to_send = packet_Size;
                    else number_of_bytes_to_send = remaining_len;

                    for (int i = 0; i < number_of_bytes_to_send; i++)
                    {
                        tempbytes[i + 1] = bytes[start_offset + i];
                    }

                    // The timeout is set before every write, and a write that runs past
                    // WriteTimeOut throws and is caught below.
                    stream.WriteTimeout = WriteTimeOut;
                    stream.Write(tempbytes);

                    remaining_len -= number_of_bytes_to_send;
                    start_offset += number_of_bytes_to_send;
                    tempbytes = null;

                }
                while (remaining_len > 0);

            }
            catch
            {
                // Any exception, a timeout included, ends the transfer and returns false; reports
                // already written stay sent, so the device may have received part of a frame.
                return false;
            }

            return true;
        }

        //***********************************
        // Receive routines. Each input report is packet_Size + 1 bytes with the report ID at 0, so
        // the returned buffer keeps that byte at index 0 and the frame starts at index 1. A frame
        // longer than one report is joined: bytes 1..packet_Size of each later report are appended,
        // until the frame length in bytes 1..3 of the first report is in.
        public byte[] Read_Usb_Received(ref int ErrNom)
        {
            // The shorter overloads pass null controls, so show_receive_progress finds nothing to
            // update.
            Label lblFrom = null, lblTotal = null;
            ProgressBar progbar = null;
            return Read_Usb_Received(ref ErrNom, 0, ref lblFrom, ref lblTotal, ref progbar);
        }

        public byte[] Read_Usb_Received(ref int ErrNom, int num_of_bytes)
        {
            Label lblFrom = null, lblTotal = null;
            ProgressBar progbar = null;
            return Read_Usb_Received(ref ErrNom, num_of_bytes, ref lblFrom, ref lblTotal, ref progbar);
        }

        public byte[] Read_Usb_Received(ref int ErrNom, int num_of_bytes, ref ProgressBar progbar)
        {
            Label lblFrom = null, lblTotal = null;
            return Read_Usb_Received(ref ErrNom, num_of_bytes, ref lblFrom, ref lblTotal, ref progbar);
        }

        public byte[] Read_Usb_Received(ref int ErrNom, int num_of_bytes, ref Label lblFrom, ref Label lblTotal, ref ProgressBar progbar)
        {
            // The frame length is read from bytes 2..4 of the first report, lowest byte first;
            // because index 0 is the report ID, these are frame bytes 1..3.
            byte[] first = read_usb_report(ref ErrNom);
            if (first == null)
                return null;
            // Example: bytes 2..4 of 0x10, 0x01, 0x00 give 16 + 256 = 272 frame bytes.
            int frame_len = first[2] + first[3] * 256 + first[4] * 65536;
            // One is added because the buffer also holds the report ID at index 0, so the 272-byte
            // frame needs 273 buffer bytes.
            return read_usb_rest(first, frame_len + 1, ref ErrNom, lblFrom, lblTotal, progbar);
        }

        public byte[] Read_Usb_Received2(ref int ErrNom, long size)
        {
            Label lblFrom = null, lblTotal = null;
            ProgressBar progbar = null;
            return Read_Usb_Received2(ref ErrNom, size, ref lblFrom, ref lblTotal, ref progbar);
        }

        public byte[] Read_Usb_Received2(ref int ErrNom, long size, ref ProgressBar progbar)
        {
            Label lblFrom = null, lblTotal = null;
            return Read_Usb_Received2(ref ErrNom, size, ref lblFrom, ref lblTotal, ref progbar);
        }

        // Bulk read: the first report holds the reply header, and the file content follows from
        // the next report on, packet_Size bytes a report, size bytes in all. After an error
        // status only the header is returned.
        public byte[] Read_Usb_Received2(ref int ErrNom, long size, ref Label lblFrom, ref Label lblTotal, ref ProgressBar progbar)
        {
            // Content is read only when the header report shows status 0 at frame_data_offset + 1;
            // with size 0 or an error status just the header report is returned and no further
            // reports are taken from the stream.
            byte[] first = read_usb_report(ref ErrNom);
            if (first == null || size == 0 || first[frame_data_offset + 1] != 0)
                return first;
            // The total counts the header report in full, packet_Size + 1 bytes, plus size content
            // bytes: with size = 3 * packet_Size exactly three more reports are read.
            return read_usb_rest(first, (int)(packet_Size + 1 + size), ref ErrNom, lblFrom, lblTotal, progbar);
        }

        private byte[] read_usb_rest(byte[] first, int total_len, ref int ErrNom, Label lblFrom, Label lblTotal, ProgressBar progbar)
        {
            // The buffer is never shorter than the first report, so a frame that fits in one
            // report comes back with that report's padding and the loop below does not run.
            byte[] buffer = new byte[Math.Max(total_len, first.Length)];
            Array.Copy(first, buffer, first.Length);
            int received = first.Length;
            // total_received_packet counts the reports read for this reply, the first one
            // included.
            total_received_packet = 1;
            while (received < total_len)
            {
                // A failed read returns null and drops what was gathered; ErrNom already holds the
                // cause set by read_usb_report.
                byte[] report = read_usb_report(ref ErrNom);
                if (report == null)
                    return null;
                // Byte 0 of every later report is its report ID and is skipped, and n trims the
                // last report so the data ends exactly at total_len. Example: total_len = 2 *
                // packet_Size + 1 takes the whole first report and packet_Size bytes of one more.
                int n = Math.Min(packet_Size, total_len - received);
                Array.Copy(report, 1, buffer, received, n);
                received += n;
                total_received_packet++;
                // Progress is shown after each later report, not after the first one.
                show_receive_progress(received, total_len, lblFrom, lblTotal, progbar);
            }
            return buffer;
        }

        private byte[] read_usb_report(ref int ErrNom)
        {
            // Reads one input report of packet_Size + 1 bytes, with ReadTimeout set before each
            // read as write_usb does for writes.
            byte[] report = new byte[packet_Size + 1];
            try
            {
                stream.ReadTimeout = ReadTimeOut;
                int count = stream.Read(report, 0, report.Length);
                // A read that returns no bytes is reported as ErrNoRespond, a TimeoutException as
                // ERROR__Receive_TIMEOUT and any other exception as Err_Stream_Read; every failure
                // returns null and leaves its code in ErrNom.
                if (count > 0)
                    return report;
                ErrNom = Error_Response.ErrNoRespond;
            }
            catch (TimeoutException)
            {
                ErrNom = Error_Response.ERROR__Receive_TIMEOUT;
            }
            catch
            {
                ErrNom = Error_Response.Err_Stream_Read;
            }
            return null;
        }

        private void show_receive_progress(int received, int total, Label lblFrom, Label lblTotal, ProgressBar progbar)
        {
            // One non-null control is picked, the progress bar first, only to ask whether the call
            // is on its UI thread; with no controls the method returns at once.
            Control control = (Control)progbar ?? lblFrom ?? lblTotal;
            if (control == null)
                return;
            MethodInvoker show = delegate
            {
                if (lblFrom != null) lblFrom.Text = received.ToString();
                if (lblTotal != null) lblTotal.Text = total.ToString();
                // The product is formed in long before dividing, so large byte counts cannot
                // overflow int. Example: Minimum 0, Maximum 100, received 150 and total 300 give 0
                // + 100 * 150 / 300 = 50.
                if (progbar != null) progbar.Value = progbar.Minimum + (int)((long)(progbar.Maximum - progbar.Minimum) * received / total);
            };
            // Invoke runs the update on the control's UI thread and makes the reading thread wait
            // until it is done.
            if (control.InvokeRequired)
                control.Invoke(show);
            else
                show();
        }

        public bool write_usb_IRT(byte[] bytes)
        {
            int count = bytes.Length;

            // Returns false as soon as any write throws, and true once every report of the frame
            // has been written.
            try
            {
                int remaining_len = bytes.Length;
                int start_offset = 0;

                do
                {
                    int number_of_bytes_to_send;

                    byte[] tempbytes = new byte[packet_Size + 1];

                    tempbytes[0] = 0;

                    if (remaining_len > packet_Size) number_of_bytes_to_send = packet_Size;
                    else number_of_bytes_to_send = remaining_len;

                    for (int i = 0; i < number_of_bytes_to_send; i++)
                    {
                        tempbytes[i] = bytes[start_offset + i];
                    }

                    tempbytes[15] = 15;
                    tempbytes[16] = 16;
                    tempbytes[17] = 17;
                    tempbytes[18] = 18;
                    tempbytes[19] = 19;
                    tempbytes[20] = 20;
                    tempbytes[21] = 21;
                    tempbytes[22] = 22;
                    tempbytes[23] = 23;
                    tempbytes[24] = 24;
                    tempbytes[25] = 25;
                    tempbytes[26] = 26;
                    tempbytes[27] = 27;
                    tempbytes[28] = 28;
                    tempbytes[29] = 29;
                    tempbytes[30] = 30;
                    tempbytes[31] = 31;
                    tempbytes[32] = 32;
                    tempbytes[33] = 33;
                    tempbytes[34] = 34;
                    tempbytes[35] = 35;
                    tempbytes[36] = 36;
                    tempbytes[37] = 37;
                    tempbytes[38] = 38;
                    tempbytes[39] = 39;
                    tempbytes[40] = 40;
                    tempbytes[41] = 41;
                    tempbytes[42] = 42;
                    tempbytes[43] = 43;
                    tempbytes[44] = 44;
                    tempbytes[45] = 45;
                    tempbytes[46] = 46;
                    tempbytes[47] = 47;
                    tempbytes[48] = 48;
                    tempbytes[49] = 49;
                    tempbytes[50] = 50;
                    tempbytes[51] = 51;
                    tempbytes[52] = 52;
                    tempbytes[53] = 53;
                    tempbytes[54] = 54;
                    tempbytes[55] = 55;
                    tempbytes[56] = 56;
                    tempbytes[57] = 57;
                    tempbytes[58] = 58;
                    tempbytes[59] = 59;
                    tempbytes[60] = 60;
                    tempbytes[61] = 61;
                    tempbytes[62] = 62;
                    tempbytes[63] = 63;
                    tempbytes[64] = 64;

                    stream.WriteTimeout = WriteTimeOut;
                    stream.Write(tempbytes);

                    remaining_len -= number_of_bytes_to_send;
                    start_offset += number_of_bytes_to_send;
                    tempbytes = null;

                }
                while (remaining_len > 0);

            }
            catch
            {
                return false;
            }

            return true;
        }

        //*************************************************************************
        //Read User Programs Specification
        //
        //*************************************************************************
        public void ReadUserProgramsSpecification(HidDevice device, byte UpNum, ref string FName, ref long FSize, ref string RDate, ref string RTime, ref int StartAdd, ref char Status, ref int CheckSum, ref int ErrNom)
        {
            // Command 10103 asks for the specification record of program slot UpNum and unpacks it
            // into the ref parameters.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];
            int i, j;

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) { return; }

            int com_code = 10103;
            byte data_len = (byte)(constant_command_frame_len + 1);
            total_received_packet = 0;

            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = UpNum;
            send_Data[frame_data_offset + 1] = calculate_checksum(send_Data);
            send_Data[frame_data_offset + 2] = Terminator_H11;

            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        if (ReceivedData[frame_data_offset + 1] == 0)
                        {
                            // Record layout in the returned data: bytes 0..19 name, 20..21 size,
                            // 22..29 date, 30..35 time, 36..38 start address, 39 status, 40 record
                            // checksum. Zero bytes in the name are skipped, and FName, RDate and
                            // RTime are appended to rather than assigned, so any text they hold on
                            // entry stays in front.
                            for (i = 0; i < 20; i++)
                            {
                                if (ReqData[i] != 0x00)
                                    FName += (Convert.ToChar(ReqData[i])).ToString();
                            }
                            // The size is two bytes, lowest first: 0x34 and 0x12 give 0x34 + 0x12
                            // * 256 = 4660, and the largest value is 65535, the same limit
                            // WriteUserProgramsSpecification clamps to.
                            FSize = ReqData[20] + ReqData[21] * 256;
                            for (i = 22; i <= 29; i++)
                            {
                                RDate += (Convert.ToChar(ReqData[i])).ToString();
                            }
                            for (j = 30; j <= 35; j++)
                            {
                                RTime += (Convert.ToChar(ReqData[j])).ToString();
                            }
                            // The start address is three bytes, lowest first, the same order
                            // WriteUserProgramsSpecification and WriteUserProgramData send.
                            StartAdd = ReqData[36] + ReqData[37] * 256 + ReqData[38] * 65536;
                            Status = (Char)ReqData[39];
                            // The stored record checksum is returned as it is; it is not
                            // recomputed or compared here.
                            CheckSum = ReqData[40];
                        }
                        else
                        {
                            // A nonzero status is reported as the first returned data byte.
                            ErrNom = ReqData[0];
                        }
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Read RTC time
        //
        //*************************************************************************
        public void Read_RTC_time(HidDevice device, int InputPara, ref string CurrentTime, ref string CurrentDate, ref string CurrentDay, ref int ErrNom)
        {
            // Command 10130 sends one mode byte, and InputPara selects what is decoded: 3 time,
            // date and day, 2 day only, 1 time only, 0 date and day. Any other value still sends
            // the command but fills no outputs.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) { return; }

            int com_code = 10130;
            byte data_len = (byte)(constant_command_frame_len + 1);

            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = Convert.ToByte(InputPara);
            send_Data[frame_data_offset + 1] = calculate_checksum(send_Data);
            send_Data[frame_data_offset + 2] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        if (ReceivedData[frame_data_offset + 1] == 0)
                        {
                            // The device gives a two-digit year, so the century is taken from the
                            // first two digits of the computer's current year and put in front of
                            // it.
                            DateTime Y = DateTime.Now;
                            string CY = null;
                            CY = Y.ToString("yyyy");
                            CY = CY.Substring(0, 2);

                            string c_hour = null;
                            string c_min = null;
                            string c_sec = null;
                            string c_year = null;
                            string c_month = null;
                            string c_date = null;
                            string c_day = null;

                            c_hour = "";
                            c_min = "";
                            c_sec = "";
                            c_year = "";
                            c_month = "";
                            c_date = "";
                            c_day = "";

                            // Mode 3 positions in the returned data: 2 seconds, 3 minutes, 4
                            // hours, 5 day of month, 6 weekday, 7 month, 8 year.
                            if ((InputPara == 3))
                            {
                                c_hour = ReqData[4].ToString();
                                c_min = ReqData[3].ToString();
                                c_sec = ReqData[2].ToString();
                                c_year = ReqData[8].ToString();
                                c_month = ReqData[7].ToString();
                                c_date = ReqData[5].ToString();
                                c_day = ReqData[6].ToString();

                                // Each part is padded to two digits: hour 9, minute 5 and second 7
                                // give "09:05:07".
                                c_hour = c_hour.PadLeft(2, '0');
                                c_min = c_min.PadLeft(2, '0');
                                c_sec = c_sec.PadLeft(2, '0');
                                c_year = CY + c_year.PadLeft(2, '0');
                                c_month = c_month.PadLeft(2, '0');
                                c_date = c_date.PadLeft(2, '0');
                                // Weekday numbers 0..6 map to Sunday..Saturday; any other value
                                // stays as its decimal digits.
                                if ((c_day == "0"))
                                    c_day = "Sunday";
                                else if ((c_day == "1"))
                                    c_day = "Monday";
                                else if ((c_day == "2"))
                                    c_day = "Tuesday";
                                else if ((c_day == "3"))
                                    c_day = "Wednesday";
                                else if ((c_day == "4"))
                                    c_day = "Thursday";
                                else if ((c_day == "5"))
                                    c_day = "Friday";
                                else if ((c_day == "6"))
                                    c_day = "Saturday";
                                // The date reads year/month/day with a four-digit year.
                                CurrentDate = c_year + "/" + c_month + "/" + c_date;
                                CurrentTime = c_hour + ":" + c_min + ":" + c_sec;
                                CurrentDay = c_day;
                            }
                            else if ((InputPara == 2))
                            {
                                // In mode 2 the weekday is at index 2 of the returned data and
                                // uses the same 0..6 numbering.
                                c_day = ReqData[2].ToString();
                                if ((c_day == "0"))
                                    c_day = "Sunday";
                                else if ((c_day == "1"))
                                    c_day = "Monday";
                                else if ((c_day == "2"))
                                    c_day = "Tuesday";
                                else if ((c_day == "3"))
                                    c_day = "Wednesday";
                                else if ((c_day == "4"))
                                    c_day = "Thursday";
                                else if ((c_day == "5"))
                                    c_day = "Friday";
                                else if ((c_day == "6"))
                                    c_day = "Saturday";
                                CurrentDay = c_day;
                            }
                            else if ((InputPara == 1))
                            {
                                // Mode 1 uses the same time positions as mode 3 and leaves
                                // CurrentDate and CurrentDay unchanged.
                                c_hour = ReqData[4].ToString();
                                c_min = ReqData[3].ToString();
                                c_sec = ReqData[2].ToString();
                                c_hour = c_hour.PadLeft(2, '0');
                                c_min = c_min.PadLeft(2, '0');
                                c_sec = c_sec.PadLeft(2, '0');
                                CurrentTime = c_hour + ":" + c_min + ":" + c_sec;
                            }
                            else if ((InputPara == 0))
                            {
                                // Mode 0 has its own order: 2 day of month, 3 weekday, 4 month, 5
                                // year, and CurrentTime is left unchanged.
                                c_year = ReqData[5].ToString();
                                c_month = ReqData[4].ToString();
                                c_date = ReqData[2].ToString();
                                c_day = ReqData[3].ToString();

                                c_year = CY + c_year.PadLeft(2, '0');
                                c_month = c_month.PadLeft(2, '0');
                                c_date = c_date.PadLeft(2, '0');
                                if ((c_day == "0"))
                                    c_day = "Sunday";
                                else if ((c_day == "1"))
                                    c_day = "Monday";
                                else if ((c_day == "2"))
                                    c_day = "Tuesday";
                                else if ((c_day == "3"))
                                    c_day = "Wednesday";
                                else if ((c_day == "4"))
                                    c_day = "Thursday";
                                else if ((c_day == "5"))
                                    c_day = "Friday";
                                else if ((c_day == "6"))
                                    c_day = "Saturday";
                                CurrentDate = c_year + "/" + c_month + "/" + c_date;
                                CurrentDay = c_day;
                            }
                        }
                        else
                        {
                            // A nonzero status is passed back as the first returned data byte.
                            ErrNom = ReqData[0];
                        }
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }


        //*************************************************************************
        //Is RTC Valid
        //*************************************************************************
        public void Check_RTC_Validity(HidDevice device, ref byte RTCValidity)
        {
            // Command 60118 with no data bytes; the status byte itself selects the result: 0 gives
            // RTCValidity 0, 1 gives the byte after it, and any other value leaves RTCValidity as
            // it was.
            int ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) { return; }

            int com_code = 60118;
            byte data_len = constant_command_frame_len;
            byte[] send_Data;

            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_checksum_offset] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_terminator_offset] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    // This reply goes straight to the status byte without
                    // check_Data_Receive_Validate.
                    if (ReceivedData[frame_data_offset + 1] == 0)
                    {
                        ErrNom = Error_Response.ErrNone;
                        RTCValidity = 0;
                    }
                    else if (ReceivedData[frame_data_offset + 1] == 1)
                    {
                        ErrNom = Error_Response.ErrNone;
                        RTCValidity = ReceivedData[frame_data_offset + 2];
                    }
                    else ErrNom = Error_Response.Err_Execute;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Write RTC time
        //
        //*************************************************************************
        public void Write_RTC_time(HidDevice device, int InputPara, int H, int M, int S, string WD, int Y, int Mo, int D, ref int ErrNom)
        {
            // Command 10131 with a mode byte: 0 sets the date, 1 the time, 2 both.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];
            
            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) { return ; }
            
            byte Wd_Value = 0;
            // The weekday name is only needed when a date is sent; it becomes 0..6 for
            // Sunday..Saturday, the numbering Read_RTC_time decodes, and an unknown name returns
            // Err_DayOfWeek before anything is sent.
            if (InputPara != 1)
            {
                if ((WD == "Sunday"))
                {
                    WD = "0";
                    Wd_Value = 0;
                }
                else if ((WD == "Monday"))
                {
                    WD = "1";
                    Wd_Value = 1;
                }
                else if ((WD == "Tuesday"))
                {
                    WD = "2";
                    Wd_Value = 2;
                }
                else if ((WD == "Wednesday"))
                {
                    WD = "3";
                    Wd_Value = 3;
                }
                else if ((WD == "Thursday"))
                {
                    WD = "4";
                    Wd_Value = 4;
                }
                else if ((WD == "Friday"))
                {
                    WD = "5";
                    Wd_Value = 5;
                }
                else if ((WD == "Saturday"))
                {
                    WD = "6";
                    Wd_Value = 6;
                }
                else
                {
                    ErrNom = Error_Response.Err_DayOfWeek;
                    return;
                }
            }
            // Only the last two digits of a four-digit year go to the device; Y needs at least
            // four digits, otherwise Substring throws ArgumentOutOfRangeException.
            Y = Convert.ToInt32(Y.ToString().Substring(2, 2));

            int com_code = 10131;
            byte data_len = (byte)(constant_command_frame_len + 1);


            // Length above the mode byte is two zero bytes plus the fields: 2 + 4 for the date, 2
            // + 3 for the time, 2 + 7 for both.
            if (InputPara == 0)
            {
                data_len = (byte)(data_len + 6);
            }
            else if (InputPara == 1)
            {
                data_len = (byte)(data_len + 5);
            }
            else if (InputPara == 2)
            {
                data_len = (byte)(data_len + 9);
            }
            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = Convert.ToByte(InputPara);
            // The two bytes after the mode byte are sent as 0, and the fields start at k = 3.
            send_Data[frame_data_offset + 1] = 0;
            send_Data[frame_data_offset + 2] = 0;
            byte k = 3;
            if (InputPara == 0)
            {
                // Date order is day of month, weekday, month, year, matching the mode 0 layout
                // Read_RTC_time reads; Convert.ToByte throws for any value outside 0..255.
                send_Data[frame_data_offset + k] = Convert.ToByte(D);
                send_Data[frame_data_offset + k + 1] = Convert.ToByte(Wd_Value);
                send_Data[frame_data_offset + k + 2] = Convert.ToByte(Mo);
                send_Data[frame_data_offset + k + 3] = Convert.ToByte(Y);
                k += 4;
            }

            else if (InputPara == 1)
            {
                // Time order is seconds, minutes, hours, lowest unit first.
                send_Data[frame_data_offset + k] = Convert.ToByte(S);
                send_Data[frame_data_offset + k + 1] = Convert.ToByte(M);
                send_Data[frame_data_offset + k + 2] = Convert.ToByte(H);
                k += 3;
            }
            else if (InputPara == 2)
            {
                // Mode 2 sends the time fields and then the date fields, the order mode 3 of
                // Read_RTC_time reads back.
                send_Data[frame_data_offset + k] = Convert.ToByte(S);
                send_Data[frame_data_offset + k + 1] = Convert.ToByte(M);
                send_Data[frame_data_offset + k + 2] = Convert.ToByte(H);
                send_Data[frame_data_offset + k + 3] = Convert.ToByte(D);
                send_Data[frame_data_offset + k + 4] = Convert.ToByte(Wd_Value);
                send_Data[frame_data_offset + k + 5] = Convert.ToByte(Mo);
                send_Data[frame_data_offset + k + 6] = Convert.ToByte(Y);
                k += 7;
            }
            // k now points just past the last field, so the checksum and terminator follow the
            // data in every mode: for mode 1, k = 6.
            send_Data[frame_data_offset + k] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_data_offset + k + 1] = Terminator_H11;

            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        // Status 0 leaves ErrNom at ErrNone; otherwise the first returned data
                        // byte is reported.
                        if (ReceivedData[frame_data_offset + 1] != 0)
                        {
                            ErrNom = ReqData[0];
                        }

                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Write User Programs Specification
        //
        //*************************************************************************
        public void WriteUserProgramsSpecification(HidDevice device, byte UpNum, string FName, long FSize, string RDate, string RTime, int StartAdd, char Status, byte CheckSum, ref int ErrNom)
        {
            // Command 10112 writes the specification record of slot UpNum in the layout
            // ReadUserProgramsSpecification reads: name, size, date, time, start address, status
            // and a record checksum.
            byte i, j;
            
            int com_code = 10112;
            // 1 slot byte + 20 name + 2 size + 8 date + 6 time + 3 address + 1 status + 1 record
            // checksum gives 42 data bytes above the empty frame.
            int data_len = constant_command_frame_len + 1 + 20 + 2 + 8 + 6 + 3 + 1 + 1;
            // The CheckSum argument is discarded and rebuilt as the XOR of every record byte from
            // the name through the status.
            CheckSum = 0;

            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);

            j = frame_data_offset;
            send_Data[j] = UpNum;
            j++;

            // The name checks come before anything is written to the stream, so a rejected name
            // sends nothing.
            if (string.IsNullOrWhiteSpace(FName))
            {
                ErrNom = Error_File.InvalidFileName_Empty;
                return;
            }

            if (FName.Length <= 20)
            {
                // Names shorter than 20 characters are padded with spaces to exactly 20; a
                // character above 255 makes Convert.ToByte throw.
                FName = FName.PadRight(20, ' ');
            }
            else
            {
                ErrNom = Error_File.InvalidFileName_Len;
                return;
            }

            for (i = 0; i < 20; i++)
            {
                send_Data[j + i] = Convert.ToByte(FName[i]);
                // Example: name "A" padded with 19 spaces XORs to 0x41 ^ 0x20 = 0x61, since an odd
                // count of spaces leaves one 0x20.
                CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + i]));
            }
            j = (byte)(j + i);
            // The size field has two bytes, so larger sizes are clamped: 70000 is sent as 65535,
            // bytes 0xFF and 0xFF.
            if (FSize > 65535)
            {
                FSize = 65535;
            }
            send_Data[j] = Convert.ToByte(FSize % 256);//lower byte value
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j]));
            send_Data[j + 1] = Convert.ToByte((FSize / 256) % 256);//high byte
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + 1]));
            j = (byte)(j + 2);
            // RDate must hold at least 8 characters and RTime at least 6, otherwise indexing
            // throws IndexOutOfRangeException; only those first characters are sent.
            for (i = 0; i < 8; i++)
            {

                send_Data[j + i] = Convert.ToByte(RDate[i]);
                
                CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + i]));
            }
            j = (byte)(j + i);
            for (i = 0; i < 6; i++)
            {
                send_Data[j + i] = Convert.ToByte(RTime[i]);
                CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + i]));
            }
            j = (byte)(j + i);
            // The start address goes out as three bytes, lowest first; a value of 16777216 or
            // more, or a negative one, makes Convert.ToByte throw.
            send_Data[j] = Convert.ToByte(StartAdd % 256);
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j]));
            send_Data[j + 1] = Convert.ToByte((StartAdd / 256) % 256);
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + 1]));
            send_Data[j + 2] = Convert.ToByte(StartAdd / 65536);
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j + 2]));
            j = (byte)(j + 3);
            send_Data[j] = Convert.ToByte(Status);
            CheckSum = (byte)(CheckSum ^ Convert.ToByte(send_Data[j]));
            j = (byte)(j + 1);
            // The record checksum follows the status, and the frame checksum from
            // calculate_checksum comes after it.
            send_Data[j] = Convert.ToByte(CheckSum);
            j = (byte)(j + 1);
            send_Data[j] = calculate_checksum(send_Data);   // checksum
            send_Data[j + 1] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        // Status 0 leaves ErrNom at ErrNone; otherwise the first returned data
                        // byte is reported.
                        if (ReceivedData[frame_data_offset + 1] != 0)
                        {
                            ErrNom = ReqData[0];
                        }
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Set User Program Status
        //
        //*************************************************************************
        public void Set_User_Program_Status(HidDevice device, byte UpNum, char Status, ref int ErrNom)
        {
            
            // Command 60110 sends the slot number and the status character as two data bytes;
            // WriteUserProgramData uses it to mark a finished upload Valid.
            int com_code = 60110;
            byte data_len = (byte)(constant_command_frame_len + 1 + 1);
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = UpNum;
            // Status must be a character in 0..255, or Convert.ToByte throws.
            send_Data[frame_data_offset + 1] = Convert.ToByte(Status);
            send_Data[frame_data_offset + 2] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_data_offset + 3] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        if (ReceivedData[frame_data_offset + 1] != 0)
                        {
                            ErrNom = ReqData[0];
                        }
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Read User Program information
        //
        //*************************************************************************
        public void ReadUserProgramsInformation(HidDevice device, ref byte UpNum, ref int ErrNom)
        {
            // Command 10104 with no data bytes; the first returned data byte comes back as UpNum,
            // and a nonzero status becomes Err_Execute.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            int com_code = 10104;
            byte data_len = constant_command_frame_len;
            total_received_packet = 0;

            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_data_offset + 1] = Terminator_H11;
            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        if ((ReceivedData[frame_data_offset + 1] == 0))
                        {
                            UpNum = ReqData[0];
                        }
                        else
                            ErrNom = Error_Response.Err_Execute;
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }

        //*************************************************************************
        //Write User Program information
        //
        //*************************************************************************
        public void WriteUserProgramsInformation(HidDevice device, byte UpNum, ref int ErrNom)
        {
            // Command 10105 sends the slot number as its only data byte; WriteUserProgramData
            // calls it last, after the slot is marked Valid.
            ErrNom = Error_Response.ErrNone;
            byte[] ReceivedData = new byte[1];

            Check_Device_Connection(device, ref ErrNom);
            if (ErrNom != Error_Response.ErrNone) return;

            int com_code = 10105;
            byte data_len = (byte)(constant_command_frame_len + 1);
            total_received_packet = 0;
            byte[] send_Data;
            send_Data = Prepare_frame_part(data_len, com_code);
            send_Data[frame_data_offset] = UpNum;
            send_Data[frame_data_offset + 1] = calculate_checksum(send_Data);   // checksum
            send_Data[frame_data_offset + 2] = Terminator_H11;

            if (write_usb(send_Data))
            {
                int Err = Error_Response.ErrNone;
                ReceivedData = Read_Usb_Received(ref Err);
                if (Err == Error_Response.ErrNone)
                {
                    if (check_Data_Receive_Validate(send_Data, ReceivedData, ref Err) == true)
                    {
                        byte[] ReqData = get_Receive_Data(send_Data, ReceivedData);
                        if (!(ReceivedData[frame_data_offset + 1] == 0))
                            ErrNom = ReqData[0];
                    }
                    else ErrNom = Err;
                }
                else ErrNom = Err;
            }
            else
            {
                ErrNom = Error_Response.Err_Stream_Write;
            }
        }
        //*************************************************************************
        //Write User Program Data
        //
        //*************************************************************************
        public void WriteUserProgramData(HidDevice device, string FileName, byte[] filedata, byte programno, ref int ErrNom)
        {
            
                // Uploads filedata into slot programno in four stages, each stopping at the first
                // error: a specification record with status Deleted, the content in 256-byte pages
                // with command 10113, Set_User_Program_Status with Valid, and
                // WriteUserProgramsInformation.
                int com_code = 10113;
                //parameter initialization
                byte checksum = 0x00;
                int page_size = 256;
                int start_add = 0x00;
                int max_page_size = 32768;
                byte variation = 0x01;
                //checking UP address against UP number
                if (programno == 1) { start_add = up1_start_address; }

                else if (programno == 2) { start_add = up2_start_address; }

                else if (programno == 3) { start_add = up3_start_address; }

                DateTime dt = DateTime.Now;
                string strDate = null;
                string strTime = null;
                // The timestamp from the computer clock is split into 8 date and 6 time
                // characters, the lengths the specification record needs.
                string formatteddatetime = dt.ToString("yyyyMMddHHmmss");
                strDate = formatteddatetime.Substring(0, 8);
                strTime = formatteddatetime.Substring(8, 6);
                int size_of_file_to_be_written = filedata.Length;

                byte no_of_user_programs = 3;//it takes values from one to three
                // Nothing is sent when the data is empty or the slot number is outside 1 to 3, and
                // ErrNom is then ERROR_PARAMETER. Outside this range start_add would also stay 0.
                ErrNom = Error_Response.ERROR_PARAMETER;
                if (size_of_file_to_be_written > 0 && programno >= 1 && programno <= no_of_user_programs)
                {
                
                
                //write delete status of user program
                WriteUserProgramsSpecification(device, programno, FileName, size_of_file_to_be_written, strDate, strTime, start_add, up_status_Deleted, checksum, ref ErrNom);
                // A 70 ms pause follows the record and every page, and precedes each closing
                // command.
                Thread.Sleep(70);
                if (ErrNom != Error_Response.ErrNone) return;

                int file_copied_bytes = 0;
                int chunk_size = 0;

                int i;
                int start_address = start_add;
                variation = 1;



                int data_len;
                // offset is the frame length with four data bytes, three address bytes and the
                // variation flag; adding chunk_size gives data_len.
                byte offset = (byte)(constant_command_frame_len + 3 + 1);
                int start_add_last = start_address;
                // Example with 600 bytes: pages of 256, 256 and 88 bytes at start_add, start_add +
                // 256 and start_add + 512.
                while (file_copied_bytes < size_of_file_to_be_written)
                {
                    if (size_of_file_to_be_written - file_copied_bytes > page_size)
                        chunk_size = page_size;
                    else
                    {
                        chunk_size = size_of_file_to_be_written - file_copied_bytes;
                    }
                    data_len = offset + chunk_size;

                    byte[] send_Data;
                    send_Data = Prepare_frame_part(data_len, com_code);
                    // Each page frame carries its address as three bytes, lowest first, then the
                    // variation flag, then the page data from frame_data_offset + 4.
                    send_Data[frame_data_offset] = Convert.ToByte(start_address % 256);
                    send_Data[frame_data_offset + 1] = Convert.ToByte((start_address / 256) % 256);
                    send_Data[frame_data_offset + 2] = Convert.ToByte(start_address / 65536);
                    send_Data[frame_data_offset + 3] = variation;


                    int j = 0;
                    for (i = file_copied_bytes; i < file_copied_bytes + chunk_size; i++)
                    {

                        send_Data[frame_data_offset + 4 + j] = filedata[i];
                        j++;
                    }
                    file_copied_bytes = file_copied_bytes + chunk_size;
                    send_Data[frame_data_offset + 4 + j] = calculate_checksum(send_Data);   // checksum
                    send_Data[frame_data_offset + 4 + j + 1] = Terminator_H11;

                    // The connection is checked again before every page, and any ErrNom other than
                    // ErrNone stops the upload.
                    Check_Device_Connection(device, ref ErrNom);
                    if (ErrNom!=Error_Response.ErrNone) return;
                    
                    if (write_usb(send_Data))
                    {
                        int Err = Error_Response.ErrNone;
                        byte[] ReceivedData = Read_Usb_Received(ref Err);
                        if (Err == Error_Response.ErrNone)
                        {
                            // Pages are not passed to check_Data_Receive_Validate; a nonzero
                            // status byte itself becomes ErrNom and ends the upload with the slot
                            // still marked Deleted.
                            if (ReceivedData[frame_data_offset + 1] != 0)
                            {
                                ErrNom = ReceivedData[frame_data_offset + 1];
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
                    // The address always advances by a full page, also after a shorter last page.
                    start_address = start_address + page_size;
                    // variation is 1 on the first page and whenever the address has moved 32768
                    // past the last mark, otherwise 0: from start S, the pages at S and at S +
                    // 32768, the 129th page, carry 1.
                    if ((start_address - start_add_last) >= max_page_size)
                    {
                        start_add_last = start_address;
                        variation = 0x01;
                    }
                    else
                        variation = 0x00;
                    send_Data = null;
                    Thread.Sleep(70);
                }
                
                        //after all data has been written successfully change status to valid so that so that other programs can use it
                        if (file_copied_bytes >= size_of_file_to_be_written)
                        {
                            Thread.Sleep(70);
                            // The slot becomes Valid only after all pages succeeded; if this step
                            // fails the information step is skipped.
                            Set_User_Program_Status(device, programno, up_status_Valid, ref ErrNom);
                            if (ErrNom != Error_Response.ErrNone) return;

                            //if change in status successfull then update information
                            Thread.Sleep(70);
                            // The ErrNom this call leaves is the result of the whole upload.
                            WriteUserProgramsInformation(device, programno, ref ErrNom);
                        }
                    }
                }

            #endregion




        }

    }
