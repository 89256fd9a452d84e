/*
 * Turns payroll records into parts of an ELM salary declaration, through static helpers on a
 * partial class. One method walks a staff list and counts the salary entries in each category to
 * fill the optional salary counters block. Another reads the contact details of one payroll client
 * record and builds the general description with creation date, accounting period and contact
 * person. The remaining methods are small converters that map internal integer or string codes to
 * the ELM enum values and back. Every method catches its own exceptions, logs the innermost one at
 * error level and returns its default or partly filled result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Model;

namespace GalneLor.Lohn.ELM.V4
{
	// ELM 5 für Sendungsart TestPayrollTaxAnnouncement AAL
	/// <summary>
	/// ich brauche die Lohnwerte eines Jahres
	/// anhand den Lohnwerte der Monate.
	/// ( jährliche Lohnwerte )
	/// </summary>
	public static partial class AOLOViewgen
	{
		/// <summary>
		/// TestGetCompanySalaryCounters: AAL kopiert von EkraViewgenLohnset.cs
		/// </summary>
		public static AALTestGetCompanySalaryCounters GetCompanySalaryCounters(int pKalenderJahr, List<PersonType> pListStaff)
		{
			// The result starts empty and its SalaryCounters stays unset unless at least one
			// salary entry is found, so an empty or null staff list gives a result with no
			// counters.
			AALTestGetCompanySalaryCounters lTestGetCompanySalaryCounters = new AALTestGetCompanySalaryCounters();

			// One running total per salary category, summed over all persons; uint matches the
			// counter fields set below, and each Count result is cast to uint before it is added.
			uint lNumberOfAHVAVSSalaryTags = 0;         // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0
			uint lNumberOfUVGLAASalaryTags = 0;         // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0 
			uint lNumberOfUVGZLAACSalaryTags = 0;       // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0
			uint lNumberOfKTGAMCSalaryTags = 0;         // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0
			uint lNumberOfBVGLPPSalaryTags = 0;         // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0
			uint lNumberOfFAKCAFSalaryTags = 0;         // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0


			// The tax annuity and tax salary totals both come from the same per-person TaxSalaries
			// object but are kept apart, because each has its own counter field.
			uint lNumberOfTaxAnnuityTags = 0;           // ELM 5.0.0 TaxSalaries 0..1 -> ELM 5.2.0 Struktur verändert: nur ein optionales TaxSalaries
			uint lNumberOfTaxSalaryTags = 0;            // ELM 5.0.0 TaxSalaries 0..1 -> ELM 5.2.0 Struktur verändert: nur ein optionales TaxSalaries
			uint lNumberOfStatisticSalaryTags = 0;      // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0
			uint lNumberOfTaxAtSourceSalaryTags = 0;    // ELM 5.0.0 0..1 -> 0..n ELM 5.2.0

			// Any exception thrown while reading the person objects is logged by the catch below,
			// and the partly filled result is still returned.
			try
			{
				// A null list skips counting entirely; null entries inside the list are not
				// checked and would throw inside the try.
				if (pListStaff != null)
				{
					foreach (PersonType lPersonType in pListStaff)
					{
						// ELM 5.0.0 AHVAVSSalary 0..1 -> ELM 5.2.0 AHVAVSSalary 0..n 

						if (lPersonType.AHVAVSSalaries != null)
						{
							// Each category is added only when the person's collection is
							// non-null, so a missing collection counts as zero. Example: one
							// person with 2 AHVAVS entries and another with 1 gives a total of 3.
							lNumberOfAHVAVSSalaryTags += (uint)lPersonType.AHVAVSSalaries.Count<AHVAVSSalaryType>();
						}

						// ELM 5.0.0 UVGLAASalary 0..1 -> ELM 5.2.0 UVGLAASalary 0..n 

						if (lPersonType.UVGLAASalaries != null)
						{
							lNumberOfUVGLAASalaryTags += (uint)lPersonType.UVGLAASalaries.Count<UVGLAASalaryType>();
						}

						// ELM 5.0.0 UVGZLAACSalary 0..1 -> ELM 5.2.0 UVGZLAACSalary 0..n 

						if (lPersonType.UVGZLAACSalaries != null)
						{
							lNumberOfUVGZLAACSalaryTags += (uint)lPersonType.UVGZLAACSalaries.Count<UVGZLAACSalaryType>();
						}

						// ELM 5.0.0 KTGAMCSalary 0..1 -> ELM 5.2.0 KTGAMCSalary 0..n 

						if (lPersonType.KTGAMCSalaries != null)
						{
							lNumberOfKTGAMCSalaryTags += (uint)lPersonType.KTGAMCSalaries.Count<GalneLor.Lohn.Version_4.KTGAMCSalaryType>();
						}

						// ELM 5.0.0 BVGLPPSalary 0..1 -> ELM 5.1.0 keine Änderung, BVGLPPSalary 0..n 

						if (lPersonType.BVGLPPSalaries != null)
						{
							// BVGLPP is counted differently from the other categories: the entries
							// sit in an Items collection of a wrapper object, so both the wrapper
							// and its Items must be non-null before their elements are counted.
							if (lPersonType.BVGLPPSalaries.Items != null)
							{
								lNumberOfBVGLPPSalaryTags += (uint)lPersonType.BVGLPPSalaries.Items.Count<object>();
							}
						}

						// ELM 5.0.0 FAKCAFSalary 0..1 -> ELM 5.2.0 FAKCAFSalary 0..n 

						if (lPersonType.FAKCAFSalaries != null)
						{
							lNumberOfFAKCAFSalaryTags += (uint)lPersonType.FAKCAFSalaries.Count<FAKCAFSalaryType>();
						}


						// ELM 5.0.0 TaxSalaries.TaxAnnuity[0..12]  -> ELM 5.2.0 Struktur verändert, nur ein TaxSalaries.TaxAnnuity[0..12]

						if (lPersonType.TaxSalaries != null && lPersonType.TaxSalaries.TaxAnnuity != null)
						{
							// Both TaxSalaries and its TaxAnnuity must be non-null; TaxSalary is
							// checked the same way just below, so a person can add to one of the
							// two totals and not the other.
							lNumberOfTaxAnnuityTags += (uint)lPersonType.TaxSalaries.TaxAnnuity.Count();
						}

						// ELM 5.0.0 TaxSalaries.TaxSalaries[0..12] -> ELM 5.2.0 Struktur verändert, nur einen TaxSalaries.TaxSalaries[0..12]

						if (lPersonType.TaxSalaries != null && lPersonType.TaxSalaries.TaxSalary != null)
						{
							lNumberOfTaxSalaryTags += (uint)lPersonType.TaxSalaries.TaxSalary.Count();
						}

						// ELM 5.0.0 StatisticSalary 0..1 -> ELM 5.2.0 StatisticSalary 0..n 

						if (lPersonType.StatisticSalaries != null)
						{
							lNumberOfStatisticSalaryTags += (uint)lPersonType.StatisticSalaries.Count<StatisticSalaryType>();
						}

						// ELM 5.0.0 TaxAtSourceSalary 0..1 -> ELM 5.2.0 TaxAtSourceSalary 0..n 

						if (lPersonType.TaxAtSourceSalaries != null)
						{
							lNumberOfTaxAtSourceSalaryTags += (uint)lPersonType.TaxAtSourceSalaries.Count<TaxAtSourceSalaryType>();
						}
					}

					// ELM 5.0.0 neuer Zähler <SalaryCounters>

					if (lNumberOfAHVAVSSalaryTags > 0 || lNumberOfUVGLAASalaryTags > 0 || lNumberOfUVGZLAACSalaryTags > 0 || lNumberOfKTGAMCSalaryTags > 0
						|| lNumberOfBVGLPPSalaryTags > 0 || lNumberOfFAKCAFSalaryTags > 0 || lNumberOfTaxAnnuityTags > 0 || lNumberOfTaxSalaryTags > 0
						|| lNumberOfStatisticSalaryTags > 0 || lNumberOfTaxAtSourceSalaryTags > 0)
					{
						// The counters object is created only if some total is above zero. Each
						// block below assigns a field only when its own total is above zero, which
						// implies this condition held, so SalaryCounters is never null there.
						lTestGetCompanySalaryCounters.SalaryCounters = new SalaryCountersType();
					}

					// Each counter is written together with its Specified flag; under the
					// XmlSerializer convention a false Specified flag leaves the element out of
					// the XML. Example: AHVAVS total 3 and every other total 0 gives only
					// NumberOfAHVAVSSalaryTags = 3 in the output.
					if (lNumberOfAHVAVSSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfAHVAVSSalaryTags = lNumberOfAHVAVSSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfAHVAVSSalaryTagsSpecified = true;
					}

					if (lNumberOfUVGLAASalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfUVGLAASalaryTags = lNumberOfUVGLAASalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfUVGLAASalaryTagsSpecified = true;
					}

					if (lNumberOfUVGZLAACSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfUVGZLAACSalaryTags = lNumberOfUVGZLAACSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfUVGZLAACSalaryTagsSpecified = true;
					}

					if (lNumberOfKTGAMCSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfKTGAMCSalaryTags = lNumberOfKTGAMCSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfKTGAMCSalaryTagsSpecified = true;
					}

					if (lNumberOfBVGLPPSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfBVGLPPSalaryTags = lNumberOfBVGLPPSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfBVGLPPSalaryTagsSpecified = true;
					}

					if (lNumberOfFAKCAFSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfFAKCAFSalaryTags = lNumberOfFAKCAFSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfFAKCAFSalaryTagsSpecified = true;
					}

					if (lNumberOfTaxAnnuityTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxAnnuityTags = lNumberOfTaxAnnuityTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxAnnuityTagsSpecified = true;
					}

					if (lNumberOfTaxSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxSalaryTags = lNumberOfTaxSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxSalaryTagsSpecified = true;
					}

					if (lNumberOfStatisticSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfStatisticSalaryTags = lNumberOfStatisticSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfStatisticSalaryTagsSpecified = true;
					}

					if (lNumberOfTaxAtSourceSalaryTags > 0)
					{
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxAtSourceSalaryTags = lNumberOfTaxAtSourceSalaryTags;
						lTestGetCompanySalaryCounters.SalaryCounters.NumberOfTaxAtSourceSalaryTagsSpecified = true;
					}
				}
			}
			catch (Exception ex)
			{
				// GetBaseException logs the innermost exception; the counters set before the
				// failure stay in the returned object.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			// Callers always get a non-null object, even after an error or for an empty staff
			// list.
			return lTestGetCompanySalaryCounters;
		}

		/// <summary>
		/// ELM 5 Meldung AAL Transmitter 
		/// TestGetGeneralSalaryDeclarationDescription: AAL kopiert von EkraViewgenLohnset.cs 
		/// </summary>
		/// <param name="pContextMandantLohn"></param>
		/// <param name="pMandantID"></param>
		/// <param name="pKalenderJahr"></param>
		/// <returns></returns>
		public static AALTestGetGeneralSalaryDeclarationDescription GetGeneralSalaryDeclarationDescription(AOMandantLohnContextCore pContextMandantLohn, int pMandantID, int pKalenderJahr)

		{
			// The wrapper carries both the description and a Verarbeitung status, whose Abbruch
			// flag and message list report a refused request.
			AALTestGetGeneralSalaryDeclarationDescription lTestGetGeneralSalaryDeclarationDescription = new AALTestGetGeneralSalaryDeclarationDescription();
			// This instance is attached to the wrapper at the end whatever happens, so an invalid
			// client id or an exception still yields an empty description object rather than null.
			GeneralSalaryDeclarationDescriptionType lGeneralSalaryDeclarationDescriptionType = new GeneralSalaryDeclarationDescriptionType();

			try
			{
				// ELM 5.0.0 Lohnmeldung AAL Transmitter

				if (pMandantID <= 0)
				{
					// A client id of zero or less aborts: the flag and a German error message with
					// the rejected id are recorded, and no data is read.
					lTestGetGeneralSalaryDeclarationDescription.Verarbeitung.Abbruch = true;
					string lAbbruchMessage = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} muss grösser als 0 sein.", pMandantID.ToString());
					lTestGetGeneralSalaryDeclarationDescription.Verarbeitung.ListMessages.Add(lAbbruchMessage);
				}
				else
				{
					// A fresh instance replaces the one created above, so the valid path always
					// starts from an empty description.
					lGeneralSalaryDeclarationDescriptionType = new GeneralSalaryDeclarationDescriptionType();
					
					// ELM 6.02.07/ELM 5.02.08 neu Struktur neu Mandantenverwaltung anstelle : AUDITInfo ( VerteilerListe, Contactperson)
					// ELM 5.0.0 sendungsspezifische AuditInfo  -> ELM 5.1.0 jetzt in AUDITType

					// ELM 5.0.0 sendungsspezifische AuditInfo -> ELM 5.1.0 jetzt in ELM AUDITType : AuditInfo

					lGeneralSalaryDeclarationDescriptionType.CreationDate = DateTime.Now;

					// The calendar year becomes the accounting period as plain digits, e.g. 2023
					// becomes "2023"; CreationDate above uses the local clock time.
					lGeneralSalaryDeclarationDescriptionType.AccountingPeriod = pKalenderJahr.ToString();

					// ELM 5.0.0 <ESnrs>           0..n Mandantenkonto   14.11.2018 PersNumberInCompany with PayrollDestinationNumber
					// erfolgt sendungsspezifisch: 0..1 <ContactPerson> DB: ^|FelderBerichtsspezifisch|[] Interface in ELM: GeneralSalaryDeclarationDescription

					AMAMOLOMandantLohn lAMAMOLOMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });

					// The lookup on the line before always asks for the record with
					// AMAMLMandantLohnID 1, whatever pMandantID is; if no record is returned, the
					// description keeps only the date and the period.
					if (lAMAMOLOMandantLohn != null)
					{
						ContactPersonType lContactPersonType = new ContactPersonType();

						// Tracks whether any contact field had content, so that a contact person
						// element is attached only when it would carry data.
						bool lHasContactPersonType = false;

						// xsd:element name="Name"                    type="ncName20MaxType" minOccurs="0"/ maxLength value="20"                kosmetische Details: Einer der wichtigsten Bezugspunkt: Name
						if (!string.IsNullOrEmpty(lAMAMOLOMandantLohn.AMAMLKontaktPersName) || !string.IsNullOrEmpty(lAMAMOLOMandantLohn.AMAMLKontaktPersVorname))
						{
							lHasContactPersonType = true;
							// First name and surname are joined with a space and trimmed, so a
							// missing part leaves no stray blank: an empty first name and surname
							// "X" give " X", trimmed to "X".
							lContactPersonType.Name = (lAMAMOLOMandantLohn.AMAMLKontaktPersVorname + " " + lAMAMOLOMandantLohn.AMAMLKontaktPersName).Trim();
						}

						// xsd:element name="EmailAddress"            type="ncName100MaxType" minOccurs="0"/ maxLength value=" 100   "
						if (!string.IsNullOrEmpty(lAMAMOLOMandantLohn.AMAMLKontaktPersEMail))
						{
							lHasContactPersonType = true;
							// Email, phone and mobile are copied as they are, without the length
							// checks that the schema notes above mention, so overlong values reach
							// the XML unchanged.
							lContactPersonType.EmailAddress = lAMAMOLOMandantLohn.AMAMLKontaktPersEMail;
						}

						// xsd:element name="PhoneNumber"             type="ncName20MaxType"  minOccurs="0"/ maxLength value="20"
						if (!string.IsNullOrEmpty(lAMAMOLOMandantLohn.AMAMLKontaktPersTelefon))
						{
							lHasContactPersonType = true;
							lContactPersonType.PhoneNumber = lAMAMOLOMandantLohn.AMAMLKontaktPersTelefon;
						}

						// xsd:element name="MobilePhoneNumber"       type="ncName20MaxType"  minOccurs="0"/  maxLength value="20"
						if (!string.IsNullOrEmpty(lAMAMOLOMandantLohn.AMAMLKontaktPersMobile))
						{
							lHasContactPersonType = true;
							lContactPersonType.MobilePhoneNumber = lAMAMOLOMandantLohn.AMAMLKontaktPersMobile;
						}

						// ELM 6.02.07: ohne ContactPersonType-Info kein Tag  <ELM>.Data.AMeldung.GeneralSalaryDeclarationDescription.ContactPerson

						if (lHasContactPersonType)
						{
							// The contact person is attached only if at least one of name, email,
							// phone or mobile was non-empty; otherwise the element is left out of
							// the description.
							lGeneralSalaryDeclarationDescriptionType.ContactPerson = new ContactPersonType();
							lGeneralSalaryDeclarationDescriptionType.ContactPerson = lContactPersonType;
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			// Done outside the try, so the description is attached even after a logged exception,
			// possibly partly filled.
			lTestGetGeneralSalaryDeclarationDescription.GeneralSalaryDeclarationDescription = lGeneralSalaryDeclarationDescriptionType;

			return lTestGetGeneralSalaryDeclarationDescription;
		}

		/// <summary>
		/// AAL 
		/// extract Kanton Code from IDRef like
		/// the first seven digits are the canton's code (2+5):
		/// “87ebbb2b-611c-466a-92f8-529e4693cc99”
		/// </summary>
		/// <param name="pIDRef"></param>
		/// <returns></returns>
		public static string IDRefQSTKantonCut(string pIDRef)
		{
			// Empty string is the result for null or empty input and for any failure.
			string lKantonCD = string.Empty;

			try
			{
				if (!string.IsNullOrEmpty(pIDRef))
				{
					// Takes the two characters at index 7 and 8, e.g. "ABCDEFGHIJ" gives "HI". A
					// string shorter than 9 characters makes Substring throw; the exception is
					// logged and the empty string is returned.
					lKantonCD = pIDRef.Substring(7, 2);

				}
			}
			catch (Exception ex)
			{
				// Logging here covers only the too-short case, since the null and empty check
				// above prevents other failures.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lKantonCD;
		}

		/// <summary>
		/// ELM 6.02.07 oder NEIN??Feld ist nur mit max 12 Zeichen definiert: verkürtzt? ! deshalb ELM 6.02.08
		/// PersonalNummerUndID.GetIDAusPersonalNrString()
		///  $@"{pIDMitarbeiter.GetCutStr(maxString)}||{pIDMitarbeiter.GetMonat()}{pIDMitarbeiter.GetJahr()}";
		///  Format: Table:MA-ID/Periode-ID (4/8)
		///  "VKopie_MA||" + MAID_Letzte_AUs_Periode
		///  zB: MAEIN||122020
		/// </summary>
		/// <param name="pPersonalNrUndID"></param>
		/// <returns></returns>
		public static int? GetIDAusPersonalNrString(string pPersonalNrUndID)
		{
			// Null means no id could be read; this holds for empty input, a wrong format and a
			// failed conversion.
			int? lMitarbeiterID = null;

			// The separator is the two-character string "||", split as a whole and not as single
			// pipe characters.
			string[] lTrennzeichen = { "||" };

			try
			{
				if (!string.IsNullOrEmpty(pPersonalNrUndID))
				{
					// StringSplitOptions.None keeps empty parts, so "a||" yields two parts, the
					// second empty, and "a||b||c" yields three.
					string[] lStrings = pPersonalNrUndID.Split(lTrennzeichen, StringSplitOptions.None);

					// Only exactly one separator is accepted; the text before it is ignored and
					// the part after it must hold the number. Example: "X||122020" gives 122020.
					if (lStrings.Count() == 2)
					{
						string lNumString = lStrings[1];

						// Conversion runs only on a non-empty part that AALGlobal.IsNumeric
						// accepts. A number beyond the int range makes Convert.ToInt32 throw an
						// OverflowException, which is logged, and null is returned.
						if (!string.IsNullOrEmpty(lNumString) && AALGlobal.IsNumeric(lNumString))
						{
							// valid: string with "Number"

							lMitarbeiterID = Convert.ToInt32(lNumString);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lMitarbeiterID;
		}

		/// <summary>
		/// AAL Adresse: Kanton, QST/WHC-Vorgaben 4.3.1?
		/// CantonAddressType zu CantonAndEXType
		/// </summary>
		/// <param name="pKantonCD"></param>
		/// <returns></returns>
		public static CantonAddressType GetAdressKanton(string pKantonCD)
		{
			// AG is the fallback for any code that matches no enum name, including null.
			CantonAddressType lCantonAddressType = CantonAddressType.AG;

			try
			{
				// Linear search over all enum members, comparing each member's name with the code.
				foreach (CantonAddressType lCantonAddressTypeFor in Enum.GetValues(typeof(CantonAddressType)).Cast<CantonAddressType>())
				{
					// The comparison is exact and case-sensitive, so "ag" or "AG " do not match
					// and give the fallback AG.
					if (lCantonAddressTypeFor.ToString() == pKantonCD)
					{
						lCantonAddressType = lCantonAddressTypeFor;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lCantonAddressType;
		}

		/// <summary>
		/// AAL Kanton: QST/WHC-Vorgaben 4.3.1?
		/// IDRef ist auch möglich: "87ebbb2b-611c-466a-92f8-529e4693cc99";
		///IDRef zB:    the first seven digits are the canton's code (2+5):
		///"6d3aa864-ad6e-49f8-a2be-bd836choxxxx" 
		/// </summary>
		/// <param name="pKantonCD"></param>
		/// <returns></returns>
		public static CantonAndEXType GetKanton(string pKantonCD)
		{
			// Same name-matching approach as GetAdressKanton but over CantonAndEXType; unmatched,
			// null or differently cased codes give AG.
			CantonAndEXType lCantonAndEXType = CantonAndEXType.AG;

			try
			{
				foreach (CantonAndEXType lCantonAndEXTypeFor in Enum.GetValues(typeof(CantonAndEXType)).Cast<CantonAndEXType>())
				{
					// A code is recognized only if it spells an enum member name exactly, e.g.
					// "ZH" matches only if the enum has a member ZH.
					if (lCantonAndEXTypeFor.ToString() == pKantonCD)
					{
						lCantonAndEXType = lCantonAndEXTypeFor;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lCantonAndEXType;
		}

		/// <summary>
		/// AAL: Zivilstand nach ELM5.2.0
		/// </summary>
		/// <param name="pZivilstand"></param>
		/// <returns></returns>
		public static CivilStatusType GetZivilstand(int pZivilstand)
		{
			// Any integer that matches no case, including zero or negative values, gives unknown.
			CivilStatusType lCivilStatusType = CivilStatusType.unknown;

			try
			{
				switch (pZivilstand)
				{
					// Each case compares the incoming integer with the int value of one member of
					// the internal marital status enum, so the mapping follows that enum's
					// numbering.
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Ledig:
						lCivilStatusType = CivilStatusType.single;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Verheiratet:
						lCivilStatusType = CivilStatusType.married;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Getrennt:
						lCivilStatusType = CivilStatusType.separated;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Geschieden:
						lCivilStatusType = CivilStatusType.divorced;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.DurchTodAufgeloestePartnerschaft:
						lCivilStatusType = CivilStatusType.partnershipDissolvedByDeath;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.DurchVerschollenAufgeloestePartnerschaft:
						lCivilStatusType = CivilStatusType.partnershipDissolvedByDeclarationOfLost;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.EingetragenePartnerschaft:
						lCivilStatusType = CivilStatusType.registeredPartnership;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.GerichtlichAufgeloestePartnerschaft:
						lCivilStatusType = CivilStatusType.partnershipDissolvedByLaw;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Verwitwet:
						lCivilStatusType = CivilStatusType.widowed;
						break;
					// Unmatched values keep unknown; the try never catches anything here, because
					// the switch itself cannot throw.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lCivilStatusType;
		}

		/// <summary>
		/// AAL: Zivilstand zu int  nach Brirelio CH Lohneingabe Mitarbeiter
		/// </summary>
		/// <param name="pZivilstand"></param>
		/// <returns></returns>
		public static AMAMOLOMitarbeiter.AMAMOEnumZivilstand GetZivilstand(CivilStatusType pZivilstand)
		{
			// Reverse direction of the converter above: an ELM status goes to the internal enum,
			// and unknown or any unlisted value stays at the internal unknown member.
			AMAMOLOMitarbeiter.AMAMOEnumZivilstand lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.unknown;

			// The members used here (ledig, verheiratet and so on) are different members from the
			// ones read by the integer overload (Ledig, Verheiratet and so on), so a round trip
			// through both methods does not have to return the starting value.
			switch (pZivilstand)
			{
				case CivilStatusType.single:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.ledig;
					break;
				case CivilStatusType.married:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.verheiratet;
					break;
				case CivilStatusType.separated:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.getrennt;
					break;
				case CivilStatusType.divorced:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.geschieden;
					break;
				case CivilStatusType.partnershipDissolvedByDeath:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.PartnerDurchTodAufgelöst;
					break;
				case CivilStatusType.partnershipDissolvedByDeclarationOfLost:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.PartnerAufgelöstDurchTodeserklärung;
					break;
				case CivilStatusType.registeredPartnership:
					lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Partnerschaft; // eingetragene Partnerschaft -> Gemeinschaft
					break;
				case CivilStatusType.partnershipDissolvedByLaw:
					lAMAMOEnumZivilstand = lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.PartnerGerichtlichAufgelöst;
					break;
				case CivilStatusType.widowed:
					lAMAMOEnumZivilstand = lAMAMOEnumZivilstand = AMAMOLOMitarbeiter.AMAMOEnumZivilstand.verwitwet;
					break;
				default:
					break;
			}

			return lAMAMOEnumZivilstand;
		}

		/// <summary>
		///  AAL: AufenthaltsKategorie nach ELM5.2.0
		/// </summary>
		/// <param name="pAufenthaltsKategorie"></param>
		/// <returns></returns>
		public static ResidenceCategoryType GetAufenthaltsKategorie(int pAufenthaltsKategorie)
		{
			// shortTermL is both the fallback for unmatched codes and the result for the
			// Kurzaufenthalter case, so an unknown code cannot be told apart from category L.
			ResidenceCategoryType lResidenceCategoryType = ResidenceCategoryType.shortTermL;

			try
			{
				switch (pAufenthaltsKategorie)
				{
					// Five internal categories (Andere, Ci, F and both short-term notification
					// procedures) all collapse to othersNotSwiss, so the reverse mapping cannot be
					// rebuilt from the ELM value.
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Andere:
						lResidenceCategoryType = ResidenceCategoryType.othersNotSwiss;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.AufenthaltsbewilligungMitErwerbstaetigkeit_KatCi:
						lResidenceCategoryType = ResidenceCategoryType.othersNotSwiss;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.VorlauufigAufgenommene_KatF:
						lResidenceCategoryType = ResidenceCategoryType.othersNotSwiss;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.MeldeverfahrenKurzfristigeErwerbstaetigkeit_90Tage:
						lResidenceCategoryType = ResidenceCategoryType.othersNotSwiss;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.MeldeverfahrenKurzfristigeErwerbstaetigkeit_120Tage:
						lResidenceCategoryType = ResidenceCategoryType.othersNotSwiss;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Asylsuchender_KatN:
						lResidenceCategoryType = ResidenceCategoryType.asylumSeekerN;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Grenzgaenger_KatG:
						lResidenceCategoryType = ResidenceCategoryType.crossBorderG;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Jahresaufenthalter_KatB:
						lResidenceCategoryType = ResidenceCategoryType.annualB;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Kurzaufenthalter_KatL:
						lResidenceCategoryType = ResidenceCategoryType.shortTermL;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Niedergelassene_KatC:
						lResidenceCategoryType = ResidenceCategoryType.settledC;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Schutzbeduerftiger_KatS:
						lResidenceCategoryType = ResidenceCategoryType.needForProtectionS;
						break;
					// Unmatched codes keep shortTermL.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lResidenceCategoryType;
		}

		/// <summary>
		/// AAL: GetVerwandschaftsGrad in ELM5.2.0: u = Unbekant, direkt aus XML Eingabe 
		/// </summary>
		/// <param name="pVerwandschaftsGrad"></param>
		/// <returns></returns>
		public static DegreeOfRelationshipType GetVerwandschaftsGrad(int pVerwandschaftsGrad)
		{
			// unknown is returned both for the explicit Unbekannt code and for any unmatched
			// integer.
			DegreeOfRelationshipType lDegreeOfRelationshipType = DegreeOfRelationshipType.unknown;

			try
			{
				switch (pVerwandschaftsGrad)
				{
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Adoptivkind:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerAdoptedChild;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Blutsverwandt:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerBloodRelation;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Ehefrau:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerWife;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Ehemann:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerHusband;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Geschwister:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerSiblings;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.NichtVerwandt:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.unrelated;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Pflegekind:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.OwnerFosterChild;
						break;
					// This case assigns the same value as the initial default, so removing it
					// would not change the result.
					case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Unbekannt:
						lDegreeOfRelationshipType = DegreeOfRelationshipType.unknown;
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lDegreeOfRelationshipType;
		}

		/// <summary>
		/// AAL: überarbeitet: GetSprache("DE")
		/// </summary>
		/// <param name="pSprache"></param>
		/// <returns></returns>
		public static LanguageCodeType1 GetSprache(string pSprache)
		{
			// German is the default for null, empty and any unrecognized code.
			LanguageCodeType1 lLanguageCodeType = LanguageCodeType1.de;

			try
			{
				// Comparison is exact and case-sensitive: only "EN", "FR" and "IT" in upper case
				// are recognized, so "en" or "fr-CH" give German.
				if (pSprache == "EN")
				{
					lLanguageCodeType = LanguageCodeType1.en;
				}
				else if (pSprache == "FR")
				{
					lLanguageCodeType = LanguageCodeType1.fr;
				}
				else if (pSprache == "IT")
				{
					lLanguageCodeType = LanguageCodeType1.it;
				}
				else
				{
					lLanguageCodeType = LanguageCodeType1.de; // default
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lLanguageCodeType;
		}

		/// <summary>
		/// AAL: Lohnvereinbarung PayAgreementType
		/// </summary>
		/// <param name="pLohnvereinbarung"></param>
		/// <returns></returns>
		public static PayAgreementType GetLohnvereinbarung(int pLohnvereinbarung)
		{
			// CLAAssociation is both the fallback and the result for Verbandsvertrag, so an
			// unknown agreement code is reported as an association contract.
			PayAgreementType lPayAgreementType = PayAgreementType.CLAAssociation;

			try
			{
				switch (pLohnvereinbarung)
				{
					case (int)AMAMOLOMandantLohn.AMAMOEnumLohnvereinbarung.Einzelvertraege:
						lPayAgreementType = PayAgreementType.individualContract;
						break;
					case (int)AMAMOLOMandantLohn.AMAMOEnumLohnvereinbarung.FirmenOderOeffentlicheVerwaltung:
						lPayAgreementType = PayAgreementType.CLABusinessOrGovernment;
						break;
					case (int)AMAMOLOMandantLohn.AMAMOEnumLohnvereinbarung.KollektiverLohnvereinbarung:
						lPayAgreementType = PayAgreementType.collectiveContractOutsideCLA;
						break;
					case (int)AMAMOLOMandantLohn.AMAMOEnumLohnvereinbarung.Verbandsvertrag:
						lPayAgreementType = PayAgreementType.CLAAssociation;
						break;
					// Unmatched codes keep CLAAssociation.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lPayAgreementType;
		}

		/// <summary>
		/// AAL: Ausbildung: Education/EducationType
		/// </summary>
		/// <param name="pAusbildung"></param>
		/// <returns></returns>
		public static EducationType GetAusbildung(int pAusbildung)
		{
			// universityMaster is both the fallback and the result for UniETHMaster, so an
			// unmapped education code is reported as a university master.
			EducationType lAusbildungType = EducationType.universityMaster;

			try
			{
				switch (pAusbildung)
				{
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.ObligatorischeSchuleOhneBerufsausbildung:
						lAusbildungType = EducationType.mandatorySchoolOnly;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.AusschliesslichUnternehmensintern:
						lAusbildungType = EducationType.enterpriseEducation;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.AbgeschlosseneBerufsausbildung:
						lAusbildungType = EducationType.vocEducationCompl;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.Matura:
						lAusbildungType = EducationType.universityEntranceCertificate;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.Lehrerpatent:
						lAusbildungType = EducationType.teacherCertificate;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.HoehereFachschule:
						lAusbildungType = EducationType.higherVocEducation;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.FachhochschuleBachelor:
						lAusbildungType = EducationType.higherEducationBachelor;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.FachhochschuleMaster:
						lAusbildungType = EducationType.higherEducationMaster;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.UniETHBachelor:
						lAusbildungType = EducationType.universityBachelor;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.UniETHMaster:
						lAusbildungType = EducationType.universityMaster;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.Doktorat:
						lAusbildungType = EducationType.doctorate;
						break;
					// Unmatched codes keep universityMaster.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lAusbildungType;
		}

		/// <summary>
		///  AAL:  Position // in ELM5.2.0 Position/PositionType 
		/// </summary>
		/// <param name="pPosition"></param>
		/// <returns></returns>
		public static PositionType GetBeruflicheStellung(int pPosition)
		{
			// highestCadre is both the fallback and the result for OberesKader, so an unmapped
			// position code is reported as highest cadre.
			PositionType lPositionType = PositionType.highestCadre;

			try
			{
				switch (pPosition)
				{
					case (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.OhneKaderFunktion:
						lPositionType = PositionType.noCadre;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.UnterstesKader:
						lPositionType = PositionType.lowestCadre;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.UnteresKader:
						lPositionType = PositionType.lowerCadre;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.MittleresKader:
						lPositionType = PositionType.middleCadre;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.OberesKader:
						lPositionType = PositionType.highestCadre;
						break;
					// Unmatched codes keep highestCadre.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lPositionType;
		}

		/// <summary>
		/// AAL: Arbeitsvertrag // in ELM5.2.0 EmploymentContract/EmploymentContractType
		/// </summary>
		/// <param name="pArbeitsvertrag"></param>
		/// <returns></returns>
		public static EmploymentContractType GetArbeitsvertrag(int pArbeitsvertrag)
		{
			// indefiniteSalaryMth is both the fallback and the result for UnbefristetMonatslohn,
			// so an unknown contract code is reported as an indefinite monthly salary.
			EmploymentContractType lEmploymentContractType = EmploymentContractType.indefiniteSalaryMth;

			try
			{
				switch (pArbeitsvertrag)
				{
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.Praktikumsvertrag:
						lEmploymentContractType = EmploymentContractType.internshipContract;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.Lehrvertrag:
						lEmploymentContractType = EmploymentContractType.apprentice;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.BefristetPrivisionPauschalAkkord:
						lEmploymentContractType = EmploymentContractType.fixedSalaryNoTimeConstraint;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.BefristetStundenlohn:
						lEmploymentContractType = EmploymentContractType.fixedSalaryHrs;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.BefristetMonatslohn:
						lEmploymentContractType = EmploymentContractType.fixedSalaryMth;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.UnbefristetPrivisionPauschalAkkord:
						lEmploymentContractType = EmploymentContractType.indefiniteSalaryNoTimeConstraint;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.UnbefristetStundenlohn:
						lEmploymentContractType = EmploymentContractType.indefiniteSalaryHrs;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.UnbefristetMonatslohnJahresarbeitszeit:
						lEmploymentContractType = EmploymentContractType.indefiniteSalaryMthAWT;
						break;
					case (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.UnbefristetMonatslohn:
						lEmploymentContractType = EmploymentContractType.indefiniteSalaryMth;
						break;
					// Unmatched codes keep indefiniteSalaryMth.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lEmploymentContractType;
		}

		/// <summary>
		/// AAL: Familienstatus // in ELM5.2.0 FamilyStatus/FamilyStatusType
		/// </summary>
		/// <param name="pFamilienstatus"></param>
		/// <returns></returns>
		public static FamilyStatusType GetFamilienstatus(int pFamilienstatus)
		{
			// Each code maps to its own status. An unmapped code gives mother, the same as
			// code 1.
			FamilyStatusType lFamilyStatusType = FamilyStatusType.mother;

			try
			{
				// The cases read the family status enum of the child record type, not of the
				// employee type used by the other converters.
				switch (pFamilienstatus)
				{
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Bruder:
						lFamilyStatusType = FamilyStatusType.brother;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Grossmutter:
						lFamilyStatusType = FamilyStatusType.grandmother;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Grossvater:
						lFamilyStatusType = FamilyStatusType.grandfather;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Mutter:
						lFamilyStatusType = FamilyStatusType.mother;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Pflegemutter:
						lFamilyStatusType = FamilyStatusType.fosterMother;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Pflegevater:
						lFamilyStatusType = FamilyStatusType.fosterFather;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Schwester:
						lFamilyStatusType = FamilyStatusType.sister;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Stiefmutter:
						lFamilyStatusType = FamilyStatusType.stepmother;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Stiefvater:
						lFamilyStatusType = FamilyStatusType.stepfather;
						break;
					case (int)AMAMOLOMitarbeiterKind.AMAMOEnumFamilienstatus.Vater:
						lFamilyStatusType = FamilyStatusType.father;
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lFamilyStatusType;
		}

		/// <summary>
		/// AAL: LanguageCodeType1 aus UI-Sprache  // in ELM5.2.0 LanguageCode/LanguageCodeType1
		/// </summary>
		/// <returns></returns>
		public static LanguageCodeType1 GetSpracheCode()
		{
			// Unlike GetSprache, the language comes from the global user configuration and not
			// from a parameter.
			LanguageCodeType1 lLanguageCodeType = LanguageCodeType1.de;

			try
			{
				// Only the Swiss culture names "fr-CH" and "it-CH" are recognized; "fr-FR",
				// "it-IT" and any English setting fall to German. If the configuration object is
				// null, the exception is logged and German is returned.
				if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "fr-CH")
				{
					lLanguageCodeType = LanguageCodeType1.fr;
				}
				else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "it-CH")
				{
					lLanguageCodeType = LanguageCodeType1.it;
				}
				else
				{
					// German is also the result for a null or empty language setting, because the
					// comparisons above simply fail.
					lLanguageCodeType = LanguageCodeType1.de; // default - 1. Amtssprache
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString()); 
			}

			return lLanguageCodeType;
		}
	}
}
