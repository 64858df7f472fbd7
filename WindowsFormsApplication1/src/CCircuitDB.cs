/*
 * Serializable container that holds a list of CCircuit objects, starting empty.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1
{
    [Serializable()]
    public class CCircuitDB
    {
        private IList<CCircuit> _circuits;
        
        public CCircuitDB()
        {
            _circuits = new List<CCircuit>();
        }

        public IList<CCircuit> Circuits
        {
            get { return _circuits; }
            set { _circuits = value; }
        }

    }
}
