/*
 * Keeps six lists of equipment records (couplers, MFJ, LDG and SG entries, and two cable lists) in
 * one serializable object, each list with an integer position beside it. The constructor gives
 * every list an empty List, so a new instance returns no null from a getter until a setter stores
 * one.
 */
using System;
using System.Collections.Generic;
namespace WindowsFormsApplication1
{
    /// <summary>
    /// The attribute lets a formatter that honours it write the private list fields and the
    /// position values together as one object graph.
    /// </summary>
    [Serializable]
    public class CAntennenDB
    {
        private IList<CKoppler> _koppler;

        private IList<CMFJdat> _mfj;

        private IList<CLDGdat> _ldg;

        private IList<CSGdat> _sg;

        private IList<CCabledat> _cableK;

        private IList<CCabledat> _cableB;

        /// <summary>
        /// The six position properties are plain integers; nothing in this class relates them to
        /// the lists or checks them against a list's count.
        /// </summary>
        public int posKoppler { get; set; }
        public int posMFJ { get; set; }
        public int posLDG { get; set; }
        public int posSG { get; set; }
        public int posCableK { get; set; }
        public int posCableB { get; set; }
        public CAntennenDB()
        {
            _koppler = new List<CKoppler>();
            _mfj = new List<CMFJdat>();
            _ldg = new List<CLDGdat>();
            _sg = new List<CSGdat>();
            _cableK = new List<CCabledat>();
            _cableB = new List<CCabledat>();
        }
        public IList<CKoppler> Koppler
        {
            get
            {
                return _koppler;
            }

            // Stores the given reference as is, so later changes through that list show here, and
            // a null value is kept.
            set
            {
                _koppler = value;
            }
        }
        public IList<CMFJdat> MFJs
        {
            get
            {
                return _mfj;
            }

            set
            {
                _mfj = value;
            }
        }
        public IList<CLDGdat> LDGs
        {
            get
            {
                return _ldg;
            }

            set
            {
                _ldg = value;
            }
        }
        public IList<CSGdat> SGs
        {
            get
            {
                return _sg;
            }

            set
            {
                _sg = value;
            }
        }
        public IList<CCabledat> CablesK
        {
            get
            {
                return _cableK;
            }

            set
            {
                _cableK = value;
            }
        }
        public IList<CCabledat> CablesB
        {
            get
            {
                return _cableB;
            }

            set
            {
                _cableB = value;
            }
        }
    }
}
