/*
 * Saves an object with BinaryFormatter and loads it back through a binder that admits only
 * CConfig. A loaded file therefore either yields a settings object or fails with
 * SerializationException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Verlängerungsspule
{
    public static class CPersistenz
    {

        public static void saveObject(object o, string pfad)
        {
            // An existing file is emptied and overwritten, and no one else may open it during the
            // write.
            using (FileStream ausgabestr = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ausgabestr, o);
            }
        }

        public static object loadObject(string pfad)

        {
            using (FileStream eingabestr = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new CBinder();

                object o = formatter.Deserialize(eingabestr);

                return o;
            }
        }

        /// <summary>
        /// Lets the formatter build only the settings class CConfig; any other type in a file stops
        /// the loading.
        /// </summary>
        class CBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only an exact full-name match passes; any other type throws here and ends
                // Deserialize.
                if (typeName == typeof(CConfig).FullName) return typeof(CConfig);
                throw new SerializationException(typeName);
            }
        }
    }
}
