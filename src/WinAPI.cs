/*
 * Wraps user32's SystemParametersInfo so the desktop wallpaper can be set from an image file path,
 * with the change saved to the user profile and announced to other windows.
 */
using System.Runtime.InteropServices;

namespace FlickrDesktop
{
    public class WinAPI
    {
        public WinAPI()
        {
        }

        public const int SPI_SETDESKWALLPAPER = 20;
        private const int SPIF_UPDATEINIFILE = 0x01;
        public const int SPIF_SENDCHANGE = 0x02;
        private const int SPIF_SENDWININICHANGE = 0x02;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SystemParametersInfo(
            int uAction,
            int uParam,
            string lpvParam,
            int fuWinIni);

        public static void setWallpaper(string fileName)
        {
            // The flags add up to 0x01 + 0x02 = 3: write the setting to the user profile and send
            // the setting-change notification.
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 1, fileName, SPIF_UPDATEINIFILE + SPIF_SENDWININICHANGE);
        }
    }
}
