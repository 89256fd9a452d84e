using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model
{
	/// <summary>
	/// Header of one payroll run. It is keyed by year, accounting period and run number, in that
	/// order, and that key is referenced by the employee and wage-type rows.
	/// </summary>
	[System.Serializable]
	[Table(TABELLENNAME)]

	public class AMAMOLOLohndatenKopf : IAOCloneable
	{

		public const string TABELLENNAME = "AMALOLohndatenKopf";

		
		/// <summary>
		/// The values are stored as plain ints in AMALKLohnlaufTyp. Renumbering a member would
		/// silently change what existing rows mean.
		/// </summary>
		public enum AMAMOEnumLohnlaufTyp
		{
									
			NichtDefiniert = 0,
									
			Normal = 10,
									
			LohnzahlungNachAustritt = 20

		}
		

		/// <summary>
		/// The numbers rise in processing order in steps of ten. Code that compares status values
		/// by size depends on this order.
		/// </summary>
		public enum AMAMOEnumVerarbeitungsStatus
		{
									
			NichtDefiniert = 0,

			InVerarbeitung = 10,

			KontrolleAusstehend = 20,

			KontrolliertZahlungsfreigabe = 30,

			Verbucht = 40,

			// Bilanziell und Lohnzahungsdefinitiv
			Definitiv = 50,

			// Names the payroll code writes for a run whose payouts still wait for control, and for
			// one with none left.
			InBearbeitung = KontrolleAusstehend,
			Abgerechnet = KontrolliertZahlungsfreigabe,

		}

		
		/// <summary>
		/// New runs default to type Normal, while the status starts at NichtDefiniert and not at
		/// InVerarbeitung. The text fields start empty rather than null.
		/// </summary>
		public AMAMOLOLohndatenKopf()
		{
			this.AMAKJJahr = 0;
			this.AMAAPPeriodeID = 0;
			this.AMALKLaufNr = 0;
			this.AMALKLohnlaufTyp = (int)GalneLor.Model.AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal;
			this.AMALKInklMitarbeiterLohndaten = null;
			this.AMALKAbrechnungsdatum = null;
			this.AMALKAuszahlungsdatum = null;
			this.AMALKVerarbeitungsdatum = null;
			this.AMALKBezeichnung = string.Empty;
			this.AMALKHinweisLohnabrechnung = string.Empty;
			this.AMALKVerarbeitungsStatus = (int)GalneLor.Model.AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.NichtDefiniert;
			this.AMABBBelegID = null;
			this.Periode = null;
			this.Buchungsbeleg = null;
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
		/// The period is looked up by year and period ID, so the run's year must match the period's
		/// year.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAAPPeriodeID")]
		public virtual AMAMOLOAbrechnungsPeriode Periode
		{
			get;
			set;
		}

		/// <summary>
		/// Bezeichnet einen Lohnlauf innerhalb einer Applikationsperiode. Zu unterscheiden von der Abrechnungsperiode 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALKLaufNr", TypeName="int", Order=3)]
		public int AMALKLaufNr { get; set; }
						
		
		/// <summary>
		/// Lohnlauftyp: Normaler, Lohnzahlung nach Austitt 
		/// </summary>
		[Column("AMALKLohnlaufTyp", TypeName="int")]
		public Nullable<int> AMALKLohnlaufTyp { get; set; }
				

		/// <summary>
		/// Inkl Lohndaten Mitarbeiter (true) nicht gelöscht, Ja/Nein 
		/// </summary>
		[Column("AMALKInklMitarbeiterLohndaten")]
		public Nullable<bool> AMALKInklMitarbeiterLohndaten { get; set; }
				

		/// <summary>
		/// Datum der Abrechnung 
		/// </summary>
		[Column("AMALKAbrechnungsdatum")]
		public Nullable<DateTime> AMALKAbrechnungsdatum { get; set; }
				

		/// <summary>
		/// Datum der Auszahlung der Abrechnung 
		/// </summary>
		[Column("AMALKAuszahlungsdatum")]
		public Nullable<DateTime> AMALKAuszahlungsdatum { get; set; }
				

		/// <summary>
		/// Datum der Verarbeitung (abgeschlossen) der Abrechnung 
		/// </summary>
		[Column("AMALKVerarbeitungsdatum")]
		public Nullable<DateTime> AMALKVerarbeitungsdatum { get; set; }
				

		/// <summary>
		/// Bezeichung zB. "Monat September" 
		/// </summary>
		[MaxLength(255)]
		[Column("AMALKBezeichnung", TypeName = "nvarchar")]
		public string AMALKBezeichnung { get; set; }

		/// <summary>
		/// Hinweise zur Lohnabrechnung, werden im Report aufgeführt 
		/// </summary>
		[Column("AMALKHinweisLohnabrechnung")]
		[DataType("blob")]
		[System.ComponentModel.DataAnnotations.MaxLength]
		public string AMALKHinweisLohnabrechnung { get; set; }

				
		/// <summary>
		/// Verarbeitungsstatus: Initial, In Verarbeitung, Kontrolle ausstehend, Kontrolliert (Zahlungsfreigabe erteilt), Verbucht 
		/// </summary>
		[Column("AMALKVerarbeitungsStatus", TypeName="int")]
		public Nullable<int> AMALKVerarbeitungsStatus { get; set; }
				

		/// <summary>
		/// Eindeutige Identifikation eines Buchungsbeleges 
		/// </summary>
		[Column("AMABBBelegID", TypeName="int")]
		public Nullable<int> AMABBBelegID { get; set; }


		/// <summary>
		/// The posting voucher reference stays null until AMABBBelegID is set.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMABBBelegID")]
		public virtual AMAMOLOBuchungsbeleg Buchungsbeleg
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
		/// Shallow copy: Periode and Buchungsbeleg still point to the same instances as in the
		/// source.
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

}
