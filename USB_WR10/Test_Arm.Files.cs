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
		// Methods
		private void btnWriteBulk_Click(object sender, EventArgs e)
		{
			byte[] Rbuff = null;
			int num4 = 0;
			// SelectedRows is checked but CurrentRow is what is read below, so the written file is
			// the row holding the cell cursor, which can differ from the highlighted selection.
			bool flag = this.dgvReadFileProperty.SelectedRows.Count <= 0;
			if (flag)
			{
				int num = (int)MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string text = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				bool flag2 = MessageBox.Show(("آیا قصد نوشتن  محتویات جدید برای فایل مورد نظر را دارید؟" + Environment.NewLine + text.Trim()) + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != DialogResult.Yes;
				WR10Commands clsWR10Commands = null;
				bool flag3;
				if (!flag2)
				{
					clsWR10Commands = new WR10Commands();
					Stream myStream = null;
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
					openFileDialog.FilterIndex = 2;
					openFileDialog.RestoreDirectory = true;
					DialogResult dialogResult = openFileDialog.ShowDialog();
					bool flag5 = dialogResult == DialogResult.OK;
					if (flag5)
					{
						try
						{
							myStream = openFileDialog.OpenFile();
							bool flag6 = myStream != null;
							if (flag6)
							{
								Rbuff = File.ReadAllBytes(openFileDialog.FileName);
							}
						}
						catch (Exception ex)
						{
							int num2 = (int)MessageBox.Show("Cannot read file from disk. Original error: " + ex.Message);
							flag5 = false;
						}
						finally
						{
							bool flag7 = myStream != null;
							if (flag7)
							{
								myStream.Close();
							}
						}
					}
					// flag3 is true when the user cancelled the file dialog or the chosen file could
					// not be read, so WriteFileBulk runs only with the file's bytes.
					flag3 = !flag5;
				}
				else
				{
					flag3 = true;
				}
				bool flag8 = flag3;
				if (!flag8)
				{
					// Convert.ToInt32 throws on empty or non-numeric timeout text, aborting the
					// handler before any device command is sent.
					clsWR10Commands.WriteTimeOut = Convert.ToInt32(this.txtWriteTimeout_ms.Text);
					clsWR10Commands.ReadTimeOut = Convert.ToInt32(this.txtReadTimeOut_ms.Text);
					this.SetStatus(this.lblFrom, "");
					this.SetStatus(this.lblTotal, "");
					Thread.Sleep(50);
					Stopwatch stopwatch = Stopwatch.StartNew();
					// The label and progress bar are passed by ref so the command class can update
					// them during the transfer; the stopwatch therefore also times those UI
					// updates.
					clsWR10Commands.WriteFileBulk(this.device, text, Rbuff, ref num4, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
					stopwatch.Stop();
					bool flag9 = num4 == WR10Commands.Error_Response.ERROR_DeviceSelected;
					if (flag9)
					{
						int num3 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num4.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						bool flag10 = num4 == WR10Commands.Error_Response.Err_Stream_Write;
						if (flag10)
						{
							this.Msb_ErrConnection(num4);
						}
						else
						{
							bool flag11 = num4 == WR10Commands.Error_Response.ErrNone;
							if (flag11)
							{
								double totalSeconds = stopwatch.Elapsed.TotalSeconds;
								string str = string.Format("{0:0.##}", totalSeconds);
								Thread.Sleep(50);
								// The file property list is reloaded so the grid shows the new
								// size after a successful write; it runs before the message box,
								// so the grid is refreshed while the user reads the result.
								this.btnReadFileProperty_Click(sender, e);
								int num5 = (int)MessageBox.Show(("نوشتن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : " + str) + " ثانیه ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
							}
							else
							{
								bool flag12 = num4 == WR10Commands.Error_File.ERROR_FILE_IS_OPEN;
								if (flag12)
								{
									int num5 = (int)MessageBox.Show(("باز می باشد  " + text.Trim() + "  فایل" + Environment.NewLine) + num4.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
								}
								else
								{
									bool flag13 = num4 == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND;
									if (flag13)
									{
										int num5 = (int)MessageBox.Show(("یافت نشد  " + text.Trim() + " فایل ") + Environment.NewLine + num4.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
									}
									else
									{
										bool flag14 = num4 == WR10Commands.Error_File.ERROR_READ_DFLASH;
										if (flag14)
										{
											int num5 = (int)MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + num4.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
										}
										else
										{
											int num5 = (int)MessageBox.Show(num4.ToString() + " " + Environment.NewLine + "خطا در نوشتن  فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		private void btnReadDate_Click(object sender, EventArgs e)
		{
			bool flag = this.dgvReadFileProperty.SelectedRows.Count <= 0;
			if (flag)
			{
				int num = (int)MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string text = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				// Read results are always saved to an RFiles folder beside the executable, created
				// on first use.
				string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RFiles";
				bool flag2 = !Directory.Exists(path);
				if (flag2)
				{
					Directory.CreateDirectory(path);
				}
				string text2 = path + "\\" + text.Trim();
				// An existing local copy is never overwritten without asking; answering No leaves
				// it untouched and no device read happens.
				bool flag3 = !File.Exists(text2);
				if (flag3)
				{
					bool flag4 = this.Read_data(text, text2);
					if (flag4)
					{
						int num2 = (int)MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + text.Trim().ToString()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
						string text3 = text2;
						// Explorer's /select switch opens the folder with the new file
						// highlighted; the path is quoted so spaces in it do not split the
						// argument.
						string arguments = "/select, \"" + text3 + "\"";
						Process.Start("explorer.exe", arguments);
					}
				}
				else
				{
					bool flag5 = MessageBox.Show(((("فایلی با نام\r\n" + text.Trim().ToString()) + "\r\nدر مسیر\r\n" + path) + "\r\nوجود دارد") + "\r\nآیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes;
					if (flag5)
					{
						bool flag6 = this.Read_data(text, text2);
						if (flag6)
						{
							int num3 = (int)MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + text.Trim().ToString()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
							string text4 = text2;
							string arguments2 = "/select, \"" + text4 + "\"";
							Process.Start("explorer.exe", arguments2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the whole selected file from the device using the Size shown in the grid and saves
		/// it to strFilePath; returns true only when the read succeeded and the file was written.
		/// </summary>
		private bool Read_data(string strSelectedField, string strFilePath)
		{
			this.SetStatus(this.lblFrom, "");
			this.SetStatus(this.lblTotal, "");
			Thread.Sleep(50);
			string value = "";
			// The read length comes from the grid row, so a stale grid after a write elsewhere
			// makes this request the old size.
			int num = Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
			byte[] Rbuffer = null;
			int num2 = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			Stopwatch stopwatch = Stopwatch.StartNew();
			// With the checkbox cleared the overload without labels and progress bar is used, so
			// no UI updates happen during the transfer.
			bool flag = this.chkUpdateLbl.Checked;
			if (flag)
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, (long)num, ref Rbuffer, ref num2, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
			}
			else
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, (long)num, ref Rbuffer, ref num2);
			}
			stopwatch.Stop();
			bool flag2 = num2 == WR10Commands.Error_Response.ERROR_DeviceSelected;
			bool result;
			if (flag2)
			{
				int num3 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num2.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				result = false;
			}
			else
			{
				bool flag3 = num2 == WR10Commands.Error_Response.Err_Stream_Write;
				if (flag3)
				{
					this.Msb_ErrConnection(num2);
					result = false;
				}
				else
				{
					bool flag4 = num2 == WR10Commands.Error_Response.ErrNone;
					if (flag4)
					{
						// Latin-1 maps each byte to the character of the same value, and the
						// writer below encodes it back, so the local copy is byte-exact.
						value = Encoding.GetEncoding(28591).GetString(Rbuffer);
						double totalSeconds = stopwatch.Elapsed.TotalSeconds;
						string str = string.Format("{0:0.##}", totalSeconds);
						int num3 = (int)MessageBox.Show(("خواندن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : " + str) + " ثانیه ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						bool flag5 = num2 == WR10Commands.Error_File.ERROR_FILE_IS_OPEN;
						if (flag5)
						{
							int num3 = (int)MessageBox.Show("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود");
							result = false;
							return result;
						}
						bool flag6 = num2 == WR10Commands.Error_File.ERROR_READ_DFLASH;
						if (flag6)
						{
							int num3 = (int)MessageBox.Show("خطا در خواندن کلاستر");
							result = false;
							return result;
						}
						bool flag7 = num2 == WR10Commands.Error_File.ERROR_EOF_OCCURED;
						if (flag7)
						{
							int num3 = (int)MessageBox.Show("EOF before retching to end of file");
							result = false;
							return result;
						}
						bool flag8 = num2 == WR10Commands.Error_Response.ERROR_PARAMETER;
						if (flag8)
						{
							int num3 = (int)MessageBox.Show("خطا در مقدار پارامترهای ورودی");
							result = false;
							return result;
						}
						int num4 = (int)MessageBox.Show(num2.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						result = false;
						return result;
					}
					// File.Create truncates or creates the target, and is closed at once so the
					// StreamWriter below can open the same path; without the Close the second open
					// would fail with a sharing violation.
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
		/// Same as Read_data but refreshes the file list first and looks the size up by name in the
		/// DataTable rather than from the current row, and shows no success message.
		/// </summary>
		private bool Read_data2(string strSelectedField, string strFilePath, object sender, EventArgs e)
		{
			this.btnReadFileProperty_Click(sender, e);
			this.SetStatus(this.lblFrom, "");
			this.SetStatus(this.lblTotal, "");
			Thread.Sleep(50);
			DataTable dataTable = this.dgvReadFileProperty.DataSource as DataTable;
			int num = 0;
			// If no row name matches strSelectedField, the size stays 0 and that zero length is
			// passed to the read.
			bool flag = dataTable.Rows.Count > 0;
			if (flag)
			{
				int i = 0;
				while (i <= dataTable.Rows.Count - 1)
				{
					// Column 1 is compared as the file name and column 3 below is taken as its
					// size; changing the DataTable column order breaks this lookup.
					bool flag2 = dataTable.Rows[i].ItemArray[1].ToString().Trim() == strSelectedField;
					if (flag2)
					{
						num = Convert.ToInt32(dataTable.Rows[i].ItemArray[3]);
						break;
					}
					i++;
				}
			}
			string value = "";
			byte[] Rbuffer = null;
			int num2 = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			Stopwatch stopwatch = Stopwatch.StartNew();
			bool flag3 = this.chkUpdateLbl.Checked;
			if (flag3)
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, (long)num, ref Rbuffer, ref num2, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
			}
			else
			{
				clsWR10Commands.ReadFileBulk(this.device, strSelectedField, (long)num, ref Rbuffer, ref num2);
			}
			stopwatch.Stop();
			bool flag4 = num2 == WR10Commands.Error_Response.ERROR_DeviceSelected;
			bool result;
			if (flag4)
			{
				int num3 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num2.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				result = false;
			}
			else
			{
				bool flag5 = num2 == WR10Commands.Error_Response.Err_Stream_Write;
				if (flag5)
				{
					this.Msb_ErrConnection(num2);
					result = false;
				}
				else
				{
					bool flag6 = num2 == WR10Commands.Error_Response.ErrNone;
					if (flag6)
					{
						value = Encoding.GetEncoding(28591).GetString(Rbuffer);
						double totalSeconds = stopwatch.Elapsed.TotalSeconds;
						string.Format("{0:0.##}", totalSeconds);
					}
					else
					{
						bool flag7 = num2 == WR10Commands.Error_File.ERROR_FILE_IS_OPEN;
						if (flag7)
						{
							int num3 = (int)MessageBox.Show(("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						bool flag8 = num2 == WR10Commands.Error_File.ERROR_READ_DFLASH;
						if (flag8)
						{
							int num3 = (int)MessageBox.Show(("خطا در خواندن کلاستر" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						bool flag9 = num2 == WR10Commands.Error_File.ERROR_EOF_OCCURED;
						if (flag9)
						{
							int num3 = (int)MessageBox.Show(("EOF before retching to end of file" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						bool flag10 = num2 == WR10Commands.Error_Response.ERROR_PARAMETER;
						if (flag10)
						{
							int num3 = (int)MessageBox.Show(("خطا در مقدار پارامترهای ورودی" + Environment.NewLine + "نام فایل : ") + strSelectedField);
							result = false;
							return result;
						}
						int num4 = (int)MessageBox.Show(((num2.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا " + Environment.NewLine) + "نام فایل : ") + strSelectedField, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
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

		private void btnReadFromOffset_Click(object sender, EventArgs e)
		{
			string text = "";
			// Both offset and count must be filled in; Convert.ToInt32 further down still throws
			// on non-numeric text.
			bool flag = string.IsNullOrWhiteSpace(this.txtFromOffs.Text) || string.IsNullOrWhiteSpace(this.txtNumOfss.Text);
			if (flag)
			{
				int num = (int)MessageBox.Show("لطفا پارامترهای ورودی را وارد نمایید!  ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				bool flag2 = this.dgvReadFileProperty.SelectedRows.Count <= 0;
				if (flag2)
				{
					int num = (int)MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
				else
				{
					string text2 = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
					// The Size cell is converted but the result is discarded; a non-numeric Size
					// still throws here before any device access.
					Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
					int file_No = Convert.ToInt32(this.dgvReadFileProperty.CurrentRow.Cells["No"].Value);
					byte[] Rbuffer = null;
					string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RFiles";
					bool flag3 = !Directory.Exists(path);
					if (flag3)
					{
						Directory.CreateDirectory(path);
					}
					// The output name embeds the raw offset and count text, e.g. offset "10" and
					// count "20" for file "A" gives "RFiles\ from 10 to 20_A"; a different pair of
					// values creates a separate file rather than overwriting.
					string text3 = string.Concat(new string[]
					{
						path,
						"\\ from ",
						this.txtFromOffs.Text,
						" to ",
						this.txtNumOfss.Text,
						"_",
						text2.Trim()
					});
					int num2 = 0;
					bool flag4 = !File.Exists(text3);
					if (flag4)
					{
						WR10Commands clsWR10Commands = new WR10Commands();
						clsWR10Commands.WriteTimeOut = Convert.ToInt32(this.txtWriteTimeout_ms.Text);
						clsWR10Commands.ReadTimeOut = Convert.ToInt32(this.txtReadTimeOut_ms.Text);
						this.SetStatus(this.lblFrom, "");
						this.SetStatus(this.lblTotal, "");
						Thread.Sleep(50);
						bool flag5 = this.chkUpdateLbl.Checked;
						if (flag5)
						{
							clsWR10Commands.ReadFile(this.device, text2, file_No, Convert.ToInt32(this.txtFromOffs.Text), Convert.ToInt32(this.txtNumOfss.Text), ref Rbuffer, ref num2, ref this.lblFrom, ref this.lblTotal, ref this.progressBar1);
						}
						else
						{
							clsWR10Commands.ReadFile(this.device, text2, file_No, Convert.ToInt32(this.txtFromOffs.Text), Convert.ToInt32(this.txtNumOfss.Text), ref Rbuffer, ref num2, ref this.progressBar1);
						}
						bool flag6 = num2 == WR10Commands.Error_Response.ERROR_DeviceSelected;
						if (flag6)
						{
							int num = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num2.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
						else
						{
							bool flag7 = num2 == WR10Commands.Error_Response.Err_Stream_Write;
							if (flag7)
							{
								this.Msb_ErrConnection(num2);
							}
							else
							{
								bool flag8 = num2 == WR10Commands.Error_Response.ErrNone;
								if (flag8)
								{
									// Each byte becomes the character of the same value, which the
									// Latin-1 writer below saves back as that byte; repeated string
									// concatenation here is quadratic in the buffer length.
									for (int i = 0; i <= Rbuffer.Length - 1; i++)
									{
										text = text + ((char)Rbuffer[i]).ToString();
									}
								}
								else
								{
									bool flag9 = num2 == WR10Commands.Error_File.ERROR_FILE_ISNOT_OPEN;
									if (flag9)
									{
										int num = (int)MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
										return;
									}
									else
									{
										bool flag10 = num2 == WR10Commands.Error_File.ERROR_READ_DFLASH;
										if (flag10)
										{
											int num = (int)MessageBox.Show("خطا در خواندن کلاستر");
											return;
										}
										else
										{
											bool flag11 = num2 == WR10Commands.Error_File.ERROR_EOF_OCCURED;
											if (flag11)
											{
												int num = (int)MessageBox.Show("EOF before retching to end of file");
												return;
											}
											else
											{
												bool flag12 = num2 == WR10Commands.Error_Response.ERROR_PARAMETER;
												if (flag12)
												{
													int num = (int)MessageBox.Show("خطا در مقدار پارامترهای ورودی");
													return;
												}
												else
												{
													int num = (int)MessageBox.Show(num2.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
													return;
												}
											}
										}
									}
								}
								File.Create(text3).Close();
								StreamWriter streamWriter = new StreamWriter(text3, false, Encoding.GetEncoding(28591));
								streamWriter.Write(text);
								streamWriter.Close();
								int num3 = (int)MessageBox.Show(("Read Data Successfully\r\nفایلی با نام\r\n" + text2.Trim().ToString()) + "\r\nدر مسیر\r\n" + path + "\r\nایجاد شد");
							}
						}
					}
					else
					{
						bool flag13 = MessageBox.Show(((("فایلی با نام\r\n" + text2.Trim().ToString()) + "\r\nدر مسیر\r\n" + path) + "\r\nوجود دارد") + "\r\nآیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes;
						if (flag13)
						{
							bool flag14 = File.Exists(text3);
							if (flag14)
							{
								try
								{
									File.Delete(text3);
									// After deleting the existing output the handler calls itself;
									// the file no longer exists, so the recursive call takes the
									// read branch and recursion stops after one level unless
									// deletion silently leaves the file behind.
									this.btnReadFromOffset_Click(sender, e);
								}
								catch (Exception ex)
								{
									int num = (int)MessageBox.Show(ex.Message + " " + Environment.NewLine + "خطا در حذف فایل", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
								}
							}
						}
					}
				}
			}
		}

		private void btnOpenFile_Click(object sender, EventArgs e)
		{
			// num receives the device error code; ErrNone means success and triggers a refresh of
			// the file list.
			int num = 0;
			bool flag = this.dgvReadFileProperty.SelectedRows.Count <= 0;
			if (flag)
			{
				int num2 = (int)MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				string FileName = this.dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
				WR10Commands clsWR10Commands = new WR10Commands();
				clsWR10Commands.Open_File(this.device, FileName, ref num);
				bool flag2 = num == WR10Commands.Error_Response.ErrNone;
				if (flag2)
				{
					int num3 = (int)MessageBox.Show("باز کردن فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					bool flag3 = num == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND;
					if (flag3)
					{
						int num3 = (int)MessageBox.Show(("یافت نشد  " + FileName.Trim() + " فایل ") + Environment.NewLine + num.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						bool flag4 = num == WR10Commands.Error_File.ERROR_READ_DFLASH;
						if (flag4)
						{
							int num3 = (int)MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + num.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
						else
						{
							int num3 = (int)MessageBox.Show(num.ToString() + " " + Environment.NewLine + "خطا در باز کردن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						}
					}
				}
			}
		}

		private void btn1stMicroEmptySector_Click(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			// num2 receives the first empty sector number and num3 its address; both are shown
			// only when the error code is ErrNone.
			clsWR10Commands.Read_First_Empty_Sector(this.device, ref num2, ref num3, ref num);
			bool flag = num == WR10Commands.Error_Response.ERROR_DeviceSelected;
			if (flag)
			{
				int num4 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				bool flag2 = num == WR10Commands.Error_Response.ErrNone;
				if (flag2)
				{
					int num4 = (int)MessageBox.Show(("خواندن شماره اولین سکتور فلش  با موفقیت انجام شد" + Environment.NewLine + num2.ToString()) + " :شماره اولین سکتور خالی فلش" + Environment.NewLine + num3.ToString() + " :آدرس سکتور ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					int num4 = (int)MessageBox.Show(num.ToString() + " " + Environment.NewLine + "خطا در خواندن شماره اولین سکتور فلش =کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
			}
		}

		private void btnSetUserProgramStatus_Click(object sender, EventArgs e)
		{
			bool flag = string.IsNullOrWhiteSpace(this.txtSetUP_Num.Text);
			if (flag)
			{
				int num = (int)MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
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
				bool flag2 = this.txtSetUP_Num.Text.Trim().Length != 1 || this.txtSetUP_Num.Text.IndexOfAny(anyOf) == -1;
				if (flag2)
				{
					int num = (int)MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
				else
				{
					int num = 0;
					// Convert.ToChar on a string requires exactly one character, so an empty or
					// multi-character combo text throws a FormatException.
					char status = Convert.ToChar(this.cmbSetUP_Status.Text);
					WR10Commands clsWR10Commands = new WR10Commands();
					clsWR10Commands.Set_User_Program_Status(this.device, Convert.ToByte(this.txtSetUP_Num.Text), status, ref num);
					this.txtErrSetUP.Text = num.ToString();
					bool flag3 = num == WR10Commands.Error_Response.ERROR_DeviceSelected;
					if (flag3)
					{
						int num2 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						bool flag4 = num == WR10Commands.Error_Response.Err_Stream_Write;
						if (flag4)
						{
							this.Msb_ErrConnection(num);
						}
						else
						{
							bool flag5 = num == WR10Commands.Error_Response.ErrNone;
							if (flag5)
							{
								// On success the user program list is reloaded so the new status
								// is visible; other error codes are shown only through
								// txtErrSetUP.
								this.btnReadAllUserProgramSpecification_Click(sender, e);
							}
						}
					}
				}
			}
		}

		private void btnCloseAllFiles_Click(object sender, EventArgs e)
		{
			int num = 0;
			WR10Commands clsWR10Commands = new WR10Commands();
			// Close_All_Files needs no selected row, unlike the per-file commands above.
			clsWR10Commands.Close_All_Files(this.device, ref num);
			bool flag = num == WR10Commands.Error_Response.ERROR_DeviceSelected;
			if (flag)
			{
				int num2 = (int)MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + num.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				bool flag2 = num == WR10Commands.Error_Response.ErrNone;
				if (flag2)
				{
					int num2 = (int)MessageBox.Show("تمامی فایل ها با موفقیت بسته شدند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.btnReadFileProperty_Click(sender, e);
				}
				else
				{
					bool flag3 = num == WR10Commands.Error_File.ERROR_READ_DFLASH;
					if (flag3)
					{
						int num2 = (int)MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + num.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						int num2 = (int)MessageBox.Show(num.ToString() + " " + Environment.NewLine + " خطا در بستن فایل ها=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
				}
			}
		}
	}
}
