namespace GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001
{
    using System.Xml.Serialization;
    using System.Collections.Generic;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
    public class Document
    {
        #region Private Fields
        private static XmlSerializer serializer;
        #endregion

        #region Public Properties
        [XmlElement(Order = 0)]
        public DocumentHeader Header { get; set; }

        [XmlArray(Order = 1), XmlArrayItem("Konto", IsNullable = false)]
        public List<DocumentKonto> Kontenplan { get; set; }

        public Document()
        {
            Kontenplan = new List<DocumentKonto>();
            Header = new DocumentHeader();
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                    serializer = new XmlSerializerFactory().CreateSerializer(typeof(Document));
                return serializer;
            }
        }
        #endregion

        #region "Serializing"
        public virtual bool ShouldSerializeKontenplan()
        {
            return this.Kontenplan != null && this.Kontenplan.Count > 0;
        }

        public virtual bool ShouldSerializeHeader()
        {
            return this.Header != null;
        }

        public virtual string Serialize(System.Text.Encoding encoding)
        {
            System.IO.StreamReader reader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = encoding;
                var xmlWriter = System.Xml.XmlWriter.Create(memoryStream, settings);
                Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                reader = new System.IO.StreamReader(memoryStream, encoding);
                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }

                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
        }
        #endregion

        #region "Deserializing"

        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }

        public static bool Deserialize(string input, out Document obj, out System.Exception exception)
        {
            exception = null;
            obj = default(Document);
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out Document obj)
        {
            System.Exception exception = default(System.Exception);
            return Deserialize(input, out obj, out exception);
        }

        public static Document Deserialize(string input)
        {
            System.IO.StringReader strReader = null;
            try
            {
                strReader = new System.IO.StringReader(input);
                return (Document)Serializer.Deserialize(System.Xml.XmlReader.Create(strReader));
            }
            finally
            {
                if (strReader != null)
                {
                    strReader.Dispose();
                }
            }
        }

        public static Document Deserialize(System.IO.Stream s)
        {
            return (Document)Serializer.Deserialize(s);
        }
        #endregion

        #region "Saving"
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            return SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }

        public virtual void SaveToFile(string fileName)
        {
            SaveToFile(fileName, System.Text.Encoding.UTF8);
        }

        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize(encoding);
                streamWriter = new System.IO.StreamWriter(fileName, false, encoding);
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Dispose();
                }

            }
        }

        #endregion

        #region "Loading"

        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out Document obj, out System.Exception exception)
        {
            exception = null;
            obj = default(Document);
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out Document obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out Document obj)
        {
            System.Exception exception = default(System.Exception);
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static Document LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }

        public static Document LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader streamReader = null;
            try
            {

                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                streamReader = new System.IO.StreamReader(file, encoding);
                string xmlString = streamReader.ReadToEnd();
                streamReader.Close();
                file.Close();

                return Deserialize(xmlString);

            }
            finally
            {
                if (file != null)
                {
                    file.Dispose();
                }

                if (streamReader != null)
                {
                    streamReader.Dispose();
                }

            }
        }
        #endregion
    }
}
