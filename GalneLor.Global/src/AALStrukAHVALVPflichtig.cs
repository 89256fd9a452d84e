using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur welche die AHV/ALV-Pflichtigkeit enthält
    /// </summary>
    public class AALStrukAHVALVPflichtig
    {
        /// <summary>
        /// Starts undefined, so the liability must be determined before it is used in the
        /// calculation.
        /// </summary>
        public AALStrukAHVALVPflichtig()
        {
            AHVALVPlichtigkeit = AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.ENUMAHVALVPFLICHTIG_UNDEFINIERT;
            // Null when no pension start date applies.
            AHVALVRenteAbDatum = null;
        }

        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig AHVALVPlichtigkeit { get; set; }

        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public DateTime? AHVALVRenteAbDatum { get; set; }
    }
}
