/*
 * Edits the settings of one camera slot, plus a few global settings, in a fixed-size tool-window
 * dialog that reads from and writes back to Common.UserConfig. The constructor clamps the slot
 * index and localizes the text and tooltips. The Shown handler then loads the stored values into
 * the controls and hides whatever the product or the current settings do not use. Confirm or Enter
 * calls SaveParams, which writes the controls back, classifies what changed, saves the config and
 * raises a parameter-changed event for the slot; Escape and Cancel close without saving. When
 * alarm testing is enabled in the config, a timer keeps writing the test checkbox state to the
 * vision system for this slot.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;

namespace ValreDex
{
    public partial class frmCameraPara : Form
    {
        /// <summary>
        /// Zero-based camera slot edited by this dialog, from 0 to 3. It selects the per-camera
        /// config and appears plus one in the group title.
        /// </summary>
        private int CameraIdx = 0;
        /// <summary>
        /// Mirrors ckAlarmTest and lives only in this form, so each new dialog starts with the test
        /// off; LoadParams copies false into the box.
        /// </summary>
        private bool mNeedAlarmTest = false;

        public frmCameraPara(int cameraNum)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it touches designer-created controls and may
            // start timerAlarmTest.
            InitAlarmTestControl();

            // Base size set in code; HideBrandControls later takes 30 off this height.
            this.Height = 546; this.Width = 283;
            CameraIdx = cameraNum;
            // An out-of-range index falls back to slot 0, so cameraNum 5 or -1 edits camera 1.
            if (cameraNum < 0 || cameraNum > 3)   // 四个相机
            {
                CameraIdx = 0;
            }
            // Must follow the CameraIdx assignment, since the group title includes CameraIdx + 1.
            this.languageSwitch(Common.m_language);

            // Tooltips are set only here and not in languageSwitch, so a later languageSwitch call
            // leaves them in the startup language.
            if (Common.m_language == TLanguageType.eEnglish)
            {
                toolTipDetectRate.SetToolTip(this.lblDetectRate, "Detection sensitivity: 0.7 by default. The greater the parameter, the higher the alert level. If it is too large,it may be detected by mistake; The smaller the parameter, the lower the alert level. If it is too small, it may miss detection.");
                toolTipDetectRate.SetToolTip(this.nUDSensibility, "Detection sensitivity: 0.7 by default. The greater the parameter, the higher the alert level. If it is too large,it may be detected by mistake; The smaller the parameter, the lower the alert level. If it is too small, it may miss detection.");
            }
            else
            {
                toolTipDetectRate.SetToolTip(this.lblDetectRate, "检测灵敏度：默认0.7。此参数越大警惕等级越高，过大可能误检测；此参数越小警惕等级越低，过小可能漏检测。");
                toolTipDetectRate.SetToolTip(this.nUDSensibility, "检测灵敏度：默认0.7。此参数越大警惕等级越高，过大可能误检测；此参数越小警惕等级越低，过小可能漏检测。");

            }
        }

        #region 加载和保存（退出）参数
        /// <summary>
        /// Copies stored values into the controls. Some assignments raise CheckedChanged handlers
        /// that change control visibility.
        /// </summary>
        private void LoadParams()
        {
            ckAlarmTest.Checked = mNeedAlarmTest;

            ckDetRegion.Checked = Common.UserConfig.GetCameraConfig(CameraIdx).mNeedMask;

            ckDetect.Checked = Common.UserConfig.GetCameraConfig(CameraIdx).mNeedDetecte;
            // Assigning a value outside the control's range would throw, so CheckControlValue
            // clamps it first; a stored mSaveDelay of 50, for example, shows as 100.
            nUDSensibility.Value = CheckControlValue(Common.UserConfig.GetCameraConfig(CameraIdx).mConfThresh, nUDSensibility);
            nUDDelay.Value = CheckControlValue(Common.UserConfig.GetCameraConfig(CameraIdx).mSaveDelay, nUDDelay);
            ckSavePic.Checked = Common.UserConfig.GetCameraConfig(CameraIdx).mNeedSaveImg;
            // Setting Checked to the value it already holds (false on a fresh form) raises no
            // CheckedChanged, so the handler is called directly to sync the delay controls.
            ckSavePicChanged(this, null);

            ckShowMsg.Checked = Common.UserConfig.mShowLog;

            // Index 0 is the default for resolution 2 and for any code the switch does not list.
            // With code 3 the combo stays at 0 but is disabled once ckMainStream is unchecked.
            cbDefinition.SelectedIndex = 0;
            // Any nonzero mAgreementType shows as UDP, and SaveParams then writes it back as 1.
            if (Common.UserConfig.GetCameraConfig(CameraIdx).mAgreementType == 0)    // TCP
            {
                rbTCP.Checked = true;
            }
            else    //UDP
            {
                rbUDP.Checked = true;
            }
            // Inverse of the SaveParams mapping: code 0 is index 2, code 1 is index 1, code 2 is
            // index 0, and code 3 means the main stream is off.
            switch (Common.UserConfig.GetCameraConfig(CameraIdx).mResolution)
            {
                case 0:
                    cbDefinition.SelectedIndex = 2; break;// 超清
                case 1:
                    cbDefinition.SelectedIndex = 1; break; // 高清
                case 3:  // 关闭
                    ckMainStream.Checked = false; break;
            }

            // Maps the count to the items "1", "2" and "4". Any other count, such as 3, shows as
            // "1" and is saved as 1 if the dialog is confirmed.
            switch (Common.UserConfig.mCameraCnt)
            {
                case 1:
                    cbCameraCnt.SelectedIndex = 0;
                    break;
                case 2:
                    cbCameraCnt.SelectedIndex = 1;
                    break;
                case 4:
                    cbCameraCnt.SelectedIndex = 2;
                    break;
                default:
                    cbCameraCnt.SelectedIndex = 0;
                    break;
            }
            // A code outside 0 to 2 leaves no brand button checked, and SaveParams then stores 0
            // through its else branch.
            switch (Common.UserConfig.mCameraType)
            {
                case 1:
                    rbDaHua.Checked = true;
                    break;
                case 2:
                    rbHIK.Checked = true;
                    break;
                case 0:
                    rbDemo.Checked = true;
                    break;
            }

            txtAccount.Text = Common.UserConfig.GetCameraConfig(CameraIdx).mAccount;
            txtPassword.Text = Common.UserConfig.GetCameraConfig(CameraIdx).mPassWord;
            txtIP.Text = Common.UserConfig.GetCameraConfig(CameraIdx).mIP;

        }
        /// <summary>
        /// Writes the controls back to the slot's config and to the globals, then computes a
        /// VisionSysParamChanged value. It saves the config and passes that value with CameraIdx to
        /// Common.NewParamChangedEvent.
        /// </summary>
        private void SaveParams()
        {
            // Detection, threshold, delay, save-image and log settings never change this value;
            // only connection, stream and count changes do.
            VisionSysParamChanged type = VisionSysParamChanged.noChange;              // 相机参数改变情况，启动线程
            #region 1 检测参数
            Common.UserConfig.GetCameraConfig(CameraIdx).mNeedDetecte = ckDetect.Checked;
            // The region flag is stored only while detection is on, so an unticked ckDetect clears
            // mNeedMask even when ckDetRegion is ticked.
            Common.UserConfig.GetCameraConfig(CameraIdx).mNeedMask = ckDetRegion.Checked && ckDetect.Checked;    // 行人检测（检测区域）
            Common.UserConfig.GetCameraConfig(CameraIdx).mConfThresh = (double)nUDSensibility.Value;    // 检测灵敏度
            Common.UserConfig.GetCameraConfig(CameraIdx).mSaveDelay = (int)nUDDelay.Value;    // 保存图片延时（ms）
            Common.UserConfig.GetCameraConfig(CameraIdx).mNeedSaveImg = ckSavePic.Checked;    // 保存图片
            #endregion

            #region 2 海康大华demo相机类型参数
            // The comparison must come before the assignments below, because afterwards old and
            // new values would be equal.
            if (Common.UserConfig.GetCameraConfig(CameraIdx).mAccount != txtAccount.Text ||
                Common.UserConfig.GetCameraConfig(CameraIdx).mPassWord != txtPassword.Text ||
                Common.UserConfig.GetCameraConfig(CameraIdx).mIP != txtIP.Text)
                type = VisionSysParamChanged.cameraParamChange;
            Common.UserConfig.GetCameraConfig(CameraIdx).mAccount = txtAccount.Text;
            Common.UserConfig.GetCameraConfig(CameraIdx).mPassWord = txtPassword.Text;
            Common.UserConfig.GetCameraConfig(CameraIdx).mIP = txtIP.Text;

            Common.UserConfig.mShowLog = ckShowMsg.Checked;  // 显示日志

            // Old protocol and resolution are captured before they are overwritten, so the check
            // at the end of this block can see a change.
            int lastAgreementType = Common.UserConfig.GetCameraConfig(CameraIdx).mAgreementType;// 协议类型
            if (rbTCP.Checked)
            {
                Common.UserConfig.GetCameraConfig(CameraIdx).mAgreementType = 0;// TCP
            }
            else
            {
                Common.UserConfig.GetCameraConfig(CameraIdx).mAgreementType = 1;// UDP
            }
            int lastmResolution = Common.UserConfig.GetCameraConfig(CameraIdx).mResolution;// 主码流
            if (!ckMainStream.Checked)  // 主码流
            {
                Common.UserConfig.GetCameraConfig(CameraIdx).mResolution = 3; //(menuitem menu_resolution closed)
            }
            else// 清晰度
            {
                // A SelectedIndex of -1 matches no case and keeps the previous mResolution.
                switch (cbDefinition.SelectedIndex)   // cbDefinition引起相机参数改变，启动线程
                {
                    case 0:  // 普通
                        Common.UserConfig.GetCameraConfig(CameraIdx).mResolution = 2; break;
                    case 1:  // 高清
                        Common.UserConfig.GetCameraConfig(CameraIdx).mResolution = 1; break;
                    case 2:  // 超清
                        Common.UserConfig.GetCameraConfig(CameraIdx).mResolution = 0; break;
                }
            }
            // For example, switching from TCP to UDP, or moving the definition from index 1 to 2
            // (resolution 1 to 0), marks cameraParamChange.
            if (Common.UserConfig.GetCameraConfig(CameraIdx).mAgreementType != lastAgreementType
                || !(Common.UserConfig.GetCameraConfig(CameraIdx).mResolution == lastmResolution))
                type = VisionSysParamChanged.cameraParamChange;


            int lastCameraCnt = Common.UserConfig.mCameraCnt;          // 相机个数，相机个数修改值启动子系统重启
            // The previous count is also stored as mlastCameraCnt, and this happens on every save,
            // even when the count does not change.
            Common.UserConfig.mlastCameraCnt = lastCameraCnt;
            switch (cbCameraCnt.SelectedIndex)
            {
                case 0:
                    Common.UserConfig.mCameraCnt = 1;
                    break;
                case 1:
                    Common.UserConfig.mCameraCnt = 2;
                    break;
                case 2:
                    Common.UserConfig.mCameraCnt = 4;
                    break;
            }
            // Combines with the earlier result. A count change together with a connection or
            // stream change gives cameraParamAndNumChange, and a count change alone gives
            // cameraNumChange. With no count change, type stays as it was.
            if (Common.UserConfig.mCameraCnt != lastCameraCnt && type == VisionSysParamChanged.cameraParamChange)
            {
                type = VisionSysParamChanged.cameraParamAndNumChange;
            }
            else if (Common.UserConfig.mCameraCnt != lastCameraCnt && type != VisionSysParamChanged.cameraParamChange)
            {
                type = VisionSysParamChanged.cameraNumChange;
            }

            // The three buttons share gbCameraBrand, so at most one is checked; if none is
            // checked, the type becomes 0.
            if (rbDaHua.Checked)
            {
                Common.UserConfig.mCameraType = 1;  // 大华
            }
            else if (rbHIK.Checked)
            {
                Common.UserConfig.mCameraType = 2;  // 海康
            }
            else
            {
                Common.UserConfig.mCameraType = 0;  // demo测试
            }
            #endregion
            // The config is saved and the event raised even when type is still noChange.
            Common.UserConfig.SaveConfig();
            ParamChangedEventArgs args = new ParamChangedEventArgs();
            args.Type = type;
            args.CameraIdx = CameraIdx;
            Common.NewParamChangedEvent(args);
        }

        #endregion

        #region 初始化控制
        /// <summary>
        /// When mAlarmTestVisible is set, the test checkbox replaces the detection checkboxes. The
        /// timer then runs at the designer's default interval until the form is disposed.
        /// </summary>
        private void InitAlarmTestControl()
        {
            if (Common.UserConfig.mAlarmTestVisible)
            {
                ckAlarmTest.Visible = true;
                ckDetect.Visible = false;
                ckDetRegion.Visible = false;
                timerAlarmTest.Start();
            }
            else
            {
                ckAlarmTest.Visible = false;
                ckDetect.Visible = true;
                ckDetRegion.Visible = true;
            }
        }

        /// <summary>
        /// Applies only when Common.m_product is not eElse. It subtracts fixed amounts from sizes
        /// and positions, so it must run once per form, which the Shown event provides.
        /// </summary>
        private void HideBrandControls()
        {
            if (Common.m_product != TProduct.eElse)
            {
                gbCameraBrand.Visible = false;
                gbGlobal.Height -= 50;
                this.Height -= 30;
                gbCameraParams.Location = new System.Drawing.Point(gbCameraParams.Location.X, gbCameraParams.Location.Y - 10);
                gbConfirm.Location = new System.Drawing.Point(gbConfirm.Location.X, gbConfirm.Location.Y - 10);

            }
        }

        /// <summary>
        /// Overrides the visibility set by LoadParams and ckDetectChanged. The hidden checkboxes
        /// are still written by SaveParams.
        /// </summary>
        private void HideDetectPersonControls()
        {
            if (!Common.m_needPersonDetecte)
            {
                ckDetect.Visible = false;
                ckDetRegion.Visible = false;
                lblDetectRate.Visible = false;
                nUDSensibility.Visible = false;
            }
        }

        /// <summary>
        /// The null check lets a slot with no config keep its delay controls visible.
        /// </summary>
        private void HideSavePictureControls()
        {
            if (Common.UserConfig.GetCameraConfig(CameraIdx) != null && !Common.UserConfig.GetCameraConfig(CameraIdx).mNeedSaveImg)
            {
                lblSaveDelay.Visible = false;
                nUDDelay.Visible = false;
            }
        }
        #endregion

        #region 按钮操作
        /// <summary>
        /// Runs once, after the form is first displayed.
        /// </summary>
        private void frmCameraPara_Shown(object sender, EventArgs e)
        {
            // Without a config for the slot, the controls keep their designer defaults, such as
            // delay 1000 and sensitivity 0.
            if (Common.UserConfig.GetCameraConfig(CameraIdx) != null)
            {
                LoadParams();
            }
            if (Common.UserConfig.GetCameraConfig(CameraIdx) != null && !Common.UserConfig.GetCameraConfig(CameraIdx).mNeedDetecte)
            {
                lblDetectRate.Visible = false;
                nUDSensibility.Visible = false;
                ckDetRegion.Visible = false;

            }
            if (Common.UserConfig.GetCameraConfig(CameraIdx) != null && !Common.UserConfig.GetCameraConfig(CameraIdx).mNeedSaveImg)
            {
                lblSaveDelay.Visible = false;
                nUDDelay.Visible = false;
            }
            // These run last, so product-level hiding wins over what the stored settings showed.
            HideBrandControls();
            HideDetectPersonControls();
            HideSavePictureControls();

            // Appends the running assembly's version to the title that languageSwitch already
            // localized.
            this.Text = this.Text + " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        /// <summary>
        /// The definition combo is editable only while the main stream is on. LoadParams unchecks
        /// the stream for resolution 3, which disables the combo.
        /// </summary>
        private void ckMainStream_CheckedChanged(object sender, EventArgs e)
        {
            if (ckMainStream.Checked)
            {
                lblDefinition.Enabled = true;
                cbDefinition.Enabled = true;
            }
            else
            {
                lblDefinition.Enabled = false;
                cbDefinition.Enabled = false;
            }
        }
        /// <summary>
        /// In alarm test mode, ticking detection is undone at once. Setting Checked to false
        /// re-enters this handler, which then takes the hide branch.
        /// </summary>
        private void ckDetectChanged(object sender, EventArgs e)
        {
            if (Common.UserConfig.mAlarmTestVisible)
            {
                ckDetect.Checked = false;
            }
            if (ckDetect.Checked)
            {
                lblDetectRate.Visible = true;
                nUDSensibility.Visible = true;
                ckDetRegion.Visible = true;
            }
            else
            {
                lblDetectRate.Visible = false;
                nUDSensibility.Visible = false;
                ckDetRegion.Visible = false;
            }
        }
        /// <summary>
        /// LoadParams also calls this directly with null EventArgs, which the handler never reads.
        /// </summary>
        private void ckSavePicChanged(object sender, EventArgs e)
        {
            if (ckSavePic.Checked)
            {
                lblSaveDelay.Visible = true;
                nUDDelay.Visible = true;
            }
            else
            {
                lblSaveDelay.Visible = false;
                nUDDelay.Visible = false;
            }
        }
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            SaveParams();
            this.Close();
        }
        /// <summary>
        /// Closes without calling SaveParams, so UserConfig keeps its stored values.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 语言切换
        /// <summary>
        /// lanSelect 1 picks English strings and 0 the other language, so every LanSwitch array
        /// must hold at least two entries in that order.
        /// </summary>
        public void languageSwitch(TLanguageType m_language)
        {
            //语言切换
            int lanSelect = 1; // 默认英文
            if (m_language == TLanguageType.eEnglish)
                lanSelect = 1;
            else
                lanSelect = 0;
            this.Text = Common.LanSwitch.frmCamParaText[lanSelect];
            gbGlobal.Text = Common.LanSwitch.gbGlobalText[lanSelect];
            lblCameraCnt.Text = Common.LanSwitch.lblCameraCntText[lanSelect];
            ckShowMsg.Text = Common.LanSwitch.ckShowMsgText[lanSelect];
            gbCameraBrand.Text = Common.LanSwitch.gbCameraBrandText[lanSelect];
            rbHIK.Text = Common.LanSwitch.rbHIKText[lanSelect];
            rbDaHua.Text = Common.LanSwitch.rbDaHuaText[lanSelect];
            rbDemo.Text = Common.LanSwitch.rbDemoText[lanSelect];
            // The title shows the one-based camera number; CameraIdx 2, for example, gives the
            // suffix "3".
            gbCameraParams.Text = Common.LanSwitch.gbCameraParamsText[lanSelect] + Convert.ToString(CameraIdx + 1);
            ckDetect.Text = Common.LanSwitch.ckDetectText[lanSelect];
            ckDetRegion.Text = Common.LanSwitch.ckDetRegionText[lanSelect];
            ckSavePic.Text = Common.LanSwitch.ckSavePicText[lanSelect];
            ckSaveDetectPic.Text = Common.LanSwitch.ckSaveDetectPicText[lanSelect];
            lblSaveDelay.Text = Common.LanSwitch.lblSaveDelayText[lanSelect];
            lblDetectRate.Text = Common.LanSwitch.lblDetectRateText[lanSelect];
            lblAccount.Text = Common.LanSwitch.lblAccountText[lanSelect];
            lblPassword.Text = Common.LanSwitch.lblPasswordText[lanSelect];
            ckMainStream.Text = Common.LanSwitch.ckMainStreamText[lanSelect];
            lblDefinition.Text = Common.LanSwitch.lblDefinitionText[lanSelect];
            gbProtocolType.Text = Common.LanSwitch.gbProtocolTypeText[lanSelect];
            btnConfirm.Text = Common.LanSwitch.btnConfirmText[lanSelect];
            btnCancel.Text = Common.LanSwitch.btnCancelText[lanSelect];
            // Replaces the three definition items in place, keeping their order, so the index
            // mapping in LoadParams and SaveParams still holds.
            cbDefinition.Items[0] = Common.LanSwitch.cbDefinitionText1[lanSelect];
            cbDefinition.Items[1] = Common.LanSwitch.cbDefinitionText2[lanSelect];
            cbDefinition.Items[2] = Common.LanSwitch.cbDefinitionText3[lanSelect];
        }

        #endregion
        /// <summary>
        /// Catches Escape and Enter as command keys, so Enter saves and closes even while a text
        /// box or combo box has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 拦截esc
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;


            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        Close();
                        break;
                    case Keys.Enter:
                        SaveParams();
                        Close();
                        break;
                }
            }
            // The base call still runs after Close, and its result is returned unchanged.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Clamps a stored double into the range from Minimum to Maximum. Sensitivity 1.5 against a
        /// Maximum of 1 gives 1, and delay 20000 against 9999 gives 9999. The decimal cast throws
        /// for NaN or for values beyond the decimal range.
        /// </summary>
        private decimal CheckControlValue(double aValue, NumericUpDown aControl)
        {
            decimal value = 0;
            if (aControl.Minimum > (decimal)aValue)
                value = aControl.Minimum;
            else if (aControl.Maximum < (decimal)aValue)
                value = aControl.Maximum;
            else
                value = (decimal)aValue;

            return value;
        }

        #region 新增报警测试
        /// <summary>
        /// Only mirrors the checkbox into mNeedAlarmTest; the timer does the writing.
        /// </summary>
        private void ckAlarmTest_CheckedChanged(object sender, EventArgs e)
        {
            if (ckAlarmTest.Checked)
            {
                mNeedAlarmTest = true;
            }
            else
            {
                mNeedAlarmTest = false;
            }
        }

        /// <summary>
        /// Each tick writes the current state. Turning on writes enable before people, and turning
        /// off writes people before enable.
        /// </summary>
        private void timerAlarmTest_Tick(object sender, EventArgs e)
        {
            if (mNeedAlarmTest)
            {
                Common.VisionSystem.writeEnable(CameraIdx, true);
                Common.VisionSystem.writePeople(CameraIdx, true);
            }
            else
            {
                Common.VisionSystem.writePeople(CameraIdx, false);
                Common.VisionSystem.writeEnable(CameraIdx, false);
            }
        }

        /// <summary>
        /// The timer stops with the dialog, so a dialog closed in test mode clears both flags as
        /// unchecking the box does.
        /// </summary>
        private void frmCameraPara_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (mNeedAlarmTest)
            {
                mNeedAlarmTest = false;
                // Reuses the tick handler with the flag now cleared, so it takes the off branch
                // and writes false for both.
                timerAlarmTest_Tick(sender, e);
            }
        }

        #endregion
    }


}
