/*
 * Supplies the fixed choice lists shown in the GUI as ID/label pairs, with labels taken from the
 * localized resource class, and builds a multi-line info text for a client (Mandant). Each Get
 * method builds a new list on every call, so callers can change the result without affecting other
 * callers. The memo builder uses the client-type lookup to turn the stored numeric type into a
 * label, then joins it with the formatted address and the optional detail lines.
 */
using System;
using System.Collections.Generic;

namespace GalneLor.Center
{
	#region Datenklassen

	/// <summary>
	/// Stammdaten Klassen für GUI
	/// </summary>
	public class AALApplikationsZugriffsArt
	{
		public AALApplikationsZugriffsArt()
		{
		}

		/// <summary>The IDs of the list below: no protection, password only, user administration.</summary>
		public enum AALApplikationsZugriffsArtEnum
		{
			ohne_kennwort_und_benutzer = 1,
			ohne_benutzer = 2,
			benutzer_kennwort = 3
		}

		public int ID { get; set; }
		public string Bezeichnung { get; set; }

		public static List<AALApplikationsZugriffsArt> GetListApplikationsZugriffsArt()
		{
			return new List<AALApplikationsZugriffsArt>() {
				new AALApplikationsZugriffsArt() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ApplikationsZugriffsArt_KeinSchutz },
				new AALApplikationsZugriffsArt() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ApplikationsZugriffsArt_Kennwortschutz },
				new AALApplikationsZugriffsArt() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ApplikationsZugriffsArt_Benutzerverwaltung }
			};
		}
	}

	public class AALSprache
	{
		public AALSprache()
		{
		}

		public string ID { get; set; }
		public string Bezeichnung { get; set; }

		/// <summary>
		/// IDs here are culture names such as de-CH rather than numbers, which is why ID is a
		/// string in this class.
		/// </summary>
		public static List<AALSprache> GetListSprache()
		{
			return new List<AALSprache>() {
				new AALSprache() { ID = "de-CH", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Sprache_Deutsch },
				new AALSprache() { ID = "fr-CH", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Sprache_Franzoesisch },
				new AALSprache() { ID = "it-CH", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Sprache_Italienisch },
				new AALSprache() { ID = "en-US", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Sprache_Englisch }
			};
		}
	}

	public class AALFensterDarstellung
	{
		public AALFensterDarstellung()
		{
		}

		public string ID { get; set; }
		public string Bezeichnung { get; set; }

		/// <summary>
		/// ID holds the AALMDIStyle member name from ToString(), for example TabMDI.
		/// AOCEModulFenster.CreatePanel compares the stored choice against Fullscreen.ToString(),
		/// so these IDs must stay equal to the enum names.
		/// </summary>
		public static List<AALFensterDarstellung> GetFensterDarstellung()
		{
			return new List<AALFensterDarstellung>()
			{
				new AALFensterDarstellung(){ID = Global.AALGlobal.AALMDIStyle.TabMDI.ToString(), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_FensterDarstellung_Reiter},
				new AALFensterDarstellung(){ID = Global.AALGlobal.AALMDIStyle.FloatingDocuments.ToString(), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_FensterDarstellung_Mehrere},
				new AALFensterDarstellung(){ID = Global.AALGlobal.AALMDIStyle.Fullscreen.ToString(), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_FensterDarstellung_Einzeln}
			};
		}
	}


	public class AALMandantenTyp
	{
		public AALMandantenTyp()
		{
		}

		public int ID { get; set; }
		public string Bezeichnung { get; set; }

		public static List<AALMandantenTyp> GetListMandatenTyp()
		{
			return new List<AALMandantenTyp>() {
				new AALMandantenTyp() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_MandantenTyp_Agro },
				new AALMandantenTyp() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_MandantenTyp_KMU }
			};
		}

		/// <summary>
		/// Maps a stored client type to its label: 1 gives the Agro text and 2 the KMU text. Any
		/// other value, including 0, gives an empty string instead of throwing.
		/// </summary>
		public static string GetMandantTypBezeichnung(int pMantandTyp)
		{
			var erg = "";
			switch (pMantandTyp)
			{
				case 1:
					erg = GalneLor.Resources.Resources.AOResource.COM_MandantenTyp_Agro;
					break;
				case 2:
					erg = GalneLor.Resources.Resources.AOResource.COM_MandantenTyp_KMU;
					break;
				default:
					erg = "";
					break;
			}
			return erg;
		}
	}
	#endregion

	#region Core Module

	public static class AOCECenter
	{
		#region Statische Methoden ***********************************************

		/// <summary>
		/// Builds the memo text for a client from the formatted address, a blank line and the type
		/// line. After those come each of the case-worker, last-change and phone lines that has
		/// content, each on its own line. Returns an empty string when pMandant is null.
		/// </summary>
		public static string AOCEMemoInhaltAufbereiten(Model.AAPMOMandant pMandant)
		{
			var memoText = "";
			var zeileAdresse = "";
			var zeileTyp = "";
			var zeileSachbearbeiter = "";
			var zeileLetzterAenderer = "";
			var zeileTelefon1 = "";
			var zeileTelefon2 = "";

			if (pMandant != null)
			{
					zeileAdresse = Datenbank.AAPDBMandant.MandantenAdresseFormatiert(pMandant, true);
					// A missing type yields the default 0, which GetMandantTypBezeichnung turns
					// into an empty label. The type line is therefore always present but may show
					// only its caption. The tabs after each caption line the values up in the
					// memo.
					zeileTyp = GalneLor.Resources.Resources.AOResource.TXT_Typ + ":\t\t\t" + AALMandantenTyp.GetMandantTypBezeichnung(pMandant.AAPMAMandantTyp.GetValueOrDefault());
					if (!string.IsNullOrEmpty(pMandant.AAPMASachbearbeiter))
					{
						zeileSachbearbeiter = GalneLor.Resources.Resources.AOResource.TXT_Sachbearbeiter + ":\t" + pMandant.AAPMASachbearbeiter;
					}
					// The change line is kept only when the date's string form is not empty. The
					// modifier name is appended without its own check.
					if (!string.IsNullOrEmpty(pMandant.AHIAenderungsDatum.ToString()))
					{
						zeileLetzterAenderer = GalneLor.Resources.Resources.AOResource.TXT_Zuletzt_Bearbeitet + ":\t" + pMandant.AHIAenderungsDatum.ToString() + " " + GalneLor.Resources.Resources.AOResource.TXT_Von + " " + pMandant.AHIAenderer;
					}

					if (!string.IsNullOrEmpty(pMandant.AAPMATelefon1))
					{
						zeileTelefon1 = GalneLor.Resources.Resources.AOResource.TXT_Telefon1 + ":\t\t" + pMandant.AAPMATelefon1;
					}
					if (!string.IsNullOrEmpty(pMandant.AAPMATelefon2))
					{
						zeileTelefon2 = GalneLor.Resources.Resources.AOResource.TXT_Telefon1 + ":\t\t" + pMandant.AAPMATelefon2;
					}

					// Each optional line is added with a leading newline, so the finished text
					// never ends with a line break.
					memoText = zeileAdresse + Environment.NewLine + Environment.NewLine;
					memoText = memoText + zeileTyp;
					if (!string.IsNullOrEmpty(zeileSachbearbeiter))
					{
						memoText = memoText + Environment.NewLine + zeileSachbearbeiter;
					}
					if (!string.IsNullOrEmpty(zeileLetzterAenderer))
					{
						memoText = memoText + Environment.NewLine + zeileLetzterAenderer;
					}
					if (!string.IsNullOrEmpty(zeileTelefon1))
					{
						memoText = memoText + Environment.NewLine + zeileTelefon1;
					}
					if (!string.IsNullOrEmpty(zeileTelefon2))
					{
						memoText = memoText + Environment.NewLine + zeileTelefon2;
					}
			}

			return memoText;
		}
		#endregion
	}

	#endregion
}
