/*
 * Gives every schema class XML serialization, file storage and copying by deriving from EntityBase
 * of itself, with T as the class's own type. Each closed type T keeps one XmlSerializer that all
 * of its methods share. Writing goes from Serialize, which encodes into memory and decodes back to
 * a string, to SaveToFile, which writes that string to disk. Reading goes from LoadFromFile, which
 * decodes the file to text, to Deserialize(string), which parses it. The bool overloads catch any
 * exception and hand it back through an out parameter instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GalneLor.Lohn // base of the Version_4 and the Version_5_1 schema types
{
    public class EntityBase<T>
    {

        #region XmlSerializer: Internal, readonly, lazily initialized
        /// <summary>
        /// Static per closed type, so EntityBase&lt;PingType&gt; and EntityBase&lt;JobType&gt; each
        /// hold their own serializer. SerializerXml builds it on first use and reuses it for later
        /// calls.
        /// </summary>
        private static XmlSerializer _serializerXml;
        static XmlSerializer SerializerXml
        {
            get
            {
                if (_serializerXml == null)
                {
                    _serializerXml = new XmlSerializerFactory().CreateSerializer(typeof(T));
                }
                return _serializerXml;
            }
        }
        #endregion

        #region Serialize/Deserialize
        public virtual string Serialize(System.Text.Encoding encoding)
        {
            StreamReader reader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                var settings = new XmlWriterSettings();
                settings.Encoding = encoding;
                settings.Indent = true;
                settings.IndentChars = " ";
                var xtw = XmlWriter.Create(memoryStream, settings);
                // The serializer is built for T, not for the runtime type. A ControlsMultiType is
                // therefore written with the ControlsType serializer, and the XmlInclude on
                // ControlsType is what lets that derived instance through.
                SerializerXml.Serialize(xtw, this);

                // The writer leaves the stream positioned at its end. Rewinding to 0 lets the
                // reader decode the document from its start; otherwise ReadToEnd would return an
                // empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                reader = new StreamReader(memoryStream, encoding);
                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null) reader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }


        /// <summary>
        /// On failure this returns false with the caught exception, and obj stays default(T), which
        /// is null for these classes.
        /// </summary>
        public static bool Deserialize(string input, out T obj, out Exception exception)
        {
            exception = null;
            obj = default(T);
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out T obj)
        {
            return Deserialize(input, out obj, out Exception exception);
        }

        public static T Deserialize(string input)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(input);
                // The input is already decoded text, so any encoding named in the XML declaration
                // has no effect on how it is read.
                return (T)SerializerXml.Deserialize(XmlReader.Create(stringReader));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }


        /// <summary>
        /// Here the serializer reads raw bytes, so it works out the encoding from the stream itself
        /// instead of taking an encoding argument.
        /// </summary>
        public static T Deserialize(Stream s)
        {
            return (T)SerializerXml.Deserialize(s);
        }
        #endregion

        #region SaveLoad to/from file
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }
        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            return SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }

        public virtual void SaveToFile(string fileName)
        {
            SaveToFile(fileName, System.Text.Encoding.UTF8);
        }

        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding)
        {
            StreamWriter sw = null;
            try
            {
                var str = Serialize(encoding);
                // Passing false overwrites any existing file. WriteLine adds a line break after
                // the serialized document.
                sw = new StreamWriter(fileName, false, encoding);
                sw.WriteLine(str);
                sw.Close();
            }
            finally
            {
                if (sw != null) sw.Dispose();
            }
        }


        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out T obj, out Exception exception)
        {
            exception = null;
            obj = default(T);
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out T obj, out Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out T obj)
        {
            return LoadFromFile(fileName, out obj, out Exception exception);
        }

        public static T LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// The whole file is decoded with the given encoding and then parsed as text. The file's
        /// bytes must match that encoding, which is UTF-8 in the shorter overloads.
        /// </summary>
        public static T LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, encoding);
                var str = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                return Deserialize(str);
            }
            finally
            {
                if (fs != null) fs.Dispose();
                if (sr != null) sr.Dispose();
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// MemberwiseClone makes a shallow copy. Nested objects and arrays such as Staff or
        /// ComplementaryLine stay shared with the original, so editing them through the clone also
        /// changes the original.
        /// </summary>
        public virtual T Clone()
        {
            return (T)this.MemberwiseClone();
        }
        #endregion

    }
}
