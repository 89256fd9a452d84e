/*
 * Message payload types that bundle one model object with a MessageEnumListAction and a boolean
 * flag, except one type that carries a whole list of child records instead. The classes hold no
 * logic and share no state: each constructor only copies its arguments into public read-write
 * properties. Ten of them pair the object with RowCursorSetzen and eight with
 * AufrufAusEinAustritt; one of those eight also carries an AOMandantLohnContextCore, and one of
 * the ten also carries a VersicherungsArt. No argument is checked, so a null object or null list
 * reaches the receiver as is, and any receiver can overwrite a property after construction.
 */
using System.Collections.Generic;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities.AOMessage
{
    /// <summary>
    /// SetOrAddInListUCKalenderjahrViewModelMessage
    /// </summary>
    public class SetOrAddInListUCKalenderjahrViewModelMessage
    {
        /// <summary>
        /// No argument is validated; a null Kalenderjahr object is stored as is, so a receiver must
        /// handle a null Lohnjahr itself.
        /// </summary>
        public SetOrAddInListUCKalenderjahrViewModelMessage(AMAMOLOKalenderjahr pLohnjahr, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Lohnjahr = pLohnjahr;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;     
        }

        /// <summary>
        /// Exposed under the name Lohnjahr although its type is AMAMOLOKalenderjahr; the public
        /// setter lets a receiver replace it after the message is built.
        /// </summary>
        public AMAMOLOKalenderjahr Lohnjahr { get; set; }
        /// <summary>
        /// Only carried here; nothing in this class reads or acts on ListAction, so its meaning
        /// lies entirely with whoever consumes the message.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage
    {
        /// <summary>
        /// Same shape as the class above, with an AMAMOLOFinanzInstitutVertrag as payload; the
        /// arguments are stored unchecked, so null passes through.
        /// </summary>
        public SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage(AMAMOLOFinanzInstitutVertrag pVertrag, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Vertrag = pVertrag;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOFinanzInstitutVertrag Vertrag { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCArbeitsstaetteDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListUCArbeitsstaetteDetailViewModelMessage
    {
        /// <summary>
        /// Stores the Arbeitsstaette object, the list action and RowCursorSetzen unchanged, with no
        /// checks on any of them.
        /// </summary>
        public SetOrAddInListUCArbeitsstaetteDetailViewModelMessage(AMAMOLOMandantArbeitsstaette pArbeitsstaette, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Arbeitsstaette = pArbeitsstaette;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOMandantArbeitsstaette Arbeitsstaette { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage
    {
        /// <summary>
        /// Carries an AMAMOLOMandantArbeitsstaetteDetail rather than an
        /// AMAMOLOMandantArbeitsstaette, which is its only difference from the previous type; the
        /// constructor only assigns.
        /// </summary>
        public SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage(AMAMOLOMandantArbeitsstaetteDetail pArbeitsstaetteDetail, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {

            ArbeitsstaetteDetail = pArbeitsstaetteDetail;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOMandantArbeitsstaetteDetail ArbeitsstaetteDetail { get; set; }

        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }

    /// <summary>
    /// SetOrAddInListUCKontenplanDritteViewModelMessage
    /// </summary>
    public class SetOrAddInListUCKontenplanDritteViewModelMessage
    {
        /// <summary>
        /// The payload is an AMAMOLOKontoplanDritte exposed as Konto; like its siblings, this type
        /// does no checking.
        /// </summary>
        public SetOrAddInListUCKontenplanDritteViewModelMessage(AMAMOLOKontoplanDritte pKonto, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Konto = pKonto;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOKontoplanDritte Konto { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCLohnartenstammViewModelMessage
    /// </summary>
    public class SetOrAddInListUCLohnartenstammViewModelMessage
    {
        /// <summary>
        /// Stores the AMAMOLOLohnart, the list action and RowCursorSetzen exactly as given.
        /// </summary>
        public SetOrAddInListUCLohnartenstammViewModelMessage(AMAMOLOLohnart pLohnart, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Lohnart = pLohnart;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOLohnart Lohnart { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCMitarbeiterstammViewModelMessage
    /// </summary>
    public class SetOrAddInListUCMitarbeiterstammViewModelMessage
    {
        /// <summary>
        /// Unlike the types above, the boolean here is AufrufAusEinAustritt rather than
        /// RowCursorSetzen, so receivers of this type get no RowCursorSetzen value at all.
        /// </summary>
        public SetOrAddInListUCMitarbeiterstammViewModelMessage(AMAMOLOMitarbeiter pMitarbeiter, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            Mitarbeiter = pMitarbeiter;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// Besides the MitarbeiterEinAustritt record, the list action and AufrufAusEinAustritt, it
        /// keeps the AOMandantLohnContextCore passed by the caller, unchecked, so that value may be
        /// null.
        /// </summary>
        public SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage(AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt, AOMandantLohnContextCore pContextMandantLohn)
        {
            MitarbeiterEinAustritt = pMitarbeiterEinAustritt;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
            ContextMandantLohn = pContextMandantLohn;
        }

        public AMAMOLOMitarbeiterEinAustritt MitarbeiterEinAustritt { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
        /// <summary>
        /// Set only by the constructor within this file; no other type in the file provides this
        /// context, so a receiver that needs it has to read it from this message.
        /// </summary>
        public AOMandantLohnContextCore ContextMandantLohn { get; set; }
    }
    /// <summary>
    /// SetOrAddInListKindWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListKindWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// The payload is an AMAMOLOMitarbeiterKind together with the AufrufAusEinAustritt flag;
        /// the arguments are stored unchecked.
        /// </summary>
        public SetOrAddInListKindWIMitarbeiterDetailViewModelMessage(AMAMOLOMitarbeiterKind pMitarbeiterKind, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterKind = pMitarbeiterKind;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOMitarbeiterKind MitarbeiterKind { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListKindWIMitarbeiterQSTErstellenViewModelMessage
    /// </summary>
    public class SetOrAddInListKindWIMitarbeiterQSTErstellenViewModelMessage
    {
        /// <summary>
        /// It has the same members and constructor as the previous type but is a separate class, so
        /// an instance of one is never an instance of the other, and code that tells messages apart
        /// by type keeps the two apart.
        /// </summary>
        public SetOrAddInListKindWIMitarbeiterQSTErstellenViewModelMessage(AMAMOLOMitarbeiterKind pMitarbeiterKind, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterKind = pMitarbeiterKind;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOMitarbeiterKind MitarbeiterKind { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetKinderListeVonQSTKindWIMitarbeiterQSTErstellenViewModelMessage
    /// </summary>
    public class SetKinderListeVonQSTKindWIMitarbeiterQSTErstellenViewModelMessage
    {
        /// <summary>
        /// Stores the list reference itself, not a copy, so later Add or Remove calls on the
        /// caller's list show up in ListMitarbeiterKind and the reverse; a null list is stored as
        /// null. It is the only type here with neither a list action nor a boolean flag.
        /// </summary>
        public SetKinderListeVonQSTKindWIMitarbeiterQSTErstellenViewModelMessage(List<AMAMOLOMitarbeiterKind> pListMitarbeiterKind)
        {
            ListMitarbeiterKind = pListMitarbeiterKind;
        }

        public List<AMAMOLOMitarbeiterKind> ListMitarbeiterKind { get; set; }
    }
    /// <summary>
    /// SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// Carries an AMAMOLOMitarbeiterAuszahlung with the list action and AufrufAusEinAustritt,
        /// all stored as given.
        /// </summary>
        public SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage(AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterAuszahlung = pMitarbeiterAuszahlung;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOMitarbeiterAuszahlung MitarbeiterAuszahlung { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// The AMAMOLOAufgabe payload is exposed as MitarbeiterAufgabe; no argument is checked.
        /// </summary>
        public SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage(AMAMOLOAufgabe pMitarbeiterAufgabe, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterAufgabe = pMitarbeiterAufgabe;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOAufgabe MitarbeiterAufgabe { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// Its payload type is AALStrukMitarbeiterVorschuss rather than an AMAMOLO type, the only
        /// such case in this file; the other two values match those of its siblings.
        /// </summary>
        public SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage(AALStrukMitarbeiterVorschuss pMitarbeiterVorschuss, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterVorschuss = pMitarbeiterVorschuss;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AALStrukMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage
    {
        /// <summary>
        /// Carries an AMAMOLOMitarbeiterQST with the list action and AufrufAusEinAustritt, all
        /// stored unchanged.
        /// </summary>
        public SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage(AMAMOLOMitarbeiterQST pMitarbeiterQST, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            MitarbeiterQST = pMitarbeiterQST;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        public AMAMOLOMitarbeiterQST MitarbeiterQST { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCVersicherungenViewModelMessage
    /// </summary>
    public class SetOrAddInListUCVersicherungenViewModelMessage
    {
        /// <summary>
        /// Returns to the RowCursorSetzen pattern, with an AMAMOLOVersicherung payload and no
        /// argument checks.
        /// </summary>
        public SetOrAddInListUCVersicherungenViewModelMessage(AMAMOLOVersicherung pVersicherung, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Versicherung = pVersicherung;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOVersicherung Versicherung { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCVersicherungenDetailViewModelMessage
    /// </summary>
    public class SetOrAddInListUCVersicherungenDetailViewModelMessage
    {
        /// <summary>
        /// Besides the detail record, it carries the AMAMOEnumVersicherungsArt nested in
        /// AMAMOLOVersicherung, passed as pVersicherungsArt but exposed as VersicherungArt; nothing
        /// here checks that this value fits the detail record.
        /// </summary>
        public SetOrAddInListUCVersicherungenDetailViewModelMessage(AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            VersicherungDetail = pVersicherungDetail;
            VersicherungArt = pVersicherungsArt;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOVersicherungDetail VersicherungDetail { get; set; }
        public AMAMOLOVersicherung.AMAMOEnumVersicherungsArt VersicherungArt { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage
    /// </summary>
    public class SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage
    {
        /// <summary>
        /// Carries an AMAMOLOVersicherungFAKAnsatz with the list action and RowCursorSetzen,
        /// unchecked.
        /// </summary>
        public SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage(AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            VersicherungFAKAnsatz = pVersicherungFAKAnsatz;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOVersicherungFAKAnsatz VersicherungFAKAnsatz { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }
    /// <summary>
    /// SetOrAddInListUCVersicherungDetailBVGViewModelMessage
    /// </summary>
    public class SetOrAddInListUCVersicherungDetailBVGViewModelMessage
    {
        /// <summary>
        /// The payload is an AMAMOLOVersicherungDetailBVG exposed as VersicherungsDetailBVG; like
        /// the rest of the file, this constructor only assigns.
        /// </summary>
        public SetOrAddInListUCVersicherungDetailBVGViewModelMessage(AMAMOLOVersicherungDetailBVG pVersicherungsDetailBVG, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            VersicherungsDetailBVG = pVersicherungsDetailBVG;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AMAMOLOVersicherungDetailBVG VersicherungsDetailBVG { get; set; }
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }
    }

}
