using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    #region Table

    /// <summary>
    /// Stellt die Tabelle für das Lohn-Objekt 'ZahlungsAuftrag' dar.
    /// </summary>
    [Serializable()]
    [Table(AMAMOLOZahlungsAuftrag.TABELLENNAME)]
    public class AMAMOLOZahlungsAuftrag : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "AMALOZahlungsAuftrag";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="AMAMOLOZahlungsAuftrag"/> class.
        /// </summary>
        public AMAMOLOZahlungsAuftrag()
        {
            // The key column is marked as not database-generated, so zero stays in place until the
            // caller assigns a real ID before saving; two new orders left at zero would collide on
            // the primary key.
            AMAZAZahlungsAuftragID = 0;
            AMAFIKID = null;
            // The enum is cast to int because the column is a nullable int; NichtDefiniert (0)
            // marks an order whose notification mode has not been chosen yet.
            AMAZAAvisierungsSteuerung = (int)AMAMOEnumAvisierungsSteuerung.NichtDefiniert;
            AMAZABezeichnung = string.Empty;
            // New orders start flagged as confidential, so a caller has to clear the flag on
            // purpose rather than set it.
            AMAZAVertrauchlicheDaten = true;
            AMAZAErstellungsDatum = null;
            AMAZAUebermittlungsDatum = null;
            AMAZAVerbuchungsDatum = null;
            // Status is a non-nullable int, so every row carries a value; a new order starts at
            // NichtDefiniert (0), below Bereit (10).
            AMAZAStatus = (int)AMAMOEnumZahlungsAuftragStatus.NichtDefiniert;
            // Count, total and the differing-dates flag stay null rather than zero, so an order
            // whose payments were never summed can be told apart from one summed to nothing.
            AMAZAAnzahlZahlungen = null;
            AMAZATotalBetragFW = null;
            AMAZAUnterschiedlicheAuszahlungsdaten = null;
            // Empty rather than null; the column holds at most 60 characters.
            AMAZAISO20022GuidZahlID = string.Empty;
            AMABBBelegID = null;

            // The audit fields start empty or null and are not filled here, so whoever saves the
            // row has to set creator and dates.
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
            // The navigation is cleared along with AMABBBelegID; EF Core resolves it from the
            // foreign key when the entity is loaded with it.
            Buchungsbeleg = null;
        }

        #endregion

        #region Spalten

        /// <summary>
        /// ZahlungsAuftragID, Primary-Key.      
        /// int  
        /// </summary>        
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAZAZahlungsAuftragID", TypeName = "int", Order = 1)]
        public int AMAZAZahlungsAuftragID { get; set; }

        /// <summary>
        /// FinnzInstitutKontoID, Foreign Key.       
        /// int         
        /// </summary>
        [Column("AMAFIKID", TypeName = "int")]
        public int? AMAFIKID { get; set; }

        /// <summary>
        /// FinnzInstitutKontoID, Foreign Key, Liste.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAFIKID")]
        public virtual AMAMOLOFinanzInstitutKonto FinanzInstitutKonto { get; set; }

        /// <summary>
        /// AvisierungsSteuerung.      
        /// int     
        /// </summary>
        [Column("AMAZAAvisierungsSteuerung", TypeName = "int")]
        public int? AMAZAAvisierungsSteuerung { get; set; }

        /// <summary>
        /// Bezeichnung.      
        /// nvarchar(200) 
        /// </summary>
        [MaxLength(200)]
        [Column("AMAZABezeichnung", TypeName = "nvarchar")]
        public string AMAZABezeichnung { get; set; }

        /// <summary>
        /// VertrauchlicheDaten.      
        /// bit     
        /// </summary>
        [Column("AMAZAVertrauchlicheDaten")]
        public bool? AMAZAVertrauchlicheDaten { get; set; }

        /// <summary>
        /// ErstellungsDatum.      
        /// datetime      
        /// </summary>
        [Column("AMAZAErstellungsDatum")]
        public DateTime? AMAZAErstellungsDatum { get; set; }

        /// <summary>
        /// UebermittlungsDatum.      
        /// datetime      
        /// </summary>
        [Column("AMAZAUebermittlungsDatum")]
        public DateTime? AMAZAUebermittlungsDatum { get; set; }

        /// <summary>
        /// VerbuchungsDatum.      
        /// datetime      
        /// </summary>
        [Column("AMAZAVerbuchungsDatum")]
        public DateTime? AMAZAVerbuchungsDatum { get; set; }

        /// <summary>
        /// Status.      
        /// int     
        /// </summary>
        [Column("AMAZAStatus", TypeName = "int")]
        public int AMAZAStatus { get; set; }

        /// <summary>
        /// AnzahlZahlungen.      
        /// int     
        /// </summary>
        [Column("AMAZAAnzahlZahlungen", TypeName = "int")]
        public int? AMAZAAnzahlZahlungen { get; set; }

        /// <summary>
        /// TotalBetragFW.      
        /// decimal(18, 2)      
        /// </summary>
        [Column("AMAZATotalBetragFW")]
        [Precision(18, 2)]
        public decimal? AMAZATotalBetragFW { get; set; }

        /// <summary>
        /// UnterschiedlicheAuszahlungsdaten.      
        /// bit     
        /// </summary>
        [Column("AMAZAUnterschiedlicheAuszahlungsdaten")]
        public bool? AMAZAUnterschiedlicheAuszahlungsdaten { get; set; }

        /// <summary>
        /// ISO20022GuidZahlID.      
        /// nvarchar(60) 
        /// </summary>
        [MaxLength(60)]
        [Column("AMAZAISO20022GuidZahlID", TypeName = "nvarchar")]
        public string AMAZAISO20022GuidZahlID { get; set; }

        /// <summary>
        /// BuchungsbelegID, Foreign Key.       
        /// int        
        /// </summary>
        [Column("AMABBBelegID", TypeName = "int")]
        public int? AMABBBelegID { get; set; }

        /// <summary>
        /// BuchungsbelegID, Foreign Key, Liste.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMABBBelegID")]
        public virtual AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }

        /// <summary>
        /// Ersteller.      
        /// nvarchar(20) 
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string? AHIErsteller { get; set; }

        /// <summary>
        /// ErstellDatum.      
        /// datetime      
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        /// <summary>
        /// Aenderer.      
        /// nvarchar(20) 
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string? AHIAenderer { get; set; }

        /// <summary>
        /// AenderungsDatum.      
        /// datetime      
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion

        #region Konstruktor Listen

        /// <summary>
        /// ListLohndatenMitarbeiterAuszahlung.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual List<AMAMOLOLohndatenMitarbeiterAuszahlung> ListLohndatenMitarbeiterAuszahlung { get; set; }

        /// <summary>
        /// ListMitarbeiterVorschuss.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual List<AMAMOLOMitarbeiterVorschuss> ListMitarbeiterVorschuss { get; set; }

        #endregion

        #region Enum

        /// <summary>
        /// Enum AmaMOEnumAvisierungsSteuerung
        /// </summary>
        public enum AMAMOEnumAvisierungsSteuerung
        {
            /// <summary>
            /// NichtDefiniert.
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// EinzelKeineAnzeige.
            /// </summary>
            EinzelKeineAnzeige = 10,
            /// <summary>
            /// EinzelMitAnzeige.
            /// </summary>
            EinzelMitAnzeige = 11,
            /// <summary>
            /// SammelbuchungKeineAnzeige.
            /// </summary>
            SammelbuchungKeineAnzeige = 21,
            /// <summary>
            /// SammelbuchungOhneDetails.
            /// </summary>
            SammelbuchungOhneDetails = 22,
            /// <summary>
            /// SammelbuchungMitDetails.
            /// </summary>
            SammelbuchungMitDetails = 23,
            /// <summary>
            /// VorgabenEinstellungenFinanzinstituts.
            /// </summary>
            VorgabenEinstellungenFinanzinstituts = 30,
        }

        /// <summary>
        /// Enum AmaMOEnumZahlungsAuftragStatus
        /// </summary>
        public enum AMAMOEnumZahlungsAuftragStatus
        {
            /// <summary>
            /// NichtDefiniert.
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Bereit.
            /// </summary>
            Bereit = 10,
            /// <summary>
            /// Uebermittelt
            /// </summary>
            Uebermittelt = 20,
            /// <summary>
            /// Verbucht
            /// </summary>
            Verbucht = 30,
            /// <summary>
            /// Storniert.
            /// </summary>
            Stoniert = 40,

            // Names the database layer reads: open (can still be deleted), done (transmitted),
            // credited (posted).
            offen = Bereit,
            erledigt = Uebermittelt,
            gutschrift = Verbucht,

        }

        #endregion

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy: the navigation properties and the two unmapped lists are shared with
            // the source, so changing one list from the copy also changes it in the original.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// DeepClone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem DeepClone<TItem>()
        {
            // Deep copy through AOUtilities.CloneObject; use it when the copy's lists or
            // navigations have to be changed on their own.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

    }

    #endregion

}
