using System;

namespace DipolCalculator
{
    [Serializable]
    public class CParameter
    {
        private String cc;
        private Double cd;
        private String cf;

        public String PName
        {
            get { return cc; }
            set { cc = value; }
        }
        public Double PValue
        {
            get { return cd; }
            set { cd = value; }
        }
        public String Comment
        {
            get { return cf; }
            set { cf = value; }
        }

        public CParameter()
        {
        }

        public CParameter(String nam, Double val)
        {
            PName = nam;
            PValue = val;
        }
    }
}
