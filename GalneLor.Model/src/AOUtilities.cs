using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GalneLor.Model
{
    /// <summary>
    /// Helpers of the model layer.
    /// </summary>
    public static class AOUtilities
    {
        /// <summary>
        /// Deep copy of the object with all it holds, the members marked XmlIgnore (navigations, loaded
        /// child lists, runtime values) included: the program's own objects are copied field by field,
        /// lists and arrays element by element, a shared object stays shared in the copy. Event
        /// subscribers are not carried over; framework objects other than lists (images, strings) are
        /// taken over as they are.
        /// </summary>
        public static T CloneObject<T>(object source)
        {
            return (T)Kopieren(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Kopieren(object pQuelle, Dictionary<object, object> pKopien)
        {
            if (pQuelle == null)
                return null;

            Type lTyp = pQuelle.GetType();
            if (lTyp.IsValueType || pQuelle is string || pQuelle is Delegate)
                return pQuelle;
            if (pKopien.TryGetValue(pQuelle, out object lVorhanden))
                return lVorhanden;

            if (pQuelle is Array lArray)
            {
                Array lKopie = (Array)lArray.Clone();
                pKopien[pQuelle] = lKopie;
                if (!lTyp.GetElementType().IsValueType)
                {
                    for (int i = 0; i < lArray.Length; i++)
                        lKopie.SetValue(Kopieren(lArray.GetValue(i), pKopien), i);
                }
                return lKopie;
            }

            bool lFramework = lTyp.Namespace != null && (lTyp.Namespace.StartsWith("System") || lTyp.Namespace.StartsWith("Microsoft"));
            if (lFramework)
            {
                if (pQuelle is IList lListe && lTyp.GetConstructor(Type.EmptyTypes) != null)
                {
                    IList lKopie = (IList)Activator.CreateInstance(lTyp);
                    pKopien[pQuelle] = lKopie;
                    foreach (object lElement in lListe)
                        lKopie.Add(Kopieren(lElement, pKopien));
                    return lKopie;
                }
                return pQuelle;
            }

            object lObjekt = RuntimeHelpers.GetUninitializedObject(lTyp);
            pKopien[pQuelle] = lObjekt;
            for (Type lEbene = lTyp; lEbene != null && lEbene != typeof(object); lEbene = lEbene.BaseType)
            {
                foreach (FieldInfo lFeld in lEbene.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    lFeld.SetValue(lObjekt, typeof(Delegate).IsAssignableFrom(lFeld.FieldType) ? null : Kopieren(lFeld.GetValue(pQuelle), pKopien));
                }
            }
            return lObjekt;
        }
    }
}
