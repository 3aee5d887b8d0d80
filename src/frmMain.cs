/*
 * Main window. It collects a Flickr user, a tint colour and opacity, a shuffle choice and an
 * interval in minutes, and keeps them in FlickrDW.ini beside the executable. A run starts from the
 * button, the tray menu or the one-minute timer. btnStartComposite_Click saves settings, checks
 * connectivity, disables the start controls and launches a clsCreateWallpaper worker, whose
 * progress events update the status bar and tray tooltip. On completion the image is saved as a
 * BMP and applied through WinAPI, then the worker is disposed and createWallpaper is set to null,
 * which the timer reads as idle. Minimising moves the form to the tray, and autostart lives in the
 * current user's Run key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using FlickrNet;
using System.ComponentModel;
using System.Threading;
using Org.Mentalis.Files;
using Microsoft.Win32;

namespace FlickrDesktop
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Non-null only from a start in btnStartComposite_Click until the completion handler
        /// disposes it; tmrUpdate_Tick starts a run only when it is null.
        /// </summary>
        private clsCreateWallpaper createWallpaper;
        /// <summary>
        /// Counts the minutes since the last run started and is reset to 0 at every start.
        /// </summary>
        private long iTimeElapsed;
        /// <summary>
        /// Set by the -m argument, which setAutostart writes into the Run entry; it is applied once
        /// in frmMain_Shown.
        /// </summary>
        private bool bStartMinimized;

        public frmMain(string[] parameters)
        {
            InitializeComponent();

            // Arguments are compared in lower case, so -M works too; any other argument is
            // ignored.
            for (int i = 0; i < parameters.Length; i++)
            {
                switch (parameters[i].ToLower())
                {
                    case "-m" : // start minimized
                        this.bStartMinimized = true;
                        break;
                }
            }
        }

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Presets are loaded before darkenImage so the first preview uses the saved colour and
            // opacity.
            loadPreset();
            this.darkenImage();
            this.mnuAutostart.Checked = getAutostart();
        }

        private void darkenImage()
        {
            //---------------------------------------------------------------
            // Opacity level and color are taken from UI
            //---------------------------------------------------------------
            System.Drawing.Color col = this.pnlColor.BackColor;
            // The trackbar range 0–25 maps to alpha 0–250 in steps of 10. For example, the default
            // 6 gives alpha 60, roughly 24% coverage.
            int opacity = this.tbOpacity.Value * 10;

            //---------------------------------------------------------------
            // Get the background image
            //---------------------------------------------------------------
            System.Drawing.Image image = this.imgList.Images[0];
            // Each call starts from the untinted sample, so moving the slider replaces the tint
            // instead of layering it.
            Graphics g = Graphics.FromImage(image);

            //---------------------------------------------------------------
            // Create the semi-transparent brush
            //---------------------------------------------------------------
            Color lightColor = Color.FromArgb(opacity, col);
            SolidBrush brush = new SolidBrush(lightColor);

            //---------------------------------------------------------------
            // Draw a rectangle covering the entire background
            // The final image is returned to the picturebox
            //---------------------------------------------------------------
            g.FillRectangle(brush, new Rectangle(0, 0, image.Width, image.Height));
            g.Dispose();
            brush.Dispose();
            // Images[0] hands out a new copy each time, so the copy shown before is released.
            Image previous = this.pbSample.Image;
            this.pbSample.Image = image;
            if (previous != null) previous.Dispose();
        }
        private void tbOpacity_Scroll(object sender, System.EventArgs e)
        {
            this.darkenImage();
        }

        private void pnlColor_DoubleClick(object sender, System.EventArgs e)
        {
            //---------------------------------------------------------------
            // Select a color using the ColorDialog
            //---------------------------------------------------------------
            cdColor.Color = pnlColor.BackColor;
            // If the dialog is cancelled the colour is kept, and the preview is still redrawn
            // below.
            if (cdColor.ShowDialog() == DialogResult.OK)
            {
                pnlColor.BackColor = cdColor.Color;
            }

            this.darkenImage();
        }

        /// <summary>
        /// Shared by the Start button, the tray menu item and tmrUpdate_Tick, which passes the
        /// timer as sender. Only that sender changes behaviour, by suppressing the no-connection
        /// message.
        /// </summary>
        private void btnStartComposite_Click(object sender, System.EventArgs e)
        {
            //---------------------------------------------------------------
            // Check for a username in the UI
            //---------------------------------------------------------------
            if (this.txtFlickrAccount.Text.Trim() == "")
            {
                MessageBox.Show("No Flickr user account specified!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //---------------------------------------------------------------
            // Save preset
            //---------------------------------------------------------------
            this.SavePreset();

            //---------------------------------------------------------------
            // Check Internet connection
            //---------------------------------------------------------------
            if (!InternetConnection.isConnected())
            {
                if(!sender.Equals(this.tmrUpdate)) // no message when func called by Timer
                    MessageBox.Show("You have to connect to the Internet before generating a new wallpaper!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            //---------------------------------------------------------------
            // Update form
            //---------------------------------------------------------------
            this.iTimeElapsed = 0;
            trayIcon.Text = "Flickr Desktop Wallpaper - Generating desktop wallpaper...";
            // The start controls stay disabled until the completion handler re-enables them, which
            // blocks a second manual run while one is active.
            btnStartGeneration.Enabled = false;
            mnuStartGeneration.Enabled = false;
            btnStopGeneration.Enabled = true;

            //---------------------------------------------------------------
            // Create composite image
            //---------------------------------------------------------------
            createWallpaper = new clsCreateWallpaper(this.txtFlickrAccount.Text, this.pnlColor.BackColor, this.tbOpacity.Value * 10);
            createWallpaper.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwWallpaperCreation_RunWorkerCompleted);
            createWallpaper.ProgressChanged += new ProgressChangedEventHandler(bwWallpaperCreation_ProgressChanged);
            createWallpaper.ShufflePhotos = this.chkShuffle.Checked;
            // ImagesCount is read only after Prepare, and it becomes the progress bar maximum: one
            // step per photo.
            createWallpaper.Prepare();
            this.sbProgressBar.Minimum = 0;
            this.sbProgressBar.Maximum = createWallpaper.ImagesCount;
            this.sbProgressBar.Value = 0;
            this.sbProgressBar.Visible = true;
            // Control returns here at once; the run ends in
            // bwWallpaperCreation_RunWorkerCompleted.
            createWallpaper.RunWorkerAsync();
        }

        /// <summary>
        /// Runs for success, failure and cancel alike. It always restores the controls and ends by
        /// disposing the worker and setting the field to null, so the timer can start another run.
        /// </summary>
        private void bwWallpaperCreation_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            btnStartGeneration.Enabled = true;
            mnuStartGeneration.Enabled = true;
            btnStopGeneration.Enabled = false;
            trayIcon.Text = "Flickr Desktop Wallpaper";

            if (!e.Cancelled)
            {   
                // An empty LastError means success; any text is treated as a failure message.
                if (this.createWallpaper.LastError.Equals(""))
                {
                    //-------------------------------------------------------
                    // Save bitmap to application directory then call API
                    // to change wallpaper
                    //-------------------------------------------------------
                    string fileName = clsUtility.extractFilePath(Application.ExecutablePath) + System.IO.Path.DirectorySeparatorChar + "flickrWallpaper.bmp";
                    // The image is written to disk first, because setWallpaper passes Windows only
                    // the path. The same file is overwritten on every run.
                    createWallpaper.DesktopWallpaper.Save(fileName, ImageFormat.Bmp);
                    WinAPI.setWallpaper(fileName);
                }
                else
                {
                    // The window is restored first so the error box is not left behind a tray-only
                    // form.
                    if (this.WindowState == FormWindowState.Minimized)
                        this.WindowState = FormWindowState.Normal;

                    MessageBox.Show("Wallpaper creation failed!\n\n" + createWallpaper.LastError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            this.sbProgressBar.Visible = false;
            createWallpaper.Dispose();
            createWallpaper = null;
        }

        private void bwWallpaperCreation_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // ProgressPercentage is used as a photo count, matching Maximum = ImagesCount. For
                // example, 3 of 20 gives the tooltip 3/20. A value above Maximum makes the setter
                // throw ArgumentOutOfRangeException, which the catch discards.
                if (this.sbProgressBar.Value < this.sbProgressBar.Maximum)
                {
                    this.sbProgressBar.Value = e.ProgressPercentage;
                    this.sbProgressBar.ToolTipText = this.sbProgressBar.Value.ToString() + '/' + this.sbProgressBar.Maximum.ToString();
                    this.trayIcon.Text = "Flickr Desktop Wallpaper - Generating wallpaper (" + this.sbProgressBar.Value.ToString() + "/" + this.sbProgressBar.Maximum.ToString() + " photos)";
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        private void btnStopGeneration_Click(object sender, EventArgs e)
        {
            // This only requests cancellation. The completion handler restores the controls, and
            // because e.Cancelled is true it skips saving the wallpaper. The button is enabled
            // only during a run, so createWallpaper is set here.
            createWallpaper.CancelAsync();
            btnStopGeneration.Enabled = false;
        }

        private void loadPreset()
        {
            // Settings are kept in section FlickrDW of FlickrDW.ini in the executable's directory.
            // Missing keys fall back to opacity 6, DimGray, shuffle on and frequency 0, which
            // means no automatic runs.
            Org.Mentalis.Files.IniReader iniFile = new IniReader(clsUtility.extractFilePath(Application.ExecutablePath) + System.IO.Path.DirectorySeparatorChar + "FlickrDW.ini");
            iniFile.Section = "FlickrDW";
            this.txtFlickrAccount.Text = iniFile.ReadString("Username");
            this.tbOpacity.Value = iniFile.ReadInteger("Opacity", 6);
            this.pnlColor.BackColor = Color.FromArgb(iniFile.ReadInteger("Color", Color.DimGray.ToArgb()));
            this.chkShuffle.Checked = iniFile.ReadBoolean("ShufflePhotos", true);
            // txtFrequency accepts only 0–480 and tbOpacity only 0–25, so stored values must lie
            // within those ranges.
            this.txtFrequency.Value = iniFile.ReadInteger("CycleFrequency", 0);
        }

        private void SavePreset()
        {
            // Called before every generation and when closing, so the file holds the values last
            // used.
            Org.Mentalis.Files.IniReader iniFile = new IniReader(clsUtility.extractFilePath(Application.ExecutablePath) + System.IO.Path.DirectorySeparatorChar + "FlickrDW.ini");
            iniFile.Section = "FlickrDW";
            iniFile.Write("Username", this.txtFlickrAccount.Text);
            iniFile.Write("Opacity", this.tbOpacity.Value);
            iniFile.Write("Color", this.pnlColor.BackColor.ToArgb());
            iniFile.Write("ShufflePhotos", this.chkShuffle.Checked);
            iniFile.Write("CycleFrequency", Convert.ToInt16(this.txtFrequency.Value));
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout();
            // ShowDialog does not dispose the form, so it is disposed here once the dialog closes.
            f.ShowDialog();
            f.Dispose();
        }

        private void trayIcon_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Wired to the tray icon's MouseDoubleClick. A left double-click toggles between minimised
        /// and normal, and frmMain_Resize then moves the window between the tray and the taskbar.
        /// </summary>
        private void trayIcon_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.WindowState == FormWindowState.Minimized)
                    this.WindowState = FormWindowState.Normal;
                else
                    this.WindowState = FormWindowState.Minimized;
            }
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Minimised means tray only: the icon appears and the taskbar button disappears. Any
            // other state reverses this.
            if (this.WindowState == FormWindowState.Minimized)
            {
                trayIcon.Visible = true;
                this.ShowInTaskbar = false;
            }
            else
            {
                trayIcon.Visible = false;
                this.ShowInTaskbar = true;
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save configuration
            this.SavePreset();
        }

        #region Schedule methods
        private void txtFrequency_ValueChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The interval is 60000 ms, so iTimeElapsed counts minutes. With a frequency of 30, a run
        /// starts on the 30th tick after the last start.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            // if frequency = 0 then no auto generation
            if (this.txtFrequency.Value == 0)
                return;

            this.iTimeElapsed++;

            // if timer reaches configured freq. AND no composite is already running 
            if (this.iTimeElapsed >= this.txtFrequency.Value && this.createWallpaper == null)
            {
                // reset counter
                this.iTimeElapsed = 0;

                // init creation
                this.btnStartComposite_Click(sender, e);
            }
        }
        #endregion

        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            // Application.Exit raises FormClosing, so the settings are saved on this path too.
            Application.Exit();
        }

        #region Autostart methods
        private bool getAutostart()
        {
            bool bAutostart = false;

            RegistryKey key = Registry.CurrentUser;
            key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            // Autostart counts as on whenever the value exists, whatever command it holds.
            if (key.GetValue("Flickr Desktop Wallpaper") != null)
            {
                bAutostart = true;
            }
            key.Close();

            return bAutostart;
        }

        private void setAutostart(bool bValue)
        {
            RegistryKey key = Registry.CurrentUser;
            key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            if (bValue)
            {
                // The path is quoted so spaces in it survive, and -m makes a login start
                // minimised.
                key.SetValue("Flickr Desktop Wallpaper", "\"" + Application.ExecutablePath + "\" -m", RegistryValueKind.String);
            }
            else
            {
                // The existence check matters because DeleteValue throws when the named value is
                // absent.
                if(key.GetValue("Flickr Desktop Wallpaper") != null)
                    key.DeleteValue("Flickr Desktop Wallpaper");
            }
            key.Close();
        }

        private void mnuAutostart_Click(object sender, EventArgs e)
        {
            // CheckOnClick is not set, so the check is flipped here and the new state is written
            // to the registry.
            this.mnuAutostart.Checked = !this.mnuAutostart.Checked;
            this.setAutostart(this.mnuAutostart.Checked);
        }

        private void mnuAutostart_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// Minimising here also raises frmMain_Resize, which hides the window to the tray.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // deferred until the window is up: Mono undoes a state set while Shown is raised
            if (this.bStartMinimized)
                this.BeginInvoke((MethodInvoker)delegate { this.WindowState = FormWindowState.Minimized; });
        }
    }
}
