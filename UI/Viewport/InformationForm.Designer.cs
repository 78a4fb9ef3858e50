namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
    partial class InformationForm
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationForm));
            this.btn_Close = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_vDisplayMode = new System.Windows.Forms.Label();
            this.lbl_DisplayMode = new System.Windows.Forms.Label();
            this.lbl_vDFFC = new System.Windows.Forms.Label();
            this.lbl_DFFC = new System.Windows.Forms.Label();
            this.lbl_vH264MultiPort = new System.Windows.Forms.Label();
            this.lbl_H264MultiPort = new System.Windows.Forms.Label();
            this.lbl_vH264MultiAddress = new System.Windows.Forms.Label();
            this.lbl_H264MultiAddress = new System.Windows.Forms.Label();
            this.lbl_vH264Multi = new System.Windows.Forms.Label();
            this.lbl_H264Multi = new System.Windows.Forms.Label();
            this.lbl_vH264UniPort = new System.Windows.Forms.Label();
            this.lbl_H264UniPort = new System.Windows.Forms.Label();
            this.lbl_vH264UniProtocol = new System.Windows.Forms.Label();
            this.lbl_H264UniProtocol = new System.Windows.Forms.Label();
            this.lbl_vH264Rate = new System.Windows.Forms.Label();
            this.lbl_H264Rate = new System.Windows.Forms.Label();
            this.lbl_vH264Quality = new System.Windows.Forms.Label();
            this.lbl_H264Quality = new System.Windows.Forms.Label();
            this.lbl_vH264Resolution = new System.Windows.Forms.Label();
            this.lbl_H264Resolution = new System.Windows.Forms.Label();
            this.lbl_LiveH264 = new System.Windows.Forms.Label();
            this.lbl_vNmlAudioPort = new System.Windows.Forms.Label();
            this.lbl_NmlAudioPort = new System.Windows.Forms.Label();
            this.lbl_vAlmResolution = new System.Windows.Forms.Label();
            this.lbl_vAlmQuality = new System.Windows.Forms.Label();
            this.lbl_vAlmRate = new System.Windows.Forms.Label();
            this.lbl_vAlmDuration = new System.Windows.Forms.Label();
            this.lbl_vAlmRecArea = new System.Windows.Forms.Label();
            this.lbl_vNmlResolution = new System.Windows.Forms.Label();
            this.lbl_vNmlQuality = new System.Windows.Forms.Label();
            this.lbl_vNmlRate = new System.Windows.Forms.Label();
            this.lbl_vMacAddress = new System.Windows.Forms.Label();
            this.lbl_vSsl = new System.Windows.Forms.Label();
            this.lbl_vProxy = new System.Windows.Forms.Label();
            this.lbl_vPort = new System.Windows.Forms.Label();
            this.lbl_vIpAddress = new System.Windows.Forms.Label();
            this.lbl_vCamTitle = new System.Windows.Forms.Label();
            this.lbl_vCamNo = new System.Windows.Forms.Label();
            this.lbl_AlmResolution = new System.Windows.Forms.Label();
            this.lbl_AlmQuality = new System.Windows.Forms.Label();
            this.lbl_AlmRate = new System.Windows.Forms.Label();
            this.lbl_AlmDuration = new System.Windows.Forms.Label();
            this.lbl_AlmRecArea = new System.Windows.Forms.Label();
            this.lbl_AlarmRecording = new System.Windows.Forms.Label();
            this.lbl_NmlResolution = new System.Windows.Forms.Label();
            this.lbl_NmlQuality = new System.Windows.Forms.Label();
            this.lbl_NmlRate = new System.Windows.Forms.Label();
            this.lbl_NormalRec = new System.Windows.Forms.Label();
            this.lbl_MacAddress = new System.Windows.Forms.Label();
            this.lbl_Ssl = new System.Windows.Forms.Label();
            this.lbl_Proxy = new System.Windows.Forms.Label();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.lbl_IpAddress = new System.Windows.Forms.Label();
            this.lbl_CamTitle = new System.Windows.Forms.Label();
            this.lbl_CamNo = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lbl_vDisplayMode);
            this.panel1.Controls.Add(this.lbl_DisplayMode);
            this.panel1.Controls.Add(this.lbl_vDFFC);
            this.panel1.Controls.Add(this.lbl_DFFC);
            this.panel1.Controls.Add(this.lbl_vH264MultiPort);
            this.panel1.Controls.Add(this.lbl_H264MultiPort);
            this.panel1.Controls.Add(this.lbl_vH264MultiAddress);
            this.panel1.Controls.Add(this.lbl_H264MultiAddress);
            this.panel1.Controls.Add(this.lbl_vH264Multi);
            this.panel1.Controls.Add(this.lbl_H264Multi);
            this.panel1.Controls.Add(this.lbl_vH264UniPort);
            this.panel1.Controls.Add(this.lbl_H264UniPort);
            this.panel1.Controls.Add(this.lbl_vH264UniProtocol);
            this.panel1.Controls.Add(this.lbl_H264UniProtocol);
            this.panel1.Controls.Add(this.lbl_vH264Rate);
            this.panel1.Controls.Add(this.lbl_H264Rate);
            this.panel1.Controls.Add(this.lbl_vH264Quality);
            this.panel1.Controls.Add(this.lbl_H264Quality);
            this.panel1.Controls.Add(this.lbl_vH264Resolution);
            this.panel1.Controls.Add(this.lbl_H264Resolution);
            this.panel1.Controls.Add(this.lbl_LiveH264);
            this.panel1.Controls.Add(this.lbl_vNmlAudioPort);
            this.panel1.Controls.Add(this.lbl_NmlAudioPort);
            this.panel1.Controls.Add(this.lbl_vAlmResolution);
            this.panel1.Controls.Add(this.lbl_vAlmQuality);
            this.panel1.Controls.Add(this.lbl_vAlmRate);
            this.panel1.Controls.Add(this.lbl_vAlmDuration);
            this.panel1.Controls.Add(this.lbl_vAlmRecArea);
            this.panel1.Controls.Add(this.lbl_vNmlResolution);
            this.panel1.Controls.Add(this.lbl_vNmlQuality);
            this.panel1.Controls.Add(this.lbl_vNmlRate);
            this.panel1.Controls.Add(this.lbl_vMacAddress);
            this.panel1.Controls.Add(this.lbl_vSsl);
            this.panel1.Controls.Add(this.lbl_vProxy);
            this.panel1.Controls.Add(this.lbl_vPort);
            this.panel1.Controls.Add(this.lbl_vIpAddress);
            this.panel1.Controls.Add(this.lbl_vCamTitle);
            this.panel1.Controls.Add(this.lbl_vCamNo);
            this.panel1.Controls.Add(this.lbl_AlmResolution);
            this.panel1.Controls.Add(this.lbl_AlmQuality);
            this.panel1.Controls.Add(this.lbl_AlmRate);
            this.panel1.Controls.Add(this.lbl_AlmDuration);
            this.panel1.Controls.Add(this.lbl_AlmRecArea);
            this.panel1.Controls.Add(this.lbl_AlarmRecording);
            this.panel1.Controls.Add(this.lbl_NmlResolution);
            this.panel1.Controls.Add(this.lbl_NmlQuality);
            this.panel1.Controls.Add(this.lbl_NmlRate);
            this.panel1.Controls.Add(this.lbl_NormalRec);
            this.panel1.Controls.Add(this.lbl_MacAddress);
            this.panel1.Controls.Add(this.lbl_Ssl);
            this.panel1.Controls.Add(this.lbl_Proxy);
            this.panel1.Controls.Add(this.lbl_Port);
            this.panel1.Controls.Add(this.lbl_IpAddress);
            this.panel1.Controls.Add(this.lbl_CamTitle);
            this.panel1.Controls.Add(this.lbl_CamNo);
            this.panel1.Name = "panel1";
            // 
            // lbl_vDisplayMode
            // 
            resources.ApplyResources(this.lbl_vDisplayMode, "lbl_vDisplayMode");
            this.lbl_vDisplayMode.Name = "lbl_vDisplayMode";
            this.lbl_vDisplayMode.UseMnemonic = false;
            // 
            // lbl_DisplayMode
            // 
            resources.ApplyResources(this.lbl_DisplayMode, "lbl_DisplayMode");
            this.lbl_DisplayMode.Name = "lbl_DisplayMode";
            // 
            // lbl_vDFFC
            // 
            resources.ApplyResources(this.lbl_vDFFC, "lbl_vDFFC");
            this.lbl_vDFFC.Name = "lbl_vDFFC";
            // 
            // lbl_DFFC
            // 
            resources.ApplyResources(this.lbl_DFFC, "lbl_DFFC");
            this.lbl_DFFC.Name = "lbl_DFFC";
            // 
            // lbl_vH264MultiPort
            // 
            resources.ApplyResources(this.lbl_vH264MultiPort, "lbl_vH264MultiPort");
            this.lbl_vH264MultiPort.Name = "lbl_vH264MultiPort";
            // 
            // lbl_H264MultiPort
            // 
            resources.ApplyResources(this.lbl_H264MultiPort, "lbl_H264MultiPort");
            this.lbl_H264MultiPort.Name = "lbl_H264MultiPort";
            // 
            // lbl_vH264MultiAddress
            // 
            resources.ApplyResources(this.lbl_vH264MultiAddress, "lbl_vH264MultiAddress");
            this.lbl_vH264MultiAddress.Name = "lbl_vH264MultiAddress";
            // 
            // lbl_H264MultiAddress
            // 
            resources.ApplyResources(this.lbl_H264MultiAddress, "lbl_H264MultiAddress");
            this.lbl_H264MultiAddress.Name = "lbl_H264MultiAddress";
            // 
            // lbl_vH264Multi
            // 
            resources.ApplyResources(this.lbl_vH264Multi, "lbl_vH264Multi");
            this.lbl_vH264Multi.Name = "lbl_vH264Multi";
            // 
            // lbl_H264Multi
            // 
            resources.ApplyResources(this.lbl_H264Multi, "lbl_H264Multi");
            this.lbl_H264Multi.Name = "lbl_H264Multi";
            // 
            // lbl_vH264UniPort
            // 
            resources.ApplyResources(this.lbl_vH264UniPort, "lbl_vH264UniPort");
            this.lbl_vH264UniPort.Name = "lbl_vH264UniPort";
            // 
            // lbl_H264UniPort
            // 
            resources.ApplyResources(this.lbl_H264UniPort, "lbl_H264UniPort");
            this.lbl_H264UniPort.Name = "lbl_H264UniPort";
            // 
            // lbl_vH264UniProtocol
            // 
            resources.ApplyResources(this.lbl_vH264UniProtocol, "lbl_vH264UniProtocol");
            this.lbl_vH264UniProtocol.Name = "lbl_vH264UniProtocol";
            // 
            // lbl_H264UniProtocol
            // 
            resources.ApplyResources(this.lbl_H264UniProtocol, "lbl_H264UniProtocol");
            this.lbl_H264UniProtocol.Name = "lbl_H264UniProtocol";
            // 
            // lbl_vH264Rate
            // 
            resources.ApplyResources(this.lbl_vH264Rate, "lbl_vH264Rate");
            this.lbl_vH264Rate.Name = "lbl_vH264Rate";
            // 
            // lbl_H264Rate
            // 
            resources.ApplyResources(this.lbl_H264Rate, "lbl_H264Rate");
            this.lbl_H264Rate.Name = "lbl_H264Rate";
            // 
            // lbl_vH264Quality
            // 
            resources.ApplyResources(this.lbl_vH264Quality, "lbl_vH264Quality");
            this.lbl_vH264Quality.Name = "lbl_vH264Quality";
            // 
            // lbl_H264Quality
            // 
            resources.ApplyResources(this.lbl_H264Quality, "lbl_H264Quality");
            this.lbl_H264Quality.Name = "lbl_H264Quality";
            // 
            // lbl_vH264Resolution
            // 
            resources.ApplyResources(this.lbl_vH264Resolution, "lbl_vH264Resolution");
            this.lbl_vH264Resolution.Name = "lbl_vH264Resolution";
            // 
            // lbl_H264Resolution
            // 
            resources.ApplyResources(this.lbl_H264Resolution, "lbl_H264Resolution");
            this.lbl_H264Resolution.Name = "lbl_H264Resolution";
            // 
            // lbl_LiveH264
            // 
            resources.ApplyResources(this.lbl_LiveH264, "lbl_LiveH264");
            this.lbl_LiveH264.Name = "lbl_LiveH264";
            // 
            // lbl_vNmlAudioPort
            // 
            resources.ApplyResources(this.lbl_vNmlAudioPort, "lbl_vNmlAudioPort");
            this.lbl_vNmlAudioPort.Name = "lbl_vNmlAudioPort";
            // 
            // lbl_NmlAudioPort
            // 
            resources.ApplyResources(this.lbl_NmlAudioPort, "lbl_NmlAudioPort");
            this.lbl_NmlAudioPort.Name = "lbl_NmlAudioPort";
            // 
            // lbl_vAlmResolution
            // 
            resources.ApplyResources(this.lbl_vAlmResolution, "lbl_vAlmResolution");
            this.lbl_vAlmResolution.Name = "lbl_vAlmResolution";
            // 
            // lbl_vAlmQuality
            // 
            resources.ApplyResources(this.lbl_vAlmQuality, "lbl_vAlmQuality");
            this.lbl_vAlmQuality.Name = "lbl_vAlmQuality";
            // 
            // lbl_vAlmRate
            // 
            resources.ApplyResources(this.lbl_vAlmRate, "lbl_vAlmRate");
            this.lbl_vAlmRate.Name = "lbl_vAlmRate";
            // 
            // lbl_vAlmDuration
            // 
            resources.ApplyResources(this.lbl_vAlmDuration, "lbl_vAlmDuration");
            this.lbl_vAlmDuration.Name = "lbl_vAlmDuration";
            // 
            // lbl_vAlmRecArea
            // 
            resources.ApplyResources(this.lbl_vAlmRecArea, "lbl_vAlmRecArea");
            this.lbl_vAlmRecArea.Name = "lbl_vAlmRecArea";
            // 
            // lbl_vNmlResolution
            // 
            resources.ApplyResources(this.lbl_vNmlResolution, "lbl_vNmlResolution");
            this.lbl_vNmlResolution.Name = "lbl_vNmlResolution";
            // 
            // lbl_vNmlQuality
            // 
            resources.ApplyResources(this.lbl_vNmlQuality, "lbl_vNmlQuality");
            this.lbl_vNmlQuality.Name = "lbl_vNmlQuality";
            // 
            // lbl_vNmlRate
            // 
            resources.ApplyResources(this.lbl_vNmlRate, "lbl_vNmlRate");
            this.lbl_vNmlRate.Name = "lbl_vNmlRate";
            // 
            // lbl_vMacAddress
            // 
            resources.ApplyResources(this.lbl_vMacAddress, "lbl_vMacAddress");
            this.lbl_vMacAddress.Name = "lbl_vMacAddress";
            // 
            // lbl_vSsl
            // 
            resources.ApplyResources(this.lbl_vSsl, "lbl_vSsl");
            this.lbl_vSsl.Name = "lbl_vSsl";
            // 
            // lbl_vProxy
            // 
            resources.ApplyResources(this.lbl_vProxy, "lbl_vProxy");
            this.lbl_vProxy.Name = "lbl_vProxy";
            // 
            // lbl_vPort
            // 
            resources.ApplyResources(this.lbl_vPort, "lbl_vPort");
            this.lbl_vPort.Name = "lbl_vPort";
            // 
            // lbl_vIpAddress
            // 
            resources.ApplyResources(this.lbl_vIpAddress, "lbl_vIpAddress");
            this.lbl_vIpAddress.Name = "lbl_vIpAddress";
            // 
            // lbl_vCamTitle
            // 
            resources.ApplyResources(this.lbl_vCamTitle, "lbl_vCamTitle");
            this.lbl_vCamTitle.Name = "lbl_vCamTitle";
            this.lbl_vCamTitle.UseMnemonic = false;
            // 
            // lbl_vCamNo
            // 
            resources.ApplyResources(this.lbl_vCamNo, "lbl_vCamNo");
            this.lbl_vCamNo.Name = "lbl_vCamNo";
            // 
            // lbl_AlmResolution
            // 
            resources.ApplyResources(this.lbl_AlmResolution, "lbl_AlmResolution");
            this.lbl_AlmResolution.Name = "lbl_AlmResolution";
            // 
            // lbl_AlmQuality
            // 
            resources.ApplyResources(this.lbl_AlmQuality, "lbl_AlmQuality");
            this.lbl_AlmQuality.Name = "lbl_AlmQuality";
            // 
            // lbl_AlmRate
            // 
            resources.ApplyResources(this.lbl_AlmRate, "lbl_AlmRate");
            this.lbl_AlmRate.Name = "lbl_AlmRate";
            // 
            // lbl_AlmDuration
            // 
            resources.ApplyResources(this.lbl_AlmDuration, "lbl_AlmDuration");
            this.lbl_AlmDuration.Name = "lbl_AlmDuration";
            // 
            // lbl_AlmRecArea
            // 
            resources.ApplyResources(this.lbl_AlmRecArea, "lbl_AlmRecArea");
            this.lbl_AlmRecArea.Name = "lbl_AlmRecArea";
            // 
            // lbl_AlarmRecording
            // 
            resources.ApplyResources(this.lbl_AlarmRecording, "lbl_AlarmRecording");
            this.lbl_AlarmRecording.Name = "lbl_AlarmRecording";
            // 
            // lbl_NmlResolution
            // 
            resources.ApplyResources(this.lbl_NmlResolution, "lbl_NmlResolution");
            this.lbl_NmlResolution.Name = "lbl_NmlResolution";
            // 
            // lbl_NmlQuality
            // 
            resources.ApplyResources(this.lbl_NmlQuality, "lbl_NmlQuality");
            this.lbl_NmlQuality.Name = "lbl_NmlQuality";
            // 
            // lbl_NmlRate
            // 
            resources.ApplyResources(this.lbl_NmlRate, "lbl_NmlRate");
            this.lbl_NmlRate.Name = "lbl_NmlRate";
            // 
            // lbl_NormalRec
            // 
            resources.ApplyResources(this.lbl_NormalRec, "lbl_NormalRec");
            this.lbl_NormalRec.Name = "lbl_NormalRec";
            // 
            // lbl_MacAddress
            // 
            resources.ApplyResources(this.lbl_MacAddress, "lbl_MacAddress");
            this.lbl_MacAddress.Name = "lbl_MacAddress";
            // 
            // lbl_Ssl
            // 
            resources.ApplyResources(this.lbl_Ssl, "lbl_Ssl");
            this.lbl_Ssl.Name = "lbl_Ssl";
            // 
            // lbl_Proxy
            // 
            resources.ApplyResources(this.lbl_Proxy, "lbl_Proxy");
            this.lbl_Proxy.Name = "lbl_Proxy";
            // 
            // lbl_Port
            // 
            resources.ApplyResources(this.lbl_Port, "lbl_Port");
            this.lbl_Port.Name = "lbl_Port";
            // 
            // lbl_IpAddress
            // 
            resources.ApplyResources(this.lbl_IpAddress, "lbl_IpAddress");
            this.lbl_IpAddress.Name = "lbl_IpAddress";
            // 
            // lbl_CamTitle
            // 
            resources.ApplyResources(this.lbl_CamTitle, "lbl_CamTitle");
            this.lbl_CamTitle.Name = "lbl_CamTitle";
            // 
            // lbl_CamNo
            // 
            resources.ApplyResources(this.lbl_CamNo, "lbl_CamNo");
            this.lbl_CamNo.Name = "lbl_CamNo";
            // 
            // InformationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.panel1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformationForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
