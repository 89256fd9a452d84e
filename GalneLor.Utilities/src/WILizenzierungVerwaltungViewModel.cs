/*
 * Licence overview for a logged-in licence server user. On Loaded it fetches the user's licences
 * with StartKGUserToken through KGTools.ListLizenzPageLoop, starting at page 1. Each licence
 * becomes a LizenzDisplay row with its machine counts and with module flags read from the licence
 * metadata. StartKGUser only feeds the title.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Licence administration of a logged-in user (KGTools.KeygenStartLizenzierungVerwaltung): lists
    /// the user's licences with their modules and machines.
    /// </summary>
    public class WILizenzierungVerwaltungViewModel : ObservableRecipient
    {
        public WILizenzierungVerwaltungViewModel()
        {
            ListLizenzDisplay = new ObservableCollection<LizenzDisplay>();
            LoadedCommand = new RelayCommand(LoadedExecute);
            CloseCommand = new RelayCommand(() => Messenger.Send(new CloseWILizenzierungVerwaltungDXWindowViewMessage(MessageEnumCloseAction.Close)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand CloseCommand { get; }

        /// <summary>
        /// The token authorises the licence server request in LoadedExecute.
        /// </summary>
        public KGToken StartKGUserToken { get; set; }
        public KGUser StartKGUser { get; set; }
        public Window StartOwnerWindow { get; set; }

        /// <summary>
        /// Computed and not notified; empty when the user or its attributes are missing, otherwise
        /// "FullName (Email)".
        /// </summary>
        public string Titel => StartKGUser?.Data?.Attributes == null ? string.Empty : StartKGUser.Data.Attributes.FullName + " (" + StartKGUser.Data.Attributes.Email + ")";

        public ObservableCollection<LizenzDisplay> ListLizenzDisplay { get; }

        /// <summary>Reads all licences of the user from the licence server (every page); an error is shown, the list stays empty.</summary>
        private void LoadedExecute()
        {
            // Cleared first so a repeated Loaded does not duplicate rows.
            ListLizenzDisplay.Clear();

            KGStrukListLizenzPage wListe = KGTools.ListLizenzPageLoop(StartKGUserToken, 1);
            // Only a present error with Error true stops loading; a null StrukError counts as
            // success.
            if (wListe.StrukError != null && wListe.StrukError.Error == true)
            {
                KGTools.ShowErrorMessage(StartOwnerWindow, wListe.StrukError);
                return;
            }

            // A null licence list adds no rows.
            foreach (KGLizenzData wLizenz in wListe.ListLizenz ?? new List<KGLizenzData>())
            {
                Metadata wMeta = wLizenz.Attributes?.Metadata;
                // Missing counts become 0; a module flag is true only when FromJson returns an
                // object whose Aktiv is true, so absent metadata reads as inactive.
                ListLizenzDisplay.Add(new LizenzDisplay
                {
                    LizenzData = wLizenz,
                    AnzMaxMaschinen = wLizenz.Attributes?.MaxMachines ?? 0,
                    AnzMaschinen = wLizenz.Relationships?.Machines?.Meta?.Count ?? 0,
                    ModulLohnAktiv = ModulAuspraegungLohn.FromJson(wMeta?.Lohn)?.Aktiv == true,
                    ModulBuchhaltungAktiv = ModulAuspraegungBuchhaltung.FromJson(wMeta?.Buchhaltung)?.Aktiv == true,
                    ModulDebitorenAktiv = ModulAuspraegungDebitoren.FromJson(wMeta?.Debitoren)?.Aktiv == true,
                    ModulKreditorenAktiv = ModulAuspraegungKreditoren.FromJson(wMeta?.Kreditoren)?.Aktiv == true,
                    ModulFakturierungAktiv = ModulAuspraegungFakturierung.FromJson(wMeta?.Fakturierung)?.Aktiv == true,
                    ModulKontenabgleichAktiv = ModulAuspraegungKontenabgleich.FromJson(wMeta?.Kontenabgleich)?.Aktiv == true,
                    ModulScanAktiv = ModulAuspraegungScan.FromJson(wMeta?.Scan)?.Aktiv == true,
                });
            }
        }
    }
}
