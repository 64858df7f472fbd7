/*
 * Checks a key file by comparing the startup drive's volume serial number with the file's content
 * after it has passed through a character-rotation cipher over the alphabet s0. setJWD drives the
 * check, using kodieren to transform the file text and GetVolumeSerial to read the serial through
 * the Win32 GetVolumeInformation call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public static class CCommon
    {
        private const string s0 = "A5X901BC263F847";
        private static int nmax = s0.Length;

        // Seriennummer der Festplatte abrufen
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize, ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

        /// <summary>
        /// Appends ":\" to the letter and returns the serial as a decimal string; the call's result
        /// is ignored, so a failure returns "0".
        /// </summary>
        public static string GetVolumeSerial(string strDriveLetter)
        {
            uint serialNum = 0;
            uint maxComponentLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name
            strDriveLetter += ":\\"; // Laufwerksbuschstabe
            long Ret = GetVolumeInformation(strDriveLetter, VolLabel, (uint)VolLabel.Capacity, ref serialNum, ref maxComponentLen, ref VolFlags, FSName, (uint)FSName.Capacity);
            return Convert.ToString(serialNum);
        }

        /// <summary>
        /// Replaces each character by the one n places further along s0, wrapping around; one
        /// correction is enough for |n| ≤ nmax.
        /// </summary>
        private static string kodieren(string s, int n)
        {
            string res = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s.Substring(i)[0];
                int j = s0.IndexOf(c);
                if (j == -1)
                {
                    // Stops at the first character not in s0, so anything after it, such as a
                    // trailing newline from the file, is dropped.
                    break;
                }
                // Example with n = -7: a character at index 2 gives k = -5, which wraps to 10.
                int k = j + n;
                if (k >= nmax) k -= nmax;
                if (k < 0) k += nmax;
                c = s0.Substring(k)[0];
                res += c;
            }
            return res;
        }

        public static bool setJWD()
        {
            string filePath;
            string key = "";
            string key1 = "";
            string wp = "";

            DirectoryInfo dir = new DirectoryInfo(Application.StartupPath);
            // The key file is read from the parent of the startup folder.
            filePath = dir.Parent.FullName;
            try
            {
                StreamReader DataIn = File.OpenText(filePath + "\\Form1.jwd");
                key = DataIn.ReadToEnd();
            }
            catch
            {
                // On a read failure key stays empty, kodieren returns an empty string, and that
                // never equals the digit string of the serial.
                MessageBox.Show("Schlüsseldatei Form1.jwd nicht gefunden!");
            }
            
            key1 = kodieren(key, -7);
            wp = GetVolumeSerial(Application.StartupPath.Substring(0, 1));
            if (wp == key1) return true; else return false;
        }
    }
}
