/*
 * Checks a key file against the machine. setJWD reads Form1.jwd from the folder above the startup
 * directory and reverses kodieren's character shift on its text. It then compares the result with
 * the serial number of the volume the program starts from. GetVolumeSerial fetches that serial
 * through the Windows GetVolumeInformation call and returns it as a decimal string.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Verlängerungsspule
{
    public static class CCommon
    {
        /// <summary>
        /// Alphabet size used for the wraparound in kodieren; it is taken from the same literal as
        /// s0, so the two must be changed together.
        /// </summary>
        static int nmax = "A5X901BC263F847".Length;
        const string s0 = "A5X901BC263F847";

        #region Für Verschlüsselung der SHV-Datei

        [DllImport("kernel32.dll")]
        static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer,
                                                 UInt32 VolumeNameSize, ref UInt32 VolumeSerialNumber,
                                                 ref UInt32 MaximumComponentLength, ref UInt32 FileSystemFlags,
                                                 StringBuilder FileSystemNameBuffer, UInt32 FileSystemNameSize);

        public static string GetVolumeSerial(string strDriveLetter)
        {
            UInt32 serNum = 0;
            UInt32 maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name
            strDriveLetter += ":\\"; // fix up the passed-in drive letter for the API call
            long Ret = GetVolumeInformation(strDriveLetter,
                                             VolLabel, (UInt32)VolLabel.Capacity, ref serNum,
                                             ref maxCompLen, ref VolFlags, FSName,
                                             (UInt32)FSName.Capacity);
            return Convert.ToString(serNum);
        }
        private static string kodieren(string s, int n)
        {
            string str = string.Empty;
            int i = 0;
            char c;
            while (i < s.Length)
            {
                c = s.Substring(i)[0];
                int j0 = s0.IndexOf(c);
                if (j0 == -1)
                {
                    // A character that is not in s0 ends the conversion, so only the text before
                    // it is returned.
                    break;
                }

                // Shifts the alphabet position by n and wraps it into range: with 15 characters,
                // position 2 shifted by -7 gives -5, which becomes 10.
                int j = j0 + n;
                if (j >= nmax)
                    j = j - nmax;
                if (j < 0)
                    j = j + nmax;
                c = s0.Substring(j)[0];
                str = str + c;
                i++;
            }

            return str;
        }
        public static bool setJWD()
        {
            string Dat;
            string strDat = "";
            string st = "";
            string vs = "";

            DirectoryInfo d = new DirectoryInfo(Application.StartupPath);
            Dat = d.Parent.FullName;

            try
            {
                // The key file is looked up in the parent of the startup directory; if opening
                // fails, a message is shown and the check goes on with no text read.
                StreamReader sr = File.OpenText(Dat + "\\Form1.jwd");
                strDat = sr.ReadToEnd();
            }
            catch (Exception)
            {
                MessageBox.Show("Schlüsseldatei Form1.jwd nicht gefunden!");
            }

            // A shift of -7 reverses kodieren(text, 7).
            st = kodieren(strDat, -7);
            // The first character of the startup path serves as the drive letter.
            vs = GetVolumeSerial(Application.StartupPath.Substring(0, 1));

            if (vs == st) return true;
            else
                return false;

        }


        #endregion

    }
}
