/*
 * Carries what creating a posting document needs: a document type number, the selected wage-data
 * headers, the selected payouts and the document itself. Both lists start null, so consumers must
 * assign them before iterating.
 */
using GalneLor.Model;
using System.Collections.Generic;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur um die für die Belegerstellung notwendigen Infos zuzuführen
    /// </summary>
    public class AALStrukBuchungsbelegErstellen
    {
        public AALStrukBuchungsbelegErstellen()
        {
            BuchungsbelegTyp = 0;
            ListSelektLohndatenKopf = null;
            ListSelektAuszahlungen = null;
            Buchungsbeleg = null;
        }

        public int BuchungsbelegTyp { get; set; }

        public List<AMAMOLOLohndatenKopf> ListSelektLohndatenKopf { get; set; }

        public List<AALStrukBuchenAuszahlung> ListSelektAuszahlungen { get; set; }

        public AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }
    }
}
