using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Wraps one MCI device under a fixed alias. Every command is sent synchronously without a
    /// callback window, and errors are reported by message box rather than by exception.
    /// </summary>
    public class C_MCI
    {
        #region MCI-Funktionen

        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        private static extern int mciSendString
            (string lpstrCommand,
            StringBuilder lpstrReturnString,
            int uReturnLength, IntPtr hwndCallback);

        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        private static extern int mciGetErrorString(int dwError,
            StringBuilder lpstrBuffer, int uLength);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetShortPathName(string lpszLongPath,
            StringBuilder lpszShortPath, int cchBuffer);

        /// <summary>
        /// Ermittelt den verkürzten Dateinamen des aktuellen Pfads
        /// (der vom Aufruf dieser Funktion aus ermittelt wird)
        /// </summary>
        /// <returns>verkürzter Dateiname</returns>
        private string shortPathName()
        {
            string sPath = string.Empty;

            long rc = 0;

            StringBuilder shortPath = new StringBuilder(256);

            string longPath;

            // The 8.3 short form of the current directory; the save command quotes it with the
            // file name.
            longPath = System.IO.Directory.GetCurrentDirectory();

            // The result code is not checked; if the call fails, the buffer stays empty.
            rc = GetShortPathName(longPath, shortPath, 256);

            sPath = shortPath.ToString();

            return sPath;

        }

        #endregion MCI-Funktionen

        /// <summary>
        /// Used as the MCI device name in every command string, so it must be a single token
        /// without spaces.
        /// </summary>
        private string alias = "";          // Alias oder Gerätename
        private bool isOpen = false;        // Wird das Gerät benutzt?

        /// <summary>
        /// Konstruktor
        /// Legt noch nichts an!
        /// </summary>
        /// <param name="ali">Gerätename (im MCI-Verwaltung) bzw. Alias</param>
        public C_MCI(string ali)
        {
            alias = ali;
        }


        /// <summary>
        /// Ist das Gerät im Zugriff?
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
        }


        /// <summary>
        /// Ermittelt die Fehlermeldung hinter einem Fehlercode,
        /// welcher von der MCI-Befehlsausführung zurückgegeben wird
        /// Wird ein Code 0 zurück gegeben, so ist keine Fehlermeldung vorhanden.
        /// Dies wird zurück geliefert, falls ein Fehler vorliegt,
        /// der keiner bekannten Fehlerrückmeldung entspricht.
        /// </summary>
        /// <param name="errCode">Code, der von mciSendString zurückgeliefert wird</param>
        /// <returns>Gefundene Fehlermeldung</returns>
        private string getMciError(int errCode)
        {
            StringBuilder errBuf = new StringBuilder(255);
            // mciGetErrorString returns zero when it has no text for the code, so the bare number
            // is shown instead.
            if (mciGetErrorString(errCode, errBuf, errBuf.Capacity) == 0)
                return "MCI-Fehler " + errCode;
            else
                return errBuf.ToString();
        }
        /// <summary>
        /// Legt ein Device (Gerät) neu an.
        /// Ein komprimiertes Ton-Format wird dabei nicht erkannt.
        /// Muss das Gerät nicht mehr benutzt werden, so muss die 'Close'-Methode
        /// aufgerufen werden.
        /// </summary>
        /// <returns>Rückgabewert von mciSendString;
        /// 0 = Erfolgreich, 
        /// alles >0 = Fehlercode;
        /// Wird alles <0 zurückgeliefert, so wurde im Code eine unerwartete
        /// Excpetion vom Typ Exception abgefangen.
        /// </returns>
        public int New()
        {
            int retVal = 0;
            try
            {


                // An MCI alias can name only one open device, so any earlier device under this
                // alias is closed first.
                if (IsOpen)
                    Close();      // vorsorglich schließen

                // "new" opens an empty waveaudio buffer to record into, not a file.
                string CMD = "open new type waveaudio alias " + alias;

                // A nonzero return is an MCI error code; isOpen is set only on zero.
                retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

                if (retVal != 0)
                    MessageBox.Show(this.getMciError(retVal),
                        "MCI-Fehler beim Öffnen des Geräts ('Open New'-Befehl)",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    isOpen = true;

            }
            catch { } // Eine ev. Fehlermeldung wurde schon ausgegeben
            return retVal;
        }

        /// <summary>
        /// Setzt die Parameter des aktuellen Geräts (bereits offen!)
        /// </summary>
        public int Set()
        {
            // The byte rate must equal samples × channels × bits / 8: 8000 × 1 × 8 / 8 = 8000
            // bytes per second.
            string MCI_CMD = "set " + alias +
                " time format ms" +
                " bitspersample 8" +
                " channels 1" +
                " samplespersec 8000" +
                " bytespersec 8000";

            int retVal = mciSendString(MCI_CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
                MessageBox.Show(this.getMciError(retVal),
                    "MCI-Fehler beim Zuweisen der Parameter ('Set-Befehl)",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            return (retVal);
        }

        /// <summary>
        /// Startet die Aufnahme. Es werden die mittels 'Set'-Befehl
        /// zugewiesenen Parameter verwendet.
        /// </summary>
        public int Record()
        {
            string CMD = "record " + alias;
            int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
                MessageBox.Show(this.getMciError(retVal),
                    "MCI-Fehler beim Starten der Aufnahme ('Record-Befehl)",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                   
            return retVal;
        }

        /// <summary>
        /// Sichert ein-/aufgenommenes Material
        /// der Dateiname darf nicht verkürzt sein!
        /// </summary>
        /// <param name="filename">Komplettpfad einer Datei</param>
        /// <returns>Rückgabewert von mciSendString</returns>
        public int Save(string filename)
        {
            // The file name is appended to the short form of the current directory, so pass a name
            // relative to it, not a full path.
            string CMD = "save " + alias + " \"" + this.shortPathName() + "\\" + filename + "\"";

            int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
            {
                MessageBox.Show(this.getMciError(retVal),
                    "MCI-Fehler beim Speichern der Datei ('Save'-Befehl)",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                MessageBox.Show(CMD);
            }

            return retVal;
        }


        /// <summary>
        /// öffnet eine Audiofile (WAV- oder MP3) und prüft,
        /// ob es existiert.
        /// </summary>
        /// <param name="filename">Komplette Pfadangabe (WAV- oder MP3-Datei)</param>
        public void Open(string filename)
        {
            // Closes any device under this alias before reusing it for the file.
            if (IsOpen) Close(); // vorsorglich

            if (!File.Exists(filename))
                MessageBox.Show("Das WAV-File '" + filename + "' ist nicht vorhanden!",
                    "Fehler",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Quoting the file name keeps paths with spaces as one MCI argument.
            string CMD = "open \"" + filename + "\" type mpegvideo alias " + alias;

            int result = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (result != 0)
                MessageBox.Show(getMciError(result),
                    "MCI-Fehler beim Öffnen des Geräts ('Open'-Befehl)",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                isOpen = true;

            // Ticks = Millisekunden stehen zur Verfügung (ansonsten 4 S/Sek
            CMD = "set " + alias + " time format ms";
            result = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (result != 0)
                MessageBox.Show(getMciError(result),
                    "MCI-Fehler beim Zuweisen des Zeitformats",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //--Statusabfragen--
        /// <summary>
        /// Länge der Aufnahme oder Datei
        /// verwendet wird das von 'Set' geforderte Zeitformat, i.d.R. auf
        /// Millisekunden gestellt (in 'Open' verfügbar).
        /// </summary>
        public int Length
        {
            get
            {
                StringBuilder returnBuf = new StringBuilder(255);

                int CR = mciSendString("status " + alias + " length", returnBuf,
                    returnBuf.Capacity, IntPtr.Zero);

                if (CR != 0)
                    MessageBox.Show(getMciError(CR), "MCI-Fehler beim 'Length'-Befehl",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                // If the status query fails, the buffer stays empty and -1 is returned.
                if (CR != 0) return -1;
                return Convert.ToInt32(returnBuf.ToString());
            }
        }

        /// <summary>
        /// Spielt das Audiofile von Anfang bis Ende ab
        /// Die Länge wird im 'Open'-Befehl in Millisekunden angegeben 
        /// </summary>
        public void Play()
        {
            // Length is queried fresh on every call, so the range follows the currently open
            // medium.
            Play(0, Length);
        }

        /// <summary>
        /// Spielt ein Audiofile im festgelegten Bereich.
        /// Die Zeiten stehen in Millisekunden. Ersten muss im Open-Befehl
        /// eingestellt werden, ansonsten sind Zeitangaben in 1/5 Sekunden
        /// statt dessen notwendig.
        /// </summary>
        /// <param name="from">Start in ms oder andere Formatangabe im 'Open'-Befehl.</param>
        /// <param name="to">Ende in ms oder andere Formatangabe im 'Open'-Befehl.</param>
        public void Play(int from, int to)
        {
            // from and to are in the time format last set for the alias, milliseconds after Open
            // or Set.
            string CMD = "Play " + alias + " From " + from + " To " + to;

            int CR = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (CR != 0)
                MessageBox.Show(getMciError(CR),
                    "MCI-Fehler beim 'Play'-Befehl",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        ///  aktuelle Position im Audiofile. 
        /// </summary>
        public int Position
        {
            get
            {
                StringBuilder returnBuf = new StringBuilder(261);

                int CR = mciSendString("status " + alias + " position", returnBuf,
                    returnBuf.Capacity, IntPtr.Zero);

                if (CR != 0)
                    MessageBox.Show(getMciError(CR),
                        "MCI-fails in 'Position'-Command",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);


                // Same as Length: after a failed query, -1 is returned.
                if (CR != 0) return -1;
                return Convert.ToInt32(returnBuf.ToString());
            }
            set
            {
                // Gehe zu...
                int CR = mciSendString("seek " + alias + " to " + value, null, 0, IntPtr.Zero);
                if (CR != 0)
                    MessageBox.Show(this.getMciError(CR), "Fehler beim 'Seek'-Befehl",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                CR = mciSendString("play " + alias, null, 0, IntPtr.Zero);
                if (CR != 0)
                    MessageBox.Show(getMciError(CR), "MCI-Fehler beim 'Play'-Befehl",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unterbricht den Audio-Stream im aktuellen Zustand.
        /// Das Ende wird an der aktuellen Position unterbrochen.
        /// </summary>
        public void Pause()
        {
            string CMD = "Pause " + alias;
            int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
                MessageBox.Show(getMciError(retVal),
                    "MCI-Fehler beim 'Pause'-Befehl",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Mit 'Pause' unterbrochenes Abspielen fortsetzen
        /// </summary>
        public void Resume()
        {
            string CMD = "Resume " + alias;
            int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
                MessageBox.Show(getMciError(retVal),
                    "MCI-Fehler beim 'Resume'-Befehl",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Wert bestimmt, laut es wird.
        /// bis 1000 geht im Augenblick noch (ohne Nachverstärkung)
        /// Bestimmt nur die Lautstärke eines geöffneten Wave-Files
        /// im Zusammenhang mit WAV-Play; alle anderen Geräte sind und
        /// bleiben ohne Funktion
        /// </summary>
        /// <param name="wert"> immer 1000</param>
        public void Volume(int wert)
        {
            // The result is not evaluated, so a volume that cannot be set shows no message.
            int retVal = mciSendString("setaudio " +alias 
                + " volume to " + wert, null, 0, IntPtr.Zero);
        }


        /// <summary>
        /// Vergrößert ein Ausgabefenster für Video ;oder für WAV-Form-Anzeige
        /// Im Augenblick sind nur größere Fenster als ein festgelegter Mindestwert mögilch
        /// </summary>
        /// <param name="x"> xpos >=0</param>
        /// <param name="y"> xpos >=0</param>
        /// <param name="width">Breite >= 50</param>
        /// <param name="height">Höhe >= 50</param>
        public void PutWindow(int x, int y, int width, int height)
        {
            // Window placement applies only to devices that have a display window.
            string CMD = "put " + alias + " window at " + x + " " + y + " " + width + " " + height;

            int CR = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (CR != 0)
                MessageBox.Show(getMciError(CR),
                    "MCI-Fehler beim 'Put'-Befehl",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region Gerätesteuerung

        /// <summary>
        /// Stoppt die Tonausgabe (über Play eingeschaltet)
        /// Hierbei muss sich das Audiogerät im geöffneten Zustand befinden.
        /// </summary>
        public void Stop()
        {
            // Without an open device, no stop command is sent and no error is reported.
            if (IsOpen)
            {
                string CMD = "Stop " + alias;
                int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

                if (retVal != 0)
                    MessageBox.Show(getMciError(retVal),
                        "MCI-Fehler beim 'Stop'-Befehl)",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Schließt das Device
        /// Es ist erforderlich, nach der Benutzung das Device
        /// zu schließen, bevor eine weitere Öffnung erfolgen kann.
        /// </summary>
        public void Close()
        {
            if (isOpen)
            {
                string CMD = "Close " + alias;
                int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

                if (retVal != 0)
                    MessageBox.Show(getMciError(retVal),
                        "MCI-Fehler beim 'Close'-Befehl",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The flag is cleared even when the close command fails, so a later New or Open
                // does not try to close again.
                isOpen = false;
            }
        }

        #endregion Gerätesteuerung

        //==Spezielle Funktionen (wenig benutzt)

        /// <summary>
        /// Öffnet ein Device zur Anzeige des Pegels
        /// (letztes Audiodevice, sollte zugeordnet werden!)
        /// </summary>
        public void openPegelDev()
        {
            string CMD = "open new type waveaudio alias " + alias;

            // As in New, isOpen is set only on success, so Close and Stop reach this device.
            int retVal = mciSendString(CMD, null, 0, IntPtr.Zero);

            if (retVal != 0)
                MessageBox.Show(getMciError(retVal),
                    "MCI-Fehler beim Öffnen der Pegelanzeige!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                isOpen = true;

            // Set runs even if the open failed, so a second error box can follow the first.
            Set();      // Parameter zuweisen
        }

        /// <summary>
        /// Fragt den Pegel im Audiodevice ab
        /// Hierbei muss das Openpegeldev-Device vorher erst mittels
        /// 'Open' und 'Set' angelegt werden. Der Pegel ist als
        /// 8 Bit (128 höchstmöglicher Wert) aufgelöst.
        /// Bei Fehler wird -1 zurück geliefert.
        /// </summary>
        /// <returns>Pegel</returns>
        public int getLevel()
        {
            int retVal = 0;
            try
            {
                string CMD = "status " + alias + " level";
                // Twenty characters are enough for the decimal level the status command returns.
                StringBuilder returnBuf = new StringBuilder(20);
                int CR = mciSendString(CMD, returnBuf, returnBuf.Capacity, IntPtr.Zero);

                if (CR != 0)
                {
                    MessageBox.Show(getMciError(CR),
                        "MCI-Fehler bei der Statusabfrage!",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    retVal = -1;
                }

                // byte.Parse accepts only 0 to 255; any other reply throws and is mapped to -1 by
                // the catch.
                if (CR == 0)    // Returnwert ist Dezimalzahl (Integer)
                    retVal = byte.Parse(returnBuf.ToString());
            }
            catch
            {
                retVal = -1;
            }

            return retVal;
        }



    }
}
