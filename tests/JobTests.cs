/*
 * Drives frmMain end to end through its real controls. A static constructor writes a library of
 * generated PNG photos to a temporary folder, points FLICKR_PHOTOS at it, and starts one STA
 * thread that runs queued jobs for the whole test run. Each test hands withForm a job, which runs
 * on that thread inside Application.Run once the window is shown, and reaches private controls and
 * handlers through field and raise. Long work is waited out with pump. Modal dialogs are answered
 * from inside their own loops by the timer onDialog starts, and withForm stops that timer and any
 * running generation once the job ends.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlickrDesktop.Tests
{
    /// <summary>
    /// Each job as a user starts it: frmMain runs in Application.Run on one UI thread set up as
    /// Program.Main sets it up, and the job starts once the window is shown.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Per-user autostart key. withForm creates it before each form, and the autostart tests
        /// read and write the program's value under it.
        /// </summary>
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        static readonly string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// The settings file and the wallpaper both sit beside the executable, so tests delete them
        /// first to see only what their own run writes.
        /// </summary>
        static readonly string iniFile = Path.Combine(exeFolder, "FlickrDW.ini");
        static readonly string wallpaperFile = Path.Combine(exeFolder, "flickrWallpaper.bmp");
        /// <summary>
        /// Set by the Resize handler that withForm adds, once the tray icon shows and the window
        /// has left the taskbar; tests poll it with pump.
        /// </summary>
        static bool wentToTray;
        /// <summary>
        /// Timer of the latest onDialog call, kept so withForm can stop it when a job ends without
        /// the expected dialog.
        /// </summary>
        static System.Windows.Forms.Timer dialogWatch;
        /// <summary>
        /// Work queue for the single UI thread; every form and control the tests touch is created
        /// and used on that thread.
        /// </summary>
        static readonly BlockingCollection<Action> uiJobs = new BlockingCollection<Action>();
        /// <summary>
        /// The process id in the folder name keeps separate test runs from sharing one library.
        /// </summary>
        static readonly string library = Path.Combine(Path.GetTempPath(), "flickr-photos-" + Process.GetCurrentProcess().Id);

        static JobTests()
        {
            // The user "alice": a 240x180 photo whose centre square is red inside a green border,
            // 99 photos under 150 px, and on the second page of 100 a blue photo. "carol" has one
            // photo under 150 px, "dave" none.
            Directory.CreateDirectory(Path.Combine(library, "alice"));
            // The 150-px red square lands at (45, 15), the centre of the 240x180 photo, so a
            // centred 150-px crop shows only red.
            savePhoto("p000.png", 240, 180, Color.Green, Color.Red);
            // Zero-padded names make the ordinal sort in PhotosSearch put p000 first, p001 to p099
            // next, and p100 as the 101st file, which is the first file of page two at 100 per
            // page.
            for (int i = 1; i < 100; i++)
                savePhoto("p" + i.ToString("000") + ".png", 10, 10, Color.Yellow, Color.Yellow);
            savePhoto("p100.png", 150, 150, Color.Blue, Color.Blue);
            Directory.CreateDirectory(Path.Combine(library, "carol"));
            // carol's only photo is one of the 10x10 yellow ones, so she has photos but none
            // usable.
            File.Copy(Path.Combine(library, "alice", "p001.png"), Path.Combine(library, "carol", "p001.png"));
            Directory.CreateDirectory(Path.Combine(library, "dave"));
            // Flickr.PhotosSearch and PeopleFindByUsername look users up as subfolders of this
            // folder.
            Environment.SetEnvironmentVariable("FLICKR_PHOTOS", library);

            // Created once, so one thread serves every test; Application.Run returns between tests
            // while the loop keeps taking jobs.
            Thread ui = new Thread(() =>
            {
                // as Program.Main sets the program up
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Installed before any form exists, so code on this thread that captures the
                // current context posts back to it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action job in uiJobs.GetConsumingEnumerable())
                    job();
            });
            // A background thread never keeps the test process alive, even though
            // GetConsumingEnumerable waits forever for more jobs.
            ui.IsBackground = true;
            // WinForms controls and dialogs need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Paints the border colour over the whole image, then a 150x150 centre square. For images
        /// under 150 px the offset is negative and the square covers everything; for example, 10x10
        /// gives (-70, -70). It always writes into alice's folder.
        /// </summary>
        static void savePhoto(string name, int width, int height, Color border, Color centre)
        {
            using (Bitmap b = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(border);
                g.FillRectangle(new SolidBrush(centre), (width - 150) / 2, (height - 150) / 2, 150, 150);
                b.Save(Path.Combine(library, "alice", name), ImageFormat.Png);
            }
        }

        /// <summary>Runs a job on the one UI thread with a fresh frmMain, as the host has the Run key.</summary>
        static void withForm(Action<frmMain> job, params string[] parameters)
        {
            // Set on the UI thread and read here only after done is set, which orders the write
            // before the read.
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            uiJobs.Add(() =>
            {
                try
                {
                    // Ensures the Run key exists before the form is built.
                    Registry.CurrentUser.CreateSubKey(RunKey).Close();
                    using (frmMain form = new frmMain(parameters))
                    {
                        // the job starts once the window is up, inside the program's own message loop
                        form.Shown += (s, e) => form.BeginInvoke((MethodInvoker)delegate
                        {
                            try
                            {
                                try
                                {
                                    job(form);
                                }
                                finally
                                {
                                    // leave no generation or dialog watch running behind the test, also when it failed
                                    if (dialogWatch != null)
                                        dialogWatch.Stop();
                                    // A running generation is stopped and waited out, so the next
                                    // form starts with none in progress.
                                    if (field<object>(form, "createWallpaper") != null)
                                    {
                                        field<Button>(form, "btnStopGeneration").PerformClick();
                                        pump(() => field<object>(form, "createWallpaper") == null);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Kept rather than thrown, since an exception here would escape
                                // into the message loop; the Close below still ends
                                // Application.Run.
                                error = ex;
                            }
                            // Closing ends Application.Run, and the settings test relies on this
                            // close to save the values.
                            form.Close();
                        });
                        // Mono may report the window as Normal again once it has gone to the tray, so
                        // the tray is watched at each resize, after the program's own handler
                        wentToTray = false;
                        form.Resize += (s, e) => wentToTray |= field<NotifyIcon>(form, "trayIcon").Visible && !form.ShowInTaskbar;
                        // Blocks until the form closes; the job runs inside this loop.
                        Application.Run(form);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            // The test thread waits for the whole job, including the form's close.
            done.WaitOne();
            // Rethrown on the test thread with the original as the inner exception, so xUnit
            // reports the failure.
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Handles the UI thread's queued messages every 10 ms until the condition holds, and fails
        /// the test after 60 s. The do-while always makes one pass before checking, and the final
        /// DoEvents handles messages posted by the change that made the condition true. It must be
        /// called on the UI thread.
        /// </summary>
        static void pump(Func<bool> until)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
            } while (!until());
            Application.DoEvents();
        }

        static T field<T>(object o, string name)
        {
            // Reads a private instance field declared on the object's runtime type; with a wrong
            // name GetField returns null and this call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Invokes a non-public On method to raise its event as user input would. Such methods are
        /// often declared on a base class, so the loop climbs base types and DeclaredOnly picks the
        /// most derived declaration.
        /// </summary>
        static void raise(object o, string method, EventArgs e)
        {
            Type type = o.GetType();
            MethodInfo m = null;
            // If no type declares the method, type becomes null after object and the next lookup
            // throws.
            while (m == null)
            {
                m = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                type = type.BaseType;
            }
            m.Invoke(o, new object[] { e });
        }

        /// <summary>Calls answer with the next dialog that opens over frmMain, and gives its text.</summary>
        static Func<string> onDialog(Action<Form> answer)
        {
            string text = null;
            // A WinForms timer ticks on the UI thread even while a modal dialog runs its own loop,
            // so the answer is given from inside ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            dialogWatch = timer;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // The first open form other than frmMain is taken as the dialog, and the timer
                    // stops so it is answered only once.
                    if (f is frmMain) continue;
                    timer.Stop();
                    text = f.Text;
                    // Each private string field of the dialog's own class is appended after the
                    // title with '|', so checks with Contains can match the heading or the message
                    // body.
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (fi.FieldType == typeof(string))
                            text += "|" + fi.GetValue(f);
                    answer(f);
                    return;
                }
            };
            timer.Start();
            // The getter returns null until a dialog has been seen; tests poll on that.
            return () => text;
        }

        /// <summary>
        /// Shuffle is cleared so photos keep their search order, which the grid test's pixel checks
        /// rely on. The menu item and the button both start a run.
        /// </summary>
        static void startGeneration(frmMain form, string user, string menuOrButton)
        {
            field<TextBox>(form, "txtFlickrAccount").Text = user;
            field<CheckBox>(form, "chkShuffle").Checked = false;
            if (menuOrButton == "menu")
                field<ToolStripMenuItem>(form, "mnuStartGeneration").PerformClick();
            else
                field<Button>(form, "btnStartGeneration").PerformClick();
        }

        /// <summary>
        /// Compares RGB only, allowing 3 per channel for rounding in the blend; alpha is ignored.
        /// </summary>
        static void assertColor(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) <= 3 && Math.Abs(expected.G - actual.G) <= 3 && Math.Abs(expected.B - actual.B) <= 3,
                "expected " + expected + ", got " + actual);
        }

        [Fact]
        public void StartOpensTheWindowWithThePreviewAndTheAutostartTick()
        {
            // Any value under this name must tick the autostart item at start; its content is not
            // checked.
            Registry.CurrentUser.CreateSubKey(RunKey).SetValue("Flickr Desktop Wallpaper", "x");
            try
            {
                withForm(form =>
                {
                    Assert.Equal(FormWindowState.Normal, form.WindowState);
                    Assert.NotNull(field<PictureBox>(form, "pbSample").Image);
                    Assert.True(field<ToolStripMenuItem>(form, "mnuAutostart").Checked);
                    Assert.False(field<NotifyIcon>(form, "trayIcon").Visible);

                    // a double-click on the tray icon minimizes the window into the tray
                    raise(field<NotifyIcon>(form, "trayIcon"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                    // wentToTray turns true through the Resize handler once the icon shows and the
                    // taskbar entry goes.
                    pump(() => wentToTray);
                });
            }
            finally
            {
                // Removes the value so later tests start without autostart.
                Registry.CurrentUser.OpenSubKey(RunKey, true).DeleteValue("Flickr Desktop Wallpaper");
            }
        }

        [Fact]
        public void ASecondStartExitsWhileOneRuns()
        {
            // The launch script sits four folders above the test assembly's folder.
            string start = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(JobTests).Assembly.Location), "../../../../stubs/start.sh"));
            using (Process first = Process.Start(start))
            {
                // Gives the first instance time to start before the second is launched.
                Thread.Sleep(3000);
                Assert.False(first.HasExited);
                using (Process second = Process.Start(start))
                    Assert.True(second.WaitForExit(10000));
                Assert.False(first.HasExited);
                first.Kill();
            }
        }

        [Fact]
        public void StartMinimizedShowsOnlyTheTrayIcon()
        {
            withForm(form =>
            {
                // Nothing is clicked: the -m argument alone must bring the window to the tray.
                pump(() => wentToTray);
            }, "-m");
        }

        [Fact]
        public void PreviewIsDarkenedByTheOpacityAndTheChosenColour()
        {
            withForm(form =>
            {
                PictureBox sample = field<PictureBox>(form, "pbSample");
                TrackBar opacity = field<TrackBar>(form, "tbOpacity");
                // The same preview pixel is sampled before and after each change.
                Color before = ((Bitmap)sample.Image).GetPixel(37, 37);

                opacity.Value = 20;
                // Setting Value does not run the program's scroll handler; raising OnScroll does,
                // as a drag would.
                raise(opacity, "OnScroll", EventArgs.Empty);
                Color darker = ((Bitmap)sample.Image).GetPixel(37, 37);
                Assert.True(darker.R < before.R, before + " then " + darker);

                // Armed before the double-click, because the colour dialog is modal and the click
                // does not return until the timer answers it.
                onDialog(dialog =>
                {
                    field<ColorDialog>(form, "cdColor").Color = Color.Red;
                    // Setting DialogResult on a modal form closes it with OK, so the program takes
                    // the colour set on cdColor.
                    dialog.DialogResult = DialogResult.OK;
                });
                raise(field<Panel>(form, "pnlColor"), "OnDoubleClick", EventArgs.Empty);
                Color red = ((Bitmap)sample.Image).GetPixel(37, 37);
                Assert.Equal(Color.Red.ToArgb(), field<Panel>(form, "pnlColor").BackColor.ToArgb());
                // A red tint lifts red above green and blue, which stay equal.
                Assert.True(red.R > red.G && red.G == red.B, "" + red);
            });
        }

        [Fact]
        public void GenerateLaysTheCroppedPhotosOfAllPagesInADarkenedGridAndSavesIt()
        {
            // Deleted first so the size check reads this run's file.
            File.Delete(wallpaperFile);
            withForm(form =>
            {
                ToolStripProgressBar progress = field<ToolStripProgressBar>(form, "sbProgressBar");
                field<TrackBar>(form, "tbOpacity").Value = 5;
                field<Panel>(form, "pnlColor").BackColor = Color.Black;
                startGeneration(form, "alice", "button");
                // Start disables its button at once, before any photo is fetched.
                Assert.False(field<Button>(form, "btnStartGeneration").Enabled);
                Assert.True(progress.Maximum > 1);
                // Generation runs in the background; the test treats the cleared createWallpaper
                // field as its end.
                pump(() => field<object>(form, "createWallpaper") == null);
                Assert.Equal(progress.Maximum, progress.Value);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, new Bitmap(wallpaperFile).Size);
            });
            using (Bitmap wallpaper = new Bitmap(wallpaperFile))
            {
                // opacity 5 paints black at alpha 50 over the photos; small photos take no cell
                Color red = Color.FromArgb(205, 0, 0), blue = Color.FromArgb(0, 0, 205);
                // 205 is 255 scaled by (255 - 50) / 255.
                assertColor(red, wallpaper.GetPixel(2, 2));
                // Both corners of the first 150-px cell are red, so the 240x180 photo is cropped
                // to its centre square.
                assertColor(red, wallpaper.GetPixel(147, 147));
                // Cells are 150 px wide. The second holds the blue p100 from page two, because the
                // 99 small photos are skipped.
                assertColor(blue, wallpaper.GetPixel(152, 2));
                // The third cell is red again: the two usable photos repeat to fill the grid.
                assertColor(red, wallpaper.GetPixel(302, 2));
                // the grid fills the last row too where the screen is a whole number of tiles wide
                // (the test screen, 1200x900)
                int corner = wallpaper.GetPixel(wallpaper.Width - 1, wallpaper.Height - 1).ToArgb();
                // The bottom-right pixel matches one of the two photos, not an empty background.
                Assert.True(corner == wallpaper.GetPixel(2, 2).ToArgb() || corner == wallpaper.GetPixel(152, 2).ToArgb());
            }
        }

        [Fact]
        public void GenerateRefusesAnEmptyUserAndReportsAnUnknownOneOrOneWithoutUsablePhotos()
        {
            withForm(form =>
            {
                // A blank account is answered synchronously inside the click, so the text is there
                // without pumping.
                Func<string> message = onDialog(dialog => dialog.Close());
                startGeneration(form, " ", "button");
                Assert.Contains("No Flickr user account specified!", message());
                // No generation starts for a blank name.
                Assert.Null(field<object>(form, "createWallpaper"));

                message = onDialog(dialog => dialog.Close());
                startGeneration(form, "nobody", "button");
                // An unknown user fails in the background, so the message arrives later and is
                // polled for.
                pump(() => message() != null);
                Assert.Contains("Wallpaper creation failed!", message());
                Assert.Contains("Flickr user nobody not found!", message());

                // a user whose photos are all under 150 px, or who has none, ends in a failure message
                message = onDialog(dialog => dialog.Close());
                startGeneration(form, "carol", "button");
                pump(() => message() != null);
                Assert.Contains("No photo could be downloaded, or none is at least 150 pixels on each side!", message());
                // Waits for carol's run to end before the next start.
                pump(() => field<object>(form, "createWallpaper") == null);

                message = onDialog(dialog => dialog.Close());
                startGeneration(form, "dave", "button");
                pump(() => message() != null);
                Assert.Contains("Flickr user dave has no photos!", message());
            });
        }

        [Fact]
        public void StopCancelsTheGenerationAndSavesNothing()
        {
            File.Delete(wallpaperFile);
            withForm(form =>
            {
                // Stopped straight after starting from the menu, before the run can finish.
                startGeneration(form, "alice", "menu");
                field<Button>(form, "btnStopGeneration").PerformClick();
                pump(() => field<object>(form, "createWallpaper") == null);
                Assert.True(field<Button>(form, "btnStartGeneration").Enabled);
                Assert.False(field<Button>(form, "btnStopGeneration").Enabled);
                Assert.False(field<ToolStripProgressBar>(form, "sbProgressBar").Visible);
            });
            // A cancelled run leaves no file; this is checked after the form has closed.
            Assert.False(File.Exists(wallpaperFile));
        }

        [Fact]
        public void ScheduleStartsAGenerationOnceItsMinutesHavePassed()
        {
            withForm(form =>
            {
                System.Windows.Forms.Timer timer = field<System.Windows.Forms.Timer>(form, "tmrUpdate");
                NumericUpDown frequency = field<NumericUpDown>(form, "txtFrequency");
                field<TextBox>(form, "txtFlickrAccount").Text = "alice";

                // With frequency 0, no number of ticks starts a run.
                frequency.Value = 0;
                for (int i = 0; i < 3; i++)
                    raise(timer, "OnTick", EventArgs.Empty);
                Assert.Null(field<object>(form, "createWallpaper"));

                // After setting 2, the first tick starts nothing and the second does, so the
                // earlier ticks at 0 carry no count over. withForm's cleanup stops the run this
                // starts.
                frequency.Value = 2;
                raise(timer, "OnTick", EventArgs.Empty);
                Assert.Null(field<object>(form, "createWallpaper"));
                raise(timer, "OnTick", EventArgs.Empty);
                Assert.NotNull(field<object>(form, "createWallpaper"));
            });
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndReadBackAtTheNextStart()
        {
            // With no settings file the form shows its defaults: no account, opacity 6, DimGray.
            File.Delete(iniFile);
            withForm(form =>
            {
                Assert.Equal("", field<TextBox>(form, "txtFlickrAccount").Text);
                Assert.Equal(6, field<TrackBar>(form, "tbOpacity").Value);
                Assert.Equal(Color.DimGray.ToArgb(), field<Panel>(form, "pnlColor").BackColor.ToArgb());
                field<TextBox>(form, "txtFlickrAccount").Text = "bob";
                field<TrackBar>(form, "tbOpacity").Value = 12;
                field<Panel>(form, "pnlColor").BackColor = Color.Navy;
                field<CheckBox>(form, "chkShuffle").Checked = false;
                field<NumericUpDown>(form, "txtFrequency").Value = 90;
            });
            // A new form must read back what the first one saved when withForm closed it.
            withForm(form =>
            {
                Assert.Equal("bob", field<TextBox>(form, "txtFlickrAccount").Text);
                Assert.Equal(12, field<TrackBar>(form, "tbOpacity").Value);
                Assert.Equal(Color.Navy.ToArgb(), field<Panel>(form, "pnlColor").BackColor.ToArgb());
                Assert.False(field<CheckBox>(form, "chkShuffle").Checked);
                Assert.Equal(90, field<NumericUpDown>(form, "txtFrequency").Value);
            });
        }

        [Fact]
        public void AboutOpensTheAboutBoxAndOkClosesIt()
        {
            withForm(form =>
            {
                Form about = null;
                // OK carries DialogResult.OK, so clicking it ends the modal About box.
                onDialog(dialog =>
                {
                    about = dialog;
                    ((Button)dialog.Controls["btnOK"]).PerformClick();
                });
                field<Button>(form, "btnAbout").PerformClick();
                Assert.IsType<frmAbout>(about);
                // The About box must be disposed by the time the click on btnAbout returns.
                Assert.True(about.IsDisposed);
            });
        }

        [Fact]
        public void TrayAutostartWritesThenDeletesTheRunValue()
        {
            withForm(form =>
            {
                ToolStripMenuItem autostart = field<ToolStripMenuItem>(form, "mnuAutostart");
                // The value holds the quoted executable path followed by -m, so Windows starts the
                // program minimized at logon.
                autostart.PerformClick();
                Assert.Equal("\"" + Application.ExecutablePath + "\" -m",
                    Registry.CurrentUser.OpenSubKey(RunKey).GetValue("Flickr Desktop Wallpaper"));
                // A second click removes the value and unticks the item.
                autostart.PerformClick();
                Assert.Null(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("Flickr Desktop Wallpaper"));
                Assert.False(autostart.Checked);
            });
        }
    }
}
