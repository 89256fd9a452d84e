/*
 * Supplies the payment-release page of the payroll-run wizard. It holds one change-notifying flag,
 * AusnahmeKeineZahlungsfreigabe, plus a reference to the parent wizard and a slot for the created
 * payroll header, and takes its title and description from the resource strings. Nothing is done
 * in the constructor beyond the base page setup.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.WindowsUI;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class UCLohnlaufAssistentZahlungsfreigabeViewModel : WizardSeiteBase
    {
        #region ------ Felder

        public const string AusnahmeKeineZahlungsfreigabePropertyName = "AusnahmeKeineZahlungsfreigabe";
        private bool _ausnahmeKeineZahlungsfreigabe;





        #endregion Felder

        #region ------ Konstruktoren
        public UCLohnlaufAssistentZahlungsfreigabeViewModel()
            : base()
        {


        }

        #endregion Konstruktoren

        #region ------ Properties

        /// <summary>
        /// Assigned from outside; nothing in this class reads it.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Nach abgeschlossenem Lohnlauf wird hier der Lohndatenkopf gefüllt, sofern der Lohnlauf erfolgreich abgeschlossen werden konnte
        /// </summary>
        public AMAMOLOLohndatenKopf LohndatenKopfNachErstellung { get; set; }

        #endregion Properties


        public override string Description
        {
            get { return AOResource.TXT_LohnlaufWizard_Beschreibung_Zahlungsfreigabe; }
        }
        public override string Header
        {
            get { return AOResource.TXT_Zahlungsfreigabe; }
        }

        #region ------ Serialisierte Properties

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so assigning the same value
        /// twice notifies bindings once.
        /// </summary>
        public bool AusnahmeKeineZahlungsfreigabe
        {
            get
            {
                return this._ausnahmeKeineZahlungsfreigabe;
            }
            set
            {
                if (this._ausnahmeKeineZahlungsfreigabe == value)
                    return;

                this._ausnahmeKeineZahlungsfreigabe = value;
                this.OnPropertyChanged(AusnahmeKeineZahlungsfreigabePropertyName);
            }
        }






        #endregion Serialisierte Properties

        #region ------ Init
        #endregion Init


        #region ------ Funktionen


        #endregion Funktionen

    }
}
