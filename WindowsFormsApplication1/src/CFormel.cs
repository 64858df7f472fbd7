/*
 * Holds one named formula as plain text, with up to four parameter name/value pairs and a result,
 * all kept as strings. Each property only reads or writes its own private field. Nothing is
 * parsed, checked or computed, so nothing here ties Result to Formel or to the parameter values;
 * the code that fills the object decides that link. Every field stays null until it is set.
 */
namespace WindowsFormsApplication1
{
    using System;

    /// <summary>
    /// Formatters that honour this attribute store the private fields by name, so renaming a
    /// backing field changes the form of data saved that way.
    /// </summary>
    [System.Serializable]
    public class CFormel
    {
        private string _Name;
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        private string _Formel;
        public string Formel
        {
            get
            {
                return this._Formel;
            }
            set
            {
                this._Formel = value;
            }
        }


        /// <summary>
        /// The parameter slots come in numbered pairs: the Nam member names a parameter and the Val
        /// member holds its value as text. The pairs are independent of each other, and any of them
        /// may stay null.
        /// </summary>
        private string _p1Nam;
        public string p1Nam
        {
            get
            {
                return this._p1Nam;
            }
            set
            {
                this._p1Nam = value;
            }
        }

        private string _p1Val;
        public string p1Val
        {
            get
            {
                return this._p1Val;
            }
            set
            {
                this._p1Val = value;
            }
        }

        private string _p2Nam;
        public string p2Nam
        {
            get
            {
                return this._p2Nam;
            }
            set
            {
                this._p2Nam = value;
            }
        }

        private string _p2Val;
        public string p2Val
        {
            get
            {
                return this._p2Val;
            }
            set
            {
                this._p2Val = value;
            }
        }


        private string _p3Nam;
        public string p3Nam
        {
            get
            {
                return this._p3Nam;
            }
            set
            {
                this._p3Nam = value;
            }
        }

        private string _p3Val;
        public string p3Val
        {
            get
            {
                return this._p3Val;
            }
            set
            {
                this._p3Val = value;
            }
        }

        private string _p4Nam;
        public string p4Nam
        {
            get
            {
                return this._p4Nam;
            }
            set
            {
                this._p4Nam = value;
            }
        }

        private string _p4Val;
        public string p4Val
        {
            get
            {
                return this._p4Val;
            }
            set
            {
                this._p4Val = value;
            }
        }



        /// <summary>
        /// Result is only stored text. It is not recalculated when Formel or a parameter value
        /// changes.
        /// </summary>
        private string _Result;
        public string Result
        {
            get
            {
                return this._Result;
            }
            set
            {
                this._Result = value;
            }
        }

    }
}
