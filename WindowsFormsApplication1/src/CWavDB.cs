/*
 * Holds a named, serializable collection of CWav items; the list starts empty in the constructor
 * and Waves can replace it whole.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class CWavDB
    {
        string _name;
        IList<CWav> _wavs;
        public string FLD_Name { get => _name; set => _name = value; }

        public CWavDB()
        {
            _wavs = new List<CWav>();
        }

        public IList<CWav> Waves
        {
            get { return _wavs; }
            // Null is accepted here, and Waves then returns null.
            set { _wavs = value; }
        }

    } //End of Class
} //End Of Namespaces
