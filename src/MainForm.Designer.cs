namespace WifiC4Config
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnReadDict = new System.Windows.Forms.Button();
            this.btnWriteDict = new System.Windows.Forms.Button();
            this.btnReadStoreData = new System.Windows.Forms.Button();
            this.btnClearStoreData = new System.Windows.Forms.Button();
            this.btnTiming = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.pnlDicts = new System.Windows.Forms.FlowLayoutPanel();
            this.lstStoreData = new System.Windows.Forms.ListBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnReadDict
            // 
            this.btnReadDict.Location = new System.Drawing.Point(12, 12);
            this.btnReadDict.Name = "btnReadDict";
            this.btnReadDict.Size = new System.Drawing.Size(95, 25);
            this.btnReadDict.TabIndex = 0;
            this.btnReadDict.Text = "读取参数";
            this.btnReadDict.UseVisualStyleBackColor = true;
            this.btnReadDict.Click += new System.EventHandler(this.btnReadDict_Click);
            // 
            // btnWriteDict
            // 
            this.btnWriteDict.Location = new System.Drawing.Point(117, 12);
            this.btnWriteDict.Name = "btnWriteDict";
            this.btnWriteDict.Size = new System.Drawing.Size(95, 25);
            this.btnWriteDict.TabIndex = 1;
            this.btnWriteDict.Text = "写入参数";
            this.btnWriteDict.UseVisualStyleBackColor = true;
            this.btnWriteDict.Click += new System.EventHandler(this.btnWriteDict_Click);
            // 
            // btnReadStoreData
            // 
            this.btnReadStoreData.Location = new System.Drawing.Point(222, 12);
            this.btnReadStoreData.Name = "btnReadStoreData";
            this.btnReadStoreData.Size = new System.Drawing.Size(95, 25);
            this.btnReadStoreData.TabIndex = 2;
            this.btnReadStoreData.Text = "读取存储数据";
            this.btnReadStoreData.UseVisualStyleBackColor = true;
            this.btnReadStoreData.Click += new System.EventHandler(this.btnReadStoreData_Click);
            // 
            // btnClearStoreData
            // 
            this.btnClearStoreData.Location = new System.Drawing.Point(327, 12);
            this.btnClearStoreData.Name = "btnClearStoreData";
            this.btnClearStoreData.Size = new System.Drawing.Size(95, 25);
            this.btnClearStoreData.TabIndex = 3;
            this.btnClearStoreData.Text = "清除存储数据";
            this.btnClearStoreData.UseVisualStyleBackColor = true;
            this.btnClearStoreData.Click += new System.EventHandler(this.btnClearStoreData_Click);
            // 
            // btnTiming
            // 
            this.btnTiming.Location = new System.Drawing.Point(432, 12);
            this.btnTiming.Name = "btnTiming";
            this.btnTiming.Size = new System.Drawing.Size(95, 25);
            this.btnTiming.TabIndex = 4;
            this.btnTiming.Text = "校时";
            this.btnTiming.UseVisualStyleBackColor = true;
            this.btnTiming.Click += new System.EventHandler(this.btnTiming_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.Location = new System.Drawing.Point(537, 12);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(95, 25);
            this.btnRestart.TabIndex = 5;
            this.btnRestart.Text = "重启设备";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // pnlDicts
            // 
            this.pnlDicts.AutoScroll = true;
            this.pnlDicts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDicts.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlDicts.Location = new System.Drawing.Point(12, 46);
            this.pnlDicts.Name = "pnlDicts";
            this.pnlDicts.Size = new System.Drawing.Size(660, 220);
            this.pnlDicts.TabIndex = 6;
            this.pnlDicts.WrapContents = false;
            // 
            // lstStoreData
            // 
            this.lstStoreData.FormattingEnabled = true;
            this.lstStoreData.ItemHeight = 12;
            this.lstStoreData.Location = new System.Drawing.Point(12, 276);
            this.lstStoreData.Name = "lstStoreData";
            this.lstStoreData.Size = new System.Drawing.Size(660, 148);
            this.lstStoreData.TabIndex = 7;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 432);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(660, 12);
            this.lbStatus.TabIndex = 8;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 453);
            this.Controls.Add(this.btnReadDict);
            this.Controls.Add(this.btnWriteDict);
            this.Controls.Add(this.btnReadStoreData);
            this.Controls.Add(this.btnClearStoreData);
            this.Controls.Add(this.btnTiming);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.pnlDicts);
            this.Controls.Add(this.lstStoreData);
            this.Controls.Add(this.lbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WiFi C4 配置工具";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnReadDict;
        private System.Windows.Forms.Button btnWriteDict;
        private System.Windows.Forms.Button btnReadStoreData;
        private System.Windows.Forms.Button btnClearStoreData;
        private System.Windows.Forms.Button btnTiming;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.FlowLayoutPanel pnlDicts;
        private System.Windows.Forms.ListBox lstStoreData;
        private System.Windows.Forms.Label lbStatus;
    }
}
