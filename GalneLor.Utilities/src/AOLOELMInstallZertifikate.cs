using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Speicherort anzeigen vom ELM-Install-Zertifikat.
    /// </summary>
    public class AOLOELMInstallZertifikate
    {
        /// <summary>
        /// Property für ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Property für Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// All die Speicherort aufspeichern.
        /// </summary>
        /// <returns>List mit Speicherort.</returns>
        public static List<AOLOELMInstallZertifikate> GetListELMInstallZertifikate()
        {
            // IDs 1 and 2 select the current-user or local-machine store; callers probably match
            // on these IDs.
            List<AOLOELMInstallZertifikate> rList = new List<AOLOELMInstallZertifikate>();
            rList.Add(new AOLOELMInstallZertifikate() { ID = 1, Bezeichnung = AOResource.COM_ELMInstall_Zertifikate_AktuellerBenutzer });
            rList.Add(new AOLOELMInstallZertifikate() { ID = 2, Bezeichnung = AOResource.COM_ELMInstall_Zertifikate_LokalerComputer });
            return rList;
        }
    }
}
