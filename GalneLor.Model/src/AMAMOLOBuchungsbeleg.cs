/*
 * Maps one row of the AMALOBuchungsbeleg table: an int key, four int codes, a number, a date, an
 * account string and four AHI fields. Three lists of AMAMOLOLohndatenKopf,
 * AMAMOLOLohndatenMitarbeiterAuszahlung and AMAMOLOMitarbeiterVorschuss objects hang off the row
 * but are NotMapped. Entity Framework therefore neither loads nor saves them, and they hold only
 * what code puts in them. The nested enums give named values for the int codes, and two of their
 * members are aliases that share a value.
 */
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOBuchungsbeleg.TABELLENNAME)]
    public class AMAMOLOBuchungsbeleg : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOBuchungsbeleg";
        #endregion

        #region		Konstruktoren
        public AMAMOLOBuchungsbeleg()
        {
            AMABBBelegID = 0;
            // AMABBBuchungsbelgTyp, AMABBBeitragsSteuerung, AMABBBelegInhalt and AMABBStatus all
            // start at 0 and are stored as plain ints. The class does not restrict them to enum
            // members.
            AMABBBuchungsbelgTyp = 0;
            AMABBBeitragsSteuerung = 0;
            AMABBBelegNummer = string.Empty;
            AMABBBelegdatum = null;
            AMABBFibuDurchlaufkonto = string.Empty;
            AMABBBelegInhalt = 0;
            AMABBStatus = 0;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMABBBelegID", TypeName = "int", Order = 1)]
        public int AMABBBelegID { get; set; }


        [Column("AMABBBuchungsbelgTyp", TypeName = "int")]
        public int AMABBBuchungsbelgTyp { get; set; }


        [Column("AMABBBeitragsSteuerung", TypeName = "int")]
        public int AMABBBeitragsSteuerung { get; set; }


        [MaxLength(100)]
        [Column("AMABBBelegNummer", TypeName = "nvarchar")]
        public string AMABBBelegNummer { get; set; }


        [Column("AMABBBelegdatum")]
        public DateTime? AMABBBelegdatum { get; set; }


        /// <summary>
        /// This account text holds at most 20 characters, the same length as AMALAFibuKontoSoll and
        /// AMALAFibuKontoHaben in AMAMOLOBuchungsbelegDetail.
        /// </summary>
        [MaxLength(20)]
        [Column("AMABBFibuDurchlaufkonto", TypeName = "nvarchar")]
        public string AMABBFibuDurchlaufkonto { get; set; }


        [Column("AMABBBelegInhalt", TypeName = "int")]
        public int AMABBBelegInhalt { get; set; }


        [Column("AMABBStatus", TypeName = "int")]
        public int AMABBStatus { get; set; }


        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }


        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }


        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }


        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
        /// <summary>
        /// The constructor leaves these three lists null, so a caller must assign a list before
        /// adding to it. NotMapped keeps the lists out of queries and saves, and XmlIgnore keeps
        /// them out of XML output.
        /// </summary>
        [NotMapped]
        [System.Xml.Serialization.XmlIgnore]
        public virtual List<AMAMOLOLohndatenKopf> ListLohndatenKopf { get; set; }
        [NotMapped]
        [System.Xml.Serialization.XmlIgnore]
        public virtual List<AMAMOLOLohndatenMitarbeiterAuszahlung> ListLohndatenMitarbeiterAuszahlung { get; set; }
        [NotMapped]
        [System.Xml.Serialization.XmlIgnore]
        public virtual List<AMAMOLOMitarbeiterVorschuss> ListMitarbeiterVorschuss { get; set; }
        #endregion

        #region		Methoden
        /// <summary>
        /// MemberwiseClone copies the list references, not the lists. Adding to ListLohndatenKopf
        /// on the clone therefore also changes the original's list.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion

        #region Enumerationen

        /// <summary>
        /// Buchungsbeleg-Beitragssteuerung
        /// </summary>
        public enum AMAMOEnumBuchungsbelegBeitragssteuerung
        {
            NichtDefiniert = 0,
            NurArbeitnehmerBeitrag = 10,
            ArbeitnehmerUndArbeitgeberBeitrag = 20
        }

        /// <summary>
        /// Buchungsbeleg-Inhaltstyp
        /// </summary>
        public enum AMAMOEnumBuchungsbelegInhaltsTyp
        {
            NichtDefiniert = 0,
            NurLohndaten = 10,
            NurAuszahlungen = 20,
            LohndatenUndAuszahlungen = 30
        }

        /// <summary>
        /// Buchungsbeleg-Schnittstellen-Typ
        /// </summary>
        public enum AMAMOEnumBuchungsbelegSchnittstelleTyp
        {
            NichtDefiniert = 0,
            Buchung = 10,
            Storno = 20,
            // Names the payroll's Fibu export reads for the same two kinds; validSmart is the
            // export's own default before the caller picks one.
            LohndatenBuchung = Buchung,
            /// <summary>
            /// An alias shares its value, so Buchung and LohndatenBuchung are both 10. ToString on
            /// 10 may return either name, and a switch cannot have separate cases for the pair.
            /// </summary>
            FibuStorno = Storno,
            validSmart = 30
        }

        /// <summary>
        /// Buchungsbeleg-Status
        /// </summary>
        public enum AMAMOEnumBuchungsbelegStatus
        {
            NichtDefiniert = 0,
            Erstellt = 10,
            VerbuchtDritte = 20,
            VerbuchtGalneLorFibu = 30,
            ErledigtGalneLorFibu = 31
        }

        /// <summary>
        /// Buchungsbeleg-Typ
        /// </summary>
        public enum AMAMOEnumBuchungsbelegTyp
        {
            NichtDefiniert = 0,
            Normal = 10,
            Anderweitig = 20
        }
        #endregion

    }
}
