/*
 * Reports whether the machine currently has an Internet connection, using the WinINet
 * InternetGetConnectedState function declared below. The static isConnected method is called
 * before each wallpaper run, and its answer comes only from the boolean that the native call
 * returns.
 */
using System;
using System.Runtime.InteropServices;

namespace FlickrDesktop
{
    public class InternetConnection
    {
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetGetConnectedState(
            out InternetGetConnectedStateFlags Description,
            Int32 ReservedValue);

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern Int32 InternetAttemptConnect(
            Int32 dwReserved);

        /// <summary>
        /// Bit values are combined with OR and written by InternetGetConnectedState to describe the
        /// connection type.
        /// </summary>
        [Flags]
        private enum InternetGetConnectedStateFlags
        {
            INTERNET_CONNECTION_MODEM = 1,
            INTERNET_CONNECTION_LAN = 2,
            INTERNET_CONNECTION_PROXY = 4,
            INTERNET_CONNECTION_RAS_INSTALLED = 16,
            INTERNET_CONNECTION_OFFLINE = 32,
            INTERNET_CONNECTION_CONFIGURED = 64
        }

        public InternetConnection()
        {
        }

        public static bool isConnected()
        {
            InternetGetConnectedStateFlags f = 0;
            // A true return means connected; f receives the type flags but is not consulted.
            if (InternetGetConnectedState(out f, 0))
                return true;
            else
                return false;
        }
    }
}
