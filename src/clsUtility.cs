/*
 * Static helpers for the form and the entry point. They take the directory from a path, shuffle an
 * ArrayList in place, and detect another running copy of this program by process name.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace FlickrDesktop
{
    class clsUtility
    {
        /// <summary>
        /// Get the path of a file
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>file path</returns>
        public static string extractFilePath(string fileName)
        {
            return System.IO.Path.GetDirectoryName(fileName);
        }

        public static void shuffleArrayList(System.Collections.ArrayList myArrayList)
        {
            System.Random random = new Random();
            // This is a Fisher–Yates shuffle from the last index down, where slot n swaps with a
            // random k in 0..n. Lists with 0 or 1 items are left unchanged.
            for (int n = myArrayList.Count - 1; n > 0; --n)
            {
                int k = random.Next(n + 1);
                object temp = myArrayList[n];
                myArrayList[n] = myArrayList[k];
                myArrayList[k] = temp;
            }
        }

        public static bool checkForPreviousInstance()
        {
            string process = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            Process[] runningProcess = System.Diagnostics.Process.GetProcessesByName(process);

            // The list includes the current process, so a count above 1 means another process with
            // this name is running.
            if (runningProcess.Length > 1)
                return true;
            else
                return false;
        }
    }
}
