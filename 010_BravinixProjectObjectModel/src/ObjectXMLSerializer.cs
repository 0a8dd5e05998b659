/*
 * Converts instances of T to and from XML text with XmlSerializer. The LoadFromString overload
 * that takes an extra type caches one serializer per type in a shared dictionary under a lock. The
 * other load and the save build a new serializer through CreateXmlSerializer on each call. A
 * deserialized object that is not a T comes back as null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Bravinix.ProjectObjectModel
{
    public static class ObjectXMLSerializer<T> where T : class
    {
        /// <summary>
        /// Keyed by the extra type passed to LoadFromString; each entry is a serializer for T that
        /// also knows that type, so later loads with the same type reuse it.
        /// </summary>
        private static readonly Dictionary<Type, XmlSerializer> extraTypeSerializers = new Dictionary<Type, XmlSerializer>();
        public static T LoadFromString(string xml, Type type)
        {
            T result = null;

            using (TextReader input = new StringReader(xml))
            {
                XmlSerializer serializer;
                // The lock makes the lookup and the add one step, so two threads loading with the
                // same new type cannot both reach Dictionary.Add, which would throw on the
                // duplicate key.
                lock (extraTypeSerializers)
                {
                    if (!extraTypeSerializers.TryGetValue(type, out serializer))
                    {
                        serializer = CreateXmlSerializer(new Type[] { type });
                        extraTypeSerializers.Add(type, serializer);
                    }
                }
                result = serializer.Deserialize(input) as T;
            }

            return result;
        }

        public static T LoadFromString(string xml)
        {
            T result = null;

            using (TextReader input = new StringReader(xml))
            {
                XmlSerializer serializer = CreateXmlSerializer(null);
                result = serializer.Deserialize(input) as T;
            }

            return result;
        }

        private static XmlSerializer CreateXmlSerializer(Type[] extraTypes)
        {
            Type type = typeof(T);
            XmlSerializer serializer = null;

            if (extraTypes != null)
            {
                serializer = new XmlSerializer(type, extraTypes);
            }
            else
            {
                serializer = new XmlSerializer(type);
            }

            return serializer;
        }

        public static string SaveToString(T serializableObject)
        {
            Stream target = new MemoryStream();
            using (XmlTextWriter output = new XmlTextWriter(target, Encoding.UTF8))
            {
                XmlSerializer serializer = CreateXmlSerializer(null);

                output.Formatting = System.Xml.Formatting.Indented;
                serializer.Serialize(output, serializableObject);
                output.Flush();

                // Rewinds after the flush so the reader starts at the first written byte rather
                // than at the end of the stream.
                target.Seek(0, SeekOrigin.Begin);
                StreamReader reader = new StreamReader(target, Encoding.UTF8);
                return reader.ReadToEnd();
            }
        }
    }
}
