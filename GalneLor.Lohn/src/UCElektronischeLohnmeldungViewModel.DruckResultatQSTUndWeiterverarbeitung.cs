/*
 * Converts the result of a salary declaration, delivered as a Version_4
 * GetResultFromDeclareSalaryResponseType, into a QSTResultat model, and provides a command handler
 * that passes follow-up work on by messaging. LohnmeldungDruckResultatQST walks the nested
 * response from the top down. It reads the result-level warnings and infos first. On success it
 * then reads the institution and a three-part item array holding a date, the person list and a
 * summary. For each person it reads the per-canton salaries with their retroactive corrections and
 * tariff notices. Notifications at every level become Hinweis objects whose type marks them as
 * warning, information or comment. An exception during the walk is logged and the partly filled
 * result is returned, so the caller always gets an object back.
 * LohnmeldungWeiterverarbeitungExecute shares no state with the conversion and only sends two
 * messages through the default WeakReferenceMessenger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.Viewgen.Shared;
using static GalneLor.Model.AMAMOLOMitarbeiter;
using GalneLor.Report.Lohn;
using GalneLor.Report.Lohn.Transmitter;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using Brirelio.Transmitter._20130514.Reference;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Builds the printable QST result from a declaration response. Only tax-at-source result
        /// items are read. For a null response, a missing SalaryResult or any other item type, the
        /// QSTResultat is returned without any lists filled. Parts that are absent from the
        /// response leave the matching lists null rather than empty, so consumers must check each
        /// list for null before iterating it.
        /// </summary>
        private QSTResultat LohnmeldungDruckResultatQST(Version_4.GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse)
        {
            // Created before the try block so that whatever was filled before an exception is
            // still returned at the end of the method.
            QSTResultat qstresultat = new QSTResultat();
            try
            {
                // Compares exact runtime types rather than using 'is', so subclasses of the two
                // accepted item types do not pass this check. The null checks run left to right
                // and stop before SalaryResult.Item is touched when the response or SalaryResult
                // is missing.
                if (pGetResultFromDeclareSalaryResponse != null && pGetResultFromDeclareSalaryResponse.SalaryResult != null && (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.TaxAtSourceSalaryResultType) || pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.TaxAtSourceReducedSalaryResultType)))
                {
                    // From here on, both accepted item types are read through this one
                    // TaxAtSourceSalaryResultType reference.
                    Version_4.TaxAtSourceSalaryResultType taxAtSourceSalaryResultType = (Version_4.TaxAtSourceSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;
                    // Result-level warnings go into ListWarnung. When the response carries none,
                    // the list stays null instead of empty.
                    if (taxAtSourceSalaryResultType.Warning != null)
                    {
                        // Copying into a List keeps the order of the response. The loop then works
                        // on that copy rather than on the response array.
                        List<Version_4.NotificationType1> resultatWarnungen = new List<Version_4.NotificationType1>(taxAtSourceSalaryResultType.Warning);
                        qstresultat.ListWarnung = new List<Hinweis>();
                        foreach (Version_4.NotificationType1 notificationType in resultatWarnungen)
                        {
                            Hinweis hinweis = new Hinweis();
                            hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Warnung;
                            // QualityLevelConverter maps the response's quality level onto the
                            // model's QualitaetsStufe. DescriptionCode and Description are taken
                            // over unchanged, unlike the correction comments further down, which
                            // pass through FormatBemerkung.
                            hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                            hinweis.Code = notificationType.DescriptionCode;
                            hinweis.Beschreibung = notificationType.Description;
                            qstresultat.ListWarnung.Add(hinweis);
                            hinweis = null;
                        }
                    }
                    // Infos go into a separate ListInfo with type Information. They are built in
                    // the same way as the warnings above and stay null when absent.
                    if (taxAtSourceSalaryResultType.Info != null)
                    {
                        List<Version_4.NotificationType1> resultatInfos = new List<Version_4.NotificationType1>(taxAtSourceSalaryResultType.Info);
                        qstresultat.ListInfo = new List<Hinweis>();
                        foreach (Version_4.NotificationType1 notificationType in resultatInfos)
                        {
                            Hinweis hinweis = new Hinweis();
                            hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Information;
                            hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                            hinweis.Code = notificationType.DescriptionCode;
                            hinweis.Beschreibung = notificationType.Description;
                            qstresultat.ListInfo.Add(hinweis);
                            hinweis = null;
                        }
                    }
                    // Only the success variant carries institution and person data. With any other
                    // item type, the result holds at most the warnings and infos filled above.
                    if (taxAtSourceSalaryResultType.Item.GetType() == typeof(Version_4.TaxAtSourceResultSuccessType))
                    {
                        Version_4.TaxAtSourceResultSuccessType taxAtSourceResultSuccessType = (Version_4.TaxAtSourceResultSuccessType)taxAtSourceSalaryResultType.Item;
                        // Institution fields are written into the result's existing QSTInstitution
                        // object. PayrollUnit is optional and is copied only when present;
                        // otherwise Buchungskreis keeps whatever value it already had.
                        if (taxAtSourceResultSuccessType.Institution != null)
                        {
                            qstresultat.QSTInstitution.Kanton = taxAtSourceResultSuccessType.Institution.CantonID.ToString();
                            qstresultat.QSTInstitution.KundenNummer = taxAtSourceResultSuccessType.Institution.CustomerIdentity;
                            if (taxAtSourceResultSuccessType.Institution.PayrollUnit != null)
                            {
                                qstresultat.QSTInstitution.Buchungskreis = taxAtSourceResultSuccessType.Institution.PayrollUnit;
                            }
                        }
                        // Taken together, these tests let the block run only when Items is
                        // non-null and holds exactly three entries. With 0, 1, 2 or 4 entries,
                        // QSTPersonen stays null. The entries are then read by position: index 0
                        // is the date, index 1 the persons and index 2 the summary.
                        if (taxAtSourceResultSuccessType.Items != null && taxAtSourceResultSuccessType.Items.Count<object>() != 0 && taxAtSourceResultSuccessType.Items != null && taxAtSourceResultSuccessType.Items.Count<object>() != 1 && (taxAtSourceResultSuccessType.Items == null || taxAtSourceResultSuccessType.Items.Count<object>() == 3))
                        {
                            // QSTPersonen is created as soon as the three-entry shape is seen,
                            // even if none of the positional type checks below match.
                            qstresultat.QSTPersonen = new QSTResultatPerson();
                            // Each position is checked for its exact expected type before it is
                            // cast. An entry of another type is skipped and leaves its target
                            // field null.
                            if (taxAtSourceResultSuccessType.Items[0].GetType() == typeof(DateTime))
                            {
                                // The DateTime entry is stored as a nullable date. Without it,
                                // AenderungenBeruecksichtigBisDatum stays null.
                                qstresultat.QSTPersonen.AenderungenBeruecksichtigBisDatum = new DateTime?(Convert.ToDateTime(taxAtSourceResultSuccessType.Items[0]));
                            }
                            if (taxAtSourceResultSuccessType.Items[2].GetType() == typeof(Version_4.TaxAtSourceSummaryType))
                            {
                                Version_4.TaxAtSourceSummaryType taxAtSourceSummaryType = (Version_4.TaxAtSourceSummaryType)taxAtSourceResultSuccessType.Items[2];
                                // The summary at index 2 is handled before the persons at index 1.
                                // If this Convert.ToInt32 fails, the catch block is reached before
                                // any person is read, and ListPerson stays null.
                                qstresultat.QSTPersonen.AnzahlQSTLohnTags = new int?(Convert.ToInt32(taxAtSourceSummaryType.NumberOfTaxAtSourceSalaryTags));
                            }
                            if (taxAtSourceResultSuccessType.Items[1].GetType() == typeof(Version_4.TaxAtSourcePersonsType))
                            {
                                Version_4.TaxAtSourcePersonsType taxAtSourcePersonsType = (Version_4.TaxAtSourcePersonsType)taxAtSourceResultSuccessType.Items[1];
                                // Persons are read only when the array has at least one entry;
                                // otherwise ListPerson stays null. The later check on personen
                                // repeats the same condition on the copied list.
                                if (taxAtSourcePersonsType != null && taxAtSourcePersonsType.Person != null && taxAtSourcePersonsType.Person.Count<Version_4.TaxAtSourcePersonType>() > 0)
                                {
                                    List<Version_4.TaxAtSourcePersonType> personen = taxAtSourcePersonsType.Person.ToList<Version_4.TaxAtSourcePersonType>();
                                    if (personen != null && personen.Count > 0)
                                    {
                                        // ListPerson is created once per response. Every person
                                        // that is converted without an exception is appended to it
                                        // in response order.
                                        qstresultat.QSTPersonen.ListPerson = new List<Person>();
                                        foreach (Version_4.TaxAtSourcePersonType taxAtSourcePersonType in personen)
                                        {
                                            Person person = new Person();
                                            // The shared helper reduces the employee number to a
                                            // personnel number. A result that renders as "0" is
                                            // treated as having no number. Example: a helper
                                            // result of 42 gives PersonalNr 42, while a result of
                                            // 0 gives PersonalNr null.
                                            string persNrText = AOLOViewgenShared.GetPersNrAusPersonalNrString(taxAtSourcePersonType.EmployeeNumber).ToString();
                                            if (persNrText != "0")
                                            {
                                                // Convert.ToInt32 on the text fails for anything
                                                // that is not a whole number within int range. Such
                                                // a failure ends the conversion for this person and
                                                // for all remaining persons.
                                                person.PersonalNr = new int?(Convert.ToInt32(persNrText));
                                            }
                                            else
                                            {
                                                person.PersonalNr = null;
                                            }
                                            person.Nachname = taxAtSourcePersonType.Lastname;
                                            person.Vorname = taxAtSourcePersonType.Firstname;
                                            // The insurance identification is a choice element.
                                            // The EmptyType1 variant sets SozialVersNrUnbekannt
                                            // and shows the resource text for unknown. Any other
                                            // variant is shown through its ToString.
                                            if (taxAtSourcePersonType.SocialInsuranceIdentification.Item.GetType() == typeof(Version_4.EmptyType1))
                                            {
                                                person.SozialVersNrUnbekannt = true;
                                                person.SozialversicherungsNr = AOResource.TXT_Unbekannt;
                                            }
                                            else
                                            {
                                                person.SozialversicherungsNr = taxAtSourcePersonType.SocialInsuranceIdentification.Item.ToString();
                                            }
                                            // Sex is copied only when it is flagged as specified;
                                            // otherwise Geschlecht is left unset.
                                            if (taxAtSourcePersonType.SexSpecified)
                                            {
                                                string geschlecht;
                                                Version_4.SexType sex = taxAtSourcePersonType.Sex;
                                                // The enum member name is compared after trimming.
                                                // Only members named F or M map to the female or
                                                // male text; any other name maps to the unknown
                                                // text.
                                                geschlecht = sex.ToString().Trim();
                                                if (geschlecht == "F")
                                                {
                                                    person.Geschlecht = AOResource.TXT_weiblich;
                                                }
                                                else if (geschlecht == "M")
                                                {
                                                    person.Geschlecht = AOResource.TXT_maennlich;
                                                }
                                                else
                                                {
                                                    person.Geschlecht = AOResource.TXT_Unbekannt;
                                                }
                                            }
                                            if (taxAtSourcePersonType.CivilStatus != null)
                                            {
                                                // The civil status code is mapped to the model enum
                                                // AMAMOEnumZivilstand. That enum's integer value is
                                                // then turned into display text by
                                                // AOLOZivilstandCodeToStringConverter, using the
                                                // current culture.
                                                AMAMOEnumZivilstand amamoenumZivilstand = AOLOViewgen.GetZivilstand(taxAtSourcePersonType.CivilStatus.Status);
                                                person.Zivilstand = Convert.ToString(new AOLOZivilstandCodeToStringConverter().Convert((int)amamoenumZivilstand, typeof(string), null, CultureInfo.CurrentCulture));
                                                // A validity date is kept only for divorced status
                                                // and only when ValidAsOf is flagged as specified.
                                                // For every other status, ZivilstandGueltigAb stays
                                                // null even if the response holds a date.
                                                if (amamoenumZivilstand == AMAMOEnumZivilstand.geschieden && taxAtSourcePersonType.CivilStatus.ValidAsOfSpecified)
                                                {
                                                    person.ZivilstandGueltigAb = new DateTime?(taxAtSourcePersonType.CivilStatus.ValidAsOf);
                                                }
                                            }
                                            // The birth date is optional in the response and stays
                                            // null here when it is not specified.
                                            if (taxAtSourcePersonType.DateOfBirthSpecified)
                                            {
                                                person.Geburtsdatum = new DateTime?(taxAtSourcePersonType.DateOfBirth);
                                            }
                                            // Each tax-at-source salary becomes one canton entry.
                                            // Persons without salaries keep ListKanton null.
                                            if (taxAtSourcePersonType.TaxAtSourceSalaries != null)
                                            {
                                                List<Version_4.TaxAtSourceSalaryConsumerType> quellensteuerLoehne = taxAtSourcePersonType.TaxAtSourceSalaries.ToList<Version_4.TaxAtSourceSalaryConsumerType>();
                                                person.ListKanton = new List<QSTResultatPersonenKanton>();
                                                foreach (Version_4.TaxAtSourceSalaryConsumerType taxAtSourceSalaryConsumerType in quellensteuerLoehne)
                                                {
                                                    QSTResultatPersonenKanton qstresultatPersonenKanton = new QSTResultatPersonenKanton();
                                                    // The canton and the municipality id are stored as
                                                    // text through ToString. JahrMonat takes
                                                    // CurrentMonth as delivered.
                                                    qstresultatPersonenKanton.Kanton = taxAtSourceSalaryConsumerType.TaxAtSourceCanton.ToString();
                                                    qstresultatPersonenKanton.GemeindeNr = taxAtSourceSalaryConsumerType.TaxAtSourceMunicipalityID.ToString();
                                                    qstresultatPersonenKanton.JahrMonat = taxAtSourceSalaryConsumerType.CurrentMonth;
                                                    // Only the presence of CurrentConfirmed is used; its
                                                    // content is not read. Without it,
                                                    // AktuellerDeklarationsmonatBestaetigt keeps its
                                                    // default.
                                                    if (taxAtSourceSalaryConsumerType.CurrentConfirmed != null)
                                                    {
                                                        qstresultatPersonenKanton.AktuellerDeklarationsmonatBestaetigt = true;
                                                    }
                                                    // Corrections are first split by the exact type of
                                                    // their Item into reversals and awaited company
                                                    // corrections; items of any other type are dropped.
                                                    // The two lists are then converted in separate
                                                    // passes. Each kind keeps its response order, but
                                                    // the two kinds are no longer interleaved.
                                                    if (taxAtSourceSalaryConsumerType.Correction != null && taxAtSourceSalaryConsumerType.Correction.Count<Version_4.CorrectionResultType>() > 0)
                                                    {
                                                        List<Version_4.CorrectionResultType> korrekturen = taxAtSourceSalaryConsumerType.Correction.ToList<Version_4.CorrectionResultType>();
                                                        List<Version_4.ReversalResultType> rueckwirkendeKorrekturen = new List<Version_4.ReversalResultType>();
                                                        List<Version_4.AwaitCorrectionFromCompanyType> tarifmitteilungen = new List<Version_4.AwaitCorrectionFromCompanyType>();
                                                        using (List<Version_4.CorrectionResultType>.Enumerator korrekturEnumerator = korrekturen.GetEnumerator())
                                                        {
                                                            while (korrekturEnumerator.MoveNext())
                                                            {
                                                                Version_4.CorrectionResultType correctionResultType = korrekturEnumerator.Current;
                                                                if (correctionResultType.Item.GetType() == typeof(Version_4.ReversalResultType))
                                                                {
                                                                    rueckwirkendeKorrekturen.Add((Version_4.ReversalResultType)correctionResultType.Item);
                                                                }
                                                                else if (correctionResultType.Item.GetType() == typeof(Version_4.AwaitCorrectionFromCompanyType))
                                                                {
                                                                    tarifmitteilungen.Add((Version_4.AwaitCorrectionFromCompanyType)correctionResultType.Item);
                                                                }
                                                            }
                                                        }
                                                        // ListRueckwirkendeKorrektur is created only when at
                                                        // least one reversal exists, so an entry that has
                                                        // only tariff notices keeps it null.
                                                        if (rueckwirkendeKorrekturen != null && rueckwirkendeKorrekturen.Count > 0)
                                                        {
                                                            qstresultatPersonenKanton.ListRueckwirkendeKorrektur = new List<QSTResultatRueckwirkendeKorrektur>();
                                                            using (List<Version_4.ReversalResultType>.Enumerator rueckwirkendeKorrekturEnumerator = rueckwirkendeKorrekturen.GetEnumerator())
                                                            {
                                                                while (rueckwirkendeKorrekturEnumerator.MoveNext())
                                                                {
                                                                    Version_4.ReversalResultType reversalResultType = rueckwirkendeKorrekturEnumerator.Current;
                                                                    // One QSTResultatRueckwirkendeKorrektur per reversal
                                                                    // holds the month, the old and new amounts side by
                                                                    // side, and optional comments.
                                                                    QSTResultatRueckwirkendeKorrektur qstresultatRueckwirkendeKorrektur = new QSTResultatRueckwirkendeKorrektur();
                                                                    qstresultatRueckwirkendeKorrektur.Monat = reversalResultType.Month;
                                                                    // Old values are stored with their sign flipped,
                                                                    // while new values keep theirs. Each value is set
                                                                    // only when its Specified flag is true. Example: an
                                                                    // old TaxableEarning of 5000 and a new one of 5200
                                                                    // give Alt_QSTLohn -5000 and Neu_QSTLohn 5200, which
                                                                    // add up to the difference of 200.
                                                                    if (reversalResultType.Old.TaxableEarningSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Alt_QSTLohn = new decimal?(reversalResultType.Old.TaxableEarning * -1m);
                                                                    }
                                                                    if (reversalResultType.Old.AscertainedTaxableEarningSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Alt_QSTSatzbestimmenderLohn = new decimal?(reversalResultType.Old.AscertainedTaxableEarning * -1m);
                                                                    }
                                                                    if (reversalResultType.Old.TaxAtSourceSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Alt_QSTBetrag = new decimal?(reversalResultType.Old.TaxAtSource * -1m);
                                                                    }
                                                                    // New amounts are copied with their sign unchanged.
                                                                    // An unspecified amount leaves the nullable field
                                                                    // null, which a consumer can tell apart from an
                                                                    // explicit zero.
                                                                    if (reversalResultType.New.TaxableEarningSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Neu_QSTLohn = new decimal?(reversalResultType.New.TaxableEarning);
                                                                    }
                                                                    if (reversalResultType.New.AscertainedTaxableEarningSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Neu_QSTSatzbestimmenderLohn = new decimal?(reversalResultType.New.AscertainedTaxableEarning);
                                                                    }
                                                                    if (reversalResultType.New.TaxAtSourceSpecified)
                                                                    {
                                                                        qstresultatRueckwirkendeKorrektur.Neu_QSTBetrag = new decimal?(reversalResultType.New.TaxAtSource);
                                                                    }
                                                                    // Reversal comments become Hinweis entries of type
                                                                    // Kommentar. Their description passes through
                                                                    // AOUTools.FormatBemerkung, unlike the plain
                                                                    // warnings and infos, which are copied raw.
                                                                    if (reversalResultType.Comment != null && reversalResultType.Comment.Count<Version_4.NotificationType>() > 0)
                                                                    {
                                                                        List<Version_4.NotificationType> kommentare = reversalResultType.Comment.ToList<Version_4.NotificationType>();
                                                                        qstresultatRueckwirkendeKorrektur.ListBemerkung = new List<Hinweis>();
                                                                        foreach (Version_4.NotificationType notificationType in kommentare)
                                                                        {
                                                                            Hinweis hinweis = new Hinweis();
                                                                            hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Kommentar;
                                                                            hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                                                                            hinweis.Code = notificationType.DescriptionCode;
                                                                            hinweis.Beschreibung = AOUTools.FormatBemerkung(notificationType.Description);
                                                                            qstresultatRueckwirkendeKorrektur.ListBemerkung.Add(hinweis);
                                                                            hinweis = null;
                                                                        }
                                                                    }
                                                                    qstresultatPersonenKanton.ListRueckwirkendeKorrektur.Add(qstresultatRueckwirkendeKorrektur);
                                                                }
                                                            }
                                                        }
                                                        // Tariff notices get the same treatment: their list
                                                        // is created only when at least one notice exists.
                                                        if (tarifmitteilungen != null && tarifmitteilungen.Count > 0)
                                                        {
                                                            qstresultatPersonenKanton.ListTarifmitteilung = new List<QSTResultatTarifmitteilung>();
                                                            using (List<Version_4.AwaitCorrectionFromCompanyType>.Enumerator tarifmitteilungEnumerator = tarifmitteilungen.GetEnumerator())
                                                            {
                                                                while (tarifmitteilungEnumerator.MoveNext())
                                                                {
                                                                    Version_4.AwaitCorrectionFromCompanyType awaitCorrectionFromCompanyType = tarifmitteilungEnumerator.Current;
                                                                    QSTResultatTarifmitteilung qstresultatTarifmitteilung = new QSTResultatTarifmitteilung();
                                                                    // ValidAsOf is copied as is, without a Specified
                                                                    // check.
                                                                    qstresultatTarifmitteilung.GueltigAb = awaitCorrectionFromCompanyType.ValidAsOf;
                                                                    if (awaitCorrectionFromCompanyType.TaxAtSourceCategory != null)
                                                                    {
                                                                        Version_4.TaxAtSourceCategoryType taxAtSourceCategory = awaitCorrectionFromCompanyType.TaxAtSourceCategory;
                                                                        // The category is a choice element, and
                                                                        // ItemElementName tells which kind Item holds. A
                                                                        // tax-at-source code and an open category are both
                                                                        // shown through Item.ToString, each with its own
                                                                        // type label.
                                                                        if (taxAtSourceCategory.ItemElementName == ItemChoiceType1.TaxAtSourceCode)
                                                                        {
                                                                            qstresultatTarifmitteilung.QSTKategorieTyp = AOResource.TXT_QSTCode;
                                                                            qstresultatTarifmitteilung.QSTKategorieWert = taxAtSourceCategory.Item.ToString();
                                                                        }
                                                                        else if (taxAtSourceCategory.ItemElementName == ItemChoiceType1.CategoryPredefined)
                                                                        {
                                                                            // For predefined categories, the enum value is cast
                                                                            // and mapped to one of three resource texts. Any
                                                                            // other predefined value leaves QSTKategorieWert
                                                                            // unset, while QSTKategorieTyp is still set.
                                                                            CategoryPredefinedType categoryPredefinedType = (CategoryPredefinedType)taxAtSourceCategory.Item;
                                                                            qstresultatTarifmitteilung.QSTKategorieTyp = AOResource.TXT_QST_Kategorie;
                                                                            if (categoryPredefinedType == CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad)
                                                                            {
                                                                                qstresultatTarifmitteilung.QSTKategorieWert = AOResource.COM_QSTKategorie_VRHonorarWohnsitzAusland;
                                                                            }
                                                                            else if (categoryPredefinedType == CategoryPredefinedType.monetaryValuesServicesResidingAbroad)
                                                                            {
                                                                                qstresultatTarifmitteilung.QSTKategorieWert = AOResource.COM_QSTKategorie_GeldwertLeistungWohnsitzAusland;
                                                                            }
                                                                            else if (categoryPredefinedType == CategoryPredefinedType.specialAgreement)
                                                                            {
                                                                                qstresultatTarifmitteilung.QSTKategorieWert = AOResource.COM_QSTKategorie_Sondervereinbarung;
                                                                            }
                                                                        }
                                                                        else if (taxAtSourceCategory.ItemElementName == ItemChoiceType1.CategoryOpen)
                                                                        {
                                                                            qstresultatTarifmitteilung.QSTKategorieTyp = AOResource.TXT_QSTKategorien_Offene;
                                                                            qstresultatTarifmitteilung.QSTKategorieWert = taxAtSourceCategory.Item.ToString();
                                                                        }
                                                                    }
                                                                    // Notice comments are typed Kommentar and formatted
                                                                    // with FormatBemerkung, in the same way as the
                                                                    // reversal comments.
                                                                    if (awaitCorrectionFromCompanyType.Comment != null && awaitCorrectionFromCompanyType.Comment.Count<Version_4.NotificationType>() > 0)
                                                                    {
                                                                        List<Version_4.NotificationType> kommentare = awaitCorrectionFromCompanyType.Comment.ToList<Version_4.NotificationType>();
                                                                        qstresultatTarifmitteilung.ListBemerkung = new List<Hinweis>();
                                                                        foreach (Version_4.NotificationType notificationType in kommentare)
                                                                        {
                                                                            Hinweis hinweis = new Hinweis();
                                                                            hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Kommentar;
                                                                            hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                                                                            hinweis.Code = notificationType.DescriptionCode;
                                                                            hinweis.Beschreibung = AOUTools.FormatBemerkung(notificationType.Description);
                                                                            qstresultatTarifmitteilung.ListBemerkung.Add(hinweis);
                                                                            hinweis = null;
                                                                        }
                                                                    }
                                                                    qstresultatPersonenKanton.ListTarifmitteilung.Add(qstresultatTarifmitteilung);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // The canton entry is added after its corrections
                                                    // are attached, and also when it has none.
                                                    person.ListKanton.Add(qstresultatPersonenKanton);
                                                }
                                            }
                                            // A person's warnings and infos share one list,
                                            // ListWarnungUndInfo, with warnings first. The Hinweis
                                            // type keeps the two kinds apart.
                                            if (taxAtSourcePersonType.Warning != null)
                                            {
                                                List<Version_4.NotificationType> personWarnungen = new List<Version_4.NotificationType>(taxAtSourcePersonType.Warning);
                                                person.ListWarnungUndInfo = new List<Hinweis>();
                                                foreach (Version_4.NotificationType notificationType in personWarnungen)
                                                {
                                                    Hinweis hinweis = new Hinweis();
                                                    hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Warnung;
                                                    hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                                                    hinweis.Code = notificationType.DescriptionCode;
                                                    hinweis.Beschreibung = notificationType.Description;
                                                    person.ListWarnungUndInfo.Add(hinweis);
                                                    hinweis = null;
                                                }
                                            }
                                            if (taxAtSourcePersonType.Info != null)
                                            {
                                                List<Version_4.NotificationType> personInfos = new List<Version_4.NotificationType>(taxAtSourcePersonType.Info);
                                                // Created here only when no warnings came before.
                                                // Infos are thus appended after existing warnings
                                                // instead of replacing them.
                                                if (person.ListWarnungUndInfo == null)
                                                {
                                                    person.ListWarnungUndInfo = new List<Hinweis>();
                                                }
                                                foreach (Version_4.NotificationType notificationType in personInfos)
                                                {
                                                    Hinweis hinweis = new Hinweis();
                                                    hinweis.HinweisTyp = Hinweis.EnumHinweisTyp.Information;
                                                    hinweis.QualitaetsStufe = AOLOELM.QualityLevelConverter(notificationType.QualityLevel);
                                                    hinweis.Code = notificationType.DescriptionCode;
                                                    hinweis.Beschreibung = notificationType.Description;
                                                    person.ListWarnungUndInfo.Add(hinweis);
                                                    hinweis = null;
                                                }
                                            }
                                            // A person is added only after all its parts are
                                            // filled. An exception while filling it drops that
                                            // person and every following one.
                                            qstresultat.QSTPersonen.ListPerson.Add(person);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception through GetBaseException. Nothing is rethrown, so
                // the caller gets the result as far as it was built, with no marker in the result
                // that a failure occurred.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return qstresultat;
        }
        /// <summary>
        /// Passes follow-up processing on by messaging and does no work of its own. What happens
        /// depends on the recipients registered for these two message types.
        /// </summary>
        private void LohnmeldungWeiterverarbeitungExecute(AOTransStrukELMJobInstitution pRowData)
        {
            // First sends a message carrying the LohnmeldungWeiterverarbeitungEntscheidung
            // function to the recipients of AllExecuteFunctionUCMainModulContentViewMMessage.
            WeakReferenceMessenger.Default.Send<AllExecuteFunctionUCMainModulContentViewMMessage>(new AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LohnmeldungWeiterverarbeitungEntscheidung));
            // Then sends the refresh message for the QST corrections view model. Send on the
            // default messenger calls registered handlers synchronously, so this message is
            // delivered only after the handlers of the first message have returned.
            WeakReferenceMessenger.Default.Send<AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage>(new AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage());
        }
    }
}
