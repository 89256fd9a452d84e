/*
 * Holds small data holders for the ledger views: two bindable rows that pair a status image with a
 * period or account record, a parameter pair for starting an account import, and a record
 * describing one import file. The two row classes raise a change notification under their name
 * constant only when the new value differs from the stored one, so a repeated set leaves bindings
 * quiet. The import-file record starts with empty strings, null dates, zero accounts and a fresh
 * error holder, and is filled in once a candidate file has been read and its document parsed.
 */
using GalneLor.Global;
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;
using System.Windows.Media;

namespace GalneLor.Fibu
{
	/// <summary>
	/// Only groups the nested types; its constructor does nothing.
	/// </summary>
	public class AOFIStrukturen
	{
		public AOFIStrukturen()
		{
		}

		public class AFIStrukPeriode : ObservableRecipient
		{
			public const string BildStatusPropertyName = "BildStatus";
			private ImageSource _bildStatus;
			public const string PeriodePropertyName = "Periode";
			private AMAMOFIPeriode periode;

			public AFIStrukPeriode()
			{
				BildStatus = null;
				Periode = null;
			}

			public ImageSource BildStatus
			{
				get => _bildStatus;
				set
				{
					// Comparing before assigning keeps a repeated set of the same image from
					// firing a second notification.
					if (_bildStatus == value) return;
					_bildStatus = value;
					OnPropertyChanged(BildStatusPropertyName);
				}
			}

			public AMAMOFIPeriode Periode
			{
				get => periode;
				set
				{
					if(periode == value) return;
					periode = value;
					OnPropertyChanged(PeriodePropertyName);
				}
			}
		}

		public class AFIStrukKonten : ObservableRecipient
		{
			public const string BildStatusPropertyName = "BildStatus";
			private ImageSource _bildStatus;
			public const string KontoPropertyName = "Konto";
			/// <summary>
			/// Backing field for Konto; the setter compares against it before raising
			/// KontoPropertyName.
			/// </summary>
			private AMAMOFIKontoplan _konro;

			public AFIStrukKonten()
			{
				BildStatus = null;
				Konto = null;
			}

			public ImageSource BildStatus
			{
				get => _bildStatus;
				set
				{
					if (_bildStatus == value) return;
					_bildStatus = value;
					OnPropertyChanged(BildStatusPropertyName);
				}
			}

			public AMAMOFIKontoplan Konto
			{
				get => _konro;
				set
				{
					if(_konro == value) return;
					_konro = value;
					OnPropertyChanged(KontoPropertyName);
				}
			}
		}

		public class AFIStrukStartKontenImport : ObservableRecipient
		{
			public AFIStrukStartKontenImport()
			{
				OwnerWindow = null;
				Konto = null;
			}

			/// <summary>
			/// Plain auto-properties here raise no change notification, unlike the two row classes.
			/// </summary>
			public System.Windows.Window OwnerWindow { get; set; }
			public AMAMOFIKontoplan Konto { get; set; }
		}

		public class AFIStrukKontenImportDateien : ObservableRecipient
		{
			public AFIStrukKontenImportDateien()
			{
				// A new error holder is created up front so the record never starts with a null
				// error object.
				StrukError = new AALStrukError();
				Selektion = false;
				PeriodenStart = null;
				PeriodenEnde = null;
				PeriodenBezeichnung = string.Empty;
				ErstellDatum = null;
				Periode = null;
				XMLDocument = null;
				AnzahlKonten = 0;
				VerzeichnisUndDateiName = string.Empty;
			}

			public AALStrukError StrukError { get; set; }
			public bool Selektion { get; set; }
			public DateTime? PeriodenStart { get; set; }
			public DateTime? PeriodenEnde { get; set; }
			public string PeriodenBezeichnung { get; set; }
			public DateTime? ErstellDatum { get; set; }
			public AMAMOFIPeriode? Periode { get; set; }
			/// <summary>
			/// Parsed document from the import file; stays null until a file has been read.
			/// </summary>
			public GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document XMLDocument { get; set; }

			public int AnzahlKonten { get; set; }

			public string VerzeichnisUndDateiName { get; set; }
		}
	}
}
