/*
 * Holds one named record of plain values: a name, a comment, a length, Zw, VF and ten numbered
 * pairs dB1/F1 through dB10/F10. Each value is a read/write property over its own private field.
 * No property checks or transforms its value, so callers must validate ranges themselves. Nothing
 * links the pairs to one another or to Length. The type is marked serializable so that whole
 * records can be written out and read back by a formatter.
 */
using System;

namespace DipolCalculator
{
    /// <summary>
    /// Formatters that honour this attribute store the private fields rather than the properties,
    /// so renaming or reordering a field changes the stored form and can break reading records
    /// saved earlier.
    /// </summary>
    [Serializable()]
    public class CCableDat
    {
        /// <summary>
        /// Both strings start as null and nothing here replaces them with an empty string, so code
        /// reading Name or Comment must handle null.
        /// </summary>
        string _name, _comment;

        /// <summary>
        /// Each dBn field pairs with the Fn field of the same number. All of them start at 0.0, so
        /// an unset pair cannot be told apart from a pair set to zero.
        /// </summary>
        double _length, _zw, _vf, _dB1, _f1, _dB2, _f2, _dB3, _f3, _dB4, _f4, _dB5, _f5, _dB6, _f6, _dB7, _f7, _dB8, _f8, _dB9, _f9, _dB10, _f10;
        public String Name
        {
            get
            { return _name; }
            set
            { _name = value; }
        }
        public double Length
        {
            get
            { return _length; }
            set
            { _length = value; }
        }
        public double Zw
        {
            get
            { return _zw; }
            set
            { _zw = value; }
        }
        public double VF
        {
            get
            { return _vf; }
            set
            { _vf = value; }
        }
        /// <summary>
        /// This is the first of the ten numbered pairs; every pair from 1 to 10 follows the same
        /// unchecked get/set pattern.
        /// </summary>
        public double dB1
        {
            get
            { return _dB1; }
            set
            { _dB1 = value; }
        }
        public double F1
        {
            get
            { return _f1; }
            set
            { _f1 = value; }
        }
        public double dB2
        {
            get
            { return _dB2; }
            set
            { _dB2 = value; }
        }
        public double F2
        {
            get
            { return _f2; }
            set
            { _f2 = value; }
        }
        public double dB3
        {
            get
            { return _dB3; }
            set
            { _dB3 = value; }
        }
        public double F3
        {
            get
            { return _f3; }
            set
            { _f3 = value; }
        }
        public double dB4
        {
            get
            { return _dB4; }
            set
            { _dB4 = value; }
        }
        public double F4
        {
            get
            { return _f4; }
            set
            { _f4 = value; }
        }
        public double dB5
        {
            get
            { return _dB5; }
            set
            { _dB5 = value; }
        }
        public double F5
        {
            get
            { return _f5; }
            set
            { _f5 = value; }
        }
        public double dB6
        {
            get
            { return _dB6; }
            set
            { _dB6 = value; }
        }
        public double F6
        {
            get
            { return _f6; }
            set
            { _f6 = value; }
        }
        public double dB7
        {
            get
            { return _dB7; }
            set
            { _dB7 = value; }
        }
        public double F7
        {
            get
            { return _f7; }
            set
            { _f7 = value; }
        }
        public double dB8
        {
            get
            { return _dB8; }
            set
            { _dB8 = value; }
        }
        public double F8
        {
            get
            { return _f8; }
            set
            { _f8 = value; }
        }
        public double dB9
        {
            get
            { return _dB9; }
            set
            { _dB9 = value; }
        }
        public double F9
        {
            get
            { return _f9; }
            set
            { _f9 = value; }
        }
        public double dB10
        {
            get
            { return _dB10; }
            set
            { _dB10 = value; }
        }
        public double F10
        {
            get
            { return _f10; }
            set
            { _f10 = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set
            { _comment = value; }
        }
        /// <summary>
        /// Leaves every double at 0.0 and both strings null, so callers must set each property they
        /// rely on after construction.
        /// </summary>
        public CCableDat()
        {
        }
    }
}
