using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Hauptsteuerung
    /// </summary>
    public class UCCenterViewModel : ObservableRecipient, ISupportServices
    {
		#region Fields

        private IServiceContainer serviceContainer;

        /// <summary>
        /// AutoUpdater und Lizenzierung nur beim ersten Laden prüfen
        /// </summary>
        private bool mAutoUpdaterNurErstesMal;

        readonly AOUAutoUpdater mAutoUpdater = new AOUAutoUpdater();

        /// <summary>
        /// steuert die Anzeige im Center
        /// </summary>
		private Visibility _visibilityGridPlatzhalterOben = Visibility.Hidden;

        /// <summary>
        /// zeigt den Text des 32-Bit-Fensters
        /// </summary>
		private Visibility _visibilityText32BitWindows = Visibility.Hidden;

        /// <summary>
        /// Notification bei Win8
        /// </summary>
        private bool _aUseWin8NotificationsIfAvailable = AALGlobal.GLUseWin8NotificationsIfAvailable;

        /// <summary>
        /// nur für Textbox für die Anzeige der Cursors
        /// </summary>
        private string _dummyTextEdit = string.Empty;

        /// <summary>
        /// Opacity des Centers
        /// </summary>
        private double _opacity = 1;

        /// <summary>
        /// aktueller angemeldeter Benutzer
        /// </summary>
		private AAPMOBenutzer _aktuellerBenutzer = new();

        /// <summary>
        /// ToolTip für den aktuellen Benutzer
        /// </summary>
		private string _toolTipTextAktuellerBenutzer = AOResource.ACE_Center_TollTipText_Benutzer;

		/// <summary>
		/// das Logo des Ansprechpartner (als Stream)
		/// </summary>
		private BitmapImage _logoAnsprechPartner = new();

		/// <summary>
		/// Label des Ansprechpartner - Memo
		/// </summary>
		private string _ansprechPartnerMemo = "";

		/// <summary>
		/// Label des Ansprechpartner - EMail
		/// </summary>
		private string _ansprechPartnerEMail = "";

		/// <summary>
		/// Label des Ansprechpartner - Homepage
		/// </summary>
		private string _ansprechPartnerHomepage = "";












        /// <summary>
        /// Benutzerverwaltung aktiv?
        /// </summary>
		private bool _benutzerVerwaltungAktiv = false;

        /// <summary>
        /// Lizenzierung der Software aktiv?
        /// </summary>
		private bool _lizenzierungAktiv = false;


		/// <summary>
		/// Sichtbarkeit des UC Benutzer
		/// </summary>
		private bool _visibleContentBenutzer = false;

		/// <summary>
		/// Titel des Centers
		/// </summary>
		private string _titel = AOResource.ACE_CenterMain_Titel;

		/// <summary>
		/// Tile-Header für die Mandantenverwaltung
		/// </summary>
		private string _tileHeaderMandant = AOResource.ACE_Center_Tile_Header_Mandant;

        /// <summary>
        /// Tile-Header für die Mandantenverwaltung - Direktaufruf
        /// </summary>
        private string _tileHeaderMandantDirektAufruf = AOResource.ACE_Center_Tile_Header_MandantDirektAufruf;

        /// <summary>
        /// Tile-Header für den zuletzt bearbeiteten Mandant
        /// </summary>
        private string _tileHeaderMandantLetzter = AOResource.ACE_Center_Tile_Header_MandantLetzter;

        /// <summary>
        /// Tile-Header für die Benutzerverwaltung
        /// </summary>
        private string _tileHeaderBenutzer = AOResource.ACE_Center_Tile_Header_Benutzer;









        /// <summary>
        /// Tile-Header für die Konfiguration
        /// </summary>
        private string _tileHeaderKonfiguration = AOResource.ACE_Center_Tile_Header_Konfiguration;

        /// <summary>
        /// Tile-Header für News
        /// </summary>
        private string _tileHeaderNews = AOResource.ACE_Center_Tile_Header_News;

        /// <summary>
        /// Tile-Header für Update
        /// </summary>
        private string _tileHeaderUpdate = AOResource.ACE_Center_Tile_Header_Update;

        /// <summary>
        /// Sichtbarkeit der Kachel Update
        /// </summary>
		private Visibility _visibilityTileUpdate = Visibility.Hidden;

        /// <summary>
        /// Tile-Header für Lizenzierung
        /// </summary>
        private string _tileHeaderLizenzierung = AOResource.ACE_Center_Tile_Header_Lizenzierung;

        /// <summary>
        /// Sichtbarkeit der Lizenzierung
        /// </summary>
        private Visibility _visibilityTileLizenzierung = Visibility.Hidden;

        /// <summary>
        /// Tile-Header für EXIT (Applikation beenden)
        /// </summary>
        private string _tileHeaderExit = AOResource.ACE_Center_Tile_Header_Exit;

        /// <summary>
        /// Tile-Header für Datensicherung
        /// </summary>
		private string _tileHeaderSicherung = AOResource.ACE_Center_Tile_Header_Datensicherung;


        /// <summary>
        /// Tile-Header für Datensicherung ZURÜCK
        /// </summary>
		private string _tileHeaderSicherungZurueck = AOResource.ACE_Center_Tile_Header_Datensicherung_zurueck;






        /// <summary>
        /// Label zum Ansprechpartner
        /// </summary>
        private string _labelAnsprechpartner = AOResource.TXT_Ansprechpartner + ":";

        /// <summary>
        /// ContentMenu für den Button BenutzerAbmelden
        /// </summary>
		private string _contentMenuBenutzerAbmelden = AOResource.ACE_MenuBenutzer_Button_BenutzerAbmelden;

        /// <summary>
        /// ContentMenu für den Button ApplikationBeenden
        /// </summary>
        private string _contentMenuApplikationBeenden = AOResource.ACE_MenuBenutzer_Button_ApplikationBeenden;

        /// <summary>
        /// FontFamily für die gesamte Schrift in GalneLor-Center
        /// </summary>
        private string _fontFamily = "";

        /// <summary>
        /// Eintrag im ContextMenu für den direkten Aufruf
        /// </summary>
		private bool _contextMenuMandantDirektAufrufAktiv = AALGlobal.GLBenutzerKonfigurationen.MandantDirektAufrufAktiv;

        /// <summary>
        /// Text für den Eintrag im ContextMenu für den direkten Aufruf
        /// </summary>
		private string _contextMenuHeaderMandantDirektAufrufAktiv = AOResource.ACE_CenterMain_ContextMenuHeader_MandantDirektAufrufAktiv;

        /// <summary>
        /// Text für den Eintrag im ContextMenu das Layout wieder zurückzusetzen
        /// </summary>
		private string _contextMenuHeaderTileLayoutZuruecksetzen = AOResource.ACE_CenterMain_ContextMenuHeader_TileLayout_Zuruecksetzen;

        /// <summary>
        /// gibt an, ob ein Mandant direkt aufgerufen werden soll
        /// </summary>
		private bool _visibilityTileMandantDirekt = AALGlobal.GLBenutzerKonfigurationen.MandantDirektAufrufAktiv;

        /// <summary>
        /// gibt an, ob die Tile für den Mandanten angezeigt wird der zuletzt bearbeitet wurde
        /// </summary>
        private bool _visibilityTileMandantLetzter = false;
        
        #endregion


        #region Publics

		protected IServiceContainer ServiceContainer
		{
			get
			{
				// The container is created on first access and then reused, so all callers share
				// the same services.
				serviceContainer ??= new ServiceContainer(this);

				return serviceContainer;
			}
		}

		IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

        /// <summary>
        /// steuert die Anzeige im Center
        /// </summary>
		public Visibility VisibilityGridPlatzhalterOben
        {
            get { return _visibilityGridPlatzhalterOben; }
            set
            {
                // Every setter below returns early when the value is unchanged, so no change
                // notification is raised and no re-render is triggered.
                if (_visibilityGridPlatzhalterOben == value)
                    return;

                _visibilityGridPlatzhalterOben = value;
	            OnPropertyChanged(VisibilityGridPlatzhalterObenPropertyName);
            }
        }

        public const string VisibilityGridPlatzhalterObenPropertyName = "VisibilityGridPlatzhalterOben";



        /// <summary>
        /// zeigt den Text des 32-Bit-Fensters
        /// </summary>
		public Visibility VisibilityText32BitWindows
        {
            get { return _visibilityText32BitWindows; }
            set
            {
                if (_visibilityText32BitWindows == value)
                    return;

                _visibilityText32BitWindows = value;
	            OnPropertyChanged(VisibilityText32BitWindowsPropertyName);
            }
        }

        public const string VisibilityText32BitWindowsPropertyName = "VisibilityText32BitWindows";



        /// <summary>
        /// Notification bei Win8
        /// </summary>
        public bool AUseWin8NotificationsIfAvailable
        {
            get { return _aUseWin8NotificationsIfAvailable; }
            set
            {
                if (_aUseWin8NotificationsIfAvailable == value)
                    return;

                _aUseWin8NotificationsIfAvailable = value;
	            OnPropertyChanged(AUseWin8NotificationsIfAvailablePropertyName);
            }
        }

        public const string AUseWin8NotificationsIfAvailablePropertyName = "AUseWin8NotificationsIfAvailable";



        /// <summary>
        /// nur für Textbox für die Anzeige der Cursors
        /// </summary>
        public string dummyTextEdit
        {
            get { return _dummyTextEdit; }
            set
            {
                if (_dummyTextEdit == value)
                    return;

                _dummyTextEdit = value;
                OnPropertyChanged(dummyTextEditPropertyName);
            }
        }

        public const string dummyTextEditPropertyName = "dummyTextEdit";




        /// <summary>
        /// Opacity des Centers
        /// </summary>
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (_opacity == value)
                    return;

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";





        /// <summary>
        /// aktueller angemeldeter Benutzer
        /// </summary>
        public AAPMOBenutzer AktuellerBenutzer
        {
            get { return _aktuellerBenutzer; }
            set
            {
                if ((_aktuellerBenutzer == value))
                    return;

                _aktuellerBenutzer = value;
                OnPropertyChanged(AktuellerBenutzerPropertyName);
            }
        }

        public const string AktuellerBenutzerPropertyName = "AktuellerBenutzer";




        /// <summary>
        /// ToolTip für den aktuellen Benutzer
        /// </summary>
        public string ToolTipTextAktuellerBenutzer
        {
            get { return _toolTipTextAktuellerBenutzer; }
            set
            {
                if (_toolTipTextAktuellerBenutzer == value)
                    return;

                _toolTipTextAktuellerBenutzer = value;
	            OnPropertyChanged(ToolTipTextAktuellerBenutzerPropertyName);
            }
        }

        public const string ToolTipTextAktuellerBenutzerPropertyName = "ToolTipTextAktuellerBenutzer";




		/// <summary>
		/// das Logo des Ansprechpartner (als Stream)
		/// </summary>
		public BitmapImage LogoAnsprechpartner
		{
            get { return _logoAnsprechPartner; }
			set
			{
				if ((_logoAnsprechPartner == value))
					return;

				_logoAnsprechPartner = value;
				OnPropertyChanged(LogoAnsprechpartnerPropertyName);
			}
		}

		public const string LogoAnsprechpartnerPropertyName = "LogoAnsprechpartner";













		/// <summary>
		/// Benutzerverwaltung aktiv?
		/// </summary>
		public bool BenutzerVerwaltungAktiv
		{
			get { return _benutzerVerwaltungAktiv; }
			set
			{
				if (_benutzerVerwaltungAktiv == value)
					return;

				_benutzerVerwaltungAktiv = value;
				OnPropertyChanged(BenutzerVerwaltungAktivPropertyName);
			}
		}

		public const string BenutzerVerwaltungAktivPropertyName = "BenutzerVerwaltungAktiv";



		/// <summary>
		/// Lizenzierung der Software aktiv?
		/// </summary>
		public bool LizenzierungAktiv
		{
			get { return _lizenzierungAktiv; }
			set
			{
				if (_lizenzierungAktiv == value)
					return;

				_lizenzierungAktiv = value;
				OnPropertyChanged(LizenzierungAktivPropertyName);
			}
		}

		public const string LizenzierungAktivPropertyName = "LizenzierungAktiv";



		/// <summary>
		/// Label des Ansprechpartner - Memo
		/// </summary>
		public string AnsprechPartnerMemo
		{
			get { return _ansprechPartnerMemo; }
			set
			{
				if (_ansprechPartnerMemo == value)
					return;

				_ansprechPartnerMemo = value;
				OnPropertyChanged(AnsprechPartnerMemoPropertyName);
			}
		}

		public const string AnsprechPartnerMemoPropertyName = "AnsprechPartnerMemo";



		/// <summary>
		/// Label des Ansprechpartner - EMail
		/// </summary>
		public string AnsprechPartnerEMail
		{
			get { return _ansprechPartnerEMail; }
			set
			{
				if (_ansprechPartnerEMail == value)
					return;

				_ansprechPartnerEMail = value;
				OnPropertyChanged(AnprechPartnerMailPropertyName);
			}
		}

		public const string AnprechPartnerMailPropertyName = "AnprechPartnerMail";




		/// <summary>
		/// Label des Ansprechpartner - Homepage
		/// </summary>
		public string AnsprechPartnerHomepage
		{
			get { return _ansprechPartnerHomepage; }
			set
			{
				if (_ansprechPartnerHomepage == value)
					return;

				_ansprechPartnerHomepage = value;
				OnPropertyChanged(AnsprechPartnerHomepagePropertyName);
			}
		}

		public const string AnsprechPartnerHomepagePropertyName = "AnsprechPartnerHomepage";



		/// <summary>
		/// Sichtbarkeit des UC Benutzer
		/// </summary>
		public bool VisibleContentBenutzer
		{
			get { return _visibleContentBenutzer; }
			set
			{
				if (_visibleContentBenutzer == value)
					return;

				_visibleContentBenutzer = value;
				OnPropertyChanged(VisibleContentBenutzerPropertyName);
			}
		}

		public const string VisibleContentBenutzerPropertyName = "VisibleContentBenutzer";




		/// <summary>
		/// Titel des Centers
		/// </summary>
		public string Titel
        {
            get { return _titel; }
            set
            {
                if (_titel == value)
                    return;

                _titel = value;
	            OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";




        /// <summary>
        /// Tile-Header für die Mandantenverwaltung
        /// </summary>
		public string TileHeaderMandant
        {
            get { return _tileHeaderMandant; }
            set
            {
                if (_tileHeaderMandant == value)
                    return;

                _tileHeaderMandant = value;
	            OnPropertyChanged(TileHeaderMandantPropertyName);
            }
        }

        public const string TileHeaderMandantPropertyName = "TileHeaderMandant";




        /// <summary>
        /// Tile-Header für die Mandantenverwaltung - Direktaufruf
        /// </summary>
		public string TileHeaderMandantDirektAufruf
        {
            get { return _tileHeaderMandantDirektAufruf; }
            set
            {
                if (_tileHeaderMandantDirektAufruf == value)
                    return;

                _tileHeaderMandantDirektAufruf = value;
	            OnPropertyChanged(TileHeaderMandantDirektAufrufPropertyName);
            }
        }

        public const string TileHeaderMandantDirektAufrufPropertyName = "TileHeaderMandantDirektAufruf";




        /// <summary>
        /// Tile-Header für den zuletzt bearbeiteten Mandant
        /// </summary>
		public string TileHeaderMandantLetzter
        {
            get { return _tileHeaderMandantLetzter; }
            set
            {
                if (_tileHeaderMandantLetzter == value)
                    return;

                _tileHeaderMandantLetzter = value;
	            OnPropertyChanged(TileHeaderMandantLetzterPropertyName);
            }
        }

        public const string TileHeaderMandantLetzterPropertyName = "TileHeaderMandantLetzter";




        /// <summary>
        /// Tile-Header für die Benutzerverwaltung
        /// </summary>
		public string TileHeaderBenutzer
        {
            get { return _tileHeaderBenutzer; }

            set
            {
                if (_tileHeaderBenutzer == value)
                    return;

                _tileHeaderBenutzer = value;
	            OnPropertyChanged(TileHeaderBenutzerPropertyName);
            }
        }

        public const string TileHeaderBenutzerPropertyName = "TileHeaderBenutzer";









        /// <summary>
        /// Tile-Header für die Konfiguration
        /// </summary>
		public string TileHeaderKonfiguration
        {
            get { return _tileHeaderKonfiguration; }
            set
            {
                if (_tileHeaderKonfiguration == value)
                    return;

                _tileHeaderKonfiguration = value;
	            OnPropertyChanged(TileHeaderKonfigurationPropertyName);
            }
        }

        public const string TileHeaderKonfigurationPropertyName = "TileHeaderKonfiguration";




        /// <summary>
        /// Tile-Header für News
        /// </summary>
		public string TileHeaderNews
        {
            get { return _tileHeaderNews; }
            set
            {
                if (_tileHeaderNews == value)
                    return;

                _tileHeaderNews = value;
                OnPropertyChanged(TileHeaderNewsPropertyName);
            }
        }

        public const string TileHeaderNewsPropertyName = "TileHeaderNews";



        /// <summary>
        /// Tile-Header für Update
        /// </summary>
		public string TileHeaderUpdate
		{
			get { return _tileHeaderUpdate; }
			set
			{
				if (_tileHeaderUpdate == value)
					return;

				_tileHeaderUpdate = value;
				OnPropertyChanged(TileHeaderUpdatePropertyName);
			}
		}

		public const string TileHeaderUpdatePropertyName = "TileHeaderUpdate";



        /// <summary>
        /// Sichtbarkeit der Kachel Update
        /// </summary>
		public Visibility VisibilityTileUpdate
        {
            get { return _visibilityTileUpdate; }
            set
            {
                if (_visibilityTileUpdate == value)
                    return;

                _visibilityTileUpdate = value;
	            OnPropertyChanged(VisibilityTileUpdatePropertyName);
            }
        }

        public const string VisibilityTileUpdatePropertyName = "VisibilityTileUpdate";




        /// <summary>
        /// Tile-Header für Lizenzierung
        /// </summary>
		public string TileHeaderLizenzierung
		{
			get { return _tileHeaderLizenzierung; }
			set
			{
				if (_tileHeaderLizenzierung == value)
					return;

				_tileHeaderLizenzierung = value;
				OnPropertyChanged(TileHeaderLizenzierungPropertyName);
			}
		}

		public const string TileHeaderLizenzierungPropertyName = "TileHeaderLizenzierung";

        /// <summary>
        /// Sichtbarkeit der Lizenzierung
        /// </summary>
		public Visibility VisibilityTileLizenzierung
		{
			get { return _visibilityTileLizenzierung; }
			set
			{
				if (_visibilityTileLizenzierung == value)
					return;

				_visibilityTileLizenzierung = value;
				OnPropertyChanged(VisibilityTileLizenzierungPropertyName);
			}
		}

		public const string VisibilityTileLizenzierungPropertyName = "VisibilityTileLizenzierung";

        /// <summary>
        /// Tile-Header für EXIT (Applikation beenden)
        /// </summary>
		public string TileHeaderExit
        {
            get { return _tileHeaderExit; }
            set
            {
                if (_tileHeaderExit == value)
                    return;

                _tileHeaderExit = value;
                OnPropertyChanged(TileHeaderExitPropertyName);
            }
        }

        public const string TileHeaderExitPropertyName = "TileHeaderExit";




        /// <summary>
        /// Tile-Header für Datensicherung
        /// </summary>
        public string TileHeaderSicherung
        {
            get { return _tileHeaderSicherung; }
            set
            {
                if (_tileHeaderSicherung == value)
                    return;

                _tileHeaderSicherung = value;
                OnPropertyChanged(TileHeaderSicherungPropertyName);
            }
        }

        public const string TileHeaderSicherungPropertyName = "TileHeaderSicherung";




        /// <summary>
        /// Tile-Header für Datensicherung ZURÜCK
        /// </summary>
        public string TileHeaderSicherungZurueck
        {
            get { return _tileHeaderSicherungZurueck; }
            set
            {
                if (_tileHeaderSicherungZurueck == value)
                    return;

                _tileHeaderSicherungZurueck = value;
                OnPropertyChanged(TileHeaderSicherungZurueckPropertyName);
            }
        }

        public const string TileHeaderSicherungZurueckPropertyName = "TileHeaderSicherungZurueck";






        /// <summary>
        /// Label zum Ansprechpartner
        /// </summary>
        public string LabelAnsprechpartner
        {
            get { return _labelAnsprechpartner; }
            set
            {
                if (_labelAnsprechpartner == value)
                    return;

                _labelAnsprechpartner = value;
                OnPropertyChanged(LabelAnsprechpartnerPropertyName);
            }
        }

        public const string LabelAnsprechpartnerPropertyName = "LabelAnsprechpartner";




        /// <summary>
        /// ContentMenu für den Button BenutzerAbmelden
        /// </summary>
		public string ContentMenuBenutzerAbmelden
		{
			get { return _contentMenuBenutzerAbmelden; }
			set
			{
				if (_contentMenuBenutzerAbmelden == value)
					return;

				_contentMenuBenutzerAbmelden = value;
				OnPropertyChanged(ContentMenuBenutzerAbmeldenPropertyName);
			}
		}

		public const string ContentMenuBenutzerAbmeldenPropertyName = "ContentMenuBenutzerAbmelden";

        /// <summary>
        /// ContentMenu für den Button ApplikationBeenden
        /// </summary>
        public string ContentMenuApplikationBeenden
		{
			get { return _contentMenuApplikationBeenden; }
			set
			{
				if (_contentMenuApplikationBeenden == value)
					return;

				_contentMenuApplikationBeenden = value;
				OnPropertyChanged(ContentMenuApplikationBeendenPropertyName);
			}
		}

		public const string ContentMenuApplikationBeendenPropertyName = "ContentMenuApplikationBeenden";




        /// <summary>
        /// FontFamily für die gesamte Schrift in GalneLor-Center
        /// </summary>
		public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily == value)
                    return;

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";



        /// <summary>
        /// Eintrag im ContextMenu für den direkten Aufruf
        /// </summary>
		public bool ContextMenuMandantDirektAufrufAktiv
        {
            get { return _contextMenuMandantDirektAufrufAktiv; }
            set
            {
                if (_contextMenuMandantDirektAufrufAktiv == value)
                    return;

                _contextMenuMandantDirektAufrufAktiv = value;
                OnPropertyChanged(ContextMenuMandantDirektAufrufAktivPropertyName);
            }
        }

        public const string ContextMenuMandantDirektAufrufAktivPropertyName = "ContextMenuMandantDirektAufrufAktiv";




        /// <summary>
        /// Text für den Eintrag im ContextMenu für den direkten Aufruf
        /// </summary>
		public string ContextMenuHeaderMandantDirektAufrufAktiv
        {
            get { return _contextMenuHeaderMandantDirektAufrufAktiv; }
            set
            {
                if (_contextMenuHeaderMandantDirektAufrufAktiv == value)
                    return;

                _contextMenuHeaderMandantDirektAufrufAktiv = value;
                OnPropertyChanged(ContextMenuHeaderMandantDirektAufrufAktivPropertyName);
            }
        }

        public const string ContextMenuHeaderMandantDirektAufrufAktivPropertyName = "ContextMenuHeaderMandantDirektAufrufAktiv";




        /// <summary>
        /// Text für den Eintrag im ContextMenu das Layout wieder zurückzusetzen
        /// </summary>
		public string ContextMenuHeaderTileLayoutZuruecksetzen
		{
			get { return _contextMenuHeaderTileLayoutZuruecksetzen; }
			set
			{
				if (_contextMenuHeaderTileLayoutZuruecksetzen == value)
					return;

				_contextMenuHeaderTileLayoutZuruecksetzen = value;
				OnPropertyChanged(ContextMenuHeaderTileLayoutZuruecksetzenPropertyName);
			}
		}

		public const string ContextMenuHeaderTileLayoutZuruecksetzenPropertyName = "ContextMenuHeaderTileLayoutZuruecksetzen";




		/// <summary>
		/// gibt an, ob ein Mandant direkt aufgerufen werden soll
		/// </summary>
		public bool VisibilityTileMandantDirekt
        {
            get { return _visibilityTileMandantDirekt; }
            set
            {
                if (_visibilityTileMandantDirekt == value)
                    return;

                _visibilityTileMandantDirekt = value;
                OnPropertyChanged(VisibilityTileMandantDirektPropertyName);
            }
        }

        public const string VisibilityTileMandantDirektPropertyName = "VisibilityTileMandantDirekt";




		/// <summary>
		/// gibt an, ob die Tile für den Mandanten angezeigt wird der zuletzt bearbeitet wurde
		/// </summary>
		public bool VisibilityTileMandantLetzter
		{
			get { return _visibilityTileMandantLetzter; }
			set
			{
				if (_visibilityTileMandantLetzter == value)
					return;

				_visibilityTileMandantLetzter = value;
				OnPropertyChanged(VisibilityTileMandantLetzterPropertyName);
			}
		}

		public const string VisibilityTileMandantLetzterPropertyName = "VisibilityTileMandantLetzter";

		#endregion

		#region Commands

		/// <summary>
		/// Command für Loaded
		/// </summary>
		public RelayCommand LoadedCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Benutzerverwaltung
		/// </summary>
		public RelayCommand TileBenutzerVerwaltungCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Mandantenverwaltung
		/// </summary>
		public RelayCommand TileMandantenVerwaltungCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Mandantendirektaufruf
		/// </summary>
		public RelayCommand TileMandantenDirektAufrufCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Mandantenverwaltung - zuletzt bearbeitet
		/// </summary>
		public RelayCommand TileMandantenLetzterCommand
		{
			get;
			private set;
		}





		/// <summary>
		/// Command für das ausführen des Tile Konfiguration
		/// </summary>
		public RelayCommand TileKonfigurationCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile AktuellerBenutzer
		/// </summary>
		public RelayCommand TileAktuellerBenutzerCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Datensicherung
		/// </summary>
		public RelayCommand TileSicherungCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Datensicherung Zurück
		/// </summary>
		public RelayCommand TileSicherungZurueckCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile News
		/// </summary>
		public RelayCommand TileNewsCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Update
		/// </summary>
		public RelayCommand TileUpdateCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen des Tile Lizenzierung
		/// </summary>
		public RelayCommand TileLizenzierungCommand
		{
			get;
			private set;
		}


		/// <summary>
		/// Command für das ausführen von Button Benutzer abmelden
		/// </summary>
		public RelayCommand ButtonBenutzerAbmeldenCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen von Button Applikation beenden
		/// </summary>
		public RelayCommand ButtonApplikationBeendenCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Command für das ausführen im ContextMenu für den direkten Mandanten-Aufruf
		/// </summary>
		public RelayCommand ContextMenuItemMandantDirektAufrufCheckedCommand
		{
			get;
			private set;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Konstruktor
		/// </summary>
		public UCCenterViewModel()
		{
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "GalneLor-Center gestartet", false);


			#region Messenger

			// The messages are registered in the constructor with the weak messenger, so the view
			// model does not keep itself alive through these handlers. They stay active for as
			// long as the instance exists.
			WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
			{
				OnChangedBenutzerEinstellung();
			});

			WeakReferenceMessenger.Default.Register<UnLoadContentBenutzerUCCenterViewModelMessage>(this, (r, m) =>
			{
				UnloadContentBenutzer();
			});

			WeakReferenceMessenger.Default.Register<ActionTileUCCenterViewModelMessage>(this, (r, m) =>
			{
				ExecuteTileClick(m.TileTagName);
			});

			WeakReferenceMessenger.Default.Register<OnGalneLorUpdateUCCenterViewModelMessage>(this, (r, m) =>
			{
				ExecuteSetVisibilityTileUpdate(m.GalneLorUpdateVorhanden);
			});
			#endregion

			#region Commands

			TileAktuellerBenutzerCommand = new RelayCommand(TileAktuellerBenutzerExecute, TileAktuellerBenutzerCanExecute);
			LoadedCommand = new RelayCommand(OnLoaded);
			TileBenutzerVerwaltungCommand = new RelayCommand(TileBenutzerVerwaltungExecute, TileBenutzerVerwaltungCanExecute);
			TileMandantenVerwaltungCommand = new RelayCommand(TileMandantenVerwaltungExecute, TileMandantenVerwaltungCanExecute);
            TileMandantenDirektAufrufCommand = new RelayCommand(TileMandantenDirektAufrufExecute, TileMandantenDirektAufrufCanExecute);
			TileMandantenLetzterCommand = new RelayCommand(TileMandantenLetzterExecute, TileMandantenLetzterCanExecute);
			TileKonfigurationCommand = new RelayCommand(TileKonfigurationExecute, TileKonfigurationCanExecute);

            TileSicherungCommand = new RelayCommand(TileSicherungExecute, TileSicherungCanExecute);
            TileSicherungZurueckCommand = new RelayCommand(TileSicherungZurueckExecute, TileSicherungZurueckCanExecute);

            TileNewsCommand = new RelayCommand(TileNewsExecute, TileNewsCanExecute);
			TileUpdateCommand = new RelayCommand(TileUpdateExecute, TileUpdateCanExecute);
			TileLizenzierungCommand = new RelayCommand(TileLizenzierungExecute, TileLizenzierungCanExecute);

			ButtonBenutzerAbmeldenCommand = new RelayCommand(ButtonBenutzerAbmeldenExecute, ButtonBenutzerAbmeldenCanExecute);
			ButtonApplikationBeendenCommand = new RelayCommand(ButtonApplikationBeendenExecute, ButtonApplikationBeendenCanExecute);

			ContextMenuItemMandantDirektAufrufCheckedCommand = new RelayCommand(ContextMenuItemMandantDirektAufrufCheckedExecute);
			#endregion

			// This is set again in OnLoaded, so changes to the configuration made after
			// construction show up on the next load.
			BenutzerVerwaltungAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv;

			// das Logo für den Ansprechpartner holen und anzeigen
			AALStrukPartnerAngaben aALStrukPartnerAngaben = AOUTools.AOCEGetLogoAnsprechpartner();
			// The value 20 is passed on to AOUTools.GetLogo as it stands. The null first argument
			// is passed unchanged as well.
			int logoLength = 20;
			LogoAnsprechpartner = AOUTools.GetLogo(null, aALStrukPartnerAngaben.PartnerLogoNr, logoLength);

			// Memo, EMail und Homepage ermitteln
			string[] stringRueckgabe = new string[2];
			// The returned array replaces the two-element array created just above. Index 0 is
			// read as the memo, index 1 as the email and index 2 as the homepage, so the call must
			// return at least three entries.
			stringRueckgabe = AOUTools.AOCEGetMemoAnsprechpartner(aALStrukPartnerAngaben.PartnerDetailNr);
			AnsprechPartnerMemo = stringRueckgabe[0];
			AnsprechPartnerEMail = stringRueckgabe[1];
			AnsprechPartnerHomepage = stringRueckgabe[2];

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

			// Informatione für Sichtbarkeit der Windowsoberfläche holen
			var is64BitOS = System.Environment.Is64BitOperatingSystem;

			// die Sichtbarkeit der Infotexten und Elementen zunächst zurücksetzen
			VisibilityText32BitWindows = Visibility.Hidden;
			// By default the top placeholder is shown and the 32-bit text is hidden. The branch
			// below swaps the two, so exactly one of them is visible.
			VisibilityGridPlatzhalterOben = Visibility.Visible;

			// prüfen, ob die Applikation auf einem 32-Bit-System läuft -> TEXT anzeigen
			if (!is64BitOS)
			{
				// Infotexten anzeigen
				VisibilityText32BitWindows = Visibility.Visible;
				// On a 32-bit OS the warning text takes the place of the placeholder.
				VisibilityGridPlatzhalterOben = Visibility.Hidden;
			}
		}	//UCCenterViewModel
		#endregion

		#region Events


		/// <summary>
		/// wird aufgerufen, wenn das UC "geladen" wird
		/// </summary>
		private void OnLoaded()
        {
            //++++ Messenger ++++
            // zunächst Messages abmelden
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityUCCenterViewModelMessage>(this);

            // Opacity des Centers wieder zurücksetzen
            WeakReferenceMessenger.Default.Register<OnSetOpacityUCCenterViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            //++++ Eigenschaften ++++
			LizenzierungAktiv = AALGlobal.GLLizenzierungAktiv;
			BenutzerVerwaltungAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv;

			// Each load starts with the user panel closed.
			VisibleContentBenutzer = false;
			// The current user is taken over only when user management is on. Otherwise it keeps
			// its previous value, which is an empty instance at first.
			if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
			{
				AktuellerBenutzer = AALGlobal.GLAngemeldeterBenutzer;
			}

			// Sichtbarkeit des Mandanten - zuletzt bearbeitet
			SetVisibilityTileMandantLetzter();

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

			//++++ AutoUpdater ++++
			CheckAutoUpdaterUndLizenzierung();

			// The cursor is reset at the end because the checks above may have run under the wait
			// cursor.
			AALGlobal.SetMouseCursorToNull();
        }   //void OnLoaded

		#region TileBenutzerAktuell


        /// <summary>
        /// prüft, ob der aktuelle Benutzer aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileAktuellerBenutzerCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileAktuellerBenutzerCanExecute


        /// <summary>
        /// führt den aktuellen Benutzer aus
        /// </summary>
		private void TileAktuellerBenutzerExecute()
        {
            // Every click toggles the user panel, so a second click hides it again.
            VisibleContentBenutzer = !VisibleContentBenutzer;
        }   //void TileAktuellerBenutzerExecute

		#endregion


		#region ButtonBenutzerAbmelden


        /// <summary>
        /// prüft, ob Button Benutzerabmelden aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool ButtonBenutzerAbmeldenCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool ButtonBenutzerAbmeldenCanExecute


        /// <summary>
        /// Button Benutzerabmelden wurde ausgeführt
        /// </summary>
		private void ButtonBenutzerAbmeldenExecute()
        {
            VisibleContentBenutzer = !VisibleContentBenutzer;

            // The message is sent with the tag "login". The user panel is toggled first, so it
            // closes when it is open.
            ActionTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("login"));
        }   //void ButtonBenutzerAbmeldenExecute

		#endregion


		#region ButtonApplikationBeenden


        /// <summary>
        /// prüft, ob Button Applikation beenden aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool ButtonApplikationBeendenCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool ButtonApplikationBeendenCanExecute


        /// <summary>
        /// Button Applikation beenden wurde ausgeführt
        /// </summary>
		private void ButtonApplikationBeendenExecute()
        {
			if (VisibleContentBenutzer)
            {
                // The user panel is closed first, so that it is not left open while the
                // application closes.
                VisibleContentBenutzer = false;
            }

            // The closing message is sent before Shutdown, so that receivers can react while the
            // application is still running.
            OnClosingUCMainCenterViewMessage message = WeakReferenceMessenger.Default.Send(new OnClosingUCMainCenterViewMessage(true));

			// Shutdown ends the application, so nothing may be added after this call that is
			// expected to run.
			Application.Current.Shutdown();
        }   //void ButtonApplikationBeendenExecute

		#endregion


		#region TileBenutzerVerwaltung


        /// <summary>
        /// prüft, ob das Tile Benutzerverwaltung aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileBenutzerVerwaltungCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileBenutzerVerwaltungCanExecute


        /// <summary>
        /// führt das Tile Benutzerverwaltung aus
        /// </summary>
		private void TileBenutzerVerwaltungExecute()
		{
			// The tag string is passed on as it stands, and receivers must match it exactly.
			ActionTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("benuzerverwaltung"));
		}   //void TileBenutzerVerwaltungExecute

		#endregion


		#region TileMandantverwaltung


		/// <summary>
		/// prüft, ob das Tile Mandantverwaltung aktiviert werden kann
		/// </summary>
		/// <returns></returns>
		public bool TileMandantenVerwaltungCanExecute()
		{
			bool canExecute = true;

			return canExecute;
		} //bool TileMandantenVerwaltungCanExecute


		/// <summary>
		/// führt das Tile Mandantverwaltung aus
		/// </summary>
		private void TileMandantenVerwaltungExecute()
		{
			ActionTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("mandantenverwaltung"));
		}   //void TileMandantenVerwaltungExecute

		#endregion


        #region TileMandantDirektaufruf

        /// <summary>
        /// prüft, ob das Tile Mandantdirektaufruf aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileMandantenDirektAufrufCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileMandantenDirektAufrufCanExecute


        /// <summary>
        /// führt das Tile Mandantdirektaufruf aus
        /// </summary>
		private void TileMandantenDirektAufrufExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            // The ID and the validity flag are read from static members, so the values come from
            // whatever state those members hold when the click happens.
            int pMandantID = UCMandantDirektAufrufViewModel.MMandantID;
            bool pParameterIsValid = UCMandantDirektAufrufViewModel.MAllPropertiesValid;

            // The call goes ahead only for a positive client ID whose inputs were marked valid.
            // Otherwise only the cursor is reset.
            if((pMandantID > 0) && pParameterIsValid)
            {
				using AOApplikationContextCore applikationContext = new(AALGlobal.GLDatenbankApplikationConnectionString);


				// bei mode (.Full) werden die Daten geladen 
				AOApplikationContextCore.CheckDbConnectionOpen(applikationContext);

				//++++++++ Mandant laden +++++++
				AAPMOMandant mandant = AAPDBMandant.SelectOne(applikationContext, new AAPMOMandant() { AAPMAMandantID = pMandantID });

				// If no client with this ID exists, nothing is sent and the click has no effect.
				if (mandant != null)
				{
					MandantTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new MandantTileCenterMainCenterModelMessage(mandant));
				}
			}

			// The cursor is reset on both paths. An exception from the database calls would leave
			// the wait cursor in place, because there is no try/finally here.
			AALGlobal.SetMouseCursorToNull();
		}   //void TileMandantenDirektAufrufExecute

        #endregion


		#region TileMandantZuletztBearbeitet


		/// <summary>
		/// prüft, ob das Tile Mandant zuletzt bearbeitet aktiviert werden kann
		/// </summary>
		/// <returns></returns>
		public bool TileMandantenLetzterCanExecute()
		{
			bool canExecute = true;

			return canExecute;
		} //void TileMandantenLetzterCanExecute


		/// <summary>
		/// führt das Tile Mandant zuletzt bearbeitet aus
		/// </summary>
		private void TileMandantenLetzterExecute()
		{
			// aktuellen Mandanten, welcher den Eintrag der ID "0" hat einlesen
			AAPMOMandant aktuellerMandant = UCMandantLetzterLadenViewModel.MMandantLetzter;

			// A null value for the last used client means the tile does nothing and the cursor is
			// not changed.
			if (aktuellerMandant != null)
			{
				AALGlobal.SetMouseCursorToWait();

				// IDs of 0 or less are not looked up. With such an ID the database is never
				// opened.
				if ((aktuellerMandant != null) && (aktuellerMandant.AAPMAMandantID > 0))
				{
					// MandantenID gültig
					using AOApplikationContextCore applikationContext = new(AALGlobal.GLDatenbankApplikationConnectionString);


					// bei mode (.Full) werden die Daten geladen 
					AOApplikationContextCore.CheckDbConnectionOpen(applikationContext);

					//++++++++ Mandant laden +++++++
					AAPMOMandant mandant = AAPDBMandant.SelectOne(applikationContext, new AAPMOMandant() { AAPMAMandantID = aktuellerMandant.AAPMAMandantID });

					if (mandant != null)
					{
						// The client is only looked up to check that it still exists. The message
						// carries the object from UCMandantLetzterLadenViewModel, not the freshly
						// loaded one.
						MandantTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new MandantTileCenterMainCenterModelMessage(aktuellerMandant));
					}
				}
			}
		}   //void TileMandantenLetzterExecute

		#endregion


        #region TileKonfiguration


        /// <summary>
        /// prüft, ob das Tile Konfiguration aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileKonfigurationCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileKonfigurationCanExecute


        /// <summary>
        /// führt das Tile Konfiguration aus
        /// </summary>
		private void TileKonfigurationExecute()
		{
			ActionTileCenterMainCenterModelMessage message = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("konfiguration"));
		}   //void TileKonfigurationExecute

		#endregion


		#region TileDatensicherung


		/// <summary>
		/// prüft, ob die Datensicherung aktiviert werden kann
		/// </summary>
		/// <returns></returns>
		public bool TileSicherungCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileSicherungCanExecute


        /// <summary>
        /// führt das Tile Sicherung aus
        /// </summary>
		private void TileSicherungExecute()
        {
            // Both backup tiles pass the BackupCenter type, so the dialogs run in the Center
            // context rather than for a client that is already open.
            AOUDatensicherung.MandantDatensicherungErstellenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant);
        }   //void TileSicherungExecute

		#endregion


		#region TileDatensicherungZurueck


		/// <summary>
		/// prüft, ob Datensicherung Zurück aktiviert werden kann
		/// </summary>
		/// <returns></returns>
		public bool TileSicherungZurueckCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileSicherungZurueckCanExecute


        /// <summary>
        /// führt das Tile Sicherung Zurück aus
        /// </summary>
		private void TileSicherungZurueckExecute()
		{
			AOUDatensicherung.MandantDatensicherungZurueckHolenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant);
		}   //void TileSicherungZurueckExecute

		#endregion


		#region TileNews

		/// <summary>
		/// prüft, ob das Tile News aktiviert werden kann
		/// </summary>
		/// <returns></returns>
		public bool TileNewsCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileNewsCanExecute


        /// <summary>
        /// führt das Tile News aus
        /// </summary>
		private void TileNewsExecute()
        {
            // This tile only shows the message box of AALGlobal.MsgBoxFunktionNochNichtRealisiert.
            AALGlobal.MsgBoxFunktionNochNichtRealisiert();
        }   //void TileNewsExecute

		#endregion


		#region TileUpdate


        /// <summary>
        /// prüft, ob das Tile Update aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileUpdateCanExecute()
        {
            bool canExecute = true;

            return canExecute;
        } //bool TileUpdateCanExecute


        /// <summary>
        /// führt das Tile Update aus
        /// </summary>
		private void TileUpdateExecute()
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start nach Versionen-Update suchen", false);

            //und AutoUpdate-Check durchführen
            mAutoUpdater.CheckAutoUpdate();

            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende nach Versionen-Update suchen", false);
		}   //void TileUpdateExecute

		#endregion


        #region TileLizenzierung


        /// <summary>
        /// prüft, ob das Tile Lizenzierung aktiviert werden kann
        /// </summary>
        /// <returns></returns>
		public bool TileLizenzierungCanExecute()
		{
            bool canExecute = true;

            return canExecute;
		} //bool TileLizenzierungCanExecute


        /// <summary>
        /// führt das Tile Lizenzierung aus
        /// </summary>
		private void TileLizenzierungExecute()
        {
            // Cursor setzen
            AALGlobal.SetMouseCursorToWait();

            // The whole dialog sequence sits in try/finally so that the wait cursor and the
            // Center's opacity are reset even when building or showing the licensing window
            // throws. An exception is only logged, never rethrown to the command.
            try
            {
                // zunächst den aktuellen Opacity-Wert des Centers setzen
                OnSetOpacityUCCenterViewModelMessage message = WeakReferenceMessenger.Default.Send(new OnSetOpacityUCCenterViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

				//++++ Lizenzierung-View anzeigen ++++
				WILizenzierungView windowLizenzierung = new WILizenzierungView();
                WILizenzierungViewModel lizenzierungViewModel = new WILizenzierungViewModel();

                // Owner and CenterOwner must be set before ShowDialog, or they have no effect on
                // placement and modality for this call.
                windowLizenzierung.Owner = Application.Current.MainWindow;
                windowLizenzierung.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // View in ViewModel geben
                lizenzierungViewModel.StartOwnerWindow = windowLizenzierung;

                // Datacontext setzen
                windowLizenzierung.DataContext = lizenzierungViewModel;

                // ShowDialog blocks until the licensing window closes, so the cleanup below runs
                // only after the user has left the dialog.
                windowLizenzierung.ShowDialog();

                // Objekt löschen
                windowLizenzierung?.Cleanup();
				windowLizenzierung = null;
				lizenzierungViewModel = null;
            }
            catch (Exception ex)
            {
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
            finally
            {
                // Cursor wieder zurücksetzen
                AALGlobal.SetMouseCursorToNull();

                // zunächst den Opacity-Belr des Centers auf "1" setzen
                OnSetOpacityUCCenterViewModelMessage message = WeakReferenceMessenger.Default.Send(new OnSetOpacityUCCenterViewModelMessage(100));
            }
		}   //void TileLizenzierungExecute

		#endregion


		#region ContextMenuItemMandantDirektAufruf


        /// <summary>
        /// ausgeführt im ContextMenu im TileMandantDirektaufru
        /// </summary>
        private void ContextMenuItemMandantDirektAufrufCheckedExecute()
        {
             // Anzeige im Center von Tile Direktaufruf aktualisieren
             VisibilityTileMandantDirekt = ContextMenuMandantDirektAufrufAktiv;

             // auch im User-Setting aktualisieren
             AALGlobal.GLBenutzerKonfigurationen.MandantDirektAufrufAktiv = ContextMenuMandantDirektAufrufAktiv;
        }   //void ContextMenuItemMandantDirektAufrufCheckedExecute

		#endregion


        /// <summary>
        /// setzt die Opacity (Transparenz) der ActiveTiles
        /// </summary>
        private void SetOpacity(int pOpacityInProzent )
        {
            // The value is a percentage, for example 100 for full opacity, and is converted to the
            // double the binding uses.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        } //void SetOpacity


        /// <summary>
        /// setzt die TileVisiblity für letzten verwendenten Mandanten
        /// </summary>
        private void SetVisibilityTileMandantLetzter()
        {
            // The tile is shown by default. It is hidden only when the stored last client ID is
            // exactly 0, which means no client has been opened yet.
            VisibilityTileMandantLetzter = true;

            // ist noch kein Mandant bearbeitet worden, dann kein Eintrag für "zuletzt verwendet"
            if (AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID == 0)
            {
                // nicht anzeigen
                VisibilityTileMandantLetzter = false;
            }
        }   //void SetVisibilityTileMandantLetzter


        /// <summary>
        /// entfernt den Content vom Benutzer
        /// </summary>
        private void UnloadContentBenutzer()
        {
			if (VisibleContentBenutzer)
            {
                VisibleContentBenutzer = false;
            }
        }   //void UnloadContentBenutzer


		/// <summary>
		/// wird aufgerufen, wenn ein Tile mit der Maus angeklickt wurde
		/// </summary>
		/// <param name="pTileTagName">enthält den Namen des anzuzeigenden UC im Center</param>
		private void ExecuteTileClick(string pTileTagName) 
		{
			// The tag names must match the tags set on the tiles exactly, including case. An
			// unknown tag is ignored silently.
			switch (pTileTagName)
			{
				case "tagTileMandantZuletztBearbeitet":
					TileMandantenLetzterExecute();
					break;

				case "tagTileMandantDirektaufruf":
					TileMandantenDirektAufrufExecute();
					break;

				case "tagTileMandantenVerwalten":
					TileMandantenVerwaltungExecute();
					break;

				case "tagTileSichern":
					TileSicherungExecute();
					break;

				case "tagTileSicherungZurueck":
					TileSicherungZurueckExecute();
					break;

				case "tagTileBenutzerVerwalten":
					TileBenutzerVerwaltungExecute();
					break;

				case "tagTileKonfiguration":
					TileKonfigurationExecute();
					break;

				// The exit tile uses the same path as the exit button: it closes the user panel,
				// sends the closing message and shuts the application down.
				case "tagTileExit":
					ButtonApplikationBeendenExecute();
					break;

				default:
					break;
			}
		}   //void ExecuteTileClick

        /// <summary>
        /// setzt die Sichtbarkeit der Kachel Update
        ///     - wenn UPDATE vorhanden, dann sichtbar, sonste nicht
        /// </summary>
        /// <param name="pIsUpdateAvailable">true: Update vorhanden</param>
        private void ExecuteSetVisibilityTileUpdate(bool pIsUpdateAvailable)
        {
            // It is set to Hidden first, so a message with false hides a tile that was shown
            // before.
            VisibilityTileUpdate = Visibility.Hidden;

            // der Progress-TextBlock
            if (pIsUpdateAvailable)
            {
                // TextBlock sichtbar machen
                VisibilityTileUpdate = Visibility.Visible;
            }
		}   //void ExecuteSetVisibilityTileUpdate


        /// <summary>
        /// wird aufgerufen, wenn Änderung der Benutzerkonfiguration durchgeführt wurde
        /// </summary>
		private void OnChangedBenutzerEinstellung()
        {
            //++++++++ Tileschrift setzen +++++
            Titel = AOResource.ACE_CenterMain_Titel;
            // Every text is read again from the resources, so that a change of language in the
            // user settings shows up without rebuilding the view model.
            ToolTipTextAktuellerBenutzer = AOResource.ACE_Center_TollTipText_Benutzer;

            TileHeaderMandant = AOResource.ACE_Center_Tile_Header_Mandant;
            TileHeaderMandantDirektAufruf = AOResource.ACE_Center_Tile_Header_MandantDirektAufruf;
            TileHeaderMandantLetzter = AOResource.ACE_Center_Tile_Header_MandantLetzter;

            TileHeaderBenutzer = AOResource.ACE_Center_Tile_Header_Benutzer;

            TileHeaderKonfiguration = AOResource.ACE_Center_Tile_Header_Konfiguration;






			TileHeaderNews = AOResource.ACE_Center_Tile_Header_News;
            TileHeaderUpdate = AOResource.ACE_Center_Tile_Header_Update;
			TileHeaderExit = AOResource.ACE_Center_Tile_Header_Exit;

			TileHeaderSicherung = AOResource.ACE_Center_Tile_Header_Datensicherung;
			TileHeaderSicherungZurueck = AOResource.ACE_Center_Tile_Header_Datensicherung_zurueck;

			TileHeaderLizenzierung = AOResource.ACE_Center_Tile_Header_Lizenzierung;

            //++++++++ Contextmenuschrift setzen +++++
            ContextMenuHeaderMandantDirektAufrufAktiv = AOResource.ACE_CenterMain_ContextMenuHeader_MandantDirektAufrufAktiv;

            //++++++++ Contentmenus setzen +++++
            ContentMenuBenutzerAbmelden = AOResource.ACE_MenuBenutzer_Button_BenutzerAbmelden;
            ContentMenuApplikationBeenden = AOResource.ACE_MenuBenutzer_Button_ApplikationBeenden;

            //++++++++ Schrift Ansprechpartner +++++
            LabelAnsprechpartner = AOResource.TXT_Ansprechpartner + ":";

            //++++++++ Font-Ändeung +++++
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
		}   //void OnChangedBenutzerEinstellung


        /// <summary>
        /// prüft, ob es ein GalneLor-Update gibt oder die Lizenzen abgearbeitet werden müssen
        ///     wird nur das erste mal im UCCenter-ViewModel ausgeführt
        /// </summary>
        private void CheckAutoUpdaterUndLizenzierung()
		{
			// Any failure in the connection check, the update check or scheduling the licensing
			// check is logged and swallowed, so loading the Center never fails because of it.
			try
			{
				// AutoUpdater prüfen, ob Update verfügbar ---
				// nur wnen es noch nicht ausgeführt wurde....
				if (!this.mAutoUpdaterNurErstesMal)
				{
					// prüfen ob Internet-Verbindung besteht ....
					AALGlobal.GLInternetVerbindungVorhanden = AOUTools.CheckInternetConnectionNeu();

					// prüfen, ob Internet-Verbindung verfügbar
					if (AALGlobal.GLInternetVerbindungVorhanden &&
						!AALGlobal.GLStartParameterNoAutoUpdate)
					{
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start nach Versionen-Update suchen", false);
                        //und AutoUpdate-Check durchführen
                        this.mAutoUpdater.CheckAutoUpdate();
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende nach Versionen-Update suchen", false);
                    }

					// jetzt lizenzierung prüfen, ob die Anzahl gleich etc. ist
					if (AALGlobal.GLLizenzierungAktiv)
					{
						// von der Applikation (UI-Thread) ausführen lassen
						System.Action doAction = () =>
						{
							AOULizenzierungXML.CheckLizenzierung(this);
						};

						// BeginInvoke queues the licensing check on the dispatcher instead of
						// running it inline. It therefore runs after OnLoaded has returned, and it
						// receives this view model as its argument.
						Application.Current.Dispatcher.BeginInvoke(doAction);
					}

                    // der AutoUpdater bzw. die Lizenzierung nur einmal ausführen
                    this.mAutoUpdaterNurErstesMal = true;
				}
			}
			catch (Exception ex)
			{
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}   //void CheckAutoUpdaterUndLizenzierung

        #endregion



    }   //class UCCenterViewModel
}
