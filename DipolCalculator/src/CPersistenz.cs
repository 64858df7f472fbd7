/*
 * Writes any serializable object to a file with BinaryFormatter and reads it back. Reading goes
 * through the nested binder, so a file can only yield the antenna classes and their tuner and
 * cable lists. saveObject and loadObject share no state; loadObject expects a file that saveObject
 * wrote with a CAntenne inside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace DipolCalculator
{
    public class CPersistenz
    {
        public static void saveObject(Object o, string pfad)
        {
            // FileMode.Create empties an existing file first, and FileShare.None keeps others from
            // opening it until the write is done.
            using (FileStream fs = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, o);	//Objekt serialisieren und wegschreiben
            }
        }

        public static Object loadObject(string pfad)
        {
            using (FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder has to be set before Deserialize, which asks it for the types named
                // in the stream.
                bf.Binder = new CBinder();
                Object o = bf.Deserialize(fs);	//Datei in ein Objekt deserialisieren
                return o;
            }
        }

        /// <summary>
        /// Lets the formatter build only the classes of an antenna file; any other type in a file
        /// stops the loading.
        /// </summary>
        class CBinder : SerializationBinder
        {
            static Type[] erlaubt = { typeof(CAntenne), typeof(CTunerDat), typeof(CCableDat), typeof(List<CTunerDat>), typeof(List<CCableDat>) };

            /// <summary>
            /// Types are matched by full type name alone; assemblyName is never compared.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type t in erlaubt)
                    if (t.FullName == typeName) return t;
                throw new SerializationException(typeName);
            }
        }

    }
}
