/*
 * Maps one QST settings row per calendar year and canton code to the AMALOMandantQST table through
 * Entity Framework Core attributes. The constructor gives every stored column a starting value.
 * Not-mapped members hold a canton, a tariff list and a UI flag beside the stored data. Clone and
 * DeepClone provide copies for IAOCloneable. The nested enums name the integer codes held in the
 * calculation-model, Bezugsprovision and pro-rata columns.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table("AMALOMandantQST")]
    public class AMAMOLOMandantQST : IAOCloneable
    {
        /// <summary>
        /// Matches the name in the [Table] attribute, not the class name, which differs in its
        /// prefix (AMAMO vs AMALO).
        /// </summary>
        public const string TABELLENNAME = "AMALOMandantQST";



        /// <summary>
        /// A new row starts active, with Monatsmodell (10), Elektronisch (1) and NichtDefiniert (0)
        /// as its three type codes. The four church flags start false, while KirchensteuerAktiv,
        /// its LANr and the rate start null, so they are unset rather than off.
        /// AAPMOQuellensteuerTarife is not assigned and stays null until a caller sets it.
        /// </summary>
        public AMAMOLOMandantQST()
        {
            AMAKJJahr = 0;
            AMAMQQSTKantonCD = string.Empty;
            AMAMQQSTID = string.Empty;
            AMAMQStatusAktiv = true;
            AMAMQBuchungskreis = string.Empty;
            // The enum is stored as its int code because the column is int?. Reading it back needs
            // a cast, and an alias such as Summationsmodell gives the same 10.
            AMAMQBerechnungsModellTyp = (int)AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell;
            AMAMQBezugsprovisionTyp = (int)AMAMOEnumQSTBezugsprovisionTyp.Elektronisch;
            AMAMQProRataMethodenTyp = (int)AMAMOEnumQSTProRataMethodenTyp.NichtDefiniert;
            AMAMQAutoErmittlungLANr = null;
            AMAMQManuelleErfassungLANr = null;
            AMAMQKorrekturLANr = null;
            AMAMQEvangReformierteKircheAktiv = false;
            AMAMQRoemischKatholischeKircheAktiv = false;
            AMAMQChristKatholischeKircheAktiv = false;
            AMAMQIsraelitischeKultusgemeindeAktiv = false;
            AMAMQKirchensteuerAktiv = null;
            AMAMQKirchensteuerLANr = null;
            AMAMIQSTKirchensteuerSatz = null;
            ASYMOQSTKanton = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
            Expanded = false;
        }



        /// <summary>
        /// Year and canton code together identify a row. The year is supplied by the caller, never
        /// generated by the database.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }

        /// <summary>
        /// Navigation resolved through AMAKJJahr. XmlIgnore keeps XML serialization from following
        /// it into the calendar-year object.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr")]
        public virtual AMAMOLOKalenderjahr Kalenderjahr { get; set; }


        /// <summary>
        /// Second key part, at most 2 characters. The constructor's empty string is a real key
        /// value, not an absent one.
        /// </summary>
        [Key]
        [MaxLength(2)]
        [Column("AMAMQQSTKantonCD", Order = 2, TypeName = "nvarchar")]
        public string AMAMQQSTKantonCD { get; set; }


        [MaxLength(20)]
        [Column("AMAMQQSTID", TypeName = "nvarchar")]
        public string AMAMQQSTID { get; set; }


        [Column("AMAMQStatusAktiv")]
        public bool? AMAMQStatusAktiv { get; set; }


        [MaxLength(20)]
        [Column("AMAMQBuchungskreis", TypeName = "nvarchar")]
        public string AMAMQBuchungskreis { get; set; }


        /// <summary>
        /// Holds an AMAMOEnumQSTBerechnungsModellTyp code. Null and 0 (NichtDefiniert) are separate
        /// stored states.
        /// </summary>
        [Column("AMAMQBerechnungsModellTyp")]
        public int? AMAMQBerechnungsModellTyp { get; set; }


        [Column("AMAMQBezugsprovisionTyp")]
        public int? AMAMQBezugsprovisionTyp { get; set; }


        /// <summary>
        /// Holds an AMAMOEnumQSTProRataMethodenTyp code from 0 to 3.
        /// </summary>
        [Column("AMAMQProRataMethodenTyp")]
        public int? AMAMQProRataMethodenTyp { get; set; }


        [Column("AMAMQAutoErmittlungLANr", TypeName = "int")]
        public int? AMAMQAutoErmittlungLANr { get; set; }


        [Column("AMAMQManuelleErfassungLANr", TypeName = "int")]
        public int? AMAMQManuelleErfassungLANr { get; set; }


        [Column("AMAMQKorrekturLANr", TypeName = "int")]
        public int? AMAMQKorrekturLANr { get; set; }


        [Column("AMAMQEvangReformierteKircheAktiv")]
        public bool? AMAMQEvangReformierteKircheAktiv { get; set; }


        [Column("AMAMQRoemischKatholischeKircheAktiv")]
        public bool? AMAMQRoemischKatholischeKircheAktiv { get; set; }


        [Column("AMAMQChristKatholischeKircheAktiv")]
        public bool? AMAMQChristKatholischeKircheAktiv { get; set; }


        [Column("AMAMQIsraelitischeKultusgemeindeAktiv")]
        public bool? AMAMQIsraelitischeKultusgemeindeAktiv { get; set; }


        /// <summary>
        /// Null means not set, which is distinct from the false that the individual church flags
        /// start with.
        /// </summary>
        [Column("AMAMQKirchensteuerAktiv")]
        public bool? AMAMQKirchensteuerAktiv { get; set; }


        [Column("AMAMQKirchensteuerLANr", TypeName = "int")]
        public int? AMAMQKirchensteuerLANr { get; set; }


        [Column("AMAMIQSTKirchensteuerSatz")]
        public double? AMAMIQSTKirchensteuerSatz { get; set; }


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



        #region virtuelle Felder

        /// <summary>
        /// NotMapped means EF neither loads nor saves it, so it is null unless the caller fills it.
        /// XmlIgnore also keeps it out of XML output.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone ASYMOQSTKanton { get; set; }

        [XmlIgnore]
        [NotMapped]
        public virtual List<AAPMOQuellensteuerTarife> AAPMOQuellensteuerTarife { get; set; }

        /// <summary>
        /// UI state kept out of the table and XML. Binary serialization through [Serializable]
        /// still carries it.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public bool Expanded { get; set; }

        #endregion



        #region generische Methoden

        /// <summary>
        /// Shallow copy via MemberwiseClone, so navigation properties and the tariff list are
        /// shared with the original. The cast throws InvalidCastException if TItem is not a type
        /// this object converts to.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)(MemberwiseClone());
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion



        #region Enum

        /// <summary>
        /// Several names share a value: AnnualIncome and Jahresclustermodell are 20, and
        /// Summationsmodell is 10. ToString or name lookup on a stored code may therefore return
        /// any of the names for it, so compare values rather than names.
        /// </summary>
        public enum AMAMOEnumQSTBerechnungsModellTyp
        {
            NichtDefiniert = 0,



            /// <summary>
            /// 10, "Monatsmodell"
            /// </summary>
            Monatsmodell = 10,



            /// <summary>
            /// 20 Jahresmodell
            /// </summary>
            Jahresmodell = 20,

            /// <summary>Name under which the code reads the annual model.</summary>
            AnnualIncome = Jahresmodell,

            // Names the wage-after-exit page reads: the monthly (summing) and the annual model.
            Summationsmodell = Monatsmodell, Jahresclustermodell = Jahresmodell
        }




        /// <summary>
        /// Codes stored in AMAMQBezugsprovisionTyp. 0 means none was chosen.
        /// </summary>
        public enum AMAMOEnumQSTBezugsprovisionTyp
        {
            NichtDefiniert = 0,



            /// <summary>
            /// 1 = Elektronische Bezugsprovision
            /// </summary>
            Elektronisch = 1,



            /// <summary>
            /// 2 = Papierbasierte Bezugsprovision
            /// </summary>
            Papier = 2
        }




        public enum AMAMOEnumQSTProRataMethodenTyp
        {
            NichtDefiniert = 0,



            /// <summary>
            /// 1 = 30 Tage Monat, Februar zu 30 auffüllen
            /// </summary>
            Fix30TageOhne31 = 1,



            /// <summary>
            /// 2 = 30 Tage Monat, Feb. zu 30 auffüllen + 31. Tag
            /// </summary>
            Fix30TageMit31 = 2,



            /// <summary>
            /// 3 = effektive Kalendertage im Monat, erfasste Anzahl Tage/effektive Tage
            /// </summary>
            EffektiveKalendertage = 3
        }




        #endregion
    }
}
