/*
 * Builds the list of payslips for one payroll run and decides, for each employee, whether the
 * payslip is mailed or printed. The list is read lazily from the parent wizard's run head the
 * first time it is accessed. Two mutually exclusive flags choose between the whole list and one
 * selected employee. ValidateMinEinMitarbeiterMailAktiv applies the same choice when it checks for
 * mail, and the start page uses that choice to collect the payslips to send.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// First page of the payslip print/mail wizard: the payslips of the run, each marked for mail
    /// (when the employee has an e-mail address with sending switched on) or else for print. The
    /// mail page is shown only when at least one marked payslip goes by mail.
    /// </summary>
    public class UCLohnabrechnungDruckMailSelektionViewModel : WizardSeiteBaseDruckMail
    {
        /// <summary>
        /// Set by the wizard before the list is first read. Without it, or without its run head,
        /// the list stays empty.
        /// </summary>
        public WILohnabrechungDruckMailViewModel ParentViewModel { get; set; }

        public override string Header
        { get { return AOResource.TXT_LohlaufDruckMailWizard_Header_Selektion; } }

        public override string Description
        { get { return AOResource.TXT_EMail_senden_Lohnabrechnung_drucken; } }

        public const string ListMitarbeiterPropertyName = "ListMitarbeiter";
        /// <summary>
        /// Stays null until the first get, which triggers the database read.
        /// </summary>
        private ObservableCollection<AALStrukMitarbeiterLohnabrechnungDruckMail> _listMitarbeiter;
        /// <summary>
        /// Read on first access from the run the wizard was started with.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnabrechnungDruckMail> ListMitarbeiter
        {
            // MitarbeiterLesen writes the field directly and raises no change notice. Because the
            // field is non-null afterwards, even an empty or failed read is never repeated.
            get { if (_listMitarbeiter == null) MitarbeiterLesen(); return _listMitarbeiter; }
            // Assigning a list replaces the lazily read one and notifies bindings.
            set { if (_listMitarbeiter == value) return; _listMitarbeiter = value; OnPropertyChanged(ListMitarbeiterPropertyName); }
        }

        public const string SelectedMitarbeiterPropertyName = "SelectedMitarbeiter";
        private AALStrukMitarbeiterLohnabrechnungDruckMail _selectedMitarbeiter;
        public AALStrukMitarbeiterLohnabrechnungDruckMail SelectedMitarbeiter
        {
            get { return _selectedMitarbeiter; }
            set { if (_selectedMitarbeiter == value) return; _selectedMitarbeiter = value; OnPropertyChanged(SelectedMitarbeiterPropertyName); }
        }

        public const string IsCheckedAlleMitarbeiterPropertyName = "IsCheckedAlleMitarbeiter";
        /// <summary>
        /// The page starts in "all employees" mode.
        /// </summary>
        private bool _isCheckedAlleMitarbeiter = true;
        public bool IsCheckedAlleMitarbeiter
        {
            get { return _isCheckedAlleMitarbeiter; }
            // Setting one flag always sets the other to its opposite, and the equality guard ends
            // the round trip. Example: setting this to false notifies, then sets
            // IsCheckedEinMitarbeiter to true, which sets this back to !true = false; that matches
            // the stored value, so the setter returns.
            set { if (_isCheckedAlleMitarbeiter == value) return; _isCheckedAlleMitarbeiter = value; OnPropertyChanged(IsCheckedAlleMitarbeiterPropertyName); IsCheckedEinMitarbeiter = !value; }
        }

        public const string IsCheckedEinMitarbeiterPropertyName = "IsCheckedEinMitarbeiter";
        private bool _isCheckedEinMitarbeiter = false;
        public bool IsCheckedEinMitarbeiter
        {
            get { return _isCheckedEinMitarbeiter; }
            // The mirror of IsCheckedAlleMitarbeiter; the same guard stops the mutual assignment
            // after one round.
            set { if (_isCheckedEinMitarbeiter == value) return; _isCheckedEinMitarbeiter = value; OnPropertyChanged(IsCheckedEinMitarbeiterPropertyName); IsCheckedAlleMitarbeiter = !value; }
        }

        /// <summary>
        /// True when at least one chosen payslip goes by mail.
        /// </summary>
        public bool ValidateMinEinMitarbeiterMailAktiv
        {
            get
            {
                // In single mode only the selected employee counts. No selection gives false.
                if (IsCheckedEinMitarbeiter)
                    return SelectedMitarbeiter != null && SelectedMitarbeiter.MailAktiv == true;
                // In list mode one mail-enabled entry is enough. Reading ListMitarbeiter here can
                // trigger the first database read.
                return ListMitarbeiter != null && ListMitarbeiter.Any(a => a.MailAktiv == true);
            }
        }

        private void MitarbeiterLesen()
        {
            // The empty collection is assigned before anything can fail. A missing run or an
            // exception therefore leaves an empty list, never null.
            _listMitarbeiter = new ObservableCollection<AALStrukMitarbeiterLohnabrechnungDruckMail>();
            // Without a run head there is nothing to read, and the list stays empty.
            if (ParentViewModel?.StartLohndatenKopf == null)
                return;
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The connection is opened before the query loop.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // Iterates over the employee payroll data that belongs to the wizard's run
                    // head.
                    foreach (AMAMOLOLohndatenMitarbeiter lLohndaten in AMADBLOLohndatenMitarbeiter.SelectAll(lContext, ParentViewModel.StartLohndatenKopf))
                    {
                        // Uses the loaded employee navigation if present, otherwise loads the
                        // employee by ID. The result can still be null, and the code below handles
                        // that case.
                        AMAMOLOMitarbeiter lMitarbeiter = lLohndaten.Mitarbeiter ?? AMADBLOMitarbeiter.SelectOneEinfach(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = lLohndaten.AMAMIMitarbeiterID });
                        // The business address is used before the private one.
                        string lEMail = lMitarbeiter == null ? null
                            : (lMitarbeiter.AMAMIEMailGeschaeftVersandAktiv && !string.IsNullOrEmpty(lMitarbeiter.AMAMIEMailGeschaeft)) ? lMitarbeiter.AMAMIEMailGeschaeft
                            : (lMitarbeiter.AMAMIEMailPrivatVersandAktiv && !string.IsNullOrEmpty(lMitarbeiter.AMAMIEMailPrivat)) ? lMitarbeiter.AMAMIEMailPrivat
                            : null;
                        // Mail is possible only if one of the two addresses passed its send flag
                        // and is non-empty.
                        bool lMail = !string.IsNullOrEmpty(lEMail);
                        // Mail and print start as opposites, and the mail flag is enabled only
                        // where an address was found. A null employee gives an empty display text,
                        // no address, and print.
                        _listMitarbeiter.Add(new AALStrukMitarbeiterLohnabrechnungDruckMail
                        {
                            DisplayText = lMitarbeiter == null ? string.Empty : lMitarbeiter.AMAMIName + " " + lMitarbeiter.AMAMIVorname,
                            EMailAdresseEmpfaenger = lEMail,
                            Mitarbeiter = lMitarbeiter,
                            LohndatenMitarbeiter = lLohndaten,
                            IsEnabledMailAktiv = lMail,
                            MailAktiv = lMail,
                            DruckAktiv = !lMail
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure mid-loop keeps the entries added so far. The true argument is passed
                // to the log call along with the error.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
    }
}
