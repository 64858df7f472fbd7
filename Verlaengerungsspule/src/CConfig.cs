/*
 * Holds the program's settings, mostly input texts kept as strings plus two flags, in a form the
 * binary formatter can save and restore.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace Verlängerungsspule
{
    /// <summary>
    /// Serialization stores the hidden backing fields of the auto-properties, so renaming a
    /// property can stop older saved files from loading.
    /// </summary>
    [Serializable]
    public class CConfig
    {
        #region Konfigurationen
        public string F { get; set; }   // String f. langsam zu lösende Frequenz
        public string l { get; set; }   // String linke Seite 
        public string d { get; set; }   // String rechts Zeitkonstante
        public string b { get; set; }   // String rechts
        public string L { get; set; }   // String rechts
        public string QL1 { get; set; } // String rechts
        public string QL2 { get; set; }
        public string Rev { get; set; }
        public bool res { get; set; }
        public bool ag { get; set; }

        #endregion



    }

}
