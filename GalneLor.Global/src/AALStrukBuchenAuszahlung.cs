/*
 * Describes one bookable entry in a payout booking list: its kind, a label, a payout count, a
 * payment order and a detail list. Typ holds an AALEnumBuchenAuszahlungTyp value as an int. The
 * order, count and list start null, so readers must check them before use. CheckBoxEingabeErlaubt
 * starts true.
 */
using System.Collections.Generic;


namespace GalneLor.Global
{
    public class AALStrukBuchenAuszahlung
    {
        public enum AALEnumBuchenAuszahlungTyp
        {
            NichtDefiniert = 0,
            Zahlungsauftrag = 10,
            SonstigeAuszahlungen = 20,
            AusserordentlicheRueckzahlung = 30
        }
        public AALStrukBuchenAuszahlung()
        {
            Selektion = null;
            CheckBoxEingabeErlaubt = true;
            Typ = (int)AALEnumBuchenAuszahlungTyp.NichtDefiniert;
            Bezeichnung = string.Empty;
            AnzahlAuszahlungen = null;
            Zahlungsauftrag = null;
            ListAuszahlungsDetail = null;
        }
        public bool? Selektion { get; set; }
        public bool CheckBoxEingabeErlaubt { get; set; }
        public int Typ { get; set; }
        public string Bezeichnung { get; set; }
        public int? AnzahlAuszahlungen { get; set; }
        public GalneLor.Model.AMAMOLOZahlungsAuftrag Zahlungsauftrag { get; set; }
        public List<AALStrukBuchenAuszahlungDetail> ListAuszahlungsDetail { get; set; }
    }
}
