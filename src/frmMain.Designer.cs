namespace FlickrDesktop
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnStartGeneration;
        private System.Windows.Forms.TrackBar tbOpacity;
        private System.Windows.Forms.Label lblOpacity;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlColor;
        private System.Windows.Forms.ColorDialog cdColor;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.PictureBox pbSample;
        private System.Windows.Forms.GroupBox grpFlickrAccount;
        private System.Windows.Forms.TextBox txtFlickrAccount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imgList;
        private System.ComponentModel.BackgroundWorker bwWallpaperCreation;
        private System.Windows.Forms.StatusStrip SB;
        private System.Windows.Forms.ToolStripProgressBar sbProgressBar;
        private System.Windows.Forms.Button btnStopGeneration;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.CheckBox chkShuffle;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown txtFrequency;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.Timer tmrUpdate;
        private System.Windows.Forms.ContextMenuStrip mnuTray;
        private System.Windows.Forms.ToolStripMenuItem mnuStartGeneration;
        private System.Windows.Forms.ToolStripMenuItem mnuAutostart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnStartGeneration = new System.Windows.Forms.Button();
            this.tbOpacity = new System.Windows.Forms.TrackBar();
            this.lblOpacity = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pbSample = new System.Windows.Forms.PictureBox();
            this.lblColor = new System.Windows.Forms.Label();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.cdColor = new System.Windows.Forms.ColorDialog();
            this.grpFlickrAccount = new System.Windows.Forms.GroupBox();
            this.chkShuffle = new System.Windows.Forms.CheckBox();
            this.txtFlickrAccount = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.bwWallpaperCreation = new System.ComponentModel.BackgroundWorker();
            this.SB = new System.Windows.Forms.StatusStrip();
            this.sbProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.btnStopGeneration = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtFrequency = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.mnuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuStartGeneration = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAutostart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSample)).BeginInit();
            this.grpFlickrAccount.SuspendLayout();
            this.SB.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrequency)).BeginInit();
            this.mnuTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartGeneration
            // 
            this.btnStartGeneration.Image = ((System.Drawing.Image)(resources.GetObject("btnStartGeneration.Image")));
            this.btnStartGeneration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartGeneration.Location = new System.Drawing.Point(12, 229);
            this.btnStartGeneration.Name = "btnStartGeneration";
            this.btnStartGeneration.Size = new System.Drawing.Size(108, 25);
            this.btnStartGeneration.TabIndex = 3;
            this.btnStartGeneration.Text = "Start Generation";
            this.btnStartGeneration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStartGeneration.UseVisualStyleBackColor = true;
            this.btnStartGeneration.Click += new System.EventHandler(this.btnStartComposite_Click);
            // 
            // tbOpacity
            // 
            this.tbOpacity.AutoSize = false;
            this.tbOpacity.LargeChange = 2;
            this.tbOpacity.Location = new System.Drawing.Point(6, 39);
            this.tbOpacity.Maximum = 25;
            this.tbOpacity.Name = "tbOpacity";
            this.tbOpacity.Size = new System.Drawing.Size(149, 36);
            this.tbOpacity.TabIndex = 1;
            this.tbOpacity.Scroll += new System.EventHandler(this.tbOpacity_Scroll);
            // 
            // lblOpacity
            // 
            this.lblOpacity.AutoSize = true;
            this.lblOpacity.Location = new System.Drawing.Point(63, 23);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(43, 13);
            this.lblOpacity.TabIndex = 2;
            this.lblOpacity.Text = "Opacity";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pbSample);
            this.groupBox1.Controls.Add(this.lblColor);
            this.groupBox1.Controls.Add(this.pnlColor);
            this.groupBox1.Controls.Add(this.tbOpacity);
            this.groupBox1.Controls.Add(this.lblOpacity);
            this.groupBox1.Location = new System.Drawing.Point(14, 89);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 91);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Darken the images";
            // 
            // pbSample
            // 
            this.pbSample.InitialImage = null;
            this.pbSample.Location = new System.Drawing.Point(217, 10);
            this.pbSample.Name = "pbSample";
            this.pbSample.Size = new System.Drawing.Size(75, 75);
            this.pbSample.TabIndex = 5;
            this.pbSample.TabStop = false;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(168, 23);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(31, 13);
            this.lblColor.TabIndex = 4;
            this.lblColor.Text = "Color";
            // 
            // pnlColor
            // 
            this.pnlColor.BackColor = System.Drawing.Color.DimGray;
            this.pnlColor.Location = new System.Drawing.Point(171, 39);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(27, 26);
            this.pnlColor.TabIndex = 3;
            this.pnlColor.DoubleClick += new System.EventHandler(this.pnlColor_DoubleClick);
            // 
            // grpFlickrAccount
            // 
            this.grpFlickrAccount.Controls.Add(this.chkShuffle);
            this.grpFlickrAccount.Controls.Add(this.txtFlickrAccount);
            this.grpFlickrAccount.Controls.Add(this.label1);
            this.grpFlickrAccount.Location = new System.Drawing.Point(14, 12);
            this.grpFlickrAccount.Name = "grpFlickrAccount";
            this.grpFlickrAccount.Size = new System.Drawing.Size(304, 71);
            this.grpFlickrAccount.TabIndex = 0;
            this.grpFlickrAccount.TabStop = false;
            this.grpFlickrAccount.Text = "Flickr Account";
            // 
            // chkShuffle
            // 
            this.chkShuffle.AutoSize = true;
            this.chkShuffle.Location = new System.Drawing.Point(71, 48);
            this.chkShuffle.Name = "chkShuffle";
            this.chkShuffle.Size = new System.Drawing.Size(94, 17);
            this.chkShuffle.TabIndex = 2;
            this.chkShuffle.Text = "Shuffle photos";
            this.chkShuffle.UseVisualStyleBackColor = true;
            // 
            // txtFlickrAccount
            // 
            this.txtFlickrAccount.Location = new System.Drawing.Point(71, 16);
            this.txtFlickrAccount.Name = "txtFlickrAccount";
            this.txtFlickrAccount.Size = new System.Drawing.Size(221, 20);
            this.txtFlickrAccount.TabIndex = 1;
            this.txtFlickrAccount.Text = "sampleuser";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Flickr user:";
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "sample.jpg");
            // 
            // bwWallpaperCreation
            // 
            this.bwWallpaperCreation.WorkerReportsProgress = true;
            this.bwWallpaperCreation.WorkerSupportsCancellation = true;
            this.bwWallpaperCreation.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwWallpaperCreation_RunWorkerCompleted);
            this.bwWallpaperCreation.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwWallpaperCreation_ProgressChanged);
            // 
            // SB
            // 
            this.SB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbProgressBar});
            this.SB.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.SB.Location = new System.Drawing.Point(0, 259);
            this.SB.Name = "SB";
            this.SB.ShowItemToolTips = true;
            this.SB.Size = new System.Drawing.Size(330, 22);
            this.SB.TabIndex = 5;
            this.SB.Text = "statusStrip1";
            // 
            // sbProgressBar
            // 
            this.sbProgressBar.AutoToolTip = true;
            this.sbProgressBar.Name = "sbProgressBar";
            this.sbProgressBar.Size = new System.Drawing.Size(200, 16);
            this.sbProgressBar.Visible = false;
            // 
            // btnStopGeneration
            // 
            this.btnStopGeneration.Enabled = false;
            this.btnStopGeneration.Image = ((System.Drawing.Image)(resources.GetObject("btnStopGeneration.Image")));
            this.btnStopGeneration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopGeneration.Location = new System.Drawing.Point(126, 229);
            this.btnStopGeneration.Name = "btnStopGeneration";
            this.btnStopGeneration.Size = new System.Drawing.Size(106, 25);
            this.btnStopGeneration.TabIndex = 4;
            this.btnStopGeneration.Text = "Stop Generation";
            this.btnStopGeneration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStopGeneration.UseVisualStyleBackColor = true;
            this.btnStopGeneration.Click += new System.EventHandler(this.btnStopGeneration_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Location = new System.Drawing.Point(289, 229);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(29, 25);
            this.btnAbout.TabIndex = 5;
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtFrequency);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(14, 184);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(304, 39);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schedule";
            // 
            // txtFrequency
            // 
            this.txtFrequency.BackColor = System.Drawing.Color.White;
            this.txtFrequency.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.txtFrequency.Location = new System.Drawing.Point(225, 13);
            this.txtFrequency.Maximum = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.ReadOnly = true;
            this.txtFrequency.Size = new System.Drawing.Size(44, 20);
            this.txtFrequency.TabIndex = 4;
            this.txtFrequency.ValueChanged += new System.EventHandler(this.txtFrequency_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(206, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Create a new wallpaper every (in minutes):";
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.mnuTray;
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "Flickr Desktop Wallpaper";
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_Click);
            // 
            // mnuTray
            // 
            this.mnuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStartGeneration,
            this.mnuAutostart,
            this.toolStripSeparator1,
            this.mnuExit});
            this.mnuTray.Name = "mnuTray";
            this.mnuTray.Size = new System.Drawing.Size(212, 76);
            // 
            // mnuStartGeneration
            // 
            this.mnuStartGeneration.Image = ((System.Drawing.Image)(resources.GetObject("mnuStartGeneration.Image")));
            this.mnuStartGeneration.Name = "mnuStartGeneration";
            this.mnuStartGeneration.Size = new System.Drawing.Size(211, 22);
            this.mnuStartGeneration.Text = "Generate a new wallpaper";
            this.mnuStartGeneration.Click += new System.EventHandler(this.btnStartComposite_Click);
            // 
            // mnuAutostart
            // 
            this.mnuAutostart.Name = "mnuAutostart";
            this.mnuAutostart.Size = new System.Drawing.Size(211, 22);
            this.mnuAutostart.Text = "Start with Windows";
            this.mnuAutostart.CheckedChanged += new System.EventHandler(this.mnuAutostart_CheckedChanged);
            this.mnuAutostart.Click += new System.EventHandler(this.mnuAutostart_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(208, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(211, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Enabled = true;
            this.tmrUpdate.Interval = 60000;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 281);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.SB);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.grpFlickrAccount);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnStopGeneration);
            this.Controls.Add(this.btnStartGeneration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flickr Desktop Wallpaper";
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSample)).EndInit();
            this.grpFlickrAccount.ResumeLayout(false);
            this.grpFlickrAccount.PerformLayout();
            this.SB.ResumeLayout(false);
            this.SB.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrequency)).EndInit();
            this.mnuTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
