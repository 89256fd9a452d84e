using System;

namespace GalneLor.Global
{
    /// <summary>
    /// Datum des UVG-Codewechsels.
    /// Falls kein Wechsel nötig ist, ist DatumCodeWechsel = null.
    /// </summary>
    public class AALStrukUVGCodeWechsel
    {
        public AALStrukUVGCodeWechsel()
        {
        }

        /// <summary>
        /// Null means no change of the UVG code is needed.
        /// </summary>
        public DateTime? DatumCodeWechsel { get; set; }

        /// <summary>
        /// Only has meaning when DatumCodeWechsel is set.
        /// </summary>
        public bool VersicherungsUmfangVon1Auf2 { get; set; }
    }
}
