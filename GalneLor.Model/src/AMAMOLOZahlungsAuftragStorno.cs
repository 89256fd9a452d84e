using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    #region Table

    /// <summary>
    /// Stellt die Tabelle für das Lohn-Objekt 'ZahlungsAuftragStorno' dar.
    /// </summary>
    [Serializable()]
    [Table(AMAMOLOZahlungsAuftragStorno.TABELLENNAME)]
    public class AMAMOLOZahlungsAuftragStorno : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "AMALOZahlungsAuftragStorno";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="AMAMOLOZahlungsAuftragStorno"/> class.
        /// </summary>
        public AMAMOLOZahlungsAuftragStorno()
        {
            // The key is not database-generated, so the caller assigns the cancellation ID; zero
            // is only a placeholder until then.
            AMAASStornoID = 0;
            // Every foreign key starts null, so a new cancellation points at no order, employee,
            // payout or account until the caller links them.
            AMAZAZahlungsAuftragID = null;
            AMAMIMitarbeiterID = null;
            // This ID is only half of a composite key; MitarbeiterAuszahlung is resolved from
            // AMAMIMitarbeiterID together with this value, so both have to be set for the
            // navigation to load.
            AMAMAAuszahlungsID = null;
            AMAFIKID = null;
            AMASAAuszahlungsDatum = null;
            AMASABetrag = null;
            // Rate, home-currency amount and foreign amount are separate nullable columns; the
            // rate has 5 decimal places and the amounts 2, so a product such as 100.00 × 1.23456
            // gives 123.456 and is rounded to 123.46 on save.
            AMASAAKurs = null;
            AMASABetragFW = null;
            // Empty until set; the column holds at most 3 characters.
            AMASAWrgISOCode = string.Empty;
            ZahlungsAuftrag = null;
            Mitarbeiter = null;
            MitarbeiterAuszahlung = null;
            FinanzInstitutKonto = null;

            // The audit fields are left for the saving code to fill.
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #endregion

        #region Spalten

        /// <summary>
        /// ASStornoID, Primary-Key.      
        /// int         
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAASStornoID", TypeName = "int", Order = 1)]
        public int AMAASStornoID { get; set; }

        /// <summary>
        /// ZahlungsAuftragID, Foreign Key.       
        /// int        
        /// </summary>
        [Column("AMAZAZahlungsAuftragID", TypeName = "int")]
        public int? AMAZAZahlungsAuftragID { get; set; }

        /// <summary>
        /// ZahlungsAuftragID, Foreign Key, Liste.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAZAZahlungsAuftragID")]
        public virtual AMAMOLOZahlungsAuftrag ZahlungsAuftrag { get; set; }

        /// <summary>
        /// MitarbeiterID, Foreign Key.        
        /// int        
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", TypeName = "int")]
        public int? AMAMIMitarbeiterID { get; set; }

        /// <summary>
        /// MitarbeiterID, Foreign Key, Liste.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// MitarbeiterAuszahlungsID, Foreign Key.       
        /// int        
        /// </summary>
        [Column("AMAMAAuszahlungsID", TypeName = "int")]
        public int? AMAMAAuszahlungsID { get; set; }

        /// <summary>
        /// MitarbeiterAuszahlungsID, Foreign Key, Liste.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID, AMAMAAuszahlungsID")]
        public virtual AMAMOLOMitarbeiterAuszahlung MitarbeiterAuszahlung { get; set; }

        /// <summary>
        /// FinanzInstitutKontoID, Foreign Key.      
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
        /// AuszahlungsDatum.      
        /// datetime      
        /// </summary>
        [Column("AMASAAuszahlungsDatum")]
        public DateTime? AMASAAuszahlungsDatum { get; set; }

        /// <summary>
        /// Betrag.      
        /// decimal(18, 2)      
        /// </summary>
        [Column("AMASABetrag")]
        [Precision(18, 2)]
        public decimal? AMASABetrag { get; set; }

        /// <summary>
        /// AKurs.      
        /// decimal(18, 5)      
        /// </summary>
        [Column("AMASAAKurs")]
        [Precision(18, 5)]
        public decimal? AMASAAKurs { get; set; }

        /// <summary>
        /// BetragFW.      
        /// decimal(18, 2)      
        /// </summary>
        [Column("AMASABetragFW")]
        [Precision(18, 2)]
        public decimal? AMASABetragFW { get; set; }

        /// <summary>
        /// WrgISOCode.      
        /// nvarchar(3) 
        /// </summary>
        [MaxLength(3)]
        [Column("AMASAWrgISOCode", TypeName = "nvarchar")]
        public string AMASAWrgISOCode { get; set; }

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

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy: the four navigation properties still point at the same objects as in
            // the source.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// DeepClone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem DeepClone<TItem>()
        {
            // Deep copy through AOUtilities.CloneObject, so the copy's navigations no longer share
            // instances with the source.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

    }

    #endregion

}
