/*
 * Serializable holder for one named double value with an optional comment, set through the
 * properties or the two-argument constructor.
 */
using System;

namespace DipolCalculator
{
    [Serializable]
    public class CParameter
    {
        private String _name;
        private Double _value;
        private String _comment;

        public String PName
        {
            get { return _name; }
            set { _name = value; }
        }
        public Double PValue
        {
            get { return _value; }
            set { _value = value; }
        }
        public String Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        /// <summary>
        /// Leaves PName and Comment null and PValue at 0.
        /// </summary>
        public CParameter()
        {
        }

        /// <summary>
        /// Comment stays null.
        /// </summary>
        public CParameter(String nam, Double val)
        {
            PName = nam;
            PValue = val;
        }
    }
}
