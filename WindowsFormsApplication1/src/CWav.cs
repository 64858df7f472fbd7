/*
 * Holds four strings (WAV_Name, Cat, Text, Comment) and one integer (WpM) behind plain get/set
 * properties with no validation, so every value, including null, is stored as given.
 */
using System;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Serializers that honour this attribute can write and read all five private fields.
    /// </summary>
    [Serializable]//need serializer
    public class CWav
    {
        //fields
        private string m_WAV_Name;
        private string m_Cat;
        private string m_Text;
        private int m_WpM;
        private string m_Comment;

        //properties
        public string WAV_Name
        {
            get { return m_WAV_Name; }
            set { m_WAV_Name = value; }
        }
        
        public string Cat
        {
            get { return m_Cat; }
            set { m_Cat = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        /// <summary>
        /// Any int is accepted here, including zero or negative, since the setter does no range
        /// check.
        /// </summary>
        public int WpM
        {
            get { return m_WpM; }
            set { m_WpM = value; }
        }

        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }
    }
}
