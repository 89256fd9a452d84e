using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Prozedur: OELodharnAbrechnung.ViewgenQSTHistorieNEU(pobjLohDatenMitarbeiter As clsLohdatenMitarbeiter, ByVal pobjErgWerteStbj As clsQSTKategorie.clsViewgenQSTParam)
    /// </summary>
    public class AALStrukViewgenQSTHistorie
    {
        /// <summary>
        /// The defaults describe a period with no accounting for an employee who is not employed;
        /// the caller must fill PeriodeID and EinAustrittsID, since 0 is not a real ID.
        /// </summary>
        public AALStrukViewgenQSTHistorie()
        {
            PeriodeID = 0;
            // Defaults to false, so the history treats the month as unpaid unless the caller sets
            // it.
            AbrechnungVorhanden = false;
            MitarbeiterAngestellt = false;
            QSTKantonCD = string.Empty;
            QSTCodeKategorieTyp = null;
            QSTCode = string.Empty;
            QSTVordefinierteKategorie = null;
            QSTOffeneKategorie = null;
            DatumVon = null;
            DatumBis = null;
            EinAustrittsID = 0;
            // Stays null while the employee is employed, which keeps it consistent with
            // MitarbeiterAngestellt being true.
            QSTAustrittsDatum = null;
            LohndatenMitarbeiter = null;
        }

        /// <summary>
        /// AMAMPPeriodeErstellung.PeriodeID
        /// </summary>
        public int PeriodeID { get; set; }
        /// <summary>
        /// Mitarbeiter wurde im Lohnmonat abgerechnet
        /// </summary>
        public bool AbrechnungVorhanden { get; set; }
        /// <summary>
        /// True: AMAMOLOMitarbeiterEinAustritt.AustrittsGrundID == NULL; d.h. der Mitarbeiter befindet sich im Unternehmen
        /// False: er ist ausgetreten
        /// </summary>
        public bool MitarbeiterAngestellt { get; set; }
        /// <summary>
        /// Kanton der Quellensteuer
        /// </summary>
        public string QSTKantonCD { get; set; }
        /// <summary>
        /// Kategorietyp entspricht AMAMOLOMitarbeiterQST.QSTCodeKategorieTyp: standard oder Qst-Kategorie(vorgegebene, Offene)
        /// </summary>
        public int? QSTCodeKategorieTyp { get; set; }
        /// <summary>
        /// The code in effect for this history entry; empty when none is set.
        /// </summary>
        public string QSTCode { get; set; }
        /// <summary>
        /// Quellstelle: AMAMOLOLohndatenMitarbeiter.QSTHistorien: .QSTVordefinierteKategorie
        /// </summary>
        public int? QSTVordefinierteKategorie { get; set; }
        /// <summary>
        /// Quellstelle: AMAMOLOLohndatenMitarbeiter.QSTHistorien: QSTOffeneKategorie
        /// </summary>
        public string QSTOffeneKategorie { get; set; }
        /// <summary>
        /// Quellstelle AMAMOLOLohndatenMitarbeiter.QSTHistorien->AMAMOLOLohndaten.DatumVon
        /// Die Angaben kommen herüber vont AMAMOLOLohndatenKopf
        /// </summary>
        public System.DateTime? DatumVon { get; set; }
        /// <summary>
        /// Quellstelle AMAMOLOLohndatenMitarbeiter.QSTHistorien->AMAMOLOLohndaten.DatumBis
        /// Die Angaben kommen herüber vont AMAMOLOLohndatenKopf
        /// </summary>
        public System.DateTime? DatumBis { get; set; }
        /// <summary>
        /// AMAMOLOMitarbeiterEinAustritt.MitarbeiterEinAustrittsID
        /// </summary>
        public int EinAustrittsID { get; set; }
        /// <summary>
        /// Angegeben latsächlicher Austritt
        /// AMAMOLOMitarbeiterEinAustritt.AustrittumDatum oder NULL, wenn Mitarbeiter angestellt
        /// </summary>
        public System.DateTime? QSTAustrittsDatum { get; set; }
        /// <summary>
        /// LOHDATENMITARBEITER
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
    }
}
