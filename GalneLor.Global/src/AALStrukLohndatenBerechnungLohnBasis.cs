namespace GalneLor.Global
{
    /// <summary>
    /// Lohnbasen (AHV, ALV, ALVZ, UVG) der Lohndatenberechnung
    /// </summary>
    public class AALStrukLohndatenBerechnungLohnBasis
    {
        /// <summary>
        /// All four bases start null, meaning not yet determined, which a reader must keep apart
        /// from a base of zero.
        /// </summary>
        public AALStrukLohndatenBerechnungLohnBasis()
        {
            // The four bases are independent nullable amounts; nothing here ties one base to
            // another.
            AHVLohn = null;
            ALVLohn = null;
            ALVZLohn = null;
            UVGLohn = null;
        }
        
        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public decimal? AHVLohn { get; set; }

        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public decimal? ALVLohn { get; set; }

        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public decimal? ALVZLohn { get; set; }

        /// <summary>
        /// siehe Dokumentation LohndatenBerechnung Pseudocode
        /// </summary>
        public decimal? UVGLohn { get; set; }
    }
}
