/*
 * Builds and sends the payslip mails for the employees chosen on the selection page. StartExecute
 * calls EMailsErstellen, which reads the client's payslip mail template and resolves the sender.
 * For each mail-enabled employee with an address, it renders the payslip report to a PDF in a
 * fresh temp folder and packs subject, body, copies and that PDF into a MimeMessage. The finished
 * list goes to AOUEMailSenden in one call. Ergebnis and ErgebnisText are then refreshed for the
 * view.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using CommunityToolkit.Mvvm.Input;
using DevExpress.XtraReports.UI;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Last page of the payslip print/mail wizard. Start sends the payslips marked for mail through
    /// the user's outgoing mail server (AOUEMailSenden), with the run's payslip mail template of
    /// the client (subject, text, copy addresses, sender, report and attachment name), each with the
    /// employee's payslip (report 6010) as PDF attached, and lists what was refused.
    /// </summary>
    public class UCLohnabrechnungDruckMailStartViewModel : WizardSeiteBaseDruckMail
    {
        public UCLohnabrechnungDruckMailStartViewModel()
        {
            // The command has no CanExecute, so Start is always available.
            StartCommand = new RelayCommand(StartExecute);
        }

        /// <summary>
        /// Set by the wizard. It supplies both the selection page and the run head for the report
        /// data.
        /// </summary>
        public WILohnabrechungDruckMailViewModel ParentViewModel { get; set; }

        public RelayCommand StartCommand { get; private set; }

        public override string Header
        { get { return AOResource.TXT_EMail_senden; } }

        public override string Description
        { get { return AOResource.TXT_EMail_senden_Lohnabrechnung_drucken; } }

        /// <summary>Result of the last send: null before Start.</summary>
        public AALStrukEMailSendenError Ergebnis { get; private set; }

        /// <summary>
        /// What the last send reports: the general error, or the sent count and the refused
        /// recipients.
        /// </summary>
        public string ErgebnisText => Ergebnis == null ? string.Empty
            : Ergebnis.AllgemeinFehler == true ? Ergebnis.AllgemeinMessage
            : (ListEMail.Count - (Ergebnis.ListFehlerProEMailSenden?.Count ?? 0)) + " / " + ListEMail.Count + " " + AOResource.TXT_EMail_senden
              + string.Concat((Ergebnis.ListFehlerProEMailSenden ?? new List<AALStrukTest>()).Select(s => Environment.NewLine + s.Mitarbeiter?.AMAMIName + " " + s.Mitarbeiter?.AMAMIVorname + ": " + s.Message));

        /// <summary>The mails built for the chosen payslips; Start sends them.</summary>
        public List<AALStrukEMailSenden> ListEMail { get; private set; } = new List<AALStrukEMailSenden>();

        /// <summary>
        /// Returns the selected employee in single mode, nothing if none is selected, and otherwise
        /// the whole list. The mail and address filter is applied by the caller.
        /// </summary>
        private IEnumerable<AALStrukMitarbeiterLohnabrechnungDruckMail> GewaehlteMitarbeiter()
        {
            // A missing parent or selection page yields no recipients instead of an exception.
            UCLohnabrechnungDruckMailSelektionViewModel lSelektion = ParentViewModel?.MLohnabrechnungDruckMailSelektionViewModel;
            if (lSelektion == null)
                return Enumerable.Empty<AALStrukMitarbeiterLohnabrechnungDruckMail>();
            if (lSelektion.IsCheckedEinMitarbeiter)
                return lSelektion.SelectedMitarbeiter == null ? Enumerable.Empty<AALStrukMitarbeiterLohnabrechnungDruckMail>() : new[] { lSelektion.SelectedMitarbeiter };
            // Reading ListMitarbeiter may trigger the selection page's first database read.
            return lSelektion.ListMitarbeiter ?? Enumerable.Empty<AALStrukMitarbeiterLohnabrechnungDruckMail>();
        }

        /// <summary>
        /// The employee's payslip of the run as a PDF file in a folder of its own, as attachment: the
        /// template's report, else the client's default payslip report (standard layout when none).
        /// </summary>
        private AALStrukEMailAnhang LohnabrechnungAnhang(AMAMOMandantEMailVorlage pVorlage, AMAMOLOMitarbeiter pMitarbeiter, string pOrdner)
        {
            // The lifted comparison is false for a null template or a null report ID. Both cases,
            // and an ID of 0, fall back to the client's default payslip report from the report
            // list.
            AMAMOLOReport lAuswahl = pVorlage?.AMAMEVReportID > 0 ? new AMAMOLOReport { AMAREReportID = pVorlage.AMAMEVReportID.Value }
                : AORETools.GetListReport(60, 6010).AuswahlReport;
            // A report is loaded only for a positive ID. Otherwise lReport stays null and the
            // standard report below takes over.
            XtraReport lReport = lAuswahl != null && lAuswahl.AMAREReportID > 0 ? AORETool.GetReport(lAuswahl.AMAREReportID).Report : null;
            lReport ??= AORETool.GetStandardReport(6010);
            // The parameter is set only if the chosen report defines it. Turning off
            // RequestParameters stops the report from asking for parameter values before the
            // export.
            if (lReport.Parameters["PositionierungZusatztextZuLohnart"] is DevExpress.XtraReports.Parameters.Parameter lParameter)
            {
                // Takes the client's setting, or 1 when the client or its setting is null.
                lParameter.Value = AALGlobal.GLMandantLohn?.AMAMLTextZuLohnabrechungsZeile ?? 1;
                lReport.RequestParameters = false;
            }
            // The data covers this employee only, within the wizard's run.
            lReport.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(new AALStrukAufrufDatenLohnabrechnung
            {
                LohndatenKopf = ParentViewModel.StartLohndatenKopf,
                Mitarbeiter = pMitarbeiter,
            });
            // A blank template attachment name uses the resource text. Otherwise the name is
            // trimmed.
            string lName = string.IsNullOrWhiteSpace(pVorlage?.AMAMEVBezeichnungAnhang) ? AOResource.TXT_Lohnabrechnung : pVorlage.AMAMEVBezeichnungAnhang.Trim();
            // Splitting on invalid file name characters and joining the pieces removes those
            // characters. Example: attachment name " Beleg ", surname "X/Y", first name "Z" gives
            // "Beleg XY Z.pdf".
            string lDateiname = string.Concat((lName + " " + pMitarbeiter.AMAMIName + " " + pMitarbeiter.AMAMIVorname).Split(Path.GetInvalidFileNameChars())) + ".pdf";
            // A subfolder per employee ID keeps two employees with the same name from writing to
            // the same file.
            string lDatei = Path.Combine(pOrdner, pMitarbeiter.AMAMIMitarbeiterID.ToString(), lDateiname);
            // Creates the run folder and the employee subfolder, which must exist before the
            // export writes into them.
            Directory.CreateDirectory(Path.GetDirectoryName(lDatei));
            lReport.ExportToPdf(lDatei);
            // The size is read from the file after the export, so it is the size of the PDF
            // actually written.
            return new AALStrukEMailAnhang
            {
                EMailAnhangPfadUndDateiname = lDatei,
                EMailAnhangDateiname = lDateiname,
                EMailFileSize = new FileInfo(lDatei).Length,
                EMailDisplay = lDateiname,
            };
        }

        /// <summary>
        /// Builds one mail per chosen payslip that goes by mail, the payslip attached.
        /// </summary>
        public void EMailsErstellen()
        {
            // A new list on every call means a second Start rebuilds the mails instead of adding
            // to the old ones.
            ListEMail = new List<AALStrukEMailSenden>();
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            // Sorting descending on the default flag puts the default template first. With no
            // template, lVorlage is null and every template-based value below falls back to its
            // default.
            AMAMOMandantEMailVorlage lVorlage = AMADBMandantEMailVorlage.SelectAll(lContext, 60, (int)AMAMOMandantEMailVorlage.AMAMOMandantEMailVorlagenTyp.LOLohnabrechnung)
                .OrderByDescending(o => o.AMAAUVDefaultAktiv).FirstOrDefault();
            // Sender IDs of 10000 and above are the user's own addresses (SelectAll resolves them into DisplayTextAbsenderEmailAdresse).
            AMAMOMandantEMailAdresse lAbsender = lVorlage?.AMAMEVAbsenderID == null || lVorlage.AMAMEVAbsenderID >= 10000 ? null
                : AMADBMandantEMailAdresse.SelectOne(lContext, new AMAMOMandantEMailAdresse { AMAMEMailID = lVorlage.AMAMEVAbsenderID.Value });

            // A new folder named by a GUID without hyphens keeps the files of each call apart.
            string lOrdner = Path.Combine(Path.GetTempPath(), "GalneLor", "Lohnabrechnungen", Guid.NewGuid().ToString("N"));
            // Employees marked for print, or with no address, get no mail.
            foreach (AALStrukMitarbeiterLohnabrechnungDruckMail lItem in GewaehlteMitarbeiter().Where(w => w.MailAktiv == true && !string.IsNullOrEmpty(w.EMailAdresseEmpfaenger)))
            {
                MimeMessage lMessage = new MimeMessage();
                // The sender is the client address from the template if one was loaded. Otherwise
                // the template's sender text is parsed as an address. If neither exists, no From
                // is set.
                if (lAbsender != null)
                    lMessage.From.Add(new MailboxAddress(lAbsender.AMAMEEMailAnzeigename ?? string.Empty, lAbsender.AMAMEEMailAdresse));
                else if (!string.IsNullOrEmpty(lVorlage?.DisplayTextAbsenderEmailAdresse))
                    lMessage.From.Add(MailboxAddress.Parse(lVorlage.DisplayTextAbsenderEmailAdresse));
                // A null display name becomes empty, so the recipient shows only the address.
                lMessage.To.Add(new MailboxAddress(lItem.DisplayText ?? string.Empty, lItem.EMailAdresseEmpfaenger));
                // Semicolons are replaced with commas so the whole copy field is parsed as one
                // address list.
                if (!string.IsNullOrEmpty(lVorlage?.AMAMEVKopieEMailAdresseCC))
                    lMessage.Cc.AddRange(InternetAddressList.Parse(lVorlage.AMAMEVKopieEMailAdresseCC.Replace(';', ',')));
                if (!string.IsNullOrEmpty(lVorlage?.AMAMEVBlindKopieEMailAdresseBCC))
                    lMessage.Bcc.AddRange(InternetAddressList.Parse(lVorlage.AMAMEVBlindKopieEMailAdresseBCC.Replace(';', ',')));
                // A null template subject falls back to the payslip resource text.
                lMessage.Subject = lVorlage?.AMAMEVBetreffzeile ?? AOResource.TXT_Lohnabrechnung;
                AALStrukEMailAnhang lAnhang = LohnabrechnungAnhang(lVorlage, lItem.Mitarbeiter, lOrdner);
                BodyBuilder lInhalt = new BodyBuilder { TextBody = lVorlage?.AMAMEVMailText ?? string.Empty };
                // The PDF is read back from disk and attached under the same file name as
                // application/pdf.
                lInhalt.Attachments.Add(lAnhang.EMailAnhangDateiname, File.ReadAllBytes(lAnhang.EMailAnhangPfadUndDateiname), new ContentType("application", "pdf"));
                lMessage.Body = lInhalt.ToMessageBody();
                // The employee is kept beside each message.
                ListEMail.Add(new AALStrukEMailSenden { Mitarbeiter = lItem.Mitarbeiter, MimeMessage = lMessage });
            }
        }

        /// <summary>
        /// Builds all mails first and sends them only if at least one was built. If an exception
        /// occurs while building, nothing is sent and the error is logged.
        /// </summary>
        public void StartExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                EMailsErstellen();
                // With no mail-enabled recipient, nothing is sent and Ergebnis is not reassigned.
                if (ListEMail.Count > 0)
                    Ergebnis = AOUEMailSenden.Senden(AALGlobal.GLBenutzerKonfigurationen.KonfigurationPostausgangsserver, ListEMail);
                // ErgebnisText is computed from Ergebnis and ListEMail and has no notifying
                // setter. Both are therefore announced after every Start.
                OnPropertyChanged(nameof(Ergebnis));
                OnPropertyChanged(nameof(ErgebnisText));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The wait cursor is reset whether the send succeeded or failed.
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }
}
