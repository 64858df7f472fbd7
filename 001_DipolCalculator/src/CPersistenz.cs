using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


namespace DipolCalculator
{
    public class CPersistenz
    {
        public static void saveObject(Object o, string pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, o);	//Objekt serialisieren und wegschreiben
            fs.Close();
        }

        public static Object loadObject(string pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryFormatter bf = new BinaryFormatter();
            Object o = bf.Deserialize(fs);	//Datei in ein Objekt deserialisieren
            fs.Close();
            return o;
        }

    }
}
