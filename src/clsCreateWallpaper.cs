/*
 * Builds a desktop wallpaper on a background thread by laying square photo tiles from one
 * photo-sharing account in a grid over a screen-sized bitmap. A caller sets the options and calls
 * Prepare, which sizes the grid, before starting the worker. The worker's OnDoWork calls Create,
 * which first fills lstPhotos through downloadImageList and then downloads, center-crops and draws
 * tiles one at a time through downloadPhoto. Each drawn tile raises a progress report, and
 * cancellation is checked after every photo. The finished bitmap is read through DesktopWallpaper,
 * and failure text through LastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using FlickrNet;
using System.Net;
using Microsoft.Win32;
using System.ComponentModel;

namespace FlickrDesktop
{
    /// <summary>
    /// Inherits BackgroundWorker, so a run starts with RunWorkerAsync and the result arrives as
    /// e.Result in RunWorkerCompleted.
    /// </summary>
    class clsCreateWallpaper : BackgroundWorker
    {
        private const string apikey = "YOUR_FLICKR_API_KEY";
        private string lastError = "";
        private string flickrScreenName;
        private int iWidth = 150;
        private int iHeight = 150;
        private Color color;
        private int transparency;
        /// <summary>
        /// Stays null until Create has allocated the bitmap; callers should read it only after the
        /// worker completes.
        /// </summary>
        private Image desktop;
        /// <summary>
        /// Set only by Prepare; while it is 0, Create's drawing loop does not run.
        /// </summary>
        private int imagesCount;
        private int imageCurrent;
        private bool shufflePhotos;

        /// <summary>
        /// Indicates if the photos must be shuffled
        /// </summary>
        public bool ShufflePhotos
        {
            get { return shufflePhotos; }
            set { shufflePhotos = value; }
        }

        /// <summary>
        /// The total of images to generate the photomosaic
        /// </summary>
        public int ImagesCount { get { return imagesCount; } }

        /// <summary>
        /// The current image that it is downloading and rendering
        /// </summary>
        public int ImageCurrent { get { return imageCurrent; } }

        /// <summary>
        /// The width of each image
        /// </summary>
        public int ImageWidth
        {
            get { return iWidth; }
            set { iWidth = value; }
        }

        /// <summary>
        /// The height of each image
        /// </summary>
        public int ImageHeight
        {
            get { return iHeight; }
            set { iHeight = value; }
        }

        /// <summary>
        /// Returns the last error if occurs
        /// </summary>
        public string LastError { get { return lastError; } }

        /// <summary>
        /// The created image for the wallpaper
        /// </summary>
        public Image DesktopWallpaper { get { return desktop; } }

        /// <summary>
        /// Prepares the process
        /// </summary>
        public clsCreateWallpaper(string flickrScreenName, Color color, int transparency)
        {
            // Both flags must be on: ReportProgress throws InvalidOperationException otherwise,
            // and CancellationPending would never become true.
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
            this.flickrScreenName = flickrScreenName;
            this.color = color;
            this.transparency = transparency;
        }

        /// <summary>
        /// Holds the Photo objects for the current run; it is cleared and refilled by
        /// downloadImageList and read by Create with a wrapping index.
        /// </summary>
        ArrayList lstPhotos = new ArrayList();

        /// <summary>
        /// Prepares to create the wallpaper
        /// </summary>
        public void Prepare()
        {
            double x, y;
            int columns, rows;
            // Uses the primary screen only, the same bounds that Create uses for the bitmap.
            Rectangle rect = Screen.PrimaryScreen.Bounds;

            x = rect.Width / (iWidth * 1.0);
            y = Screen.PrimaryScreen.Bounds.Height / (iHeight * 1.0);
            // Convert.ToInt32 rounds to the nearest integer, so the checks below raise it to a
            // ceiling. For a 1920x1080 screen with 150-pixel tiles, x = 12.8 rounds to 13 and
            // stays, while y = 7.2 rounds to 7 and is raised to 8, giving 105 tiles.
            columns = Convert.ToInt32(x);
            rows = Convert.ToInt32(y);
            if (columns < x) columns++;
            if (rows < y) rows++;
            imagesCount = (columns * rows) + 1; //For desktop image itself
        }

        /// <summary>
        /// Creates the image that must be set as wallpaper
        /// </summary>
        private void Create(DoWorkEventArgs e)
        {
            downloadImageList(e, flickrScreenName);
            // Ends early with e.Result left as false when the user lookup failed, or with the
            // reason in lastError when the user has no photos.
            if (lstPhotos.Count == 0)
            {
                if (lastError == "") lastError = "Flickr user " + flickrScreenName + " has no photos!";
                return;
            }
            Graphics g = null;
            try
            {
                desktop = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                g = Graphics.FromImage(desktop);

                int x;
                int y = 0;

                Image im;

                x = 0;
                y = 0;
                imageCurrent = 0;

                int current = 0;
                int missed = 0;

                string smallUrl;
                // Runs until imagesCount tiles are drawn, and imageCurrent advances only when a
                // tile was actually drawn; a whole round of the list without one ends the run.
                while (imageCurrent < imagesCount)
                {
                    smallUrl = ((Photo)lstPhotos[current]).SmallUrl;
                    im = downloadPhoto(smallUrl);

                    // A null image is a download failure or a photo under 150 pixels on either
                    // side; it takes no grid cell.
                    if (im != null)
                    {
                        g.DrawImage(im, x, y, iWidth, iHeight);
                        im.Dispose();
                        imageCurrent++;
                        ReportProgress(imageCurrent, "Rendering of image " + imageCurrent.ToString() + " done...");

                        x += iWidth;
                        // Starts a new row once x reaches the screen width; on a 1920-pixel screen
                        // with 150-pixel tiles, the 13th tile ends at x = 1950.
                        if (x >= Screen.PrimaryScreen.Bounds.Width)
                        {
                            y += iHeight;
                            x = 0;
                        }
                    }

                    missed = im == null ? missed + 1 : 0;
                    if (missed >= lstPhotos.Count)
                        throw new Exception("No photo could be downloaded, or none is at least 150 pixels on each side!");

                    current++;
                    // Wraps back to the first photo so that accounts with fewer photos than grid
                    // cells repeat photos until the grid is full.
                    if (current >= lstPhotos.Count) current = 0;

                    if (CancellationPending)
                    {
                        e.Cancel = true;
                        g.Dispose();
                        return;
                    }
                }

                // Paints one translucent layer of the chosen colour over the whole mosaic; a
                // transparency of 0 leaves the photos untouched.
                if (transparency > 0)
                {
                    // The alpha must be between 0 and 255. A value outside that range throws, and
                    // the catch below reports it as a failed run.
                    Color c = Color.FromArgb(transparency, color);
                    SolidBrush b = new SolidBrush(c);
                    g.FillRectangle(b, new Rectangle(0, 0, desktop.Width, desktop.Height));
                    b.Dispose();
                }

                g.Dispose();

                e.Result = true;
            }
            catch (Exception ex)
            {
                e.Result = false;
                lastError = ex.Message;
                if (g != null) g.Dispose();
            }
        }

        /// <summary>
        /// Reads the user's public photos page by page instead of from lstPhotos, and quits a page
        /// once y passes the screen height.
        /// </summary>
        private void CreateOld(DoWorkEventArgs e)
        {
            try
            {
                desktop = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                Graphics g = Graphics.FromImage(desktop);

                Flickr flickr = new Flickr(apikey);
                string flickrUserID = getFlickrUserIdFromScreenName(flickr, flickrScreenName);
                Photos photos = flickr.PeopleGetPublicPhotos(flickrUserID);

                int x;
                int y = 0;

                PhotoCollection photosCollection;
                Photo photo;
                string photoURL;
                Image im;

                x = 0;
                y = 0;
                imageCurrent = 0;

                for (int i = 0; i < photos.TotalPages; i++)
                {
                    photos.PageNumber = i + 1;
                    photosCollection = photos.PhotoCollection;

                    for (int j = 0; j < photosCollection.Count; j++)
                    {
                        if (CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        photo = photosCollection[j];

                        photoURL = photo.SmallUrl;
                        im = downloadPhoto(photoURL);
                        if (im != null)
                        {
                            g.DrawImage(im, x, y, iWidth, iHeight);
                            im.Dispose();
                            imageCurrent++;
                            ReportProgress(imageCurrent, "Rendering of image " + imageCurrent.ToString() + " done...");

                            x += iWidth;
                            if (x >= Screen.PrimaryScreen.Bounds.Width)
                            {
                                y += iWidth;
                                x = 0;
                            }

                            if (y > Screen.PrimaryScreen.Bounds.Height) break;
                        }
                    }
                }

                if (transparency > 0)
                {
                    Color c = Color.FromArgb(transparency, color);
                    SolidBrush b = new SolidBrush(c);
                    g.FillRectangle(b, new Rectangle(0, 0, desktop.Width, desktop.Height));
                    g.Dispose();
                }

                e.Result = true;
            }
            catch (Exception ex)
            {
                e.Result = false;
                lastError = ex.Message;
            }
        }

        /// <summary>
        /// Returns an empty string on any failure and leaves the reason in lastError, which
        /// downloadImageList checks.
        /// </summary>
        private string getFlickrUserIdFromScreenName(Flickr flickr, string screenName)
        {
            try
            {
                FoundUser fu = flickr.PeopleFindByUsername(screenName);
                return fu.UserId;
            }
            catch (Exception e)
            {
                // Only a FlickrException carries an error code, so other exceptions keep their own
                // message.
                if (e is FlickrException)
                {
                    if (((FlickrException)e).Code == 1) //NoUser
                        lastError = "Flickr user " + screenName + " not found!";
                    else
                        lastError = e.Message;
                }
                else
                    lastError = e.Message;
                return "";
            }
        }

        private void downloadImageList(DoWorkEventArgs e, string flickrScreenName)
        {
            lstPhotos.Clear();
            Flickr flickr = new Flickr(apikey);
            string flickrUserID = getFlickrUserIdFromScreenName(flickr, flickrScreenName);
            if (flickrUserID == "")
            {
                e.Result = false;
                return;
            }

            PhotoSearchOptions opt = new PhotoSearchOptions();
            opt.UserId = flickrUserID;
            // Fetches 100 photos per page; an account with 250 photos takes page 1 here and pages
            // 2 and 3 in the loop.
            opt.PerPage = 100;
            PhotoCollection all = new PhotoCollection();

            Photos pfc = flickr.PhotosSearch(opt);
            all.AddRange(pfc.PhotoCollection);

            for (int i = 2; i <= pfc.TotalPages; i++)
            {
                opt.Page = i;
                pfc = flickr.PhotosSearch(opt);
                all.AddRange(pfc.PhotoCollection);
            }

            foreach (Photo p in all)
            {
                lstPhotos.Add(p);
            }

            // Shuffles after the full list is built, so every run's order is drawn across all
            // pages.
            if (shufflePhotos)
            {
                clsUtility.shuffleArrayList(lstPhotos);
            }
        }

        private Image downloadPhoto(string url)
        {
            try
            {
                WebClient wc = new WebClient();
                byte[] b = wc.DownloadData(url);
                MemoryStream ms = new MemoryStream(b);
                Image im = Image.FromStream(ms);
                ms.Dispose();
                b = null;
                // Rejects photos that are too small to fill the crop without upscaling.
                if (im.Width < 150 || im.Height < 150)
                {
                    im.Dispose();
                    wc.Dispose();
                    return null;
                }
                Image im150 = new Bitmap(150, 150);
                Graphics g = Graphics.FromImage(im150);
                // Takes a centred 150x150 square, so a 240x180 photo is cropped from (45, 15).
                // Create then scales the square to iWidth x iHeight.
                Rectangle r = new Rectangle((im.Width - 150) / 2, (im.Height - 150) / 2,
                    150, 150);
                g.DrawImage(im, new Rectangle(0, 0, 150, 150), r, GraphicsUnit.Pixel);
                g.Dispose();
                wc.Dispose();
                im.Dispose();
                return im150;
            }
            catch (Exception)
            {
                // Turns any download or decode error into null, which Create treats as a skipped
                // photo.
                return null;
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Runs on the worker thread, so Create must not touch form controls directly and
            // reports back only through ReportProgress and e.Result.
            Create(e);
        }

        private class flickrImage
        {
            public string ID = "";
            public string MediumSizeUrl = "";
            public string SmallSizeUrl = "";
        }
    }
}
