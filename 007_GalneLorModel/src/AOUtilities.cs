using System.IO;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Helpers of the model layer.
    /// </summary>
    public static class AOUtilities
    {
        /// <summary>
        /// Deep copy through an XML serialization round trip of the object's own type: members marked
        /// XmlIgnore (the navigations) are not carried over and stay as the constructor sets them.
        /// </summary>
        public static T CloneObject<T>(object source)
        {
            if (source == null)
                return default;

            XmlSerializer serializer = new XmlSerializer(source.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
