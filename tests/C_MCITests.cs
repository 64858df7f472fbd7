/*
 * Drives C_MCI inside a private temporary folder that is made the current directory for each test,
 * so relative names such as "rec 1.wav" land there and are deleted with it. writeWav creates 8-bit
 * mono PCM files whose length in milliseconds follows from their size. answerBoxes closes the
 * modal error boxes a failing command opens, so a test does not hang. The current directory is
 * process-wide, so these tests rely on the assembly running its tests one at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// C_MCI through the MCI stand-in of stubs/ (LD_LIBRARY_PATH); an MCI error would open a MessageBox.
    /// </summary>
    public class C_MCITests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test keeps the leftovers of an earlier run out of the way.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mci" + Guid.NewGuid().ToString("N"));
        private readonly string cwd = Directory.GetCurrentDirectory();

        public C_MCITests()
        {
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        public void Dispose()
        {
            // The old directory is restored first, so the process is not left inside a deleted
            // folder.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }

        private string writeWav(string name, int rate, int bytes)
        {
            string path = Path.Combine(dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // A 44-byte header: the RIFF size counts the 36 header bytes after it plus the
                // data.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + bytes);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16);
                // Format 1 (PCM), one channel, rate samples per second and rate bytes per second,
                // since each sample is one byte; e.g. 1600 bytes at 8000 Hz last 200 ms.
                w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate);
                w.Write((short)1); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(bytes);
                w.Write(new byte[bytes]);
            }
            return path;
        }

        /// <summary>
        /// Runs act and closes each error box it opens; returns how many there were.
        /// </summary>
        private static int answerBoxes(Action act)
        {
            int boxes = 0;
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // A Forms timer ticks only while a message loop runs, and a modal box runs its own
                // loop while act is blocked; each tick closes at most one modal form.
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal) { f.Close(); boxes++; break; }
                };
                t.Start();
                act();
            }
            return boxes;
        }

        [Fact]
        public void OpenReadsTheLengthOfAWavFile()
        {
            C_MCI mci = new C_MCI("wav1");
            mci.Open(writeWav("a file.wav", 8000, 1600));
            Assert.True(mci.IsOpen);
            Assert.Equal(200, mci.Length);
            mci.Close();
            // A missing file leaves the device closed; its Length reports -1 after the error box.
            Assert.Equal(3, answerBoxes(() => mci.Open(Path.Combine(dir, "none.wav"))));
            Assert.False(mci.IsOpen);
            int length = 0;
            // Asking for the length of a closed device opens one more box.
            Assert.Equal(1, answerBoxes(() => length = mci.Length));
            Assert.Equal(-1, length);
        }

        [Fact]
        public void NewSetRecordAndSaveWriteAWavFile()
        {
            C_MCI mci = new C_MCI("rec1");
            Assert.Equal(0, mci.New());
            Assert.Equal(0, mci.Set());
            Assert.Equal(0, mci.Record());
            Thread.Sleep(150);
            mci.Stop();
            int ms = mci.Length;
            Assert.InRange(ms, 150, 5000);
            Assert.Equal(0, mci.Save("rec 1.wav"));
            mci.Close();

            byte[] wav = File.ReadAllBytes(Path.Combine(dir, "rec 1.wav"));
            Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
            // Offsets 24 and 40 are the sample rate and the data size in the 44-byte header; at
            // 8000 one-byte samples a second, 8 bytes make a millisecond.
            Assert.Equal(8000, BitConverter.ToInt32(wav, 24));
            int bytes = BitConverter.ToInt32(wav, 40);
            Assert.Equal(ms, bytes / 8);
            Assert.Equal(44 + bytes, wav.Length);

            C_MCI back = new C_MCI("rec2");
            back.Open(Path.Combine(dir, "rec 1.wav"));
            Assert.Equal(ms, back.Length);
            back.Close();

            // The level device is open, so Close frees its alias for the next device.
            C_MCI pegel = new C_MCI("pegel1");
            pegel.openPegelDev();
            Assert.True(pegel.IsOpen);
            pegel.Close();
            Assert.Equal(0, pegel.New());
            pegel.Close();
        }

        [Fact]
        public void PlayMovesThePositionUntilStop()
        {
            C_MCI mci = new C_MCI("wav2");
            mci.Open(writeWav("b.wav", 8000, 8000));
            mci.Play();
            Thread.Sleep(100);
            mci.Stop();
            int pos = mci.Position;
            // 8000 bytes at 8000 Hz play for 1000 ms, so after 100 ms the position lies between
            // 100 and the end of the file.
            Assert.InRange(pos, 100, 1000);
            Thread.Sleep(50);
            Assert.Equal(pos, mci.Position);
            mci.Close();
            Assert.False(mci.IsOpen);
        }
    }
}
