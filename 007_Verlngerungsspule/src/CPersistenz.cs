using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Verlängerungsspule
{
    public static class CPersistenz
    {

        public static void saveObject(object o, string pfad)
        {
            FileStream ausgabestr = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ausgabestr, o);
            ausgabestr.Close();
        }

        public static object loadObject(string pfad)

        {
            FileStream eingabestr = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryFormatter formatter = new BinaryFormatter();

            object o = formatter.Deserialize(eingabestr);
            eingabestr.Close();

            return o;
        }
    }
}
