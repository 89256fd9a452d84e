/*
 * Holds one nullable DateTime from the constructor as LetzterAustritt; null is an allowed value
 * and is kept as passed.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOMitarbeiterLetzterAustrittToolsMessage
    {
        public OnChangedLOMitarbeiterLetzterAustrittToolsMessage(DateTime? pLetzterAustritt)
        {
            this.LetzterAustritt = pLetzterAustritt;
        }

        public DateTime? LetzterAustritt { get; set; }
    }
}
