/*
 * Handlers on the Test_Arm form that move file contents between the local disk and a connected
 * device through WR10Commands, plus a few device file and user-program commands. Each action
 * creates a new WR10Commands, passes the form's device field and values from the selected grid row
 * or from text boxes, and gets an integer error code back by reference, which is then mapped to a
 * message box. Reads are saved into an RFiles folder next to the executable with code page 28591,
 * and bulk writes send the bytes of a file the user picks. Several handlers call
 * btnReadFileProperty_Click after success to reload the file grid. lblFrom, lblTotal and
 * progressBar1 are passed by reference so the command class can report progress on them.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HidSharp;
using Microsoft.VisualBasic;

namespace USB_WR10
{
	public partial class Test_Arm : Form
	{
		/// <summary>
		/// Asks for confirmation, lets the user pick a local file, reads it whole into Rbuff and
		/// sends it with WriteFileBulk under the name in the current grid row. Timeouts come from
		/// the two text boxes and are parsed only after the file is chosen, so non-numeric text
		/// throws FormatException at that point. The stopwatch covers only the WriteFileBulk call,
		/// not the dialogs or the file read.
		/// </summary>
		private void btnWriteBulk_Click(object sender, EventArgs e)
		{
			byte[] Rbuff = null;
			int ErrCode = 0;
			// Nothing happens unless the grid has at least one selected row; the name itself is
			// taken from CurrentRow.
			if (this.dgvReadFileProperty.SelectedRows.Count <= 0)
			{
				// RightAlign lines the Persian message text up on the right; the same options are
				// used by the dialogs below.
				MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string strSelectedField = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				// Stays null when the user answers No, but that branch sets cancelled to true, so
				// the null object is never reached at the write step.
				WR10Commands clsWR10Commands = null;
				bool cancelled;
				if (MessageBox.Show(("آیا قصد نوشتن  محتویات جدید برای فایل مورد نظر را دارید؟" + Environment.NewLine + strSelectedField.Trim()) + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
				{
					clsWR10Commands = new WR10Commands();
					Stream myStream = null;
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
					// FilterIndex is 1-based, so 2 selects the "All files" entry and the dialog
					// first lists every file type.
					openFileDialog.FilterIndex = 2;
					openFileDialog.RestoreDirectory = true;
					DialogResult dialogResult = openFileDialog.ShowDialog();
					bool fileRead = dialogResult == DialogResult.OK;
					if (fileRead)
					{
						try
						{
							// The stream is opened only to confirm the file can be opened; the
							// bytes are read again by path below, and the finally block closes the
							// stream whether or not that read succeeded. An empty file gives a
							// zero-length array, which is sent as is.
							myStream = openFileDialog.OpenFile();
							if (myStream != null)
							{
								Rbuff = File.ReadAllBytes(openFileDialog.FileName);
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show("Cannot read file from disk. Original error: " + ex.Message);
							fileRead = false;
						}
						finally
						{
							if (myStream != null)
							{
								myStream.Close();
							}
						}
					}
					// cancelled is true when the user cancelled the file dialog or the chosen file could
					// not be read, so WriteFileBulk runs only with the file's bytes.
					cancelled = !fileRead;
				}
				else
				{
					cancelled = true;
				}
				if (!cancelled)
				{
					// Timeouts are set in milliseconds on this command object only; the read
					// handlers that create their own WR10Commands do not copy them.
					clsWR10Commands.WriteTimeOut = Convert.ToInt32(this.txtWriteTimeout_ms.Text);
					clsWR10Commands.ReadTimeOut = Convert.ToInt32(this.txtReadTimeOut_ms.Text);
					// The progress labels are cleared before the transfer, and the 50 ms pause
					// comes before the stopwatch starts, so it is not counted in the reported
					// time.
					this.SetStatus(this.lblFrom, "");
					this.SetStatus(this.lblTotal, "");
					Thread.Sleep(50);
					Stopwatch stopwatch = Stopwatch.StartNew();
					clsWR10Commands.WriteFileBulk(this.device, strSelectedField, Rbuff, ref ErrCode, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
					stopwatch.Stop();
					// Device-selection and stream-write errors are checked first, then success,
					// then the file-specific codes; any other value is shown as a raw number.
					// Codes from Error_Response and Error_File are compared against the same
					// integer.
					if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
					{
						MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
						{
							this.Msb_ErrConnection(ErrCode);
						}
						else
						{
							if (ErrCode == WR10Commands.Error_Response.ErrNone)
							{
								// "{0:0.##}" keeps at most two decimals and drops trailing zeros,
								// so 3.456 seconds shows as "3.46" and 2.0 seconds as "2".
								double totalSeconds = stopwatch.Elapsed.TotalSeconds;
								string elapsedTime = string.Format("{0:0.##}", totalSeconds);
								Thread.Sleep(50);
								// The grid is reloaded before the success message, so the new file
								// size is already shown when the dialog appears.
								this.btnReadFileProperty_Click(sender, e);
								MessageBox.Show(("نوشتن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : " + elapsedTime) + " ثانیه ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
							}
							else
							{
								if (ErrCode == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
								{
									MessageBox.Show(("باز می باشد  " + strSelectedField.Trim() + "  فایل" + Environment.NewLine) + ErrCode.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
								}
								else
								{
									if (ErrCode == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
									{
										MessageBox.Show(("یافت نشد  " + strSelectedField.Trim() + " فایل ") + Environment.NewLine + ErrCode.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
									}
									else
									{
										if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
										{
											MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
										}
										else
										{
											MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در نوشتن  فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the selected device file into RFiles\&lt;trimmed name&gt; beside the executable,
		/// using Read_data for the transfer and the write to disk. If that local file already
		/// exists the user must agree to overwrite it first; after a successful read Explorer opens
		/// with the file selected.
		/// </summary>
		private void btnReadDate_Click(object sender, EventArgs e)
		{
			if (this.dgvReadFileProperty.SelectedRows.Count <= 0)
			{
				MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string strSelectedField = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				// The folder is relative to the executable's location, not the working directory,
				// and it is created on first use.
				string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RFiles";
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				string strFilePath = path + "\\" + strSelectedField.Trim();
				if (!File.Exists(strFilePath))
				{
					if (this.Read_data(strSelectedField, strFilePath))
					{
						MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + strSelectedField.Trim()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
						// The "/select," switch makes Explorer open the containing folder with the
						// file highlighted; the quotes keep a path with spaces as one argument.
						string arguments = "/select, \"" + strFilePath + "\"";
						Process.Start("explorer.exe", arguments);
					}
				}
				else
				{
					if (MessageBox.Show(((("فایلی با نام\r\n" + strSelectedField.Trim()) + "\r\nدر مسیر\r\n" + path) + "\r\nوجود دارد") + "\r\nآیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
					{
						if (this.Read_data(strSelectedField, strFilePath))
						{
							MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + strSelectedField.Trim()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
							string arguments = "/select, \"" + strFilePath + "\"";
							Process.Start("explorer.exe", arguments);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the whole device file named strSelectedField, using the Size cell of the current
		/// row as the length, and saves it to strFilePath. Returns true only when ErrCode is
		/// ErrNone and the file has been written; every other code shows a message and returns
		/// false without touching the disk. chkUpdateLbl chooses between the overload that updates
		/// the labels and progress bar and the one that gets no UI references.
		/// </summary>
		private bool Read_data(string strSelectedField, string strFilePath)
		{
			this.SetStatus(this.lblFrom, "");
			this.SetStatus(this.lblTotal, "");
			Thread.Sleep(50);
			string value = "";
			int fileSize1 = Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
			byte[] Rbuffer = null;
			int ErrCode = 0;
			// No timeouts are assigned here, so the read uses whatever values a new WR10Commands
			// starts with.
			WR10Commands clsWR10Commands = new WR10Commands();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (this.chkUpdateLbl.Checked)
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, fileSize1, ref Rbuffer, ref ErrCode, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
			}
			else
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, fileSize1, ref Rbuffer, ref ErrCode);
			}
			stopwatch.Stop();
			bool result;
			// Device-selection and stream errors set result and fall through to the final return,
			// while the file-specific errors below return at once.
			if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
			{
				MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				result = false;
			}
			else
			{
				if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
				{
					this.Msb_ErrConnection(ErrCode);
					result = false;
				}
				else
				{
					if (ErrCode == WR10Commands.Error_Response.ErrNone)
					{
						// Latin-1 maps each byte to the character of the same value, and the
						// writer below encodes it back, so the local copy is byte-exact.
						value = Encoding.GetEncoding(28591).GetString(Rbuffer);
						double totalSeconds = stopwatch.Elapsed.TotalSeconds;
						string elapsedTime = string.Format("{0:0.##}", totalSeconds);
						MessageBox.Show(("خواندن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : " + elapsedTime) + " ثانیه ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						if (ErrCode == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
						{
							MessageBox.Show("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود");
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
						{
							MessageBox.Show("خطا در خواندن کلاستر");
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_File.ERROR_EOF_OCCURED)
						{
							MessageBox.Show("EOF before retching to end of file");
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_Response.ERROR_PARAMETER)
						{
							MessageBox.Show("خطا در مقدار پارامترهای ورودی");
							result = false;
							return result;
						}
						MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						result = false;
						return result;
					}
					// File.Create(...).Close() leaves an empty file at the path before the writer
					// opens it with append false; IO exceptions from these calls are not caught
					// here and reach the caller.
					File.Create(strFilePath).Close();
					StreamWriter streamWriter = new StreamWriter(strFilePath, false, Encoding.GetEncoding(28591));
					streamWriter.Write(value);
					streamWriter.Close();
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Works like Read_data but first reloads the file grid, finds the size by matching the
		/// name in the grid's DataTable instead of using the current row, shows no success message,
		/// and adds the file name to each error message. This lets it read a file that is not the
		/// current row.
		/// </summary>
		private bool Read_data2(string strSelectedField, string strFilePath, object sender, EventArgs e)
		{
			this.btnReadFileProperty_Click(sender, e);
			this.SetStatus(this.lblFrom, "");
			this.SetStatus(this.lblTotal, "");
			Thread.Sleep(50);
			// The grid's DataSource is expected to be a DataTable; column 1 holds the name and
			// column 3 the size.
			DataTable dataTable = this.dgvReadFileProperty.DataSource as DataTable;
			// If no row matches, the size stays 0 and that value is passed to ReadFileBulk
			// unchanged.
			int fileSize1 = 0;
			if (dataTable.Rows.Count > 0)
			{
				int i = 0;
				while (i <= dataTable.Rows.Count - 1)
				{
					// Only the cell is trimmed and the match is case-sensitive, so a cell "
					// LOG.TXT " matches "LOG.TXT" but not "log.txt" or " LOG.TXT".
					if (dataTable.Rows[i].ItemArray[1].ToString().Trim() == strSelectedField)
					{
						fileSize1 = Convert.ToInt32(dataTable.Rows[i].ItemArray[3]);
						break;
					}
					i++;
				}
			}
			string value = "";
			byte[] Rbuffer = null;
			int ErrCode = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (this.chkUpdateLbl.Checked)
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, fileSize1, ref Rbuffer, ref ErrCode, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
			}
			else
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, fileSize1, ref Rbuffer, ref ErrCode);
			}
			stopwatch.Stop();
			bool result;
			if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
			{
				MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				result = false;
			}
			else
			{
				if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
				{
					this.Msb_ErrConnection(ErrCode);
					result = false;
				}
				else
				{
					if (ErrCode == WR10Commands.Error_Response.ErrNone)
					{
						value = Encoding.GetEncoding(28591).GetString(Rbuffer);
						double totalSeconds = stopwatch.Elapsed.TotalSeconds;
						string.Format("{0:0.##}", totalSeconds);
					}
					else
					{
						if (ErrCode == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
						{
							MessageBox.Show(("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
						{
							MessageBox.Show(("خطا در خواندن کلاستر" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_File.ERROR_EOF_OCCURED)
						{
							MessageBox.Show(("EOF before retching to end of file" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						if (ErrCode == WR10Commands.Error_Response.ERROR_PARAMETER)
						{
							MessageBox.Show(("خطا در مقدار پارامترهای ورودی" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						MessageBox.Show(((ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا " + Environment.NewLine) + "نام فایل : ") + strSelectedField, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						result = false;
						return result;
					}
					File.Create(strFilePath).Close();
					StreamWriter streamWriter = new StreamWriter(strFilePath, false, Encoding.GetEncoding(28591));
					streamWriter.Write(value);
					streamWriter.Close();
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads part of the selected file, using the offset and count from txtFromOffs and
		/// txtNumOfss and the row's No cell, and saves it under RFiles with the range in the file
		/// name. If that file exists and the user agrees, it is deleted and the handler calls
		/// itself, so the second pass finds no file and does the read.
		/// </summary>
		private void btnReadFromOffset_Click(object sender, EventArgs e)
		{
			string strData = "";
			// Both boxes must be non-blank here, but non-numeric text still passes this check and
			// throws later in Convert.ToInt32.
			if (string.IsNullOrWhiteSpace(this.txtFromOffs.Text) || string.IsNullOrWhiteSpace(this.txtNumOfss.Text))
			{
				MessageBox.Show("لطفا پارامترهای ورودی را وارد نمایید!  ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				if (this.dgvReadFileProperty.SelectedRows.Count <= 0)
				{
					MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
				else
				{
					string strSelectedField = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
					Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
					int file_No = Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["No"].Value);
					byte[] Rbuffer = null;
					string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RFiles";
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}
					// The text box values go into the name as typed; offset "100", txtNumOfss "50"
					// and file LOG.TXT give "RFiles\ from 100 to 50_LOG.TXT", with a space after
					// the backslash.
					string strFilePath = string.Concat(new string[]
					{
						path,
						"\\ from ",
						this.txtFromOffs.Text,
						" to ",
						this.txtNumOfss.Text,
						"_",
						strSelectedField.Trim()
					});
					int ErrCode = 0;
					if (!File.Exists(strFilePath))
					{
						WR10Commands clsWR10Commands = new WR10Commands();
						clsWR10Commands.WriteTimeOut = Convert.ToInt32(this.txtWriteTimeout_ms.Text);
						clsWR10Commands.ReadTimeOut = Convert.ToInt32(this.txtReadTimeOut_ms.Text);
						this.SetStatus(this.lblFrom, "");
						this.SetStatus(this.lblTotal, "");
						Thread.Sleep(50);
						// The unchecked overload still gets progressBar1; only the labels are left
						// out.
						if (this.chkUpdateLbl.Checked)
						{
							clsWR10Commands.ReadFile(this.device, strSelectedField, file_No, Convert.ToInt32(this.txtFromOffs.Text), Convert.ToInt32(this.txtNumOfss.Text), ref Rbuffer, ref ErrCode, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
						}
						else
						{
							clsWR10Commands.ReadFile(this.device, strSelectedField, file_No, Convert.ToInt32(this.txtFromOffs.Text), Convert.ToInt32(this.txtNumOfss.Text), ref Rbuffer, ref ErrCode, ref this.progressBar1);
						}
						// This handler checks ERROR_FILE_ISNOT_OPEN, where the whole-file reads
						// check ERROR_FILE_IS_OPEN.
						if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
						{
							MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
						else
						{
							if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
							{
								this.Msb_ErrConnection(ErrCode);
							}
							else
							{
								if (ErrCode == WR10Commands.Error_Response.ErrNone)
								{
									// Each byte becomes the character of the same value, which the
									// Latin-1 writer below saves back as that byte; repeated string
									// concatenation here is quadratic in the buffer length.
									for (int i = 0; i <= Rbuffer.Length - 1; i++)
									{
										strData = strData + ((char)Rbuffer[i]).ToString();
									}
								}
								else
								{
									if (ErrCode == WR10Commands.Error_File.ERROR_FILE_ISNOT_OPEN)
									{
										MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
										return;
									}
									else
									{
										if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
										{
											MessageBox.Show("خطا در خواندن کلاستر");
											return;
										}
										else
										{
											if (ErrCode == WR10Commands.Error_File.ERROR_EOF_OCCURED)
											{
												MessageBox.Show("EOF before retching to end of file");
												return;
											}
											else
											{
												if (ErrCode == WR10Commands.Error_Response.ERROR_PARAMETER)
												{
													MessageBox.Show("خطا در مقدار پارامترهای ورودی");
													return;
												}
												else
												{
													MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
													return;
												}
											}
										}
									}
								}
								// Reached only on ErrNone, because every other branch returns
								// first; an empty buffer still produces an empty file.
								File.Create(strFilePath).Close();
								StreamWriter streamWriter = new StreamWriter(strFilePath, false, Encoding.GetEncoding(28591));
								streamWriter.Write(strData);
								streamWriter.Close();
								MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + strSelectedField.Trim()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
							}
						}
					}
					else
					{
						// The prompt shows the plain file name and folder, not the offset-based
						// name that actually exists.
						if (MessageBox.Show(((("فایلی با نام\r\n" + strSelectedField.Trim()) + "\r\nدر مسیر\r\n" + path) + "\r\nوجود دارد") + "\r\nآیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
						{
							if (File.Exists(strFilePath))
							{
								try
								{
									File.Delete(strFilePath);
									// The recursive call reads the text boxes and the selection
									// again, so changes made while the prompt was open take
									// effect. The catch also covers that call, so an exception
									// raised during the reread is shown with the same deletion
									// message.
									this.btnReadFromOffset_Click(sender, e);
								}
								catch (Exception ex)
								{
									MessageBox.Show(ex.Message + " " + Environment.NewLine + "خطا در حذف فایل", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends Open_File for the current row's name without any confirmation or timeout setup.
		/// Only ERROR_FILE_NOT_FOUND and ERROR_READ_DFLASH get their own messages; every other
		/// failure, device-selection errors included, shows the generic open error with its code.
		/// </summary>
		private void btnOpenFile_Click(object sender, EventArgs e)
		{
			// ErrCode receives the device error code; ErrNone means success and triggers a refresh of
			// the file list.
			int ErrCode = 0;
			if (this.dgvReadFileProperty.SelectedRows.Count <= 0)
			{
				MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string FileName = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				WR10Commands clsWR10Commands = new WR10Commands();
				clsWR10Commands.Open_File(this.device, FileName, ref ErrCode);
				if (ErrCode == WR10Commands.Error_Response.ErrNone)
				{
					MessageBox.Show("باز کردن فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					if (ErrCode == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
					{
						MessageBox.Show(("یافت نشد  " + FileName.Trim() + " فایل ") + Environment.NewLine + ErrCode.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
						{
							MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
						else
						{
							MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در باز کردن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks the device for its first empty flash sector and shows its number and address; no
		/// grid selection is needed. Err_Stream_Write is not handled separately here, so it gets
		/// the generic message, and success also reloads the file grid.
		/// </summary>
		private void btn1stMicroEmptySector_Click(object sender, EventArgs e)
		{
			int ErrCode = 0;
			int lastSectorNum = 0;
			int lastSectorAddress = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			// lastSectorNum receives the first empty sector number and lastSectorAddress its address; both are shown
			// only when the error code is ErrNone.
			clsWR10Commands.Read_First_Empty_Sector(this.device, ref lastSectorNum, ref lastSectorAddress, ref ErrCode);
			if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
			{
				MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				if (ErrCode == WR10Commands.Error_Response.ErrNone)
				{
					MessageBox.Show(("خواندن شماره اولین سکتور فلش  با موفقیت انجام شد" + Environment.NewLine + lastSectorNum.ToString()) + " :شماره اولین سکتور خالی فلش" + Environment.NewLine + lastSectorAddress.ToString() + " :آدرس سکتور ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن شماره اولین سکتور فلش =کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
			}
		}

		/// <summary>
		/// Sets the status of user program 1, 2 or 3 to the character chosen in cmbSetUP_Status.
		/// The error code is written to txtErrSetUP in every case; success shows no dialog and only
		/// reloads the user-program list.
		/// </summary>
		private void btnSetUserProgramStatus_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(this.txtSetUP_Num.Text))
			{
				MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				char[] anyOf = new char[]
				{
					'1',
					'2',
					'3'
				};
				// The text must be a single character, and that character 1, 2 or 3.
				if (this.txtSetUP_Num.Text.Trim().Length != 1 || this.txtSetUP_Num.Text.IndexOfAny(anyOf) == -1)
				{
					MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
				else
				{
					int ErrCode = 0;
					// Convert.ToChar(string) needs exactly one character, so empty or longer combo
					// text throws FormatException before any command is sent.
					char status = Convert.ToChar(this.cmbSetUP_Status.Text);
					WR10Commands clsWR10Commands = new WR10Commands();
					// The check above trims before testing the length, and Convert.ToByte also
					// accepts surrounding whitespace, so " 2 " passes and becomes program 2.
					clsWR10Commands.Set_User_Program_Status(this.device, Convert.ToByte(this.txtSetUP_Num.Text), status, ref ErrCode);
					this.txtErrSetUP.Text = ErrCode.ToString();
					if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
					{
						MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
						{
							this.Msb_ErrConnection(ErrCode);
						}
						else
						{
							// Codes other than the three checked here produce no dialog; they are
							// visible only in txtErrSetUP.
							if (ErrCode == WR10Commands.Error_Response.ErrNone)
							{
								this.btnReadAllUserProgramSpecification_Click(sender, e);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes every open file on the device and reloads the file grid on success.
		/// Err_Stream_Write has no branch of its own here, so it is shown through the generic
		/// close-error message.
		/// </summary>
		private void btnCloseAllFiles_Click(object sender, EventArgs e)
		{
			int ErrCode = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			clsWR10Commands.Close_All_Files(this.device, ref ErrCode);
			if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
			{
				MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				if (ErrCode == WR10Commands.Error_Response.ErrNone)
				{
					MessageBox.Show("تمامی فایل ها با موفقیت بسته شدند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					// ERROR_READ_DFLASH is the only file-specific code this handler reports
					// separately.
					if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
					{
						MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + " خطا در بستن فایل ها=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
				}
			}
		}
	}
}
