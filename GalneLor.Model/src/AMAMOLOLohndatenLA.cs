using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GalneLor.Model
{
	/// <summary>
	/// One wage-type line of one employee in one run. It has a five-part key, and the first four
	/// parts match the employee row of the run.
	/// </summary>
	[System.Serializable]
	[Table(TABELLENNAME)]

	public class AMAMOLOLohndatenLA : IAOCloneable
	{

		public const string TABELLENNAME = "AMALOLohndatenLA";


		/// <summary>
		/// All three detail lists start null and are not created here. Callers must create them
		/// before adding items.
		/// </summary>
		public AMAMOLOLohndatenLA()
		{
			this.AMAKJJahr = 0;
			this.AMAAPPeriodeID = 0;
			this.AMALKLaufNr = 0;
			this.AMAMIMitarbeiterID = 0;
			this.AMALALohnartNr = 0;
			this.AMALLMengeBasis = null;
			this.AMALLAnsatz = null;
			this.AMALLBetrag = null;
			this.DisplayBetrag = null;

			this.AMALLAnsatzAG = null;
			this.AMALLBetragAG = null;

			this.AMALLBVGAnteilANVomTotal = null;
			this.AMALLBVGAnteilAGVomTotal = null;

			this.AMALLManuellErfasst = false;
			this.AMALLMemoText = null;

			this.AMALLQSTLohnAusscheidungAuslandtage = null;

			this.LohndatenMitarbeiter = null;
			this.Lohnart = null;
			this.ListLADetail = null;
			this.ListLADetailQSTKorrektur = null;
			this.ListLADetailQSTAbzug = null;
						
			this.AHIErsteller = string.Empty;
			this.AHIErstellDatum = null;
			this.AHIAenderer = string.Empty;
			this.AHIAenderungsDatum = null;
		}
		

		/// <summary>
		/// Jahr der Kostenrechnung 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAKJJahr", TypeName="int", Order=1)]
		public int AMAKJJahr { get; set; }
		
		/// <summary>
		/// ID/Identifikation der Abrechnungsperiode 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAAPPeriodeID", TypeName="int", Order=2)]
		public int AMAAPPeriodeID { get; set; }
		
		/// <summary>
		/// Bezeichnet einen Lohnlauf innerhalb einer Applikationsperiode. Zu unterscheiden von der Abrechnungsperiode 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALKLaufNr", TypeName="int", Order=3)]
		public int AMALKLaufNr { get; set; }
		
		/// <summary>
		/// Eindeutige Mitarbeiter Identifikation 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMIMitarbeiterID", TypeName="int", Order=4)]
		public int AMAMIMitarbeiterID { get; set; }


		/// <summary>
		/// The foreign key reuses the first four key columns. A line therefore cannot point to an
		/// employee row from a different run.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
		public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter
		{
			get;
			set;
		}

		/// <summary>
		/// Lohnart-Nr. vom Lohnausweis-Default/Hauptlohn definiert. ID wird - verdoppelt durch -99 (AS) oder -999 (AG) 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALALohnartNr", TypeName="int", Order=5)]
		public int AMALALohnartNr { get; set; }


		/// <summary>
		/// The wage type is looked up by year and number, so the number must exist in the run's
		/// year.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMALALohnartNr")]
		public virtual AMAMOLOLohnart Lohnart
		{
			get;
			set;
		}

		
		/// <summary>
		/// Nur aus Lohndaten, für Performance-Gründe (könnte automatisch aus Lohnart geholt werden: 9999: bezahlt/ausbezahlt, 9000: Hauptlohn, vwz. GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnart). 
		/// </summary>
		[Column("AMALALohnartTyp", TypeName="int")]
		public int AMALALohnartTyp { get; set; }

						

		/// <summary>
		/// Menge Lohnart-Bemessungsbasis zB Stunden im Monat 
		/// </summary>
		[Column("AMALLMengeBasis")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALLMengeBasis { get; set; }
				

		/// <summary>
		/// Ansatz, Stundenansatz. Nur Vollansatz, definierter/neutraler Ansatz AN+AG 
		/// </summary>
		[Column("AMALLAnsatz")]
		[Precision(18, 5)]
		public Nullable<decimal> AMALLAnsatz { get; set; }
				

		/// <summary>
		/// Bruttobetrag vom Mitarbeiter (Arbeitnehmer-seitig) der Lohnart in Lohnwährung 
		/// </summary>
		[Column("AMALLBetrag")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALLBetrag { get; set; }
				

		/// <summary>
		/// Ansatz Arbeitgeber, Info aus Lohnart-Mitarbeiter 
		/// </summary>
		[Column("AMALLAnsatzAG")]
		[Precision(18, 5)]
		public Nullable<decimal> AMALLAnsatzAG { get; set; }
				

		/// <summary>
		/// Bruttobetrag vom Mitarbeiter (Arbeitgeber-seitig) der Lohnart 
		/// </summary>
		[Column("AMALLBetragAG")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALLBetragAG { get; set; }
				

		/// <summary>
		/// Anteil des BVG Total, egal ob AG oder AN besteht 
		/// </summary>
		[Column("AMALLBVGAnteilANVomTotal")]
		public Nullable<double> AMALLBVGAnteilANVomTotal { get; set; }
				

		/// <summary>
		/// Anteil des BVG Total, egal ob AG oder AN besteht 
		/// </summary>
		[Column("AMALLBVGAnteilAGVomTotal")]
		public Nullable<double> AMALLBVGAnteilAGVomTotal { get; set; }
				

		/// <summary>
		/// Lohnart manuell erfasst 
		/// </summary>
		[Column("AMALLManuellErfasst")]
		public Nullable<bool> AMALLManuellErfasst { get; set; }
				

		/// <summary>
		/// Nur für QST-Lohn. Anzahl wievielte auf der BA verbrachte Arbeitsstunden in der Schweiz, resp. ausserhalb der Schweiz zu verstehen sind (im die QST-Rechnung zu korrigieren). Relevant bei Grenzgänger-Arbeitäter 
		/// </summary>
		[Column("AMALLQSTLohnAusscheidungAuslandtage")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALLQSTLohnAusscheidungAuslandtage { get; set; }
				

		/// <summary>
		/// Memo, Hinweistext auf der Lohnabrechnung  
		/// </summary>
		[Column("AMALLMemoText")]
		[DataType("blob")]
		[System.ComponentModel.DataAnnotations.MaxLength]
		public string AMALLMemoText { get; set; }

				

		/// <summary>
		/// Kantonaler Steuertarif 
		/// </summary>
		[MaxLength(2)]
		[Column("AMALAQSTKantonCD", TypeName = "nvarchar")]
		public string AMALAQSTKantonCD
		{
			get;
			set;
		}

		/// <summary>
		/// QST Code 
		/// </summary>
		[MaxLength(10)]
		[Column("AMALAQSTCode", TypeName = "nvarchar")]
		public string AMALAQSTCode
		{
			get;
			set;
		}


		[MaxLength(20)]
		[Column("AHIErsteller", TypeName = "nvarchar")]
		public string AHIErsteller
		{
			get;
			set;
		}

		[Column("AHIErstellDatum")]
		public Nullable<DateTime> AHIErstellDatum
		{
			get;
			set;
		}

		[MaxLength(20)]
		[Column("AHIAenderer", TypeName = "nvarchar")]
		public string AHIAenderer
		{
			get;
			set;
		}

		[Column("AHIAenderungsDatum")]
		public Nullable<DateTime> AHIAenderungsDatum
		{
			get;
			set;
		}

		/// <summary>
		/// The display amount is not mapped and not serialized, so it is lost on reload and starts
		/// null.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public Nullable<decimal> DisplayBetrag
		{
			get;
			set;
		}

		/// <summary>
		/// The detail lists are runtime-only (NotMapped, XmlIgnore). They are not persisted and
		/// must be rebuilt after loading.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public virtual ObservableCollection<AMAMOLohndatenLADetail> ListLADetail
		{
			get;
			set;
		}

		[XmlIgnore]
		[NotMapped]
		public virtual ObservableCollection<AMAMOLohndatenLADetailQSTKorrktur> ListLADetailQSTKorrektur
		{
			get;
			set;
		}

		[XmlIgnore]
		[NotMapped]
		public virtual ObservableCollection<AMAMOLohndatenLADetailQSTAbzug> ListLADetailQSTAbzug
		{
			get;
			set;
		}


		/// <summary>
		/// A shallow clone shares the detail collections. Adding to a list on the clone also
		/// changes the original's list.
		/// </summary>
		public TItem Clone<TItem>()
		{
			return (TItem)MemberwiseClone();
		}

		public TItem DeepClone<TItem>()
		{
			return AOUtilities.CloneObject<TItem>(this);
		}

	}


	/// <summary>
	/// Plain runtime detail item, not an EF entity. DetailTyp holds an
	/// AMAMOEnumLohndatenLADetailTyp value as an int.
	/// </summary>
	[System.Serializable]
	public class AMAMOLohndatenLADetail
	{

		public enum AMAMOEnumLohndatenLADetailTyp
		{
			
			NichtDefiniert = 0,

			Kind = 1,

			Vorschuss = 2,

			QSTKorrektur = 3,

			QSTAbzugMonatsmodell = 4,

			QSTAbzugJahresmodell = 5

		}


		public AMAMOLohndatenLADetail()
		{

			this.DetailTyp = 0;
			this.Betrag = null;
			this.Bezeichnung = string.Empty;
			this.DetailObjekt = null;
		
		}


		public int DetailTyp
		{
			get;
			set;
		}

		public Nullable<decimal> Betrag
		{
			get;
			set;
		}

		public string Bezeichnung
		{
			get;
			set;
		}

		/// <summary>
		/// The object's type is not fixed here. Readers must cast it according to DetailTyp.
		/// </summary>
		public System.Object DetailObjekt
		{
			get;
			set;
		}

	}


	/// <summary>
	/// Runtime row for a withholding tax correction. QSTBetragDifferenz sits next to QSTBetrag and
	/// holds the amount of the difference.
	/// </summary>
	[System.Serializable]
	public class AMAMOLohndatenLADetailQSTKorrktur
	{

		public AMAMOLohndatenLADetailQSTKorrktur()
		{

			this.DetailTyp = 0;
			this.MonatJahr = string.Empty;
			this.Bezeichnung = string.Empty;
			this.QSTCode = string.Empty;
			this.QSTSteuersatz = null;
			this.QSTSBLohn = null;
			this.QSTLohn = null;
			this.QSTBetrag = null;
			this.QSTBetragDifferenz = null;
			this.QSTKorrektur = null;
		
		}


		public int DetailTyp
		{
			get;
			set;
		}

		public string MonatJahr
		{
			get;
			set;
		}

		public string Bezeichnung
		{
			get;
			set;
		}

		public string QSTCode
		{
			get;
			set;
		}

		/// <summary>
		/// The tax rate is a double, while the wage and tax amounts are decimals.
		/// </summary>
		public Nullable<double> QSTSteuersatz
		{
			get;
			set;
		}

		public Nullable<decimal> QSTSBLohn
		{
			get;
			set;
		}

		public Nullable<decimal> QSTLohn
		{
			get;
			set;
		}

		public Nullable<decimal> QSTBetrag
		{
			get;
			set;
		}

		public Nullable<decimal> QSTBetragDifferenz
		{
			get;
			set;
		}

		public AMAMOLOQSTKorrektur QSTKorrektur
		{
			get;
			set;
		}

	}


	/// <summary>
	/// Runtime row for a withholding tax deduction, with two label columns and one amount.
	/// </summary>
	[System.Serializable]
	public class AMAMOLohndatenLADetailQSTAbzug
	{

		public AMAMOLohndatenLADetailQSTAbzug()
		{

			this.DetailTyp = 0;
			this.Bezeichnung01 = string.Empty;
			this.Bezeichnung02 = string.Empty;
			this.Betrag = null;
		
		}


		public int DetailTyp
		{
			get;
			set;
		}

		public string Bezeichnung01
		{
			get;
			set;
		}

		public string Bezeichnung02
		{
			get;
			set;
		}

		public Nullable<decimal> Betrag
		{
			get;
			set;
		}

	}

}
