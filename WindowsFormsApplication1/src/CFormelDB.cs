/*
 * Wraps a list of CFormel records as a single serializable object. The constructor starts it with
 * an empty list, so Formeln is non-null unless null is assigned through the setter.
 */
namespace WindowsFormsApplication1
{
    using System;
    using System.Collections.Generic;

    [System.Serializable]
    public class CFormelDB
    {
        public CFormelDB()
        {
            _Formeln = new System.Collections.Generic.List<CFormel>();
        }

        /// <summary>
        /// The field is typed as IList, so the setter accepts any list implementation. The List
        /// created in the constructor is only the starting value.
        /// </summary>
        private System.Collections.Generic.IList<CFormel> _Formeln;
        public System.Collections.Generic.IList<CFormel> Formeln
        {
            get
            {
                return this._Formeln;
            }
            set
            {
                this._Formeln = value;
            }
        }
    }
}
