/*
 * Decides whether the program may run by comparing a key file with the serial number of the drive
 * it starts from. setJWD reads Form1.jwd from the parent folder of the startup directory and
 * shifts its text by -7 positions over the character table s0 through kodieren. It returns true
 * only when the result equals the decimal serial that GetVolumeSerial reads for the startup drive
 * letter.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.IO;
using System.Windows.Forms;



namespace Kabelrechner
{
    public static class CCommon
    {
        /// <summary>
        /// nmax is the table length and serves as the modulus when shifted indices wrap around.
        /// </summary>
        private static int nmax = "A5X901BC263F847".Length;
        private const string s0 = "A5X901BC263F847";

        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer,
        UInt32 VolumeNameSize, ref UInt32 VolumeSerialNumber, ref UInt32 MaximumComponentLength, ref UInt32 FileSystemFlags,
        StringBuilder FileSystemNameBuffer, UInt32 FileSystemNameSize);

        public static string GetVolumeSerial(string strDriveLetter)
        {
            uint serNum = 0;
            uint maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = new UInt32();
            StringBuilder FSName = new StringBuilder(256); // File System Name
            // Turns a letter such as "C" into the root path "C:\\" that GetVolumeInformation
            // expects.
            strDriveLetter += ":\\"; // fix up the passed-in drive letter for the API call
            long Ret = GetVolumeInformation(strDriveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);

            // The serial is returned as an unsigned decimal string, the form setJWD compares
            // against.
            return  Convert.ToString(serNum);
        }
        /// <summary>
        /// Replaces each character with the one n places further on in s0, wrapping around the
        /// table. The single correction step keeps indices in range only while |n| is below nmax.
        /// For example, with n = -7 a character at index 3 maps to -4, and adding 15 gives index
        /// 11. Output stops at the first character not found in s0, so trailing line breaks in the
        /// key file are dropped.
        /// </summary>
        private static string kodieren(string s, int n)
        {
            string kstring = String.Empty;
            int i = 0;
            while (i < s.Length)
            {
                char c1 = s.Substring(i)[0];
                int j = s0.IndexOf(c1);
                if (j != -1)
                {
                    int j1 = j + n;
                    if (j1 >= nmax)
                        j1 -= nmax;
                    if (j1 < 0)
                        j1 += nmax;
                    c1 = s0.Substring(j1)[0];
                    kstring = kstring + c1;
                }
                else
                    break;
                i++;
            }
            return kstring;
        }
        public static bool setJWD()
        {
            string datei;
            string kwort = "";
            string wort = "";
            string devnr="";
            DirectoryInfo info = new DirectoryInfo(Application.StartupPath);
            datei = info.Parent.FullName;
           
            try
            {
                StreamReader Reader = File.OpenText(datei + @"\Form1.jwd");
                kwort = Reader.ReadToEnd();
            }
            catch(Exception )
            {
                MessageBox.Show("Key-File Form1.jwd not found!");
            }
               // If reading failed, kwort is still empty and the comparison below alone decides
               // the result.
               wort = kodieren(kwort, -7);
            devnr = GetVolumeSerial(Application.StartupPath.Substring(0, 1));
            if (devnr == wort)
                return true;
            else
                return false;
        }
    }
}
