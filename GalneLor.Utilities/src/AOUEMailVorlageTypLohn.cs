/*
 * Supplies the payroll e-mail template types as ID and display-text pairs;
 * AOREVorlageTypLohnCodeToStringConverter uses this list to show stored IDs as text.
 */
using System.Collections.Generic;
using System.Linq;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Die Typen der E-Mail-Vorlage für Lohn
    /// </summary>
    public class AOUEMailVorlageTypLohn
    {
        /// <summary>
        /// leerer Contructor
        /// </summary>
        public AOUEMailVorlageTypLohn()
        {


        }

        #region Porperties

        public int ID { get; set; }

        public string Bezeichnung { get; set; }


        #endregion



        public static List<AOUEMailVorlageTypLohn> GetListVorlageypLohn()
        {
            List<AOUEMailVorlageTypLohn> rList = new List<AOUEMailVorlageTypLohn>();

            rList.Add(new AOUEMailVorlageTypLohn(){ID = 6000, Bezeichnung = AOResource.TXT_Lohnabrechnung});

            // Sorted by display text so that added entries appear alphabetically; each call
            // returns a new list, and the only entry has ID 6000.
            return new List<AOUEMailVorlageTypLohn>(rList.OrderBy(o => o.Bezeichnung));
        }

    }


}
