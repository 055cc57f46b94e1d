namespace USB_WR10
{
    partial class Test_Arm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpDevice = new System.Windows.Forms.GroupBox();
            this.lblDeviceListCaption = new System.Windows.Forms.Label();
            this.cmbDeviceList = new System.Windows.Forms.ComboBox();
            this.lblDeviceNameCaption = new System.Windows.Forms.Label();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.btnReadFileProperty = new System.Windows.Forms.Button();
            this.lblReadErrFileProperty = new System.Windows.Forms.Label();
            this.txtReadErrFileProperty = new System.Windows.Forms.TextBox();
            this.dgvReadFileProperty = new System.Windows.Forms.DataGridView();
            this.btnRenameFile = new System.Windows.Forms.Button();
            this.btnEmptyFile = new System.Windows.Forms.Button();
            this.btnDelFile = new System.Windows.Forms.Button();
            this.chkDeletePhysically = new System.Windows.Forms.CheckBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnCloseAllFiles = new System.Windows.Forms.Button();
            this.btnWriteBulk = new System.Windows.Forms.Button();
            this.btnReadDate = new System.Windows.Forms.Button();
            this.btn1stMicroEmptySector = new System.Windows.Forms.Button();
            this.lblwait = new System.Windows.Forms.Label();
            this.lblFromOffsCaption = new System.Windows.Forms.Label();
            this.txtFromOffs = new System.Windows.Forms.TextBox();
            this.lblNumOfssCaption = new System.Windows.Forms.Label();
            this.txtNumOfss = new System.Windows.Forms.TextBox();
            this.btnReadFromOffset = new System.Windows.Forms.Button();
            this.grpTransfer = new System.Windows.Forms.GroupBox();
            this.chkUpdateLbl = new System.Windows.Forms.CheckBox();
            this.lblFromCaption = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTotalCaption = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.grpUserProgramSpecification = new System.Windows.Forms.GroupBox();
            this.lblNOAPPReadCaption = new System.Windows.Forms.Label();
            this.txtNOAPPRead = new System.Windows.Forms.TextBox();
            this.lblReadNameCaption = new System.Windows.Forms.Label();
            this.txtReadName = new System.Windows.Forms.TextBox();
            this.lblReadSizeCaption = new System.Windows.Forms.Label();
            this.txtReadSize = new System.Windows.Forms.TextBox();
            this.lblStatusCaption = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lblXORCaption = new System.Windows.Forms.Label();
            this.txtXOR = new System.Windows.Forms.TextBox();
            this.lblReadDateCaption = new System.Windows.Forms.Label();
            this.txtReadDateY = new System.Windows.Forms.TextBox();
            this.txtReadDateM = new System.Windows.Forms.TextBox();
            this.txtReadDateD = new System.Windows.Forms.TextBox();
            this.lblReadTimeCaption = new System.Windows.Forms.Label();
            this.txtReadTimeH = new System.Windows.Forms.TextBox();
            this.txtReadTimeM = new System.Windows.Forms.TextBox();
            this.txtReadTimeS = new System.Windows.Forms.TextBox();
            this.lblStartAddCaption = new System.Windows.Forms.Label();
            this.txtStartAdd = new System.Windows.Forms.TextBox();
            this.btnReadUserProgramSpecification = new System.Windows.Forms.Button();
            this.btnWriteUserProgramSpecification = new System.Windows.Forms.Button();
            this.btnReadAllUserProgramSpecification = new System.Windows.Forms.Button();
            this.lblErrReadUserProgramSpecification = new System.Windows.Forms.Label();
            this.txtErrReadUserProgramSpecification = new System.Windows.Forms.TextBox();
            this.dgvUserProgramSpecification = new System.Windows.Forms.DataGridView();
            this.grpHardProperty = new System.Windows.Forms.GroupBox();
            this.lblNOFCaption = new System.Windows.Forms.Label();
            this.txtNOF = new System.Windows.Forms.TextBox();
            this.btnReadHardProperty = new System.Windows.Forms.Button();
            this.lblNOUCCaption = new System.Windows.Forms.Label();
            this.txtNOUC = new System.Windows.Forms.TextBox();
            this.lblReservedCaption = new System.Windows.Forms.Label();
            this.txtReserved = new System.Windows.Forms.TextBox();
            this.lblErrReadHardProperty = new System.Windows.Forms.Label();
            this.txtErrReadHardProperty = new System.Windows.Forms.TextBox();
            this.grpSetUserProgramStatus = new System.Windows.Forms.GroupBox();
            this.lblSetUP_NumCaption = new System.Windows.Forms.Label();
            this.txtSetUP_Num = new System.Windows.Forms.TextBox();
            this.lblSetUP_StatusCaption = new System.Windows.Forms.Label();
            this.cmbSetUP_Status = new System.Windows.Forms.ComboBox();
            this.btnSetUserProgramStatus = new System.Windows.Forms.Button();
            this.lblErrSetUP = new System.Windows.Forms.Label();
            this.txtErrSetUP = new System.Windows.Forms.TextBox();
            this.grpUserProgramInformation = new System.Windows.Forms.GroupBox();
            this.lblUpNomCaption = new System.Windows.Forms.Label();
            this.txt_UpNom = new System.Windows.Forms.TextBox();
            this.btnReadUserProgramInformation = new System.Windows.Forms.Button();
            this.btnWriteUserProgramInformation = new System.Windows.Forms.Button();
            this.lblErrUserProgram = new System.Windows.Forms.Label();
            this.txtErrUserProgram = new System.Windows.Forms.TextBox();
            this.grpTimeouts = new System.Windows.Forms.GroupBox();
            this.lblWriteTimeoutCaption = new System.Windows.Forms.Label();
            this.txtWriteTimeout_ms = new System.Windows.Forms.TextBox();
            this.lblReadTimeOutCaption = new System.Windows.Forms.Label();
            this.txtReadTimeOut_ms = new System.Windows.Forms.TextBox();
            this.grpDFlash = new System.Windows.Forms.GroupBox();
            this.btnquickDel = new System.Windows.Forms.Button();
            this.btnFormat_Dflash = new System.Windows.Forms.Button();
            this.btnAutoCheck = new System.Windows.Forms.Button();
            this.lblDFlashSizeCaption = new System.Windows.Forms.Label();
            this.txtDFlashSize = new System.Windows.Forms.TextBox();
            this.grpPowerOffStatus = new System.Windows.Forms.GroupBox();
            this.btnPowerOffStatus = new System.Windows.Forms.Button();
            this.lblPowerOffStatusErr = new System.Windows.Forms.Label();
            this.txtPowerOffStatusErr = new System.Windows.Forms.TextBox();
            this.lblTypeOfPowerOffCaption = new System.Windows.Forms.Label();
            this.txtTypeOfPowerOff = new System.Windows.Forms.TextBox();
            this.lblPowerOffDateCaption = new System.Windows.Forms.Label();
            this.lblPowerOffTimeCaption = new System.Windows.Forms.Label();
            this.lblUserCaption = new System.Windows.Forms.Label();
            this.txtDateUser = new System.Windows.Forms.TextBox();
            this.txtTimeUser = new System.Windows.Forms.TextBox();
            this.lblAPFCaption = new System.Windows.Forms.Label();
            this.txtDateAPF = new System.Windows.Forms.TextBox();
            this.txtTimeAPF = new System.Windows.Forms.TextBox();
            this.lblLowPowerCaption = new System.Windows.Forms.Label();
            this.txtDateLowPower = new System.Windows.Forms.TextBox();
            this.txtTimeLowPower = new System.Windows.Forms.TextBox();
            this.grpBatteryVoltage = new System.Windows.Forms.GroupBox();
            this.btnReadBatteryVoltage = new System.Windows.Forms.Button();
            this.lblReadBatteryVoltageErr = new System.Windows.Forms.Label();
            this.txtReadBatteryVoltageErr = new System.Windows.Forms.TextBox();
            this.lblVoltageCaption = new System.Windows.Forms.Label();
            this.txtVoltage_P = new System.Windows.Forms.TextBox();
            this.lblVoltDateCaption = new System.Windows.Forms.Label();
            this.txtVoltDate = new System.Windows.Forms.TextBox();
            this.lblVoltTimeCaption = new System.Windows.Forms.Label();
            this.txtVoltTime = new System.Windows.Forms.TextBox();
            this.grpPower = new System.Windows.Forms.GroupBox();
            this.btnOffPV10 = new System.Windows.Forms.Button();
            this.grpDevice.SuspendLayout();
            this.grpFiles.SuspendLayout();
            this.grpTransfer.SuspendLayout();
            this.grpUserProgramSpecification.SuspendLayout();
            this.grpHardProperty.SuspendLayout();
            this.grpSetUserProgramStatus.SuspendLayout();
            this.grpUserProgramInformation.SuspendLayout();
            this.grpTimeouts.SuspendLayout();
            this.grpDFlash.SuspendLayout();
            this.grpPowerOffStatus.SuspendLayout();
            this.grpBatteryVoltage.SuspendLayout();
            this.grpPower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReadFileProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUserProgramSpecification)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDevice
            // 
            this.grpDevice.Controls.Add(this.lblDeviceListCaption);
            this.grpDevice.Controls.Add(this.cmbDeviceList);
            this.grpDevice.Controls.Add(this.lblDeviceNameCaption);
            this.grpDevice.Controls.Add(this.lblDeviceName);
            this.grpDevice.Location = new System.Drawing.Point(12, 12);
            this.grpDevice.Name = "grpDevice";
            this.grpDevice.Size = new System.Drawing.Size(760, 55);
            this.grpDevice.TabIndex = 0;
            this.grpDevice.TabStop = false;
            this.grpDevice.Text = "Instrument";
            // 
            // lblDeviceListCaption
            // 
            this.lblDeviceListCaption.AutoSize = true;
            this.lblDeviceListCaption.Location = new System.Drawing.Point(10, 24);
            this.lblDeviceListCaption.Name = "lblDeviceListCaption";
            this.lblDeviceListCaption.Size = new System.Drawing.Size(42, 13);
            this.lblDeviceListCaption.TabIndex = 0;
            this.lblDeviceListCaption.Text = "Device:";
            // 
            // cmbDeviceList
            // 
            this.cmbDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeviceList.FormattingEnabled = true;
            this.cmbDeviceList.Location = new System.Drawing.Point(70, 20);
            this.cmbDeviceList.Name = "cmbDeviceList";
            this.cmbDeviceList.Size = new System.Drawing.Size(320, 21);
            this.cmbDeviceList.TabIndex = 1;
            this.cmbDeviceList.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceList_SelectedIndexChanged);
            // 
            // lblDeviceNameCaption
            // 
            this.lblDeviceNameCaption.AutoSize = true;
            this.lblDeviceNameCaption.Location = new System.Drawing.Point(410, 24);
            this.lblDeviceNameCaption.Name = "lblDeviceNameCaption";
            this.lblDeviceNameCaption.Size = new System.Drawing.Size(54, 13);
            this.lblDeviceNameCaption.TabIndex = 2;
            this.lblDeviceNameCaption.Text = "Selected:";
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.Location = new System.Drawing.Point(475, 24);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(275, 13);
            this.lblDeviceName.TabIndex = 3;
            this.lblDeviceName.Text = "";
            // 
            // grpFiles
            // 
            this.grpFiles.Controls.Add(this.btnReadFileProperty);
            this.grpFiles.Controls.Add(this.lblReadErrFileProperty);
            this.grpFiles.Controls.Add(this.txtReadErrFileProperty);
            this.grpFiles.Controls.Add(this.dgvReadFileProperty);
            this.grpFiles.Controls.Add(this.btnRenameFile);
            this.grpFiles.Controls.Add(this.btnEmptyFile);
            this.grpFiles.Controls.Add(this.btnDelFile);
            this.grpFiles.Controls.Add(this.chkDeletePhysically);
            this.grpFiles.Controls.Add(this.btnOpenFile);
            this.grpFiles.Controls.Add(this.btnCloseAllFiles);
            this.grpFiles.Controls.Add(this.btnWriteBulk);
            this.grpFiles.Controls.Add(this.btnReadDate);
            this.grpFiles.Controls.Add(this.btn1stMicroEmptySector);
            this.grpFiles.Controls.Add(this.lblwait);
            this.grpFiles.Controls.Add(this.lblFromOffsCaption);
            this.grpFiles.Controls.Add(this.txtFromOffs);
            this.grpFiles.Controls.Add(this.lblNumOfssCaption);
            this.grpFiles.Controls.Add(this.txtNumOfss);
            this.grpFiles.Controls.Add(this.btnReadFromOffset);
            this.grpFiles.Location = new System.Drawing.Point(12, 73);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(760, 422);
            this.grpFiles.TabIndex = 1;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "Files on the instrument";
            // 
            // btnReadFileProperty
            // 
            this.btnReadFileProperty.Location = new System.Drawing.Point(10, 20);
            this.btnReadFileProperty.Name = "btnReadFileProperty";
            this.btnReadFileProperty.Size = new System.Drawing.Size(140, 25);
            this.btnReadFileProperty.TabIndex = 0;
            this.btnReadFileProperty.Text = "Read file list";
            this.btnReadFileProperty.UseVisualStyleBackColor = true;
            this.btnReadFileProperty.Click += new System.EventHandler(this.btnReadFileProperty_Click);
            // 
            // lblReadErrFileProperty
            // 
            this.lblReadErrFileProperty.AutoSize = true;
            this.lblReadErrFileProperty.Location = new System.Drawing.Point(165, 26);
            this.lblReadErrFileProperty.Name = "lblReadErrFileProperty";
            this.lblReadErrFileProperty.Size = new System.Drawing.Size(36, 13);
            this.lblReadErrFileProperty.TabIndex = 1;
            this.lblReadErrFileProperty.Text = "Error:";
            // 
            // txtReadErrFileProperty
            // 
            this.txtReadErrFileProperty.ReadOnly = true;
            this.txtReadErrFileProperty.Location = new System.Drawing.Point(205, 22);
            this.txtReadErrFileProperty.Name = "txtReadErrFileProperty";
            this.txtReadErrFileProperty.Size = new System.Drawing.Size(60, 20);
            this.txtReadErrFileProperty.TabIndex = 2;
            // 
            // dgvReadFileProperty
            // 
            this.dgvReadFileProperty.AllowUserToAddRows = false;
            this.dgvReadFileProperty.AllowUserToDeleteRows = false;
            this.dgvReadFileProperty.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReadFileProperty.MultiSelect = false;
            this.dgvReadFileProperty.ReadOnly = true;
            this.dgvReadFileProperty.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReadFileProperty.Location = new System.Drawing.Point(10, 52);
            this.dgvReadFileProperty.Name = "dgvReadFileProperty";
            this.dgvReadFileProperty.Size = new System.Drawing.Size(740, 250);
            this.dgvReadFileProperty.TabIndex = 3;
            // 
            // btnRenameFile
            // 
            this.btnRenameFile.Location = new System.Drawing.Point(10, 312);
            this.btnRenameFile.Name = "btnRenameFile";
            this.btnRenameFile.Size = new System.Drawing.Size(110, 25);
            this.btnRenameFile.TabIndex = 4;
            this.btnRenameFile.Text = "Rename...";
            this.btnRenameFile.UseVisualStyleBackColor = true;
            this.btnRenameFile.Click += new System.EventHandler(this.btnRenameFile_Click);
            // 
            // btnEmptyFile
            // 
            this.btnEmptyFile.Location = new System.Drawing.Point(125, 312);
            this.btnEmptyFile.Name = "btnEmptyFile";
            this.btnEmptyFile.Size = new System.Drawing.Size(110, 25);
            this.btnEmptyFile.TabIndex = 5;
            this.btnEmptyFile.Text = "Empty";
            this.btnEmptyFile.UseVisualStyleBackColor = true;
            this.btnEmptyFile.Click += new System.EventHandler(this.btnEmptyFile_Click);
            // 
            // btnDelFile
            // 
            this.btnDelFile.Location = new System.Drawing.Point(240, 312);
            this.btnDelFile.Name = "btnDelFile";
            this.btnDelFile.Size = new System.Drawing.Size(110, 25);
            this.btnDelFile.TabIndex = 6;
            this.btnDelFile.Text = "Delete";
            this.btnDelFile.UseVisualStyleBackColor = true;
            this.btnDelFile.Click += new System.EventHandler(this.btnDelFile_Click);
            // 
            // chkDeletePhysically
            // 
            this.chkDeletePhysically.AutoSize = true;
            this.chkDeletePhysically.Location = new System.Drawing.Point(360, 315);
            this.chkDeletePhysically.Name = "chkDeletePhysically";
            this.chkDeletePhysically.Size = new System.Drawing.Size(130, 17);
            this.chkDeletePhysically.TabIndex = 7;
            this.chkDeletePhysically.Text = "Delete physically";
            this.chkDeletePhysically.UseVisualStyleBackColor = true;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(500, 312);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(110, 25);
            this.btnOpenFile.TabIndex = 8;
            this.btnOpenFile.Text = "Open";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnCloseAllFiles
            // 
            this.btnCloseAllFiles.Location = new System.Drawing.Point(615, 312);
            this.btnCloseAllFiles.Name = "btnCloseAllFiles";
            this.btnCloseAllFiles.Size = new System.Drawing.Size(135, 25);
            this.btnCloseAllFiles.TabIndex = 9;
            this.btnCloseAllFiles.Text = "Close all files";
            this.btnCloseAllFiles.UseVisualStyleBackColor = true;
            this.btnCloseAllFiles.Click += new System.EventHandler(this.btnCloseAllFiles_Click);
            // 
            // btnWriteBulk
            // 
            this.btnWriteBulk.Location = new System.Drawing.Point(10, 345);
            this.btnWriteBulk.Name = "btnWriteBulk";
            this.btnWriteBulk.Size = new System.Drawing.Size(200, 25);
            this.btnWriteBulk.TabIndex = 10;
            this.btnWriteBulk.Text = "Write disk file into file...";
            this.btnWriteBulk.UseVisualStyleBackColor = true;
            this.btnWriteBulk.Click += new System.EventHandler(this.btnWriteBulk_Click);
            // 
            // btnReadDate
            // 
            this.btnReadDate.Location = new System.Drawing.Point(215, 345);
            this.btnReadDate.Name = "btnReadDate";
            this.btnReadDate.Size = new System.Drawing.Size(180, 25);
            this.btnReadDate.TabIndex = 11;
            this.btnReadDate.Text = "Read file to RFiles";
            this.btnReadDate.UseVisualStyleBackColor = true;
            this.btnReadDate.Click += new System.EventHandler(this.btnReadDate_Click);
            // 
            // btn1stMicroEmptySector
            // 
            this.btn1stMicroEmptySector.Location = new System.Drawing.Point(400, 345);
            this.btn1stMicroEmptySector.Name = "btn1stMicroEmptySector";
            this.btn1stMicroEmptySector.Size = new System.Drawing.Size(170, 25);
            this.btn1stMicroEmptySector.TabIndex = 12;
            this.btn1stMicroEmptySector.Text = "First empty sector";
            this.btn1stMicroEmptySector.UseVisualStyleBackColor = true;
            this.btn1stMicroEmptySector.Click += new System.EventHandler(this.btn1stMicroEmptySector_Click);
            // 
            // lblwait
            // 
            this.lblwait.AutoSize = true;
            this.lblwait.ForeColor = System.Drawing.Color.Red;
            this.lblwait.Visible = false;
            this.lblwait.Location = new System.Drawing.Point(590, 351);
            this.lblwait.Name = "lblwait";
            this.lblwait.Size = new System.Drawing.Size(90, 13);
            this.lblwait.TabIndex = 13;
            this.lblwait.Text = "Please wait...";
            // 
            // lblFromOffsCaption
            // 
            this.lblFromOffsCaption.AutoSize = true;
            this.lblFromOffsCaption.Location = new System.Drawing.Point(10, 387);
            this.lblFromOffsCaption.Name = "lblFromOffsCaption";
            this.lblFromOffsCaption.Size = new System.Drawing.Size(72, 13);
            this.lblFromOffsCaption.TabIndex = 14;
            this.lblFromOffsCaption.Text = "From offset:";
            // 
            // txtFromOffs
            // 
            this.txtFromOffs.Location = new System.Drawing.Point(100, 383);
            this.txtFromOffs.Name = "txtFromOffs";
            this.txtFromOffs.Size = new System.Drawing.Size(80, 20);
            this.txtFromOffs.TabIndex = 15;
            // 
            // lblNumOfssCaption
            // 
            this.lblNumOfssCaption.AutoSize = true;
            this.lblNumOfssCaption.Location = new System.Drawing.Point(200, 387);
            this.lblNumOfssCaption.Name = "lblNumOfssCaption";
            this.lblNumOfssCaption.Size = new System.Drawing.Size(96, 13);
            this.lblNumOfssCaption.TabIndex = 16;
            this.lblNumOfssCaption.Text = "Number of bytes:";
            // 
            // txtNumOfss
            // 
            this.txtNumOfss.Location = new System.Drawing.Point(310, 383);
            this.txtNumOfss.Name = "txtNumOfss";
            this.txtNumOfss.Size = new System.Drawing.Size(80, 20);
            this.txtNumOfss.TabIndex = 17;
            // 
            // btnReadFromOffset
            // 
            this.btnReadFromOffset.Location = new System.Drawing.Point(410, 381);
            this.btnReadFromOffset.Name = "btnReadFromOffset";
            this.btnReadFromOffset.Size = new System.Drawing.Size(160, 25);
            this.btnReadFromOffset.TabIndex = 18;
            this.btnReadFromOffset.Text = "Read from offset";
            this.btnReadFromOffset.UseVisualStyleBackColor = true;
            this.btnReadFromOffset.Click += new System.EventHandler(this.btnReadFromOffset_Click);
            // 
            // grpTransfer
            // 
            this.grpTransfer.Controls.Add(this.chkUpdateLbl);
            this.grpTransfer.Controls.Add(this.lblFromCaption);
            this.grpTransfer.Controls.Add(this.lblFrom);
            this.grpTransfer.Controls.Add(this.lblTotalCaption);
            this.grpTransfer.Controls.Add(this.lblTotal);
            this.grpTransfer.Controls.Add(this.progressBar1);
            this.grpTransfer.Location = new System.Drawing.Point(12, 503);
            this.grpTransfer.Name = "grpTransfer";
            this.grpTransfer.Size = new System.Drawing.Size(760, 55);
            this.grpTransfer.TabIndex = 2;
            this.grpTransfer.TabStop = false;
            this.grpTransfer.Text = "Transfer progress";
            // 
            // chkUpdateLbl
            // 
            this.chkUpdateLbl.AutoSize = true;
            this.chkUpdateLbl.Checked = true;
            this.chkUpdateLbl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUpdateLbl.Location = new System.Drawing.Point(10, 23);
            this.chkUpdateLbl.Name = "chkUpdateLbl";
            this.chkUpdateLbl.Size = new System.Drawing.Size(115, 17);
            this.chkUpdateLbl.TabIndex = 0;
            this.chkUpdateLbl.Text = "Show progress";
            this.chkUpdateLbl.UseVisualStyleBackColor = true;
            // 
            // lblFromCaption
            // 
            this.lblFromCaption.AutoSize = true;
            this.lblFromCaption.Location = new System.Drawing.Point(135, 24);
            this.lblFromCaption.Name = "lblFromCaption";
            this.lblFromCaption.Size = new System.Drawing.Size(36, 13);
            this.lblFromCaption.TabIndex = 1;
            this.lblFromCaption.Text = "Bytes:";
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(180, 24);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(75, 13);
            this.lblFrom.TabIndex = 2;
            this.lblFrom.Text = "";
            // 
            // lblTotalCaption
            // 
            this.lblTotalCaption.AutoSize = true;
            this.lblTotalCaption.Location = new System.Drawing.Point(260, 24);
            this.lblTotalCaption.Name = "lblTotalCaption";
            this.lblTotalCaption.Size = new System.Drawing.Size(20, 13);
            this.lblTotalCaption.TabIndex = 3;
            this.lblTotalCaption.Text = "of";
            // 
            // lblTotal
            // 
            this.lblTotal.Location = new System.Drawing.Point(280, 24);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(75, 13);
            this.lblTotal.TabIndex = 4;
            this.lblTotal.Text = "";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(365, 20);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(385, 23);
            this.progressBar1.TabIndex = 5;
            // 
            // grpUserProgramSpecification
            // 
            this.grpUserProgramSpecification.Controls.Add(this.lblNOAPPReadCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtNOAPPRead);
            this.grpUserProgramSpecification.Controls.Add(this.lblReadNameCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadName);
            this.grpUserProgramSpecification.Controls.Add(this.lblReadSizeCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadSize);
            this.grpUserProgramSpecification.Controls.Add(this.lblStatusCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtStatus);
            this.grpUserProgramSpecification.Controls.Add(this.lblXORCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtXOR);
            this.grpUserProgramSpecification.Controls.Add(this.lblReadDateCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadDateY);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadDateM);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadDateD);
            this.grpUserProgramSpecification.Controls.Add(this.lblReadTimeCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadTimeH);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadTimeM);
            this.grpUserProgramSpecification.Controls.Add(this.txtReadTimeS);
            this.grpUserProgramSpecification.Controls.Add(this.lblStartAddCaption);
            this.grpUserProgramSpecification.Controls.Add(this.txtStartAdd);
            this.grpUserProgramSpecification.Controls.Add(this.btnReadUserProgramSpecification);
            this.grpUserProgramSpecification.Controls.Add(this.btnWriteUserProgramSpecification);
            this.grpUserProgramSpecification.Controls.Add(this.btnReadAllUserProgramSpecification);
            this.grpUserProgramSpecification.Controls.Add(this.lblErrReadUserProgramSpecification);
            this.grpUserProgramSpecification.Controls.Add(this.txtErrReadUserProgramSpecification);
            this.grpUserProgramSpecification.Controls.Add(this.dgvUserProgramSpecification);
            this.grpUserProgramSpecification.Location = new System.Drawing.Point(12, 566);
            this.grpUserProgramSpecification.Name = "grpUserProgramSpecification";
            this.grpUserProgramSpecification.Size = new System.Drawing.Size(760, 212);
            this.grpUserProgramSpecification.TabIndex = 3;
            this.grpUserProgramSpecification.TabStop = false;
            this.grpUserProgramSpecification.Text = "User program specification";
            // 
            // lblNOAPPReadCaption
            // 
            this.lblNOAPPReadCaption.AutoSize = true;
            this.lblNOAPPReadCaption.Location = new System.Drawing.Point(10, 24);
            this.lblNOAPPReadCaption.Name = "lblNOAPPReadCaption";
            this.lblNOAPPReadCaption.Size = new System.Drawing.Size(84, 13);
            this.lblNOAPPReadCaption.TabIndex = 0;
            this.lblNOAPPReadCaption.Text = "Program (1-3):";
            // 
            // txtNOAPPRead
            // 
            this.txtNOAPPRead.Location = new System.Drawing.Point(100, 20);
            this.txtNOAPPRead.Name = "txtNOAPPRead";
            this.txtNOAPPRead.Size = new System.Drawing.Size(40, 20);
            this.txtNOAPPRead.TabIndex = 1;
            // 
            // lblReadNameCaption
            // 
            this.lblReadNameCaption.AutoSize = true;
            this.lblReadNameCaption.Location = new System.Drawing.Point(160, 24);
            this.lblReadNameCaption.Name = "lblReadNameCaption";
            this.lblReadNameCaption.Size = new System.Drawing.Size(30, 13);
            this.lblReadNameCaption.TabIndex = 2;
            this.lblReadNameCaption.Text = "Name:";
            // 
            // txtReadName
            // 
            this.txtReadName.Location = new System.Drawing.Point(205, 20);
            this.txtReadName.Name = "txtReadName";
            this.txtReadName.Size = new System.Drawing.Size(150, 20);
            this.txtReadName.TabIndex = 3;
            // 
            // lblReadSizeCaption
            // 
            this.lblReadSizeCaption.AutoSize = true;
            this.lblReadSizeCaption.Location = new System.Drawing.Point(375, 24);
            this.lblReadSizeCaption.Name = "lblReadSizeCaption";
            this.lblReadSizeCaption.Size = new System.Drawing.Size(30, 13);
            this.lblReadSizeCaption.TabIndex = 4;
            this.lblReadSizeCaption.Text = "Size:";
            // 
            // txtReadSize
            // 
            this.txtReadSize.Location = new System.Drawing.Point(415, 20);
            this.txtReadSize.Name = "txtReadSize";
            this.txtReadSize.Size = new System.Drawing.Size(70, 20);
            this.txtReadSize.TabIndex = 5;
            // 
            // lblStatusCaption
            // 
            this.lblStatusCaption.AutoSize = true;
            this.lblStatusCaption.Location = new System.Drawing.Point(505, 24);
            this.lblStatusCaption.Name = "lblStatusCaption";
            this.lblStatusCaption.Size = new System.Drawing.Size(42, 13);
            this.lblStatusCaption.TabIndex = 6;
            this.lblStatusCaption.Text = "Status:";
            // 
            // txtStatus
            // 
            this.txtStatus.Location = new System.Drawing.Point(555, 20);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(30, 20);
            this.txtStatus.TabIndex = 7;
            // 
            // lblXORCaption
            // 
            this.lblXORCaption.AutoSize = true;
            this.lblXORCaption.Location = new System.Drawing.Point(605, 24);
            this.lblXORCaption.Name = "lblXORCaption";
            this.lblXORCaption.Size = new System.Drawing.Size(24, 13);
            this.lblXORCaption.TabIndex = 8;
            this.lblXORCaption.Text = "XOR:";
            // 
            // txtXOR
            // 
            this.txtXOR.Location = new System.Drawing.Point(645, 20);
            this.txtXOR.Name = "txtXOR";
            this.txtXOR.Size = new System.Drawing.Size(50, 20);
            this.txtXOR.TabIndex = 9;
            // 
            // lblReadDateCaption
            // 
            this.lblReadDateCaption.AutoSize = true;
            this.lblReadDateCaption.Location = new System.Drawing.Point(10, 50);
            this.lblReadDateCaption.Name = "lblReadDateCaption";
            this.lblReadDateCaption.Size = new System.Drawing.Size(78, 13);
            this.lblReadDateCaption.TabIndex = 10;
            this.lblReadDateCaption.Text = "Date (Y M D):";
            // 
            // txtReadDateY
            // 
            this.txtReadDateY.Location = new System.Drawing.Point(100, 46);
            this.txtReadDateY.Name = "txtReadDateY";
            this.txtReadDateY.Size = new System.Drawing.Size(45, 20);
            this.txtReadDateY.TabIndex = 11;
            // 
            // txtReadDateM
            // 
            this.txtReadDateM.Location = new System.Drawing.Point(150, 46);
            this.txtReadDateM.Name = "txtReadDateM";
            this.txtReadDateM.Size = new System.Drawing.Size(30, 20);
            this.txtReadDateM.TabIndex = 12;
            // 
            // txtReadDateD
            // 
            this.txtReadDateD.Location = new System.Drawing.Point(185, 46);
            this.txtReadDateD.Name = "txtReadDateD";
            this.txtReadDateD.Size = new System.Drawing.Size(30, 20);
            this.txtReadDateD.TabIndex = 13;
            // 
            // lblReadTimeCaption
            // 
            this.lblReadTimeCaption.AutoSize = true;
            this.lblReadTimeCaption.Location = new System.Drawing.Point(230, 50);
            this.lblReadTimeCaption.Name = "lblReadTimeCaption";
            this.lblReadTimeCaption.Size = new System.Drawing.Size(78, 13);
            this.lblReadTimeCaption.TabIndex = 14;
            this.lblReadTimeCaption.Text = "Time (H M S):";
            // 
            // txtReadTimeH
            // 
            this.txtReadTimeH.Location = new System.Drawing.Point(320, 46);
            this.txtReadTimeH.Name = "txtReadTimeH";
            this.txtReadTimeH.Size = new System.Drawing.Size(30, 20);
            this.txtReadTimeH.TabIndex = 15;
            // 
            // txtReadTimeM
            // 
            this.txtReadTimeM.Location = new System.Drawing.Point(355, 46);
            this.txtReadTimeM.Name = "txtReadTimeM";
            this.txtReadTimeM.Size = new System.Drawing.Size(30, 20);
            this.txtReadTimeM.TabIndex = 16;
            // 
            // txtReadTimeS
            // 
            this.txtReadTimeS.Location = new System.Drawing.Point(390, 46);
            this.txtReadTimeS.Name = "txtReadTimeS";
            this.txtReadTimeS.Size = new System.Drawing.Size(30, 20);
            this.txtReadTimeS.TabIndex = 17;
            // 
            // lblStartAddCaption
            // 
            this.lblStartAddCaption.AutoSize = true;
            this.lblStartAddCaption.Location = new System.Drawing.Point(440, 50);
            this.lblStartAddCaption.Name = "lblStartAddCaption";
            this.lblStartAddCaption.Size = new System.Drawing.Size(84, 13);
            this.lblStartAddCaption.TabIndex = 18;
            this.lblStartAddCaption.Text = "Start address:";
            // 
            // txtStartAdd
            // 
            this.txtStartAdd.Location = new System.Drawing.Point(530, 46);
            this.txtStartAdd.Name = "txtStartAdd";
            this.txtStartAdd.Size = new System.Drawing.Size(80, 20);
            this.txtStartAdd.TabIndex = 19;
            // 
            // btnReadUserProgramSpecification
            // 
            this.btnReadUserProgramSpecification.Location = new System.Drawing.Point(10, 74);
            this.btnReadUserProgramSpecification.Name = "btnReadUserProgramSpecification";
            this.btnReadUserProgramSpecification.Size = new System.Drawing.Size(150, 25);
            this.btnReadUserProgramSpecification.TabIndex = 20;
            this.btnReadUserProgramSpecification.Text = "Read specification";
            this.btnReadUserProgramSpecification.UseVisualStyleBackColor = true;
            this.btnReadUserProgramSpecification.Click += new System.EventHandler(this.btnReadUserProgramSpecification_Click);
            // 
            // btnWriteUserProgramSpecification
            // 
            this.btnWriteUserProgramSpecification.Location = new System.Drawing.Point(170, 74);
            this.btnWriteUserProgramSpecification.Name = "btnWriteUserProgramSpecification";
            this.btnWriteUserProgramSpecification.Size = new System.Drawing.Size(150, 25);
            this.btnWriteUserProgramSpecification.TabIndex = 21;
            this.btnWriteUserProgramSpecification.Text = "Write specification";
            this.btnWriteUserProgramSpecification.UseVisualStyleBackColor = true;
            this.btnWriteUserProgramSpecification.Click += new System.EventHandler(this.btnWriteUserProgramSpecification_Click);
            // 
            // btnReadAllUserProgramSpecification
            // 
            this.btnReadAllUserProgramSpecification.Location = new System.Drawing.Point(330, 74);
            this.btnReadAllUserProgramSpecification.Name = "btnReadAllUserProgramSpecification";
            this.btnReadAllUserProgramSpecification.Size = new System.Drawing.Size(190, 25);
            this.btnReadAllUserProgramSpecification.TabIndex = 22;
            this.btnReadAllUserProgramSpecification.Text = "Read all programs (1-3)";
            this.btnReadAllUserProgramSpecification.UseVisualStyleBackColor = true;
            this.btnReadAllUserProgramSpecification.Click += new System.EventHandler(this.btnReadAllUserProgramSpecification_Click);
            // 
            // lblErrReadUserProgramSpecification
            // 
            this.lblErrReadUserProgramSpecification.AutoSize = true;
            this.lblErrReadUserProgramSpecification.Location = new System.Drawing.Point(540, 80);
            this.lblErrReadUserProgramSpecification.Name = "lblErrReadUserProgramSpecification";
            this.lblErrReadUserProgramSpecification.Size = new System.Drawing.Size(36, 13);
            this.lblErrReadUserProgramSpecification.TabIndex = 23;
            this.lblErrReadUserProgramSpecification.Text = "Error:";
            // 
            // txtErrReadUserProgramSpecification
            // 
            this.txtErrReadUserProgramSpecification.ReadOnly = true;
            this.txtErrReadUserProgramSpecification.Location = new System.Drawing.Point(580, 76);
            this.txtErrReadUserProgramSpecification.Name = "txtErrReadUserProgramSpecification";
            this.txtErrReadUserProgramSpecification.Size = new System.Drawing.Size(60, 20);
            this.txtErrReadUserProgramSpecification.TabIndex = 24;
            // 
            // dgvUserProgramSpecification
            // 
            this.dgvUserProgramSpecification.AllowUserToAddRows = false;
            this.dgvUserProgramSpecification.AllowUserToDeleteRows = false;
            this.dgvUserProgramSpecification.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvUserProgramSpecification.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUserProgramSpecification.ReadOnly = true;
            this.dgvUserProgramSpecification.Location = new System.Drawing.Point(10, 106);
            this.dgvUserProgramSpecification.Name = "dgvUserProgramSpecification";
            this.dgvUserProgramSpecification.Size = new System.Drawing.Size(740, 96);
            this.dgvUserProgramSpecification.TabIndex = 25;
            // 
            // grpHardProperty
            // 
            this.grpHardProperty.Controls.Add(this.lblNOFCaption);
            this.grpHardProperty.Controls.Add(this.txtNOF);
            this.grpHardProperty.Controls.Add(this.btnReadHardProperty);
            this.grpHardProperty.Controls.Add(this.lblNOUCCaption);
            this.grpHardProperty.Controls.Add(this.txtNOUC);
            this.grpHardProperty.Controls.Add(this.lblReservedCaption);
            this.grpHardProperty.Controls.Add(this.txtReserved);
            this.grpHardProperty.Controls.Add(this.lblErrReadHardProperty);
            this.grpHardProperty.Controls.Add(this.txtErrReadHardProperty);
            this.grpHardProperty.Location = new System.Drawing.Point(785, 12);
            this.grpHardProperty.Name = "grpHardProperty";
            this.grpHardProperty.Size = new System.Drawing.Size(480, 106);
            this.grpHardProperty.TabIndex = 4;
            this.grpHardProperty.TabStop = false;
            this.grpHardProperty.Text = "Hard property (file system)";
            // 
            // lblNOFCaption
            // 
            this.lblNOFCaption.AutoSize = true;
            this.lblNOFCaption.Location = new System.Drawing.Point(10, 24);
            this.lblNOFCaption.Name = "lblNOFCaption";
            this.lblNOFCaption.Size = new System.Drawing.Size(96, 13);
            this.lblNOFCaption.TabIndex = 0;
            this.lblNOFCaption.Text = "Number of files:";
            // 
            // txtNOF
            // 
            this.txtNOF.Location = new System.Drawing.Point(120, 20);
            this.txtNOF.Name = "txtNOF";
            this.txtNOF.Size = new System.Drawing.Size(80, 20);
            this.txtNOF.TabIndex = 1;
            // 
            // btnReadHardProperty
            // 
            this.btnReadHardProperty.Location = new System.Drawing.Point(220, 18);
            this.btnReadHardProperty.Name = "btnReadHardProperty";
            this.btnReadHardProperty.Size = new System.Drawing.Size(200, 25);
            this.btnReadHardProperty.TabIndex = 2;
            this.btnReadHardProperty.Text = "Read hard property";
            this.btnReadHardProperty.UseVisualStyleBackColor = true;
            this.btnReadHardProperty.Click += new System.EventHandler(this.btnReadHardProperty_Click);
            // 
            // lblNOUCCaption
            // 
            this.lblNOUCCaption.AutoSize = true;
            this.lblNOUCCaption.Location = new System.Drawing.Point(10, 52);
            this.lblNOUCCaption.Name = "lblNOUCCaption";
            this.lblNOUCCaption.Size = new System.Drawing.Size(96, 13);
            this.lblNOUCCaption.TabIndex = 3;
            this.lblNOUCCaption.Text = "Usable clusters:";
            // 
            // txtNOUC
            // 
            this.txtNOUC.Location = new System.Drawing.Point(120, 48);
            this.txtNOUC.Name = "txtNOUC";
            this.txtNOUC.Size = new System.Drawing.Size(80, 20);
            this.txtNOUC.TabIndex = 4;
            // 
            // lblReservedCaption
            // 
            this.lblReservedCaption.AutoSize = true;
            this.lblReservedCaption.Location = new System.Drawing.Point(10, 80);
            this.lblReservedCaption.Name = "lblReservedCaption";
            this.lblReservedCaption.Size = new System.Drawing.Size(54, 13);
            this.lblReservedCaption.TabIndex = 5;
            this.lblReservedCaption.Text = "Reserved:";
            // 
            // txtReserved
            // 
            this.txtReserved.Location = new System.Drawing.Point(120, 76);
            this.txtReserved.Name = "txtReserved";
            this.txtReserved.Size = new System.Drawing.Size(200, 20);
            this.txtReserved.TabIndex = 6;
            // 
            // lblErrReadHardProperty
            // 
            this.lblErrReadHardProperty.AutoSize = true;
            this.lblErrReadHardProperty.Location = new System.Drawing.Point(335, 80);
            this.lblErrReadHardProperty.Name = "lblErrReadHardProperty";
            this.lblErrReadHardProperty.Size = new System.Drawing.Size(36, 13);
            this.lblErrReadHardProperty.TabIndex = 7;
            this.lblErrReadHardProperty.Text = "Error:";
            // 
            // txtErrReadHardProperty
            // 
            this.txtErrReadHardProperty.ReadOnly = true;
            this.txtErrReadHardProperty.Location = new System.Drawing.Point(375, 76);
            this.txtErrReadHardProperty.Name = "txtErrReadHardProperty";
            this.txtErrReadHardProperty.Size = new System.Drawing.Size(60, 20);
            this.txtErrReadHardProperty.TabIndex = 8;
            // 
            // grpSetUserProgramStatus
            // 
            this.grpSetUserProgramStatus.Controls.Add(this.lblSetUP_NumCaption);
            this.grpSetUserProgramStatus.Controls.Add(this.txtSetUP_Num);
            this.grpSetUserProgramStatus.Controls.Add(this.lblSetUP_StatusCaption);
            this.grpSetUserProgramStatus.Controls.Add(this.cmbSetUP_Status);
            this.grpSetUserProgramStatus.Controls.Add(this.btnSetUserProgramStatus);
            this.grpSetUserProgramStatus.Controls.Add(this.lblErrSetUP);
            this.grpSetUserProgramStatus.Controls.Add(this.txtErrSetUP);
            this.grpSetUserProgramStatus.Location = new System.Drawing.Point(785, 126);
            this.grpSetUserProgramStatus.Name = "grpSetUserProgramStatus";
            this.grpSetUserProgramStatus.Size = new System.Drawing.Size(480, 82);
            this.grpSetUserProgramStatus.TabIndex = 5;
            this.grpSetUserProgramStatus.TabStop = false;
            this.grpSetUserProgramStatus.Text = "User program status";
            // 
            // lblSetUP_NumCaption
            // 
            this.lblSetUP_NumCaption.AutoSize = true;
            this.lblSetUP_NumCaption.Location = new System.Drawing.Point(10, 24);
            this.lblSetUP_NumCaption.Name = "lblSetUP_NumCaption";
            this.lblSetUP_NumCaption.Size = new System.Drawing.Size(84, 13);
            this.lblSetUP_NumCaption.TabIndex = 0;
            this.lblSetUP_NumCaption.Text = "Program (1-3):";
            // 
            // txtSetUP_Num
            // 
            this.txtSetUP_Num.Location = new System.Drawing.Point(105, 20);
            this.txtSetUP_Num.Name = "txtSetUP_Num";
            this.txtSetUP_Num.Size = new System.Drawing.Size(40, 20);
            this.txtSetUP_Num.TabIndex = 1;
            // 
            // lblSetUP_StatusCaption
            // 
            this.lblSetUP_StatusCaption.AutoSize = true;
            this.lblSetUP_StatusCaption.Location = new System.Drawing.Point(165, 24);
            this.lblSetUP_StatusCaption.Name = "lblSetUP_StatusCaption";
            this.lblSetUP_StatusCaption.Size = new System.Drawing.Size(42, 13);
            this.lblSetUP_StatusCaption.TabIndex = 2;
            this.lblSetUP_StatusCaption.Text = "Status:";
            // 
            // cmbSetUP_Status
            // 
            this.cmbSetUP_Status.FormattingEnabled = true;
            this.cmbSetUP_Status.Items.AddRange(new object[] {
            "V",
            "D"});
            this.cmbSetUP_Status.Location = new System.Drawing.Point(215, 20);
            this.cmbSetUP_Status.Name = "cmbSetUP_Status";
            this.cmbSetUP_Status.Size = new System.Drawing.Size(50, 21);
            this.cmbSetUP_Status.TabIndex = 3;
            this.cmbSetUP_Status.Text = "V";
            // 
            // btnSetUserProgramStatus
            // 
            this.btnSetUserProgramStatus.Location = new System.Drawing.Point(10, 48);
            this.btnSetUserProgramStatus.Name = "btnSetUserProgramStatus";
            this.btnSetUserProgramStatus.Size = new System.Drawing.Size(135, 25);
            this.btnSetUserProgramStatus.TabIndex = 4;
            this.btnSetUserProgramStatus.Text = "Set status";
            this.btnSetUserProgramStatus.UseVisualStyleBackColor = true;
            this.btnSetUserProgramStatus.Click += new System.EventHandler(this.btnSetUserProgramStatus_Click);
            // 
            // lblErrSetUP
            // 
            this.lblErrSetUP.AutoSize = true;
            this.lblErrSetUP.Location = new System.Drawing.Point(165, 54);
            this.lblErrSetUP.Name = "lblErrSetUP";
            this.lblErrSetUP.Size = new System.Drawing.Size(36, 13);
            this.lblErrSetUP.TabIndex = 5;
            this.lblErrSetUP.Text = "Error:";
            // 
            // txtErrSetUP
            // 
            this.txtErrSetUP.ReadOnly = true;
            this.txtErrSetUP.Location = new System.Drawing.Point(215, 50);
            this.txtErrSetUP.Name = "txtErrSetUP";
            this.txtErrSetUP.Size = new System.Drawing.Size(60, 20);
            this.txtErrSetUP.TabIndex = 6;
            // 
            // grpUserProgramInformation
            // 
            this.grpUserProgramInformation.Controls.Add(this.lblUpNomCaption);
            this.grpUserProgramInformation.Controls.Add(this.txt_UpNom);
            this.grpUserProgramInformation.Controls.Add(this.btnReadUserProgramInformation);
            this.grpUserProgramInformation.Controls.Add(this.btnWriteUserProgramInformation);
            this.grpUserProgramInformation.Controls.Add(this.lblErrUserProgram);
            this.grpUserProgramInformation.Controls.Add(this.txtErrUserProgram);
            this.grpUserProgramInformation.Location = new System.Drawing.Point(785, 216);
            this.grpUserProgramInformation.Name = "grpUserProgramInformation";
            this.grpUserProgramInformation.Size = new System.Drawing.Size(480, 55);
            this.grpUserProgramInformation.TabIndex = 6;
            this.grpUserProgramInformation.TabStop = false;
            this.grpUserProgramInformation.Text = "Current user program";
            // 
            // lblUpNomCaption
            // 
            this.lblUpNomCaption.AutoSize = true;
            this.lblUpNomCaption.Location = new System.Drawing.Point(10, 24);
            this.lblUpNomCaption.Name = "lblUpNomCaption";
            this.lblUpNomCaption.Size = new System.Drawing.Size(84, 13);
            this.lblUpNomCaption.TabIndex = 0;
            this.lblUpNomCaption.Text = "Program (1-3):";
            // 
            // txt_UpNom
            // 
            this.txt_UpNom.Location = new System.Drawing.Point(105, 20);
            this.txt_UpNom.Name = "txt_UpNom";
            this.txt_UpNom.Size = new System.Drawing.Size(40, 20);
            this.txt_UpNom.TabIndex = 1;
            // 
            // btnReadUserProgramInformation
            // 
            this.btnReadUserProgramInformation.Location = new System.Drawing.Point(160, 18);
            this.btnReadUserProgramInformation.Name = "btnReadUserProgramInformation";
            this.btnReadUserProgramInformation.Size = new System.Drawing.Size(80, 25);
            this.btnReadUserProgramInformation.TabIndex = 2;
            this.btnReadUserProgramInformation.Text = "Read";
            this.btnReadUserProgramInformation.UseVisualStyleBackColor = true;
            this.btnReadUserProgramInformation.Click += new System.EventHandler(this.btnReadUserProgramInformation_Click);
            // 
            // btnWriteUserProgramInformation
            // 
            this.btnWriteUserProgramInformation.Location = new System.Drawing.Point(245, 18);
            this.btnWriteUserProgramInformation.Name = "btnWriteUserProgramInformation";
            this.btnWriteUserProgramInformation.Size = new System.Drawing.Size(80, 25);
            this.btnWriteUserProgramInformation.TabIndex = 3;
            this.btnWriteUserProgramInformation.Text = "Write";
            this.btnWriteUserProgramInformation.UseVisualStyleBackColor = true;
            this.btnWriteUserProgramInformation.Click += new System.EventHandler(this.btnWriteUserProgramInformation_Click);
            // 
            // lblErrUserProgram
            // 
            this.lblErrUserProgram.AutoSize = true;
            this.lblErrUserProgram.Location = new System.Drawing.Point(340, 24);
            this.lblErrUserProgram.Name = "lblErrUserProgram";
            this.lblErrUserProgram.Size = new System.Drawing.Size(36, 13);
            this.lblErrUserProgram.TabIndex = 4;
            this.lblErrUserProgram.Text = "Error:";
            // 
            // txtErrUserProgram
            // 
            this.txtErrUserProgram.ReadOnly = true;
            this.txtErrUserProgram.Location = new System.Drawing.Point(380, 20);
            this.txtErrUserProgram.Name = "txtErrUserProgram";
            this.txtErrUserProgram.Size = new System.Drawing.Size(60, 20);
            this.txtErrUserProgram.TabIndex = 5;
            // 
            // grpTimeouts
            // 
            this.grpTimeouts.Controls.Add(this.lblWriteTimeoutCaption);
            this.grpTimeouts.Controls.Add(this.txtWriteTimeout_ms);
            this.grpTimeouts.Controls.Add(this.lblReadTimeOutCaption);
            this.grpTimeouts.Controls.Add(this.txtReadTimeOut_ms);
            this.grpTimeouts.Location = new System.Drawing.Point(785, 279);
            this.grpTimeouts.Name = "grpTimeouts";
            this.grpTimeouts.Size = new System.Drawing.Size(480, 55);
            this.grpTimeouts.TabIndex = 7;
            this.grpTimeouts.TabStop = false;
            this.grpTimeouts.Text = "Timeouts";
            // 
            // lblWriteTimeoutCaption
            // 
            this.lblWriteTimeoutCaption.AutoSize = true;
            this.lblWriteTimeoutCaption.Location = new System.Drawing.Point(10, 24);
            this.lblWriteTimeoutCaption.Name = "lblWriteTimeoutCaption";
            this.lblWriteTimeoutCaption.Size = new System.Drawing.Size(114, 13);
            this.lblWriteTimeoutCaption.TabIndex = 0;
            this.lblWriteTimeoutCaption.Text = "Write timeout (ms):";
            // 
            // txtWriteTimeout_ms
            // 
            this.txtWriteTimeout_ms.Location = new System.Drawing.Point(130, 20);
            this.txtWriteTimeout_ms.Name = "txtWriteTimeout_ms";
            this.txtWriteTimeout_ms.Size = new System.Drawing.Size(70, 20);
            this.txtWriteTimeout_ms.TabIndex = 1;
            this.txtWriteTimeout_ms.Text = "5000";
            // 
            // lblReadTimeOutCaption
            // 
            this.lblReadTimeOutCaption.AutoSize = true;
            this.lblReadTimeOutCaption.Location = new System.Drawing.Point(220, 24);
            this.lblReadTimeOutCaption.Name = "lblReadTimeOutCaption";
            this.lblReadTimeOutCaption.Size = new System.Drawing.Size(108, 13);
            this.lblReadTimeOutCaption.TabIndex = 2;
            this.lblReadTimeOutCaption.Text = "Read timeout (ms):";
            // 
            // txtReadTimeOut_ms
            // 
            this.txtReadTimeOut_ms.Location = new System.Drawing.Point(340, 20);
            this.txtReadTimeOut_ms.Name = "txtReadTimeOut_ms";
            this.txtReadTimeOut_ms.Size = new System.Drawing.Size(70, 20);
            this.txtReadTimeOut_ms.TabIndex = 3;
            this.txtReadTimeOut_ms.Text = "5000";
            // 
            // grpDFlash
            // 
            this.grpDFlash.Controls.Add(this.btnquickDel);
            this.grpDFlash.Controls.Add(this.btnFormat_Dflash);
            this.grpDFlash.Controls.Add(this.btnAutoCheck);
            this.grpDFlash.Controls.Add(this.lblDFlashSizeCaption);
            this.grpDFlash.Controls.Add(this.txtDFlashSize);
            this.grpDFlash.Location = new System.Drawing.Point(785, 342);
            this.grpDFlash.Name = "grpDFlash";
            this.grpDFlash.Size = new System.Drawing.Size(480, 82);
            this.grpDFlash.TabIndex = 8;
            this.grpDFlash.TabStop = false;
            this.grpDFlash.Text = "DFlash";
            // 
            // btnquickDel
            // 
            this.btnquickDel.Location = new System.Drawing.Point(10, 18);
            this.btnquickDel.Name = "btnquickDel";
            this.btnquickDel.Size = new System.Drawing.Size(130, 25);
            this.btnquickDel.TabIndex = 0;
            this.btnquickDel.Text = "Quick delete";
            this.btnquickDel.UseVisualStyleBackColor = true;
            this.btnquickDel.Click += new System.EventHandler(this.btnquickDel_Click);
            // 
            // btnFormat_Dflash
            // 
            this.btnFormat_Dflash.Location = new System.Drawing.Point(150, 18);
            this.btnFormat_Dflash.Name = "btnFormat_Dflash";
            this.btnFormat_Dflash.Size = new System.Drawing.Size(130, 25);
            this.btnFormat_Dflash.TabIndex = 1;
            this.btnFormat_Dflash.Text = "Format DFlash";
            this.btnFormat_Dflash.UseVisualStyleBackColor = true;
            this.btnFormat_Dflash.Click += new System.EventHandler(this.btnFormat_Dflash_Click);
            // 
            // btnAutoCheck
            // 
            this.btnAutoCheck.Location = new System.Drawing.Point(290, 18);
            this.btnAutoCheck.Name = "btnAutoCheck";
            this.btnAutoCheck.Size = new System.Drawing.Size(180, 25);
            this.btnAutoCheck.TabIndex = 2;
            this.btnAutoCheck.Text = "Automatic flash check";
            this.btnAutoCheck.UseVisualStyleBackColor = true;
            this.btnAutoCheck.Click += new System.EventHandler(this.btnAutoCheck_Click);
            // 
            // lblDFlashSizeCaption
            // 
            this.lblDFlashSizeCaption.AutoSize = true;
            this.lblDFlashSizeCaption.Location = new System.Drawing.Point(10, 54);
            this.lblDFlashSizeCaption.Name = "lblDFlashSizeCaption";
            this.lblDFlashSizeCaption.Size = new System.Drawing.Size(72, 13);
            this.lblDFlashSizeCaption.TabIndex = 3;
            this.lblDFlashSizeCaption.Text = "DFlash size:";
            // 
            // txtDFlashSize
            // 
            this.txtDFlashSize.ReadOnly = true;
            this.txtDFlashSize.Location = new System.Drawing.Point(105, 50);
            this.txtDFlashSize.Name = "txtDFlashSize";
            this.txtDFlashSize.Size = new System.Drawing.Size(100, 20);
            this.txtDFlashSize.TabIndex = 4;
            // 
            // grpPowerOffStatus
            // 
            this.grpPowerOffStatus.Controls.Add(this.btnPowerOffStatus);
            this.grpPowerOffStatus.Controls.Add(this.lblPowerOffStatusErr);
            this.grpPowerOffStatus.Controls.Add(this.txtPowerOffStatusErr);
            this.grpPowerOffStatus.Controls.Add(this.lblTypeOfPowerOffCaption);
            this.grpPowerOffStatus.Controls.Add(this.txtTypeOfPowerOff);
            this.grpPowerOffStatus.Controls.Add(this.lblPowerOffDateCaption);
            this.grpPowerOffStatus.Controls.Add(this.lblPowerOffTimeCaption);
            this.grpPowerOffStatus.Controls.Add(this.lblUserCaption);
            this.grpPowerOffStatus.Controls.Add(this.txtDateUser);
            this.grpPowerOffStatus.Controls.Add(this.txtTimeUser);
            this.grpPowerOffStatus.Controls.Add(this.lblAPFCaption);
            this.grpPowerOffStatus.Controls.Add(this.txtDateAPF);
            this.grpPowerOffStatus.Controls.Add(this.txtTimeAPF);
            this.grpPowerOffStatus.Controls.Add(this.lblLowPowerCaption);
            this.grpPowerOffStatus.Controls.Add(this.txtDateLowPower);
            this.grpPowerOffStatus.Controls.Add(this.txtTimeLowPower);
            this.grpPowerOffStatus.Location = new System.Drawing.Point(785, 432);
            this.grpPowerOffStatus.Name = "grpPowerOffStatus";
            this.grpPowerOffStatus.Size = new System.Drawing.Size(480, 148);
            this.grpPowerOffStatus.TabIndex = 9;
            this.grpPowerOffStatus.TabStop = false;
            this.grpPowerOffStatus.Text = "Power-off status (status.txt)";
            // 
            // btnPowerOffStatus
            // 
            this.btnPowerOffStatus.Location = new System.Drawing.Point(10, 18);
            this.btnPowerOffStatus.Name = "btnPowerOffStatus";
            this.btnPowerOffStatus.Size = new System.Drawing.Size(170, 25);
            this.btnPowerOffStatus.TabIndex = 0;
            this.btnPowerOffStatus.Text = "Read power-off status";
            this.btnPowerOffStatus.UseVisualStyleBackColor = true;
            this.btnPowerOffStatus.Click += new System.EventHandler(this.btnPowerOffStatus_Click);
            // 
            // lblPowerOffStatusErr
            // 
            this.lblPowerOffStatusErr.AutoSize = true;
            this.lblPowerOffStatusErr.Location = new System.Drawing.Point(195, 24);
            this.lblPowerOffStatusErr.Name = "lblPowerOffStatusErr";
            this.lblPowerOffStatusErr.Size = new System.Drawing.Size(36, 13);
            this.lblPowerOffStatusErr.TabIndex = 1;
            this.lblPowerOffStatusErr.Text = "Error:";
            // 
            // txtPowerOffStatusErr
            // 
            this.txtPowerOffStatusErr.ReadOnly = true;
            this.txtPowerOffStatusErr.Location = new System.Drawing.Point(235, 20);
            this.txtPowerOffStatusErr.Name = "txtPowerOffStatusErr";
            this.txtPowerOffStatusErr.Size = new System.Drawing.Size(60, 20);
            this.txtPowerOffStatusErr.TabIndex = 2;
            // 
            // lblTypeOfPowerOffCaption
            // 
            this.lblTypeOfPowerOffCaption.AutoSize = true;
            this.lblTypeOfPowerOffCaption.Location = new System.Drawing.Point(310, 24);
            this.lblTypeOfPowerOffCaption.Name = "lblTypeOfPowerOffCaption";
            this.lblTypeOfPowerOffCaption.Size = new System.Drawing.Size(30, 13);
            this.lblTypeOfPowerOffCaption.TabIndex = 3;
            this.lblTypeOfPowerOffCaption.Text = "Type:";
            // 
            // txtTypeOfPowerOff
            // 
            this.txtTypeOfPowerOff.ReadOnly = true;
            this.txtTypeOfPowerOff.Location = new System.Drawing.Point(350, 20);
            this.txtTypeOfPowerOff.Name = "txtTypeOfPowerOff";
            this.txtTypeOfPowerOff.Size = new System.Drawing.Size(120, 20);
            this.txtTypeOfPowerOff.TabIndex = 4;
            // 
            // lblPowerOffDateCaption
            // 
            this.lblPowerOffDateCaption.AutoSize = true;
            this.lblPowerOffDateCaption.Location = new System.Drawing.Point(120, 48);
            this.lblPowerOffDateCaption.Name = "lblPowerOffDateCaption";
            this.lblPowerOffDateCaption.Size = new System.Drawing.Size(24, 13);
            this.lblPowerOffDateCaption.TabIndex = 5;
            this.lblPowerOffDateCaption.Text = "Date";
            // 
            // lblPowerOffTimeCaption
            // 
            this.lblPowerOffTimeCaption.AutoSize = true;
            this.lblPowerOffTimeCaption.Location = new System.Drawing.Point(240, 48);
            this.lblPowerOffTimeCaption.Name = "lblPowerOffTimeCaption";
            this.lblPowerOffTimeCaption.Size = new System.Drawing.Size(24, 13);
            this.lblPowerOffTimeCaption.TabIndex = 6;
            this.lblPowerOffTimeCaption.Text = "Time";
            // 
            // lblUserCaption
            // 
            this.lblUserCaption.AutoSize = true;
            this.lblUserCaption.Location = new System.Drawing.Point(10, 68);
            this.lblUserCaption.Name = "lblUserCaption";
            this.lblUserCaption.Size = new System.Drawing.Size(48, 13);
            this.lblUserCaption.TabIndex = 7;
            this.lblUserCaption.Text = "By user:";
            // 
            // txtDateUser
            // 
            this.txtDateUser.ReadOnly = true;
            this.txtDateUser.Location = new System.Drawing.Point(120, 64);
            this.txtDateUser.Name = "txtDateUser";
            this.txtDateUser.Size = new System.Drawing.Size(110, 20);
            this.txtDateUser.TabIndex = 8;
            // 
            // txtTimeUser
            // 
            this.txtTimeUser.ReadOnly = true;
            this.txtTimeUser.Location = new System.Drawing.Point(240, 64);
            this.txtTimeUser.Name = "txtTimeUser";
            this.txtTimeUser.Size = new System.Drawing.Size(90, 20);
            this.txtTimeUser.TabIndex = 9;
            // 
            // lblAPFCaption
            // 
            this.lblAPFCaption.AutoSize = true;
            this.lblAPFCaption.Location = new System.Drawing.Point(10, 94);
            this.lblAPFCaption.Name = "lblAPFCaption";
            this.lblAPFCaption.Size = new System.Drawing.Size(90, 13);
            this.lblAPFCaption.TabIndex = 10;
            this.lblAPFCaption.Text = "Auto power off:";
            // 
            // txtDateAPF
            // 
            this.txtDateAPF.ReadOnly = true;
            this.txtDateAPF.Location = new System.Drawing.Point(120, 90);
            this.txtDateAPF.Name = "txtDateAPF";
            this.txtDateAPF.Size = new System.Drawing.Size(110, 20);
            this.txtDateAPF.TabIndex = 11;
            // 
            // txtTimeAPF
            // 
            this.txtTimeAPF.ReadOnly = true;
            this.txtTimeAPF.Location = new System.Drawing.Point(240, 90);
            this.txtTimeAPF.Name = "txtTimeAPF";
            this.txtTimeAPF.Size = new System.Drawing.Size(90, 20);
            this.txtTimeAPF.TabIndex = 12;
            // 
            // lblLowPowerCaption
            // 
            this.lblLowPowerCaption.AutoSize = true;
            this.lblLowPowerCaption.Location = new System.Drawing.Point(10, 120);
            this.lblLowPowerCaption.Name = "lblLowPowerCaption";
            this.lblLowPowerCaption.Size = new System.Drawing.Size(60, 13);
            this.lblLowPowerCaption.TabIndex = 13;
            this.lblLowPowerCaption.Text = "Low power:";
            // 
            // txtDateLowPower
            // 
            this.txtDateLowPower.ReadOnly = true;
            this.txtDateLowPower.Location = new System.Drawing.Point(120, 116);
            this.txtDateLowPower.Name = "txtDateLowPower";
            this.txtDateLowPower.Size = new System.Drawing.Size(110, 20);
            this.txtDateLowPower.TabIndex = 14;
            // 
            // txtTimeLowPower
            // 
            this.txtTimeLowPower.ReadOnly = true;
            this.txtTimeLowPower.Location = new System.Drawing.Point(240, 116);
            this.txtTimeLowPower.Name = "txtTimeLowPower";
            this.txtTimeLowPower.Size = new System.Drawing.Size(90, 20);
            this.txtTimeLowPower.TabIndex = 15;
            // 
            // grpBatteryVoltage
            // 
            this.grpBatteryVoltage.Controls.Add(this.btnReadBatteryVoltage);
            this.grpBatteryVoltage.Controls.Add(this.lblReadBatteryVoltageErr);
            this.grpBatteryVoltage.Controls.Add(this.txtReadBatteryVoltageErr);
            this.grpBatteryVoltage.Controls.Add(this.lblVoltageCaption);
            this.grpBatteryVoltage.Controls.Add(this.txtVoltage_P);
            this.grpBatteryVoltage.Controls.Add(this.lblVoltDateCaption);
            this.grpBatteryVoltage.Controls.Add(this.txtVoltDate);
            this.grpBatteryVoltage.Controls.Add(this.lblVoltTimeCaption);
            this.grpBatteryVoltage.Controls.Add(this.txtVoltTime);
            this.grpBatteryVoltage.Location = new System.Drawing.Point(785, 588);
            this.grpBatteryVoltage.Name = "grpBatteryVoltage";
            this.grpBatteryVoltage.Size = new System.Drawing.Size(480, 80);
            this.grpBatteryVoltage.TabIndex = 10;
            this.grpBatteryVoltage.TabStop = false;
            this.grpBatteryVoltage.Text = "Battery voltage (status.txt)";
            // 
            // btnReadBatteryVoltage
            // 
            this.btnReadBatteryVoltage.Location = new System.Drawing.Point(10, 18);
            this.btnReadBatteryVoltage.Name = "btnReadBatteryVoltage";
            this.btnReadBatteryVoltage.Size = new System.Drawing.Size(170, 25);
            this.btnReadBatteryVoltage.TabIndex = 0;
            this.btnReadBatteryVoltage.Text = "Read battery voltage";
            this.btnReadBatteryVoltage.UseVisualStyleBackColor = true;
            this.btnReadBatteryVoltage.Click += new System.EventHandler(this.btnReadBatteryVoltage_Click);
            // 
            // lblReadBatteryVoltageErr
            // 
            this.lblReadBatteryVoltageErr.AutoSize = true;
            this.lblReadBatteryVoltageErr.Location = new System.Drawing.Point(195, 24);
            this.lblReadBatteryVoltageErr.Name = "lblReadBatteryVoltageErr";
            this.lblReadBatteryVoltageErr.Size = new System.Drawing.Size(36, 13);
            this.lblReadBatteryVoltageErr.TabIndex = 1;
            this.lblReadBatteryVoltageErr.Text = "Error:";
            // 
            // txtReadBatteryVoltageErr
            // 
            this.txtReadBatteryVoltageErr.ReadOnly = true;
            this.txtReadBatteryVoltageErr.Location = new System.Drawing.Point(235, 20);
            this.txtReadBatteryVoltageErr.Name = "txtReadBatteryVoltageErr";
            this.txtReadBatteryVoltageErr.Size = new System.Drawing.Size(60, 20);
            this.txtReadBatteryVoltageErr.TabIndex = 2;
            // 
            // lblVoltageCaption
            // 
            this.lblVoltageCaption.AutoSize = true;
            this.lblVoltageCaption.Location = new System.Drawing.Point(10, 54);
            this.lblVoltageCaption.Name = "lblVoltageCaption";
            this.lblVoltageCaption.Size = new System.Drawing.Size(48, 13);
            this.lblVoltageCaption.TabIndex = 3;
            this.lblVoltageCaption.Text = "Voltage:";
            // 
            // txtVoltage_P
            // 
            this.txtVoltage_P.ReadOnly = true;
            this.txtVoltage_P.Location = new System.Drawing.Point(65, 50);
            this.txtVoltage_P.Name = "txtVoltage_P";
            this.txtVoltage_P.Size = new System.Drawing.Size(80, 20);
            this.txtVoltage_P.TabIndex = 4;
            // 
            // lblVoltDateCaption
            // 
            this.lblVoltDateCaption.AutoSize = true;
            this.lblVoltDateCaption.Location = new System.Drawing.Point(160, 54);
            this.lblVoltDateCaption.Name = "lblVoltDateCaption";
            this.lblVoltDateCaption.Size = new System.Drawing.Size(30, 13);
            this.lblVoltDateCaption.TabIndex = 5;
            this.lblVoltDateCaption.Text = "Date:";
            // 
            // txtVoltDate
            // 
            this.txtVoltDate.ReadOnly = true;
            this.txtVoltDate.Location = new System.Drawing.Point(200, 50);
            this.txtVoltDate.Name = "txtVoltDate";
            this.txtVoltDate.Size = new System.Drawing.Size(110, 20);
            this.txtVoltDate.TabIndex = 6;
            // 
            // lblVoltTimeCaption
            // 
            this.lblVoltTimeCaption.AutoSize = true;
            this.lblVoltTimeCaption.Location = new System.Drawing.Point(325, 54);
            this.lblVoltTimeCaption.Name = "lblVoltTimeCaption";
            this.lblVoltTimeCaption.Size = new System.Drawing.Size(30, 13);
            this.lblVoltTimeCaption.TabIndex = 7;
            this.lblVoltTimeCaption.Text = "Time:";
            // 
            // txtVoltTime
            // 
            this.txtVoltTime.ReadOnly = true;
            this.txtVoltTime.Location = new System.Drawing.Point(365, 50);
            this.txtVoltTime.Name = "txtVoltTime";
            this.txtVoltTime.Size = new System.Drawing.Size(90, 20);
            this.txtVoltTime.TabIndex = 8;
            // 
            // grpPower
            // 
            this.grpPower.Controls.Add(this.btnOffPV10);
            this.grpPower.Location = new System.Drawing.Point(785, 676);
            this.grpPower.Name = "grpPower";
            this.grpPower.Size = new System.Drawing.Size(480, 55);
            this.grpPower.TabIndex = 11;
            this.grpPower.TabStop = false;
            this.grpPower.Text = "Instrument power";
            // 
            // btnOffPV10
            // 
            this.btnOffPV10.Location = new System.Drawing.Point(10, 18);
            this.btnOffPV10.Name = "btnOffPV10";
            this.btnOffPV10.Size = new System.Drawing.Size(180, 25);
            this.btnOffPV10.TabIndex = 0;
            this.btnOffPV10.Text = "Turn instrument off";
            this.btnOffPV10.UseVisualStyleBackColor = true;
            this.btnOffPV10.Click += new System.EventHandler(this.btnOffPV10_Click);
            // 
            // Test_Arm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1277, 790);
            this.Controls.Add(this.grpDevice);
            this.Controls.Add(this.grpFiles);
            this.Controls.Add(this.grpTransfer);
            this.Controls.Add(this.grpUserProgramSpecification);
            this.Controls.Add(this.grpHardProperty);
            this.Controls.Add(this.grpSetUserProgramStatus);
            this.Controls.Add(this.grpUserProgramInformation);
            this.Controls.Add(this.grpTimeouts);
            this.Controls.Add(this.grpDFlash);
            this.Controls.Add(this.grpPowerOffStatus);
            this.Controls.Add(this.grpBatteryVoltage);
            this.Controls.Add(this.grpPower);
            this.Name = "Test_Arm";
            this.Text = "Test Arm";
            this.Load += new System.EventHandler(this.Test_Arm_Load);
            this.grpDevice.ResumeLayout(false);
            this.grpDevice.PerformLayout();
            this.grpFiles.ResumeLayout(false);
            this.grpFiles.PerformLayout();
            this.grpTransfer.ResumeLayout(false);
            this.grpTransfer.PerformLayout();
            this.grpUserProgramSpecification.ResumeLayout(false);
            this.grpUserProgramSpecification.PerformLayout();
            this.grpHardProperty.ResumeLayout(false);
            this.grpHardProperty.PerformLayout();
            this.grpSetUserProgramStatus.ResumeLayout(false);
            this.grpSetUserProgramStatus.PerformLayout();
            this.grpUserProgramInformation.ResumeLayout(false);
            this.grpUserProgramInformation.PerformLayout();
            this.grpTimeouts.ResumeLayout(false);
            this.grpTimeouts.PerformLayout();
            this.grpDFlash.ResumeLayout(false);
            this.grpDFlash.PerformLayout();
            this.grpPowerOffStatus.ResumeLayout(false);
            this.grpPowerOffStatus.PerformLayout();
            this.grpBatteryVoltage.ResumeLayout(false);
            this.grpBatteryVoltage.PerformLayout();
            this.grpPower.ResumeLayout(false);
            this.grpPower.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReadFileProperty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUserProgramSpecification)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpDevice;
        private System.Windows.Forms.Label lblDeviceListCaption;
        private System.Windows.Forms.ComboBox cmbDeviceList;
        private System.Windows.Forms.Label lblDeviceNameCaption;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.GroupBox grpFiles;
        private System.Windows.Forms.Button btnReadFileProperty;
        private System.Windows.Forms.Label lblReadErrFileProperty;
        private System.Windows.Forms.TextBox txtReadErrFileProperty;
        private System.Windows.Forms.DataGridView dgvReadFileProperty;
        private System.Windows.Forms.Button btnRenameFile;
        private System.Windows.Forms.Button btnEmptyFile;
        private System.Windows.Forms.Button btnDelFile;
        private System.Windows.Forms.CheckBox chkDeletePhysically;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Button btnCloseAllFiles;
        private System.Windows.Forms.Button btnWriteBulk;
        private System.Windows.Forms.Button btnReadDate;
        private System.Windows.Forms.Button btn1stMicroEmptySector;
        private System.Windows.Forms.Label lblwait;
        private System.Windows.Forms.Label lblFromOffsCaption;
        private System.Windows.Forms.TextBox txtFromOffs;
        private System.Windows.Forms.Label lblNumOfssCaption;
        private System.Windows.Forms.TextBox txtNumOfss;
        private System.Windows.Forms.Button btnReadFromOffset;
        private System.Windows.Forms.GroupBox grpTransfer;
        private System.Windows.Forms.CheckBox chkUpdateLbl;
        private System.Windows.Forms.Label lblFromCaption;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTotalCaption;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.GroupBox grpUserProgramSpecification;
        private System.Windows.Forms.Label lblNOAPPReadCaption;
        private System.Windows.Forms.TextBox txtNOAPPRead;
        private System.Windows.Forms.Label lblReadNameCaption;
        private System.Windows.Forms.TextBox txtReadName;
        private System.Windows.Forms.Label lblReadSizeCaption;
        private System.Windows.Forms.TextBox txtReadSize;
        private System.Windows.Forms.Label lblStatusCaption;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label lblXORCaption;
        private System.Windows.Forms.TextBox txtXOR;
        private System.Windows.Forms.Label lblReadDateCaption;
        private System.Windows.Forms.TextBox txtReadDateY;
        private System.Windows.Forms.TextBox txtReadDateM;
        private System.Windows.Forms.TextBox txtReadDateD;
        private System.Windows.Forms.Label lblReadTimeCaption;
        private System.Windows.Forms.TextBox txtReadTimeH;
        private System.Windows.Forms.TextBox txtReadTimeM;
        private System.Windows.Forms.TextBox txtReadTimeS;
        private System.Windows.Forms.Label lblStartAddCaption;
        private System.Windows.Forms.TextBox txtStartAdd;
        private System.Windows.Forms.Button btnReadUserProgramSpecification;
        private System.Windows.Forms.Button btnWriteUserProgramSpecification;
        private System.Windows.Forms.Button btnReadAllUserProgramSpecification;
        private System.Windows.Forms.Label lblErrReadUserProgramSpecification;
        private System.Windows.Forms.TextBox txtErrReadUserProgramSpecification;
        private System.Windows.Forms.DataGridView dgvUserProgramSpecification;
        private System.Windows.Forms.GroupBox grpHardProperty;
        private System.Windows.Forms.Label lblNOFCaption;
        private System.Windows.Forms.TextBox txtNOF;
        private System.Windows.Forms.Button btnReadHardProperty;
        private System.Windows.Forms.Label lblNOUCCaption;
        private System.Windows.Forms.TextBox txtNOUC;
        private System.Windows.Forms.Label lblReservedCaption;
        private System.Windows.Forms.TextBox txtReserved;
        private System.Windows.Forms.Label lblErrReadHardProperty;
        private System.Windows.Forms.TextBox txtErrReadHardProperty;
        private System.Windows.Forms.GroupBox grpSetUserProgramStatus;
        private System.Windows.Forms.Label lblSetUP_NumCaption;
        private System.Windows.Forms.TextBox txtSetUP_Num;
        private System.Windows.Forms.Label lblSetUP_StatusCaption;
        private System.Windows.Forms.ComboBox cmbSetUP_Status;
        private System.Windows.Forms.Button btnSetUserProgramStatus;
        private System.Windows.Forms.Label lblErrSetUP;
        private System.Windows.Forms.TextBox txtErrSetUP;
        private System.Windows.Forms.GroupBox grpUserProgramInformation;
        private System.Windows.Forms.Label lblUpNomCaption;
        private System.Windows.Forms.TextBox txt_UpNom;
        private System.Windows.Forms.Button btnReadUserProgramInformation;
        private System.Windows.Forms.Button btnWriteUserProgramInformation;
        private System.Windows.Forms.Label lblErrUserProgram;
        private System.Windows.Forms.TextBox txtErrUserProgram;
        private System.Windows.Forms.GroupBox grpTimeouts;
        private System.Windows.Forms.Label lblWriteTimeoutCaption;
        private System.Windows.Forms.TextBox txtWriteTimeout_ms;
        private System.Windows.Forms.Label lblReadTimeOutCaption;
        private System.Windows.Forms.TextBox txtReadTimeOut_ms;
        private System.Windows.Forms.GroupBox grpDFlash;
        private System.Windows.Forms.Button btnquickDel;
        private System.Windows.Forms.Button btnFormat_Dflash;
        private System.Windows.Forms.Button btnAutoCheck;
        private System.Windows.Forms.Label lblDFlashSizeCaption;
        private System.Windows.Forms.TextBox txtDFlashSize;
        private System.Windows.Forms.GroupBox grpPowerOffStatus;
        private System.Windows.Forms.Button btnPowerOffStatus;
        private System.Windows.Forms.Label lblPowerOffStatusErr;
        private System.Windows.Forms.TextBox txtPowerOffStatusErr;
        private System.Windows.Forms.Label lblTypeOfPowerOffCaption;
        private System.Windows.Forms.TextBox txtTypeOfPowerOff;
        private System.Windows.Forms.Label lblPowerOffDateCaption;
        private System.Windows.Forms.Label lblPowerOffTimeCaption;
        private System.Windows.Forms.Label lblUserCaption;
        private System.Windows.Forms.TextBox txtDateUser;
        private System.Windows.Forms.TextBox txtTimeUser;
        private System.Windows.Forms.Label lblAPFCaption;
        private System.Windows.Forms.TextBox txtDateAPF;
        private System.Windows.Forms.TextBox txtTimeAPF;
        private System.Windows.Forms.Label lblLowPowerCaption;
        private System.Windows.Forms.TextBox txtDateLowPower;
        private System.Windows.Forms.TextBox txtTimeLowPower;
        private System.Windows.Forms.GroupBox grpBatteryVoltage;
        private System.Windows.Forms.Button btnReadBatteryVoltage;
        private System.Windows.Forms.Label lblReadBatteryVoltageErr;
        private System.Windows.Forms.TextBox txtReadBatteryVoltageErr;
        private System.Windows.Forms.Label lblVoltageCaption;
        private System.Windows.Forms.TextBox txtVoltage_P;
        private System.Windows.Forms.Label lblVoltDateCaption;
        private System.Windows.Forms.TextBox txtVoltDate;
        private System.Windows.Forms.Label lblVoltTimeCaption;
        private System.Windows.Forms.TextBox txtVoltTime;
        private System.Windows.Forms.GroupBox grpPower;
        private System.Windows.Forms.Button btnOffPV10;
    }
}
