/*
 * Defines the employment contract kinds as ID and label pairs. The IDs run from 1 to 9 in list
 * order, and the labels come from the localized resource class. The matching converter finds an
 * entry by its position in the list, so the list order and the consecutive IDs must stay in step.
 * Reordering or inserting entries would change the label shown for codes that are already stored.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOArbeitsvertrag
    {
        public AOLOArbeitsvertrag()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Builds a new list on every call, so a caller may sort or change its copy without
        /// affecting anyone else. Each label is read from the resources at the moment of the call.
        /// </summary>
        public static List<AOLOArbeitsvertrag> GetListArbeitsvertrag()
        {
            return new List<AOLOArbeitsvertrag>()
            {
                new AOLOArbeitsvertrag { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_UnbefristetMonatslohn},
                new AOLOArbeitsvertrag { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_UnbefristetMonatslohnJahresarbeitszeit },
                new AOLOArbeitsvertrag { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_UnbefristetStundenlohn },
                new AOLOArbeitsvertrag { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_UnbefristetPrivisionPauschalAkkord},
                new AOLOArbeitsvertrag { ID = 5, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_BefristetMonatslohn},
                new AOLOArbeitsvertrag { ID = 6, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_BefristetStundenlohn},
                new AOLOArbeitsvertrag { ID = 7, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_BefristetPrivisionPauschalAkkord},
                new AOLOArbeitsvertrag { ID = 8, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_Lehrvertrag},
                new AOLOArbeitsvertrag { ID = 9, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Arbeitsvertrag_Praktikumsvertrag },
            };
        }
    }
}
