namespace ValreDex
{
    partial class frmCameraPara
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbGlobal;
        private System.Windows.Forms.GroupBox gbCameraParams;
        private System.Windows.Forms.Label lblCameraCnt;
        private System.Windows.Forms.ComboBox cbCameraCnt;
        private System.Windows.Forms.CheckBox ckShowMsg;
        private System.Windows.Forms.GroupBox gbCameraBrand;
        private System.Diagnostics.EventLog eventLog1;
        private System.Windows.Forms.RadioButton rbDemo;
        private System.Windows.Forms.RadioButton rbDaHua;
        private System.Windows.Forms.RadioButton rbHIK;
        private System.Windows.Forms.GroupBox gbParam;
        private System.Windows.Forms.CheckBox ckSaveDetectPic;
        private System.Windows.Forms.CheckBox ckSavePic;
        private System.Windows.Forms.CheckBox ckDetect;
        private System.Windows.Forms.Label lblSaveDelay;
        private System.Windows.Forms.Label lblDetectRate;
        private System.Windows.Forms.NumericUpDown nUDDelay;
        private System.Windows.Forms.NumericUpDown nUDSensibility;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.GroupBox gbMainStream;
        private System.Windows.Forms.GroupBox gbProtocolType;
        private System.Windows.Forms.CheckBox ckMainStream;
        private System.Windows.Forms.ComboBox cbDefinition;
        private System.Windows.Forms.Label lblDefinition;
        private System.Windows.Forms.RadioButton rbUDP;
        private System.Windows.Forms.RadioButton rbTCP;
        private System.Windows.Forms.GroupBox gbConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbGlobal = new System.Windows.Forms.GroupBox();
            this.gbCameraBrand = new System.Windows.Forms.GroupBox();
            this.rbDemo = new System.Windows.Forms.RadioButton();
            this.rbDaHua = new System.Windows.Forms.RadioButton();
            this.rbHIK = new System.Windows.Forms.RadioButton();
            this.ckShowMsg = new System.Windows.Forms.CheckBox();
            this.cbCameraCnt = new System.Windows.Forms.ComboBox();
            this.lblCameraCnt = new System.Windows.Forms.Label();
            this.gbCameraParams = new System.Windows.Forms.GroupBox();
            this.gbProtocolType = new System.Windows.Forms.GroupBox();
            this.rbUDP = new System.Windows.Forms.RadioButton();
            this.rbTCP = new System.Windows.Forms.RadioButton();
            this.gbMainStream = new System.Windows.Forms.GroupBox();
            this.cbDefinition = new System.Windows.Forms.ComboBox();
            this.lblDefinition = new System.Windows.Forms.Label();
            this.ckMainStream = new System.Windows.Forms.CheckBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.gbParam = new System.Windows.Forms.GroupBox();
            this.ckDetRegion = new System.Windows.Forms.CheckBox();
            this.nUDSensibility = new System.Windows.Forms.NumericUpDown();
            this.nUDDelay = new System.Windows.Forms.NumericUpDown();
            this.lblSaveDelay = new System.Windows.Forms.Label();
            this.lblDetectRate = new System.Windows.Forms.Label();
            this.ckSaveDetectPic = new System.Windows.Forms.CheckBox();
            this.ckSavePic = new System.Windows.Forms.CheckBox();
            this.ckDetect = new System.Windows.Forms.CheckBox();
            this.ckAlarmTest = new System.Windows.Forms.CheckBox();
            this.eventLog1 = new System.Diagnostics.EventLog();
            this.gbConfirm = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.toolTipDetectRate = new System.Windows.Forms.ToolTip(this.components);
            this.timerAlarmTest = new System.Windows.Forms.Timer(this.components);
            this.gbGlobal.SuspendLayout();
            this.gbCameraBrand.SuspendLayout();
            this.gbCameraParams.SuspendLayout();
            this.gbProtocolType.SuspendLayout();
            this.gbMainStream.SuspendLayout();
            this.gbParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDSensibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.gbConfirm.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbGlobal
            // 
            this.gbGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGlobal.Controls.Add(this.gbCameraBrand);
            this.gbGlobal.Controls.Add(this.ckShowMsg);
            this.gbGlobal.Controls.Add(this.cbCameraCnt);
            this.gbGlobal.Controls.Add(this.lblCameraCnt);
            this.gbGlobal.Location = new System.Drawing.Point(12, 12);
            this.gbGlobal.Name = "gbGlobal";
            this.gbGlobal.Size = new System.Drawing.Size(241, 108);
            this.gbGlobal.TabIndex = 0;
            this.gbGlobal.TabStop = false;
            this.gbGlobal.Text = "全局参数";
            // 
            // gbCameraBrand
            // 
            this.gbCameraBrand.Controls.Add(this.rbDemo);
            this.gbCameraBrand.Controls.Add(this.rbDaHua);
            this.gbCameraBrand.Controls.Add(this.rbHIK);
            this.gbCameraBrand.Location = new System.Drawing.Point(8, 48);
            this.gbCameraBrand.Name = "gbCameraBrand";
            this.gbCameraBrand.Size = new System.Drawing.Size(225, 45);
            this.gbCameraBrand.TabIndex = 3;
            this.gbCameraBrand.TabStop = false;
            this.gbCameraBrand.Text = "相机品牌";
            // 
            // rbDemo
            // 
            this.rbDemo.AutoSize = true;
            this.rbDemo.Location = new System.Drawing.Point(155, 20);
            this.rbDemo.Name = "rbDemo";
            this.rbDemo.Size = new System.Drawing.Size(47, 16);
            this.rbDemo.TabIndex = 2;
            this.rbDemo.TabStop = true;
            this.rbDemo.Text = "虚拟";
            this.rbDemo.UseVisualStyleBackColor = true;
            // 
            // rbDaHua
            // 
            this.rbDaHua.AutoSize = true;
            this.rbDaHua.Location = new System.Drawing.Point(78, 20);
            this.rbDaHua.Name = "rbDaHua";
            this.rbDaHua.Size = new System.Drawing.Size(47, 16);
            this.rbDaHua.TabIndex = 1;
            this.rbDaHua.TabStop = true;
            this.rbDaHua.Text = "大华";
            this.rbDaHua.UseVisualStyleBackColor = true;
            // 
            // rbHIK
            // 
            this.rbHIK.AutoSize = true;
            this.rbHIK.Location = new System.Drawing.Point(14, 20);
            this.rbHIK.Name = "rbHIK";
            this.rbHIK.Size = new System.Drawing.Size(47, 16);
            this.rbHIK.TabIndex = 0;
            this.rbHIK.TabStop = true;
            this.rbHIK.Text = "海康";
            this.rbHIK.UseVisualStyleBackColor = true;
            // 
            // ckShowMsg
            // 
            this.ckShowMsg.AutoSize = true;
            this.ckShowMsg.Location = new System.Drawing.Point(163, 24);
            this.ckShowMsg.Name = "ckShowMsg";
            this.ckShowMsg.Size = new System.Drawing.Size(72, 16);
            this.ckShowMsg.TabIndex = 2;
            this.ckShowMsg.Text = "显示日志";
            this.ckShowMsg.UseVisualStyleBackColor = true;
            // 
            // cbCameraCnt
            // 
            this.cbCameraCnt.BackColor = System.Drawing.SystemColors.Window;
            this.cbCameraCnt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCameraCnt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbCameraCnt.FormattingEnabled = true;
            this.cbCameraCnt.Items.AddRange(new object[] {
            "1",
            "2",
            "4"});
            this.cbCameraCnt.Location = new System.Drawing.Point(78, 20);
            this.cbCameraCnt.Name = "cbCameraCnt";
            this.cbCameraCnt.Size = new System.Drawing.Size(68, 20);
            this.cbCameraCnt.TabIndex = 1;
            // 
            // lblCameraCnt
            // 
            this.lblCameraCnt.AutoSize = true;
            this.lblCameraCnt.Location = new System.Drawing.Point(8, 24);
            this.lblCameraCnt.Name = "lblCameraCnt";
            this.lblCameraCnt.Size = new System.Drawing.Size(53, 12);
            this.lblCameraCnt.TabIndex = 0;
            this.lblCameraCnt.Text = "相机个数";
            // 
            // gbCameraParams
            // 
            this.gbCameraParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.gbCameraParams.Controls.Add(this.gbProtocolType);
            this.gbCameraParams.Controls.Add(this.gbMainStream);
            this.gbCameraParams.Controls.Add(this.txtIP);
            this.gbCameraParams.Controls.Add(this.txtPassword);
            this.gbCameraParams.Controls.Add(this.txtAccount);
            this.gbCameraParams.Controls.Add(this.lblIP);
            this.gbCameraParams.Controls.Add(this.lblPassword);
            this.gbCameraParams.Controls.Add(this.lblAccount);
            this.gbCameraParams.Controls.Add(this.gbParam);
            this.gbCameraParams.Location = new System.Drawing.Point(12, 137);
            this.gbCameraParams.Name = "gbCameraParams";
            this.gbCameraParams.Size = new System.Drawing.Size(244, 303);
            this.gbCameraParams.TabIndex = 1;
            this.gbCameraParams.TabStop = false;
            this.gbCameraParams.Text = "相机参数";
            // 
            // gbProtocolType
            // 
            this.gbProtocolType.Controls.Add(this.rbUDP);
            this.gbProtocolType.Controls.Add(this.rbTCP);
            this.gbProtocolType.Location = new System.Drawing.Point(8, 250);
            this.gbProtocolType.Name = "gbProtocolType";
            this.gbProtocolType.Size = new System.Drawing.Size(225, 46);
            this.gbProtocolType.TabIndex = 11;
            this.gbProtocolType.TabStop = false;
            this.gbProtocolType.Text = "协议类型";
            // 
            // rbUDP
            // 
            this.rbUDP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbUDP.AutoSize = true;
            this.rbUDP.Location = new System.Drawing.Point(146, 20);
            this.rbUDP.Name = "rbUDP";
            this.rbUDP.Size = new System.Drawing.Size(41, 16);
            this.rbUDP.TabIndex = 1;
            this.rbUDP.TabStop = true;
            this.rbUDP.Text = "UDP";
            this.rbUDP.UseVisualStyleBackColor = true;
            // 
            // rbTCP
            // 
            this.rbTCP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rbTCP.AutoSize = true;
            this.rbTCP.Location = new System.Drawing.Point(30, 20);
            this.rbTCP.Name = "rbTCP";
            this.rbTCP.Size = new System.Drawing.Size(41, 16);
            this.rbTCP.TabIndex = 0;
            this.rbTCP.TabStop = true;
            this.rbTCP.Text = "TCP";
            this.rbTCP.UseVisualStyleBackColor = true;
            // 
            // gbMainStream
            // 
            this.gbMainStream.Controls.Add(this.cbDefinition);
            this.gbMainStream.Controls.Add(this.lblDefinition);
            this.gbMainStream.Controls.Add(this.ckMainStream);
            this.gbMainStream.Location = new System.Drawing.Point(8, 198);
            this.gbMainStream.Name = "gbMainStream";
            this.gbMainStream.Size = new System.Drawing.Size(225, 46);
            this.gbMainStream.TabIndex = 10;
            this.gbMainStream.TabStop = false;
            // 
            // cbDefinition
            // 
            this.cbDefinition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefinition.BackColor = System.Drawing.SystemColors.Window;
            this.cbDefinition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefinition.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbDefinition.FormattingEnabled = true;
            this.cbDefinition.Items.AddRange(new object[] {
            "普通",
            "高清",
            "超清"});
            this.cbDefinition.Location = new System.Drawing.Point(107, 17);
            this.cbDefinition.Name = "cbDefinition";
            this.cbDefinition.Size = new System.Drawing.Size(101, 20);
            this.cbDefinition.TabIndex = 14;
            // 
            // lblDefinition
            // 
            this.lblDefinition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefinition.AutoSize = true;
            this.lblDefinition.Location = new System.Drawing.Point(12, 22);
            this.lblDefinition.Name = "lblDefinition";
            this.lblDefinition.Size = new System.Drawing.Size(41, 12);
            this.lblDefinition.TabIndex = 13;
            this.lblDefinition.Text = "清晰度";
            // 
            // ckMainStream
            // 
            this.ckMainStream.AutoSize = true;
            this.ckMainStream.Checked = true;
            this.ckMainStream.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckMainStream.Location = new System.Drawing.Point(8, 0);
            this.ckMainStream.Name = "ckMainStream";
            this.ckMainStream.Size = new System.Drawing.Size(60, 16);
            this.ckMainStream.TabIndex = 12;
            this.ckMainStream.Text = "主码流";
            this.ckMainStream.UseVisualStyleBackColor = true;
            this.ckMainStream.CheckedChanged += new System.EventHandler(this.ckMainStream_CheckedChanged);
            // 
            // txtIP
            // 
            this.txtIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtIP.Location = new System.Drawing.Point(62, 174);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(171, 21);
            this.txtIP.TabIndex = 9;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPassword.Location = new System.Drawing.Point(62, 147);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(171, 21);
            this.txtPassword.TabIndex = 8;
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(62, 120);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(171, 21);
            this.txtAccount.TabIndex = 7;
            // 
            // lblIP
            // 
            this.lblIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(9, 179);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(17, 12);
            this.lblIP.TabIndex = 6;
            this.lblIP.Text = "IP";
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 152);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(29, 12);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "密码";
            // 
            // lblAccount
            // 
            this.lblAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(6, 125);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(29, 12);
            this.lblAccount.TabIndex = 4;
            this.lblAccount.Text = "账号";
            // 
            // gbParam
            // 
            this.gbParam.Controls.Add(this.ckDetRegion);
            this.gbParam.Controls.Add(this.nUDSensibility);
            this.gbParam.Controls.Add(this.nUDDelay);
            this.gbParam.Controls.Add(this.lblSaveDelay);
            this.gbParam.Controls.Add(this.lblDetectRate);
            this.gbParam.Controls.Add(this.ckSaveDetectPic);
            this.gbParam.Controls.Add(this.ckSavePic);
            this.gbParam.Controls.Add(this.ckDetect);
            this.gbParam.Controls.Add(this.ckAlarmTest);
            this.gbParam.Location = new System.Drawing.Point(8, 14);
            this.gbParam.Name = "gbParam";
            this.gbParam.Size = new System.Drawing.Size(225, 97);
            this.gbParam.TabIndex = 0;
            this.gbParam.TabStop = false;
            // 
            // ckDetRegion
            // 
            this.ckDetRegion.AutoSize = true;
            this.ckDetRegion.Location = new System.Drawing.Point(78, 18);
            this.ckDetRegion.Name = "ckDetRegion";
            this.ckDetRegion.Size = new System.Drawing.Size(72, 16);
            this.ckDetRegion.TabIndex = 9;
            this.ckDetRegion.Text = "检测区域";
            this.ckDetRegion.UseVisualStyleBackColor = true;
            // 
            // nUDSensibility
            // 
            this.nUDSensibility.DecimalPlaces = 2;
            this.nUDSensibility.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nUDSensibility.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nUDSensibility.Location = new System.Drawing.Point(122, 67);
            this.nUDSensibility.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUDSensibility.Name = "nUDSensibility";
            this.nUDSensibility.Size = new System.Drawing.Size(93, 21);
            this.nUDSensibility.TabIndex = 7;
            // 
            // nUDDelay
            // 
            this.nUDDelay.Location = new System.Drawing.Point(122, 40);
            this.nUDDelay.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nUDDelay.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nUDDelay.Name = "nUDDelay";
            this.nUDDelay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nUDDelay.Size = new System.Drawing.Size(93, 21);
            this.nUDDelay.TabIndex = 6;
            this.nUDDelay.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // lblSaveDelay
            // 
            this.lblSaveDelay.AutoSize = true;
            this.lblSaveDelay.Location = new System.Drawing.Point(6, 44);
            this.lblSaveDelay.Name = "lblSaveDelay";
            this.lblSaveDelay.Size = new System.Drawing.Size(101, 12);
            this.lblSaveDelay.TabIndex = 4;
            this.lblSaveDelay.Text = "保存图片延时(ms)";
            // 
            // lblDetectRate
            // 
            this.lblDetectRate.AutoSize = true;
            this.lblDetectRate.Location = new System.Drawing.Point(6, 70);
            this.lblDetectRate.Name = "lblDetectRate";
            this.lblDetectRate.Size = new System.Drawing.Size(65, 12);
            this.lblDetectRate.TabIndex = 3;
            this.lblDetectRate.Text = "检测灵敏度";
            // 
            // ckSaveDetectPic
            // 
            this.ckSaveDetectPic.AutoSize = true;
            this.ckSaveDetectPic.Location = new System.Drawing.Point(8, 100);
            this.ckSaveDetectPic.Name = "ckSaveDetectPic";
            this.ckSaveDetectPic.Size = new System.Drawing.Size(96, 16);
            this.ckSaveDetectPic.TabIndex = 2;
            this.ckSaveDetectPic.Text = "保存检测图片";
            this.ckSaveDetectPic.UseVisualStyleBackColor = true;
            this.ckSaveDetectPic.Visible = false;
            // 
            // ckSavePic
            // 
            this.ckSavePic.AutoSize = true;
            this.ckSavePic.Location = new System.Drawing.Point(152, 18);
            this.ckSavePic.Name = "ckSavePic";
            this.ckSavePic.Size = new System.Drawing.Size(72, 16);
            this.ckSavePic.TabIndex = 1;
            this.ckSavePic.Text = "保存图片";
            this.ckSavePic.UseVisualStyleBackColor = true;
            this.ckSavePic.CheckedChanged += new System.EventHandler(this.ckSavePicChanged);
            // 
            // ckDetect
            // 
            this.ckDetect.AutoSize = true;
            this.ckDetect.Location = new System.Drawing.Point(6, 18);
            this.ckDetect.Name = "ckDetect";
            this.ckDetect.Size = new System.Drawing.Size(72, 16);
            this.ckDetect.TabIndex = 0;
            this.ckDetect.Text = "行人检测";
            this.ckDetect.UseVisualStyleBackColor = true;
            this.ckDetect.CheckedChanged += new System.EventHandler(this.ckDetectChanged);
            // 
            // ckAlarmTest
            // 
            this.ckAlarmTest.AutoSize = true;
            this.ckAlarmTest.Location = new System.Drawing.Point(10, 18);
            this.ckAlarmTest.Name = "ckAlarmTest";
            this.ckAlarmTest.Size = new System.Drawing.Size(96, 16);
            this.ckAlarmTest.TabIndex = 8;
            this.ckAlarmTest.Text = "行人报警测试";
            this.ckAlarmTest.UseVisualStyleBackColor = true;
            this.ckAlarmTest.Visible = false;
            this.ckAlarmTest.CheckedChanged += new System.EventHandler(this.ckAlarmTest_CheckedChanged);
            // 
            // eventLog1
            // 
            this.eventLog1.SynchronizingObject = this;
            // 
            // gbConfirm
            // 
            this.gbConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbConfirm.Controls.Add(this.btnCancel);
            this.gbConfirm.Controls.Add(this.btnConfirm);
            this.gbConfirm.Location = new System.Drawing.Point(12, 445);
            this.gbConfirm.Name = "gbConfirm";
            this.gbConfirm.Size = new System.Drawing.Size(244, 46);
            this.gbConfirm.TabIndex = 12;
            this.gbConfirm.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(130, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnConfirm.Location = new System.Drawing.Point(6, 17);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(109, 23);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // timerAlarmTest
            // 
            this.timerAlarmTest.Tick += new System.EventHandler(this.timerAlarmTest_Tick);
            // 
            // frmCameraPara
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(267, 507);
            this.ControlBox = false;
            this.Controls.Add(this.gbConfirm);
            this.Controls.Add(this.gbCameraParams);
            this.Controls.Add(this.gbGlobal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmCameraPara";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "相机参数设置";
            this.Shown += new System.EventHandler(this.frmCameraPara_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCameraPara_FormClosed);
            this.gbGlobal.ResumeLayout(false);
            this.gbGlobal.PerformLayout();
            this.gbCameraBrand.ResumeLayout(false);
            this.gbCameraBrand.PerformLayout();
            this.gbCameraParams.ResumeLayout(false);
            this.gbCameraParams.PerformLayout();
            this.gbProtocolType.ResumeLayout(false);
            this.gbProtocolType.PerformLayout();
            this.gbMainStream.ResumeLayout(false);
            this.gbMainStream.PerformLayout();
            this.gbParam.ResumeLayout(false);
            this.gbParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDSensibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            this.gbConfirm.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipDetectRate;
        private System.Windows.Forms.CheckBox ckAlarmTest;
        private System.Windows.Forms.Timer timerAlarmTest;
        private System.Windows.Forms.CheckBox ckDetRegion;
    }
}
