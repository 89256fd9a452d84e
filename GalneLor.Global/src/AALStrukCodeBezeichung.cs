/*
 * A Code and Bezeichnung pair of strings that can be copied shallowly or deeply through the
 * IAOCloneable members.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukCodeBezeichung : IAOCloneable
    {
        public AALStrukCodeBezeichung()
        {
            // Inhalt
            Code = string.Empty;

            Bezeichnung = string.Empty;
        }

        public string Code { get; set; }

        public string Bezeichnung { get; set; }

        // ++++++++++++++++++
        // Shallow/Deep Clone
        // ++++++++++++++++++
        public TItem Clone<TItem>()
        {
            // A memberwise copy is enough because both properties are immutable strings; TItem
            // must be this type or a base type, or the cast throws.
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
