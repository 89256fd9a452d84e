/*
 * Builds and restores backups of client databases or of the system database as XML packed in a ZIP
 * archive. To create a backup, DatensicherungXMLErstellen builds an info document through
 * DatensicheringInfoDateiErstellen and a data document by passing entity lists to DataFromDBToXML,
 * then zips both. To restore, GetStreamFromDatenSicherung and DatensicherungInfoDateiZurueckHolen
 * first read Info.xml to build the selection. DatasicherungAusXMLEinlesen then parses
 * Sicherung.xml and turns rows back into entities with DataFromXMLToDB inside a transaction. Both
 * directions switch the shared global client connection string for each client and set it back
 * afterwards, and both report progress through SetBackgroundWorkerAngaben.
 */
#region Using
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;


#endregion
namespace GalneLor.Utilities
{

    /// <summary>
    /// Datensicherung
    /// </summary>
    public static class AOUDatensicherung
    {
        /// <summary>
        /// Datensicherung erstellen
        /// </summary>
        /// <param name="pDatensicherungsArt">Entsprechend der Aufruf-Stelle (Art) der Datensicherung, gewisse Angaben vorausfüllen</param>
        public static void MandantDatensicherungErstellenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt pDatensicherungsArt)

        {

            // The wait cursor is set before anything else, and the finally block always resets it,
            // even when opening the dialog throws.
            AALGlobal.SetMouseCursorToWait();

            // Single-client and multi-client backups dim the main module while the dialog is open.
            // Other backup types leave the opacity unchanged.
            try
            {
                // The parameter is compared with the enum directly, so any other type, such as the
                // system database, enters neither branch. The finally block uses the same two
                // tests, so a type that sent no dimming message also sends no restore message, and
                // the two messages stay paired.
                if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)

                {

                    // Sends the current opacity value to the main module view model so the
                    // background dims behind the modal dialog.
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                }

                else if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)

                {

                    // This sends the same message as the single-client branch. The opacity value
                    // is read from the global at the moment of the call, so whatever that global
                    // holds now decides how strongly the main module dims.
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                }

                // The view and the view model are created here and wired together by hand. The
                // view model also receives the window itself so it can close or own child dialogs.
                WIDatensicherungErstellenView _daErstellenWIView = new WIDatensicherungErstellenView();
                // A new view and a new view model are created on every call. No selection or state
                // from an earlier backup dialog carries over into this one.
                WIDatensicherungErstellenViewModel _daErstellenWIVMLComponenet = new WIDatensicherungErstellenViewModel();

                // The backup type is passed into the view model so the dialog can pre-fill its
                // fields for the place it was opened from.
                _daErstellenWIVMLComponenet.StartDatensicherungsArt = pDatensicherungsArt;
                // The owner is the main window so the dialog centres on it and stays above it.
                _daErstellenWIView.Owner = Application.Current.MainWindow;
                _daErstellenWIView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                _daErstellenWIVMLComponenet.StartOwnerWindow = _daErstellenWIView;
                // The view model's properties are all set before ShowDialog. When the view's
                // bindings first read the DataContext, StartDatensicherungsArt and
                // StartOwnerWindow already hold their values for this call.
                _daErstellenWIView.DataContext = _daErstellenWIVMLComponenet;

                // This call blocks until the user closes the dialog. Everything after it runs only
                // once the dialog is gone.
                _daErstellenWIView.ShowDialog();

                // Views that implement IAOCleanup release their own resources here, after the
                // dialog has closed.
                if (_daErstellenWIView is IAOCleanup _wiView) { _wiView.AOCleanup(); }

                // Clearing the locals drops this method's references to the closed window and its
                // view model. The static class keeps no field that points at them.
                _daErstellenWIView = null;
                _daErstellenWIVMLComponenet = null;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failure in the dialog never reaches the
                // caller.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true);
            }
            finally
            {
                // Runs on success and on failure, so the cursor and the opacity are never left in
                // the busy or dimmed state.
                AALGlobal.SetMouseCursorToNull();

                // Both tests here mirror the ones at the top of the try block. Opacity goes back
                // to 100 only for the two types that dimmed the view, whether the dialog closed
                // normally or an exception was logged.
                if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)

                {

                    // 100 restores full opacity, undoing the dimming sent before the dialog
                    // opened.
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                }

                else if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)

                {

                    // Same restore message as the single-client branch. It keeps the multi-client
                    // case symmetric with the dimming sent before the dialog opened.
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                }
            }
        }

        /// <summary>
        /// Version der XML-Struktur der Datensicherung
        /// </summary>
        public static readonly int AOUGLXMLStrukturVersion = 1;

        /// <summary>
        /// Prüfen, ob der Mandant für die DS selektiert ist (Wird ursprünglich im DataGrid mit CheckBox gestuert)
        /// </summary>
        /// <param name="pAuswahlMandant">Mandant inkl Modulen</param>
        /// <returns>True / False</returns>
        private static bool GetMandantInAuswahlSelektiert(AALStrukDatensicherungErstellenAuswahlMandant pAuswahlMandant)
        {
            // A client counts as selected if the client itself is ticked, or if at least one of
            // its modules is ticked. A null client or an empty module list gives false.
            try
            {
                if (pAuswahlMandant is not null)
                {
                    // The client flag wins. Module flags are checked only when the client itself
                    // is not ticked.
                    if (pAuswahlMandant.Selektion == true)
                    {
                        return true;
                    }
                    else if (pAuswahlMandant.ListModule is not null && pAuswahlMandant.ListModule.Count > 0)
                    {
                        // Modules are checked in list order, and the method returns at the first
                        // ticked one. One ticked module is enough, and the result is the same
                        // however many are ticked.
                        foreach (AALStrukDatensicherungErstellenAuswahlModul _itemModul in pAuswahlMandant.ListModule)
                        {
                            // Only a value equal to true counts. If Selektion is a nullable bool,
                            // a null value counts as not ticked.
                            if (_itemModul.Selektion == true)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method falls through to false, so the client is
                // treated as not selected.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true);
            }

            // Reached when the client is null, when it has neither its own tick nor a ticked
            // module, or after a caught exception.
            return false;
        }


        /// <summary>
        /// Datensicherung erstellen
        /// </summary>
        /// <param name="pStrukDatensicherungErstellen">Angaben welcher Mandant und welche Module/Perioden gesichert werden</param>
        /// <param name="pBackgroundWorker">BackgroundWorker.</param>
        /// <returns>AALStrukError</returns>
        public static AALStrukError DatensicherungXMLErstellen(AALStrukDatensicherungErstellen pStrukDatensicherungErstellen, BackgroundWorker pBackgroundWorker)
        {
            // The returned error structure is the only failure signal. Exceptions are caught below
            // and copied into it.
            AALStrukError _error = new AALStrukError();
            // Set by the precondition checks below and read once, at the gate in front of the XML
            // build. A set flag is not copied into _error.
            bool _datenCheckError = false;
            // Progress counter shared by the preparation pass and the client data pass. Each of
            // those passes resets it to 0 first. The system branch continues from whatever value
            // it holds.
            int anzahl = 0;
            // Per-client flag with two meanings. In the preparation pass it records that the
            // connection test succeeded. In the data pass it records that the stored DB version is
            // a positive number.
            bool _infoMandantExistiertDB = false;
            // Captured before any client switches the global string, so the client pass can put
            // the caller's connection string back when it finishes.
            string? _connectionStringVorher = GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString;
            // Per-client module flags for the data pass. Each is true only when the selection asks
            // for the module and the client record has that module enabled.
            bool _infoModulFibuAktiv = false;
            bool _infoModulLohnAktiv = false;

            // One try block covers the preparation pass, the XML build and the ZIP step. An
            // exception anywhere in them ends the whole backup and is reported through _error.
            try
            {
                // Without a target path no file is written. The check only sets a flag, so the XML
                // build below is skipped and the error structure stays unset.
                if (string.IsNullOrEmpty(pStrukDatensicherungErstellen.DatenSicherungsPfad))
                {
                    _datenCheckError = true;
                }

                // A system-database backup needs no client list. Every other backup type requires
                // at least one client.
                if (pStrukDatensicherungErstellen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                {
                    // A client backup with a null or empty client list sets the flag, so no
                    // archive is written for it.
                    if (pStrukDatensicherungErstellen.ListAuswahlMandant is null || pStrukDatensicherungErstellen.ListAuswahlMandant.Count == 0)
                    {
                        _datenCheckError = true;
                    }

                    #region Mandant
                    // 20 is the multi-client type (see GetDatensicherungsartText). In this mode
                    // every client is prepared first: its database is probed, its DB version is
                    // read, and its ledger periods are loaded with all of them pre-selected.
                    if ((pStrukDatensicherungErstellen.DatenSicherungsArt == 20))
                    {
                        // Restarting at 0 makes the first client report progress 1, the second 2,
                        // and so on during preparation.
                        anzahl = 0;
                        // Every client in the list is visited, ticked or not.
                        // GetMandantInAuswahlSelektiert then decides whether any database work is
                        // done for it.
                        foreach (AALStrukDatensicherungErstellenAuswahlMandant _itemMandant in pStrukDatensicherungErstellen.ListAuswahlMandant)
                        {
                            // Progress counts clients here. The counter is reset before the data
                            // pass below.
                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, "Vorbereitung");
                            // Assumed true until the connection test below proves otherwise. For a
                            // client that is not selected it stays true but is not read.
                            _infoMandantExistiertDB = true;

                            #region Mandant mit Angaben, das Mandant / Module für DS selektiert sind...
                            // This uses the broader test that also accepts ticked modules. A
                            // client whose own box is unticked but whose ledger module is ticked
                            // is still prepared.
                            if (GetMandantInAuswahlSelektiert(_itemMandant))
                            {
                                // This overwrites the global client connection string, which the
                                // Datenbank helpers read. It is set back to the value saved at the
                                // start of this method once the data pass is finished.
                                AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(_itemMandant.Mandant.AAPMAMandantID), _itemMandant.Mandant.AAPMAMandantID);

                                #region Testen ob DB für Mandant vorhanden ist
                                //Testen ob DB für Mandant vorhanden ist...
                                using (AOMandantLohnContextCore _ctxTest = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    // If the connection fails, the client is treated as having no
                                    // database, and its DB version and periods are not read.
                                    if (!_ctxTest.Database.CanConnect())
                                    {
                                        _infoMandantExistiertDB = false;
                                    }
                                }
                                #endregion

                                #region Mandant ist bearbeitbar, weitere Infos...
                                // Only a reachable database has its version read. For an
                                // unreachable one, MandantDBVersion keeps its earlier value, and
                                // the data pass later tests that value with IsNumeric before
                                // treating the database as present.
                                if (_infoMandantExistiertDB)
                                {
                                    //DB Version des Mandanten aktuell lesen, dann, ggf andere Mandanten in gleicher Applikation
                                    _itemMandant.MandantDBVersion = GalneLor.Datenbank.AMADBParameter.GetMandantDBParameter("MADBVE");

                                    #region Module prüfen
                                    // Ledger periods are considered only when the client record
                                    // has the ledger module enabled, whatever the grid selection
                                    // says.
                                    if (_itemMandant.Mandant.AAPMAModulFibuAktiv == true)
                                    {
                                        //Prüfen, ob Modul selektiert ist...
                                        AALStrukDatensicherungErstellenAuswahlModul? _auswahlModulFibu = _itemMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Fibu);
                                        // Periods are added only when the ledger module is ticked,
                                        // and each one is added with Selektion = true, so in
                                        // multi-client mode the whole ledger is backed up.
                                        if (_auswahlModulFibu is not null && _auswahlModulFibu.Selektion == true)
                                        {
                                            //Perioden des Mandanten
                                            List<AMAMOFIPeriode> _listPeriode = null;
                                            // A separate context is opened for the period query.
                                            // It uses the connection string switched to this
                                            // client a few lines above.
                                            using (AOMandantLohnContextCore _ctxPeriode = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                            {
                                                // The connection is opened explicitly before the
                                                // query, as at the other query sites in this file.
                                                AOMandantLohnContextCore.CheckDbConnectionOpen(_ctxPeriode);
                                                // The query result is copied into a new list. The
                                                // periods then stay usable after the context is
                                                // disposed at the end of the using block.
                                                _listPeriode = new List<AMAMOFIPeriode>(AMADBFIPeriode.SelectAll(_ctxPeriode));
                                            }
                                            // No periods, or a null result, leaves ListFibuPeriode
                                            // as it was. The data pass then writes no chart of
                                            // accounts for this client.
                                            if ((_listPeriode is not null) && (_listPeriode.Count > 0))
                                            {
                                                // Each period becomes one ticked selection entry.
                                                // The label uses only the date part: a period from 1
                                                // January to 31 December 2023 reads as the period
                                                // resource text followed by ": 01.01.2023 -
                                                // 31.12.2023".
                                                foreach (AMAMOFIPeriode _itemPeriode in _listPeriode)
                                                {
                                                    // Entries are appended to the list the selection
                                                    // already holds. Periods already in that list stay
                                                    // in place, and the new ones follow them.
                                                    _auswahlModulFibu.ListFibuPeriode.Add(new AALStrukDatensicherungErstellenAuswahlFibuPeriode()
                                                    {
                                                        Selektion = true,

                                                        Bezeichnung = $"{GalneLor.Resources.Resources.AOResource.TXT_Periode}: {_itemPeriode.AMAPEDatumVon.GetValueOrDefault().Date.ToString("dd.MM.yyyy")} - {_itemPeriode.AMAPEDatumBis.GetValueOrDefault().Date.ToString("dd.MM.yyyy")}",
                                                        FIPeriode = _itemPeriode,
                                                        
                                                    });
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                }
                                #endregion
                            }

                            #endregion
                        }
                    }
                    #endregion

                }

                #region OK, Datenblock erstellen
                // The backup is built only when no precondition check failed. Otherwise the
                // returned error structure stays at its default.
                if (!_datenCheckError)
                {
                    //Prüfen, ob Verzeichnis schon vorhanden ist
                    GalneLor.Global.AALGlobal.CreateDirectoryIfNotExist(pStrukDatensicherungErstellen.DatenSicherungsPfad);

                    //XML erstellen
                    XmlDocument _xmlDoc = new XmlDocument();

                    // The encoding is set on the declaration so the saved stream declares utf-8.
                    XmlDeclaration _xmlDeclar = _xmlDoc.CreateXmlDeclaration("1.0", null, null);
                    _xmlDeclar.Encoding = "utf-8";
                    // The declaration has to be the first child of the document. The Backup root
                    // element is appended after it.
                    _xmlDoc.AppendChild(_xmlDeclar);

                    // Every client's Mandant element, or the single System element, is later
                    // appended under this root. The restore addresses it as /Backup.
                    XmlNode _xmlNode = _xmlDoc.CreateElement("Backup");//Erstes XML-Element, mit value  
                    _xmlDoc.AppendChild(_xmlNode);

                    // Declaring the xsi prefix on the root lets DataFromDBToXML write null values
                    // as xsi:nil="true" without repeating the namespace on every element.
                    _xmlDoc.DocumentElement.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    #region XmlInfoDatei erstellen
                    // The info document is built from the same selection before the data pass. It
                    // ends up as a separate Info.xml entry inside the ZIP.
                    XmlDocument _InfoXMLDoc = DatensicheringInfoDateiErstellen(pStrukDatensicherungErstellen);

                    #endregion

                    #region XmlSicherungsDatei erstellen

                    #region Mandant
                    // The backup type selects one of two exclusive branches. Each client type goes
                    // through the client loop, and the system type goes through the System branch
                    // further down.
                    if (pStrukDatensicherungErstellen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)//----------------------MANDANT
                    {
                        // The connection string saved at the start of this method is restored after
                        // the loop, because each client switches the global string.
                        string? _connectionStringMandant = _connectionStringVorher;
                        // Restarting the counter makes progress count clients from 1 again in the
                        // data pass, separately from the preparation pass.
                        anzahl = 0;

                        // The same client list is walked a second time. Clients that fail the
                        // Selektion test below are skipped but still advance the progress counter.
                        foreach (AALStrukDatensicherungErstellenAuswahlMandant _itemMandant in pStrukDatensicherungErstellen.ListAuswahlMandant)
                        {
                            // The per-client flags are reset on every pass. Without this, a module
                            // active for one client would leak into the next.
                            _infoMandantExistiertDB = false;
                            _infoModulFibuAktiv = false;
                            _infoModulLohnAktiv = false;

                            // Reports once per client before its tables are read. The text is the
                            // fixed label "Mandant", and anzahlMandant then counts the table steps
                            // inside this client.
                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, "Mandant");
                            // The per-client step counter starts at 0 for every client, so the
                            // table steps of one client do not add onto those of the previous one.
                            int anzahlMandant = 0;

                            // Any value other than false counts as selected, so an unset selection
                            // is also backed up.
                            if (_itemMandant.Selektion != false)
                            {
                                // From here on, every AOMandantLohnContextCore created for this
                                // client reads this connection string, so all its tables come from
                                // this client's own database.
                                GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(_itemMandant.Mandant.AAPMAMandantID), _itemMandant.Mandant.AAPMAMandantID);
                                // The version string was filled during preparation. A non-numeric
                                // or zero value means the database is missing, and only the client
                                // header rows are written.
                                if (AALGlobal.IsNumeric(_itemMandant.MandantDBVersion) && Convert.ToInt32(_itemMandant.MandantDBVersion) > 0)
                                {
                                    // For example, a stored version of "12" passes both tests and
                                    // marks the database as present. A stored "0" fails the second
                                    // test, and only the header tables are written.
                                    _infoMandantExistiertDB = true;
                                }

                                #region Module...
                                // Find returns null when the client's module list has no ledger
                                // entry. The ledger flag then stays false and no Fibu element is
                                // written.
                                AALStrukDatensicherungErstellenAuswahlModul? _itemModulFibu = _itemMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Fibu);
                                if (_itemModulFibu is not null)
                                {
                                    // A ticked module takes the whole module. Otherwise the ledger
                                    // still counts as backed up if at least one period is ticked.
                                    if (_itemModulFibu.Selektion == true)
                                    {
                                        //Fibu selektiert, Infos ermitteln
                                        if (_itemMandant.Mandant.AAPMAModulFibuAktiv == true)
                                        {
                                            _infoModulFibuAktiv = true;
                                        }
                                    }
                                    else   //nach Perioden
                                    {
                                        if (_itemModulFibu.ListFibuPeriode is not null && _itemModulFibu.ListFibuPeriode.Count > 0)
                                        {
                                            // Periods are scanned in list order. The scan stops at
                                            // the first ticked period of an enabled module,
                                            // because one is enough to turn the ledger section on.
                                            foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _itemPeriode in _itemModulFibu.ListFibuPeriode)
                                            {
                                                if (_itemPeriode.Selektion == true)
                                                {
                                                    // A selection only has an effect if the client
                                                    // actually has the module enabled.
                                                    if (_itemMandant.Mandant.AAPMAModulFibuAktiv == true)
                                                    {
                                                        _infoModulFibuAktiv = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }

                                // Payroll depends on the module tick and the client's enabled flag
                                // alone. Unlike the ledger, there is no fallback to individual
                                // periods.
                                AALStrukDatensicherungErstellenAuswahlModul? _itemModulLohn = _itemMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Lohn);
                                if (_itemModulLohn is not null)
                                {
                                    if (_itemModulLohn.Selektion == true)
                                    {
                                        //Lohn selektiert, Infos ermitteln
                                        if (_itemMandant.Mandant.AAPMAModulLohnAktiv == true)
                                        {
                                            _infoModulLohnAktiv = true;
                                        }
                                    }
                                }
                                #endregion

                                // Target layout: Backup/Mandant[@MandantID]/{AAPMandant,
                                // AAPMandantMemo, Allgemein, Fibu, Lohn}. The restore reads these
                                // paths back by name.
                                XmlNode? _xmlMandant = null;
                                // First holds the Allgemein element. After that element is
                                // attached, the same variable carries the Fibu and then the Lohn
                                // element in turn.
                                XmlNode? _xmlAllgemein = null;
                                XmlAttribute _xmlattMandantIDAttribute;

                                #region Info Mandant
                                // One Mandant element per selected client. It is built fully and
                                // attached under the Backup root only at the end of this client's
                                // block.
                                _xmlMandant = _xmlDoc.CreateElement("Mandant");
                                // The MandantID attribute is the key the restore uses to find this
                                // client's node with an XPath query.
                                _xmlattMandantIDAttribute = _xmlDoc.CreateAttribute("MandantID");
                                // The ID is written with ToString, so client 7 gives
                                // MandantID="7". The restore's numeric XPath test compares against
                                // that text.
                                _xmlattMandantIDAttribute.Value = _itemMandant.Mandant.AAPMAMandantID.ToString();
                                _xmlMandant.Attributes.SetNamedItem(_xmlattMandantIDAttribute);
                                #endregion

                                #region Daten lesen und in XML-Objekt einfügen

                                // Step 1 of this client's progress. Each table read after it
                                // advances the counter by one more.
                                SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, "AAPMandant");

                                #region AAPMandant
                                AAPMOMandant ? _mandant = null;

                                // The client record and its memo live in the application database,
                                // not in the client database, so they get their own context.
                                using (AOApplikationContextCore _ctxDB = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                                {
                                    // Opens the application database connection before the client
                                    // record and memo lookups, which both run on this context.
                                    AOApplikationContextCore.CheckDbConnectionOpen(_ctxDB);

                                    // The selection's own client object is passed as the lookup
                                    // key. A null result leaves the list empty, and no AAPMandant
                                    // element is written.
                                    _mandant = GalneLor.Datenbank.AAPDBMandant.SelectOne(_ctxDB, _itemMandant.Mandant);

                                    List<AAPMOMandant> _mLitstMandant = new List<AAPMOMandant>();
                                    // A missing client or memo record gives an empty list, and
                                    // DataFromDBToXML then writes no table element at all.
                                    if (_mandant is not null)
                                    {
                                        _mLitstMandant.Add(_mandant);
                                    }

                                    // The AAPMandant table goes directly under the Mandant
                                    // element, not under Allgemein. The restore reads it with an
                                    // empty area path.
                                    DataFromDBToXML(_xmlDoc, _xmlMandant, _mLitstMandant, "AAPMandant");

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, "AAPMandantMemo");
                                    // The memo is looked up with a key object that carries only
                                    // the client ID, so at most the one memo of this client is
                                    // returned.
                                    AAPMOMandantMemo? _memo = GalneLor.Datenbank.AAPDBMandantMemo.SelectOne(_ctxDB, new AAPMOMandantMemo()
                                    {
                                        AAPMAMMandantID = _itemMandant.Mandant.AAPMAMandantID,
                                    });

                                    List<AAPMOMandantMemo> _mLitstMandantMemo = new List<AAPMOMandantMemo>();
                                    if (_memo is not null)
                                    {
                                        _mLitstMandantMemo.Add(_memo);
                                    }

                                    // Like the client record, the memo table sits directly under
                                    // Mandant. The restore deletes and re-inserts it only in
                                    // multi-client mode.
                                    DataFromDBToXML(_xmlDoc, _xmlMandant, _mLitstMandantMemo, "AAPMandantMemo");
                                }
                                #endregion

                                //Global (Parameter, usw.)
                                _xmlAllgemein = _xmlDoc.CreateElement("Allgemein");

                                #region Allgemein: Parameter / Kantone
                                // Settings and module data are read only when the client database
                                // exists. Otherwise the Allgemein element is created but never
                                // attached.
                                if (_infoMandantExistiertDB)
                                {
                                    // One client-database context serves the schema upgrade, the
                                    // general tables and both module sections. All these reads
                                    // share one connection to this client's database.
                                    using (AOMandantLohnContextCore _ctxMandantDB = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                    {
                                        //Sicherheitshalber: Eine Art "Upgrade" der Datenbank. Es könnten evt. Felder nicht vorhanden sein (update)
                                        anzahlMandant += 5;
                                        // The step count advances by 5 for the upgrade, more than
                                        // for a single table read, before the upgrade runs.
                                        SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant, GalneLor.Resources.Resources.AOResource.TXT_Datenbank_Mandant_Erstellen_Nachfuehren);
                                        // The client database is brought up to the current schema
                                        // before reading, so every column the models expect exists
                                        // when SelectAll runs.
                                        AALVersion.CreateOrUpgraPfaddDBMandantNEU(_ctxMandantDB, new AAPMOMandant()
                                        {
                                            AAPMAMandantID = _itemMandant.Mandant.AAPMAMandantID
                                        }, true);

                                        //Parameter
                                        SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMAALParameter");
                                        // The parameter table is written whole, including the
                                        // MADBVE entry. The restore filters that code out again
                                        // before it writes parameters.
                                        List<AMAMOParameter> _listMParameter = new(GalneLor.Datenbank.AMADBParameter.SelectAll(_ctxMandantDB));
                                        DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMParameter, $"AMAALParameter");

                                        //MandantEmailAdresse
                                        SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMAALMandantEMailAdresse");
                                        // E-mail addresses and e-mail templates are written as
                                        // full tables. On restore they are inserted into tables
                                        // the general delete step has just emptied.
                                        List<AMAMOMandantEMailAdresse> _listMADB = new(GalneLor.Datenbank.AMADBMandantEMailAdresse.SelectAll(_ctxMandantDB));
                                        DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMADB, $"AMAALMandantEMailAdresse");

                                        //MandantEMailVorlage
                                        SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMAALMandantEMailVorlage");
                                        List<AMAMOMandantEMailVorlage> _listMVDB = new(GalneLor.Datenbank.AMADBMandantEMailVorlage.SelectAll(_ctxMandantDB));
                                        DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMVDB, $"AMAALMandantEMailVorlage");

                                        //Allgemein anfügen
                                        _xmlMandant.AppendChild(_xmlAllgemein);


                                        // Opens the connection explicitly before the module
                                        // queries. The reads above already ran on this same
                                        // context.
                                        AOMandantLohnContextCore.CheckDbConnectionOpen(_ctxMandantDB);

                                        #region Module Mandant
                                        //Fibu
                                        if (_infoModulFibuAktiv)
                                        {
                                            // The variable is reused for the Fibu node. The
                                            // Allgemein node is already attached, so overwriting
                                            // the reference does not lose it.
                                            _xmlAllgemein = _xmlDoc.CreateElement("Fibu");

                                            #region Periode
                                            // Every ledger period is written, ticked or not. Only
                                            // the chart of accounts below is filtered by the
                                            // ticked periods.
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMAFIPeriode");
                                            List<AMAMOFIPeriode> _listPeriode = new(GalneLor.Datenbank.AMADBFIPeriode.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listPeriode, $"AMAFIPeriode");
                                            #endregion

                                            #region FibuKontoplan, nach Perioden
                                            // Chart-of-accounts rows are gathered per ticked
                                            // period. No ticked period, or no period list, means
                                            // no AMAFIKontoplan element is written.
                                            if (_itemModulFibu.ListFibuPeriode is not null && _itemModulFibu.ListFibuPeriode.Count > 0)
                                            {
                                                // The whole chart of accounts counts as a single
                                                // progress step, however many periods are collected
                                                // into it.
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMAFIKontoplan");
                                                List<AMAMOFIKontoplan> _listKontoplan = new List<AMAMOFIKontoplan>();

                                                // Iterates the selection entries. In multi-client
                                                // mode these were all filled and ticked during
                                                // preparation, so every period of the client is
                                                // included.
                                                foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _itemListAuswahlPeriode in _itemModulFibu.ListFibuPeriode)
                                                {
                                                    if (_itemListAuswahlPeriode.Selektion == true)
                                                    {
                                                        // Rows from several periods are appended into one
                                                        // list, so the XML holds a single AMAFIKontoplan
                                                        // table for all ticked periods.
                                                        List<AMAMOFIKontoplan> _listKontoplanSearch = new(GalneLor.Datenbank.AMADBFIKontoplan.SelectAll(_ctxMandantDB, _itemListAuswahlPeriode.FIPeriode.AMAPEPeriodeID));
                                                        _listKontoplan.AddRange(_listKontoplanSearch);
                                                    }

                                                }

                                                DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listKontoplan, $"AMAFIKontoplan");
                                            }
                                            #endregion

                                            // The Fibu element is attached after all its tables
                                            // have been added. The restore reads its tables with
                                            // the Fibu/ area path.
                                            _xmlMandant.AppendChild(_xmlAllgemein);
                                        }

                                        //Lohn
                                        if (_infoModulLohnAktiv)
                                        {
                                            // The payroll tables below are written in a fixed
                                            // sequence, each under its own table element. The
                                            // restore looks them up by element name, not by
                                            // position.
                                            _xmlAllgemein = _xmlDoc.CreateElement("Lohn");

                                            #region Sprachen
                                            // Language rows are read with an extra true argument.
                                            // Its meaning is defined in the Datenbank helpers. No
                                            // other payroll SelectAll call in this block passes
                                            // it.
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOSprache");
                                            List<AMAMOLOSprache> _listSprache = new(GalneLor.Datenbank.AMADBLOSprache.SelectAll(_ctxMandantDB, true));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listSprache, $"AMALOSprache");
                                            #endregion

                                            #region FinanzInstitut
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOFinanzInstitut");
                                            // Several payroll tables are read through
                                            // SelectAllForXML instead of SelectAll. Which rows or
                                            // columns that returns is defined in the Datenbank
                                            // helpers, and the result goes through the same
                                            // serializer.
                                            List<AMAMOLOFinanzInstitut> _listFinanzInstitut = new(GalneLor.Datenbank.AMADBLOFinanzInstitut.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listFinanzInstitut, $"AMALOFinanzInstitut");
                                            #endregion

                                            #region FinanzInstitutKonto
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOFinanzInstitutKonto");
                                            // Bank accounts follow the financial institutions. The
                                            // restore inserts them in the same relative order,
                                            // institution first and then account.
                                            List<AMAMOLOFinanzInstitutKonto> _listFinanzInstitutKonto = new(GalneLor.Datenbank.AMADBLOFinanzInstitutKonto.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listFinanzInstitutKonto, $"AMALOFinanzInstitutKonto");
                                            #endregion

                                            #region FinanzInstitutVertrag
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOFinanzInstitutVertrag");
                                            // Contracts are read with plain SelectAll and are
                                            // restored directly after the institution accounts.
                                            List<AMAMOLOFinanzInstitutVertrag> _listFinanzInstitutVertrag = new(GalneLor.Datenbank.AMADBLOFinanzInstitutVertrag.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listFinanzInstitutVertrag, $"AMALOFinanzInstitutVertrag");
                                            #endregion

                                            #region AuszahlungsAuftrag
                                            // Payment orders are written early here. The restore
                                            // inserts AMALOZahlungsAuftrag much later, after the
                                            // employee and booking tables, which works because
                                            // each table is found by element name.
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOZahlungsAuftrag");
                                            List<AMAMOLOZahlungsAuftrag> _listAZA = new(GalneLor.Datenbank.AMADBLOZahlungsAuftrag.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listAZA, $"AMALOZahlungsAuftrag");
                                            #endregion

                                            #region AuszahlungsAuftragStorno
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOZahlungsAuftragStorno");
                                            // The cancellation rows are read through the
                                            // AMADBLOAuszahlungStorno helper, whose name differs
                                            // from the element name. The restore uses the same
                                            // helper to insert them.
                                            List<AMAMOLOZahlungsAuftragStorno> _listAZS = new(GalneLor.Datenbank.AMADBLOAuszahlungStorno.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listAZS, $"AMALOZahlungsAuftragStorno");
                                            #endregion

                                            #region AMALOReport
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOReport");
                                            // Report rows are read with SelectAllForXML. On
                                            // restore they are inserted early, right after the
                                            // financial institution tables.
                                            List<AMAMOLOReport> _listReport = new(GalneLor.Datenbank.AMADBLOReport.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listReport, $"AMALOReport");
                                            #endregion

                                            #region Kalenderjahr
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOKalenderjahr");
                                            // Calendar years and billing periods are written next
                                            // to each other and restored in the same order, years
                                            // first.
                                            List<AMAMOLOKalenderjahr> _listKalenderjahr = new(GalneLor.Datenbank.AMADBLOKalenderjahr.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listKalenderjahr, $"AMALOKalenderjahr");
                                            #endregion

                                            #region AMALOAbrechnungsPeriode
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOAbrechnungsPeriode");
                                            // Billing periods are written with plain SelectAll
                                            // under the element name AMALOAbrechnungsPeriode,
                                            // which the restore reads by the same name.
                                            List<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode = new(GalneLor.Datenbank.AMADBLOAbrechnungsPeriode.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listAbrechnungsPeriode, $"AMALOAbrechnungsPeriode");
                                            #endregion

                                            #region LOKontoplanDritte
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOKontoplanDritte");
                                            // Third-party accounts are read through
                                            // AMADBLOKontenplanDritte, a helper whose spelling
                                            // differs from the element name AMALOKontoplanDritte
                                            // that the restore looks up.
                                            List<AMAMOLOKontoplanDritte> _listLOKontoplanDritte = new(GalneLor.Datenbank.AMADBLOKontenplanDritte.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLOKontoplanDritte, $"AMALOKontoplanDritte");
                                            #endregion

                                            #region Aufgabe
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOAufgabe");
                                            // Tasks are written in the middle of the payroll
                                            // block. The restore inserts them near the end, after
                                            // the employee advance and cancellation tables.
                                            List<AMAMOLOAufgabe> _listAufgabe = new(GalneLor.Datenbank.AMADBLOAufgabe.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listAufgabe, $"AMALOAufgabe");
                                            #endregion

                                            #region Lohnart
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohnart");
                                            // Wage types are followed by their language rows. The
                                            // restore keeps the same pair order: Lohnart first,
                                            // then LohnartSprache.
                                            List<AMAMOLOLohnart> _listLohnart = new(GalneLor.Datenbank.AMADBLOLohnart.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohnart, $"AMALOLohnart");
                                            #endregion

                                            #region LohnartSprache
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohnartSprache");
                                            List<AMAMOLOLohnartSprache> _listLohnartSprache = new(GalneLor.Datenbank.AMADBLOLohnartSprache.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohnartSprache, $"AMALOLohnartSprache");
                                            #endregion

                                            #region MitarbeiterAbteilung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOAbteilung");
                                            // Departments and groups are written after the wage
                                            // types here. The restore inserts them before the wage
                                            // types. The order in the XML has no effect, because
                                            // tables are read by name.
                                            List<AMAMOLOAbteilung> _listMitarbeiterAbteilung = new(GalneLor.Datenbank.AMADBLOAbteilung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterAbteilung, $"AMALOAbteilung");
                                            #endregion

                                            #region MitarbeiterGruppe
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOGruppe");
                                            List<AMAMOLOGruppe> _listMitarbeiterGruppe = new(GalneLor.Datenbank.AMADBLOGruppe.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterGruppe, $"AMALOGruppe");
                                            #endregion

                                            #region UmrechnungsKurs
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOUmrechnungsKurs");
                                            // Exchange rates are read with SelectAllForXML. They
                                            // are restored after departments and groups.
                                            List<AMAMOLOUmrechnungsKurs> _listUmrechnungsKurs = new(GalneLor.Datenbank.AMADBLOUmrechnungsKurs.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listUmrechnungsKurs, $"AMALOUmrechnungsKurs");
                                            #endregion

                                            #region MandantLohn
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMandantLohn");
                                            // This table holds the client's payroll settings.
                                            // After the restore, the row with ID 1 is reloaded
                                            // into GLMandantLohn when the restored client is the
                                            // open one.
                                            List<AMAMOLOMandantLohn> _listMandantLohn = new(GalneLor.Datenbank.AMADBLOMandantLohn.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMandantLohn, $"AMALOMandantLohn");
                                            #endregion

                                            #region MandantVorerfassungLA
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMandantVorerfassungLA");
                                            // The client-level pre-entry wage types are written
                                            // before the workplaces here, while the restore
                                            // inserts them after MandantQST.
                                            List<AMAMOLOMandantVorerfassungLA> _listMandantVorerfassungLA = new(GalneLor.Datenbank.AMADBLOMandantVorerfassungLA.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMandantVorerfassungLA, $"AMALOMandantVorerfassungLA");
                                            #endregion

                                            #region MandantArbeitsstaette
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMandantArbeitsstaette");
                                            // Workplaces and their detail rows are read with
                                            // SelectAllForXML. The restore inserts them in the
                                            // same order, head before detail.
                                            List<AMAMOLOMandantArbeitsstaette> _listMandantArbeitsstaette = new(GalneLor.Datenbank.AMADBLOMandantArbeitsstaette.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMandantArbeitsstaette, $"AMALOMandantArbeitsstaette");
                                            #endregion

                                            #region MandantArbeitsstaetteDetail
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMandantArbeitsstaetteDetail");
                                            List<AMAMOLOMandantArbeitsstaetteDetail> _listMandantArbeitsstaetteDetail = new(GalneLor.Datenbank.AMADBLOMandantArbeitsstaetteDetail.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMandantArbeitsstaetteDetail, $"AMALOMandantArbeitsstaetteDetail");
                                            #endregion

                                            #region MandantQST
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMandantQST");
                                            // The client's withholding-tax settings are restored
                                            // directly after the workplace tables.
                                            List<AMAMOLOMandantQST> _listMandantQST = new(GalneLor.Datenbank.AMADBLOMandantQST.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMandantQST, $"AMALOMandantQST");
                                            #endregion

                                            #region Versicherung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOVersicherung");
                                            // The four insurance tables are written in head,
                                            // detail, BVG detail, FAK rate order, and the restore
                                            // inserts them in that same order.
                                            List<AMAMOLOVersicherung> _listVersicherung = new(GalneLor.Datenbank.AMADBLOVersicherung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listVersicherung, $"AMALOVersicherung");
                                            #endregion

                                            #region VersicherungDetail
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOVersicherungDetail");
                                            List<AMAMOLOVersicherungDetail> _listVersicherungDetail = new(GalneLor.Datenbank.AMADBLOVersicherungDetail.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listVersicherungDetail, $"AMALOVersicherungDetail");
                                            #endregion

                                            #region VersicherungDetailBVG
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOVersicherungDetailBVG");
                                            // Follows VersicherungDetail both here and in the
                                            // restore, so detail rows exist before the BVG rows
                                            // are inserted.
                                            List<AMAMOLOVersicherungDetailBVG> _listVersicherungDetailBVG = new(GalneLor.Datenbank.AMADBLOVersicherungDetailBVG.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listVersicherungDetailBVG, $"AMALOVersicherungDetailBVG");
                                            #endregion

                                            #region VersicherungFAKAnsatz
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOVersicherungFAKAnsatz");
                                            // Last of the insurance tables. In the restore it is
                                            // followed by Buchungsbeleg and LohndatenKopf before
                                            // the employees.
                                            List<AMAMOLOVersicherungFAKAnsatz> _listVersicherungFAKAnsatz = new(GalneLor.Datenbank.AMADBLOVersicherungFAKAnsatz.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listVersicherungFAKAnsatz, $"AMALOVersicherungFAKAnsatz");
                                            #endregion

                                            #region Mitarbeiter
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiter");
                                            // Employees are read with SelectAllForXML. On restore
                                            // they are inserted after LohndatenKopf and
                                            // Buchungsbeleg but before every other
                                            // employee-related table.
                                            List<AMAMOLOMitarbeiter> _listMitarbeiter = new(GalneLor.Datenbank.AMADBLOMitarbeiter.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiter, $"AMALOMitarbeiter");
                                            #endregion

                                            #region MitarbeiterLohnjahr
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterLohnjahr");
                                            // Employee payroll years are read with SelectAllForXML
                                            // and restored after the employee entry and exit rows
                                            // and the child rows.
                                            List<AMAMOLOMitarbeiterLohnjahr> _listMitarbeiterLohnjahr = new(GalneLor.Datenbank.AMADBLOMitarbeiterLohnjahr.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterLohnjahr, $"AMALOMitarbeiterLohnjahr");
                                            #endregion

                                            #region MitarbeiterLA
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterLA");
                                            // Employee wage-type rows are written here, right
                                            // after the payroll years. The restore inserts them
                                            // after the withholding-tax child rows.
                                            List<AMAMOLOMitarbeiterLA> _listMitarbeiterLA = new(GalneLor.Datenbank.AMADBLOMitarbeiterLA.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterLA, $"AMALOMitarbeiterLA");
                                            #endregion

                                            #region MitarbeiterKind
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterKind");
                                            List<AMAMOLOMitarbeiterKind> _listMitarbeiterKind = new(GalneLor.Datenbank.AMADBLOMitarbeiterKind.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterKind, $"AMALOMitarbeiterKind");
                                            #endregion

                                            #region MitarbeiterQST
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiter");
                                            List<AMAMOLOMitarbeiterQST> _listMitarbeiterQST = new(GalneLor.Datenbank.AMADBLOMitarbeiterQST.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterQST, $"AMALOMitarbeiterQST");
                                            #endregion

                                            #region MitarbeiterQSTKind
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterQSTKind");
                                            List<AMAMOLOMitarbeiterQSTKind> _listMitarbeiterQSTKind = new(GalneLor.Datenbank.AMADBLOMitarbeiterQSTKind.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterQSTKind, $"AMALOMitarbeiterQSTKind");
                                            #endregion

                                            #region MitarbeiterEinAustritt
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterEinAustritt");
                                            // Entry and exit rows are the first employee detail
                                            // table the restore inserts after the employees and
                                            // the payment orders.
                                            List<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new(GalneLor.Datenbank.AMADBLOMitarbeiterEinAustritt.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterEinAustritt, $"AMALOMitarbeiterEinAustritt");
                                            #endregion

                                            #region MitarbeiterVersicherung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterVersicherung");
                                            List<AMAMOLOMitarbeiterVersicherung> _listMitarbeiterVersicherung = new(GalneLor.Datenbank.AMADBLOMitarbeiterVersicherung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterVersicherung, $"AMALOMitarbeiterVersicherung");
                                            #endregion

                                            #region MitarbeiterAuszahlung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterAuszahlung");
                                            // Employee payout settings are restored just before
                                            // the advances, in the same relative order as here.
                                            List<AMAMOLOMitarbeiterAuszahlung> _listMitarbeiterAuszahlung = new(GalneLor.Datenbank.AMADBLOMitarbeiterAuszahlung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterAuszahlung, $"AMALOMitarbeiterAuszahlung");
                                            #endregion

                                            #region MitarbeiterVorschuss
                                            // This step adds a null check that
                                            // SetBackgroundWorkerAngaben already performs. The
                                            // behaviour is the same either way.
                                            if (pBackgroundWorker is not null)
                                            {
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOMitarbeiterVorschuss");
                                            }

                                            List<AMAMOLOMitarbeiterVorschuss> _listMitarbeiterVorschuss = new(GalneLor.Datenbank.AMADBLOMitarbeiterVorschuss.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listMitarbeiterVorschuss, $"AMALOMitarbeiterVorschuss");
                                            #endregion

                                            #region VorerfassungLA
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOVorerfassungLA");
                                            // Pre-entered wage types are restored after the tasks
                                            // and before the payroll run tables.
                                            List<AMAMOLOVorerfassungLA> _listVorerfassungLA = new(GalneLor.Datenbank.AMADBLOVorerfassungLA.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listVorerfassungLA, $"AMALOVorerfassungLA");
                                            #endregion

                                            #region QSTKorrektur
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOQSTKorrektur");
                                            // Withholding-tax corrections and their detail rows
                                            // are written here, before the payroll run tables. The
                                            // restore inserts them after the payroll bases.
                                            List<AMAMOLOQSTKorrektur> _listQSTKorrektur = new(GalneLor.Datenbank.AMADBLOQSTKorrektur.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listQSTKorrektur, $"AMALOQSTKorrektur");
                                            #endregion

                                            #region QSTKorrekturDetail
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOQSTKorrekturDetail");
                                            List<AMAMOLOQSTKorrekturDetail> _listQSTKorrekturDetail = new(GalneLor.Datenbank.AMADBLOQSTKorrekturDetail.SelectAllForXML(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listQSTKorrekturDetail, $"AMALOQSTKorrekturDetail");
                                            #endregion

                                            #region LohndatenKopf
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenKopf");
                                            // Payroll run data starts with the head rows. The
                                            // restore inserts the head rows much earlier, before
                                            // the employees, and the remaining run tables after
                                            // the employee tables.
                                            List<AMAMOLOLohndatenKopf> _listLohndatenKopf = new(GalneLor.Datenbank.AMADBLOLohndatenKopf.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenKopf, $"AMALOLohndatenKopf");
                                            #endregion

                                            #region LohndatenMitarbeiter
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenMitarbeiter");
                                            // Per-employee run rows come first among the restored
                                            // run tables after the pre-entered wage types.
                                            List<AMAMOLOLohndatenMitarbeiter> _listLohndatenMitarbeiter = new(GalneLor.Datenbank.AMADBLOLohndatenMitarbeiter.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenMitarbeiter, $"AMALOLohndatenMitarbeiter");
                                            #endregion

                                            #region LohndatenMitarbeiterVersicherung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenMitarbeiterVersicherung");
                                            List<AMAMOLOLohndatenMitarbeiterVersicherung> _listLohndatenMitarbeiterVersicherung = new(GalneLor.Datenbank.AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenMitarbeiterVersicherung, $"AMALOLohndatenMitarbeiterVersicherung");
                                            #endregion

                                            #region LohndatenLA
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenLA");
                                            // Wage-type run rows are written after the insurance
                                            // run rows, matching the restore order except that the
                                            // restore places VersicherungHL and the payout rows
                                            // before them.
                                            List<AMAMOLOLohndatenLA> _listLohndatenLA = new(GalneLor.Datenbank.AMADBLOLohndatenLA.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenLA, $"AMALOLohndatenLA");
                                            #endregion

                                            #region LohndatenQST
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenQST");
                                            List<AMAMOLOLohndatenQST> _listLohndatenQST = new(GalneLor.Datenbank.AMADBLOLohndatenQST.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenQST, $"AMALOLohndatenQST");
                                            #endregion

                                            #region LohndatenLAKind
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenLAKind");
                                            List<AMAMOLOLohndatenLAKind> _listLohndatenLAKind = new(GalneLor.Datenbank.AMADBLOLohndatenLAKind.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenLAKind, $"AMALOLohndatenLAKind");
                                            #endregion

                                            #region LohndatenLAVorschuss
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenLAVorschuss");
                                            List<AMAMOLOLohndatenLAVorschuss> _listLohndatenLAVorschuss = new(GalneLor.Datenbank.AMADBLOLohndatenLAVorschuss.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenLAVorschuss, $"AMALOLohndatenLAVorschuss");
                                            #endregion

                                            #region LohndatenBasen
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenBasen");
                                            // The three base tables are written and restored as a
                                            // block in the same order: Basen, NachAustritt, then
                                            // Eroeffnung.
                                            List<AMAMOLOLohndatenBasen> _listLohndatenBasen = new(GalneLor.Datenbank.AMADBLOLohndatenBasen.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenBasen, $"AMALOLohndatenBasen");
                                            #endregion

                                            #region LohndatenBasenNachAustritt
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenBasenNachAustritt");
                                            List<AMAMOLOLohndatenBasenNachAustritt> _listLohndatenBasenNachAustritt = new(GalneLor.Datenbank.AMADBLOLohndatenBasenNachAustritt.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenBasenNachAustritt, $"AMALOLohndatenBasenNachAustritt");
                                            #endregion

                                            #region LohndatenBasenNachAustrittEroeffnung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenBasenNachAustrittEroeffnung");
                                            // The opening bases after exit are the last of the
                                            // base tables in both directions.
                                            List<AMAMOLOLohndatenBasenNachAustrittEroeffnung> _listLohndatenBasenNachAustrittEroeffnung = new(GalneLor.Datenbank.AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenBasenNachAustrittEroeffnung, $"AMALOLohndatenBasenNachAustrittEroeffnung");
                                            #endregion

                                            #region LohndatenVersicherungHL
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenVersicherungHL");
                                            // Written after the base tables here. The restore
                                            // inserts it directly after the employee payout run
                                            // rows.
                                            List<AMAMOLOLohndatenVersicherungHL> _listLohndatenVersicherungHL = new(GalneLor.Datenbank.AMADBLOLohndatenVersicherungHL.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenVersicherungHL, $"AMALOLohndatenVersicherungHL");
                                            #endregion

                                            #region LohndatenMitarbeiterAuszahlung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOLohndatenMitarbeiterAuszahlung");
                                            // Payout run rows are restored right after the
                                            // insurance run rows, ahead of VersicherungHL.
                                            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listLohndatenMitarbeiterAuszahlung = new(GalneLor.Datenbank.AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listLohndatenMitarbeiterAuszahlung, $"AMALOLohndatenMitarbeiterAuszahlung");
                                            #endregion

                                            #region Buchungsbeleg
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOBuchungsbeleg");
                                            // Booking vouchers are written near the end here. The
                                            // restore inserts the head rows before the employees
                                            // and the detail rows right after the employees.
                                            List<AMAMOLOBuchungsbeleg> _listBuchungsbeleg = new(GalneLor.Datenbank.AMADBLOBuchungsbeleg.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listBuchungsbeleg, $"AMALOBuchungsbeleg");
                                            #endregion

                                            #region BuchungsbelegDetail
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOBuchungsbelegDetail");
                                            // Voucher detail rows follow their head rows here. In
                                            // the restore, the employees are inserted between the
                                            // two.
                                            List<AMAMOLOBuchungsbelegDetail> _listBuchungsbelegDetail = new(GalneLor.Datenbank.AMADBLOBuchungsbelegDetail.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listBuchungsbelegDetail, $"AMALOBuchungsbelegDetail");
                                            #endregion

                                            #region TransmitterKonfiguration
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterKonfiguration");
                                            // The transmitter tables come last apart from
                                            // ValidierungCancel. The restore inserts
                                            // JobInstitution before JobDetail, the reverse of the
                                            // order written here.
                                            List<AMAMOLOTransmitterKonfiguration> _listTransmitterKonfiguration = new(GalneLor.Datenbank.AMADBLOTransmitterKonfiguration.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterKonfiguration, $"AMALOTransmitterKonfiguration");
                                            #endregion

                                            #region TransmitterJobKopf
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobKopf");
                                            List<AMAMOLOTransmitterJobKopf> _listTransmitterJobKopf = new(GalneLor.Datenbank.AMADBLOTransmitterJobKopf.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobKopf, $"AMALOTransmitterJobKopf");
                                            #endregion

                                            #region TransmitterJobDetail
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobDetail");
                                            // Job detail rows are written before the institution
                                            // rows. The restore reads both by name and inserts the
                                            // institution rows first.
                                            List<AMAMOLOTransmitterJobDetail> _listTransmitterJobDetail = new(GalneLor.Datenbank.AMADBLOTransmitterJobDetail.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobDetail, $"AMALOTransmitterJobDetail");
                                            #endregion

                                            #region TransmitterJobInstitution
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobInstitution");
                                            // Institution rows belong to the transmitter jobs. The
                                            // message tables for heads and institutions follow
                                            // them in both directions.
                                            List<AMAMOLOTransmitterJobInstitution> _listTransmitterJobInstitution = new(GalneLor.Datenbank.AMADBLOTransmitterJobInstitution.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobInstitution, $"AMALOTransmitterJobInstitution");
                                            #endregion

                                            #region TransmitterJobKopfMeldung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobKopfMeldung");
                                            List<AMAMOLOTransmitterJobKopfMeldung> _listTransmitterJobKopfMeldung = new(GalneLor.Datenbank.AMADBLOTransmitterJobKopfMeldung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobKopfMeldung, $"AMALOTransmitterJobKopfMeldung");
                                            #endregion

                                            #region TransmitterJobInstitutionMeldung
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobInstitutionMeldung");
                                            List<AMAMOLOTransmitterJobInstitutionMeldung> _listTransmitterJobInstitutionMeldung = new(GalneLor.Datenbank.AMADBLOTransmitterJobInstitutionMeldung.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobInstitutionMeldung, $"AMALOTransmitterJobInstitutionMeldung");
                                            #endregion

                                            #region TransmitterJobInstQSTResultPers
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOTransmitterJobInstQSTResultPers");
                                            List<AMAMOLOTransmitterJobInstQSTResultPers> _listTransmitterJobInstQSTResultPers = new(GalneLor.Datenbank.AMADBLOTransmitterJobInstQSTResultPers.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listTransmitterJobInstQSTResultPers, $"AMALOTransmitterJobInstQSTResultPers");
                                            #endregion

                                            #region ValidierungCancel
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahlMandant += 1, $"AMALOValidierungCancel");
                                            // The last payroll table in both directions. After it
                                            // comes the Lohn element's attachment here, and the
                                            // licence update in the restore.
                                            List<AMAMOLOValidierungCancel> _listValidierungCancel = new(GalneLor.Datenbank.AMADBLOValidierungCancel.SelectAll(_ctxMandantDB));
                                            DataFromDBToXML(_xmlDoc, _xmlAllgemein, _listValidierungCancel, $"AMALOValidierungCancel");
                                            #endregion

                                            // The Lohn element is attached only after all its
                                            // tables have been read without an exception, since an
                                            // exception in a read aborts the backup.
                                            _xmlMandant.AppendChild(_xmlAllgemein);
                                        }
                                        #endregion
                                    }
                                }
                                #endregion
                                #endregion

                                // A selected client is always appended, even when its database was
                                // missing. In that case the node holds only its header tables.
                                _xmlNode.AppendChild(_xmlMandant);
                            }
                        }

                        // Restores the connection string that was active before the loop.
                        GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = _connectionStringMandant;
                    }
                    #endregion

                    #region System
                    else
                    {
                        XmlNode? _xmlSystem = null;
                        // A system backup writes all reference tables under one System element.
                        // The restore expects them at /Backup/System.
                        _xmlSystem = _xmlDoc.CreateElement("System");

                        // The system branch reads its own connection string and does not change
                        // the client connection string.
                        using (AOSystemContextCore _ctxSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(_ctxSystem);

                            // Progress here continues from the preparation counter, because the
                            // same "anzahl" variable is used.
                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYBankenZuastzInfo");
                            // Each system table is read with SelectAllForXML. Its element name,
                            // including the spelling ASYBankenZuastzInfo, must match the name the
                            // restore passes to DataFromXMLToDB.
                            List<ASYMOBankenZusatzInfo> _listAZBI = new(GalneLor.Datenbank.ASYDBBankenZusatzInfo.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listAZBI, $"ASYBankenZuastzInfo");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYBCBankenstamm");
                            List<ASYMOBCBankenstamm> _listBCB = new(GalneLor.Datenbank.ASYDBBCBankenstamm.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listBCB, $"ASYBCBankenstamm");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYIBANLand");
                            List<ASYMOIBANLand> _listIBANL = new(GalneLor.Datenbank.ASYDBIBANLand.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listIBANL, $"ASYIBANLand");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYKantone");
                            List<ASYMOKantone> _listKantone = new(GalneLor.Datenbank.ASYDBKantone.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listKantone, $"ASYKantone");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYLizenz");
                            // Licence rows are part of the system backup. On restore they are
                            // replaced along with every other system table after the system
                            // database is emptied.
                            List<ASYMOLizenz> _listLizenz = new(GalneLor.Datenbank.ASYDBLizenz.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listLizenz, $"ASYLizenz");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYLogo");
                            List<ASYMOLogo> _listLogo = new(GalneLor.Datenbank.ASYDBLogo.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listLogo, $"ASYLogo");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYParameter");
                            List<ASYMOParameter> _listParameter = new(GalneLor.Datenbank.ASYDBParameter.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listParameter, $"ASYParameter");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYPartner");
                            List<ASYMOPartner> _listPartner = new(GalneLor.Datenbank.ASYDBPartner.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listPartner, $"ASYPartner");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYPartnerDetail");
                            List<ASYMOPartnerDetail> _listPartnerDetail = new(GalneLor.Datenbank.ASYDBPartnerDetail.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listPartnerDetail, $"ASYPartnerDetail");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYPlz");
                            List<ASYMOPlz> _listPlz = new(GalneLor.Datenbank.ASYDBPlz.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listPlz, $"ASYPlz");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYStaaten");
                            List<ASYMOStaaten> _listStaaten = new(GalneLor.Datenbank.ASYDBStaaten.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listStaaten, $"ASYStaaten");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYUmwandlungPlzGemeinde");
                            List<ASYMOUmwandlungPlzGemeinde> _listUmwandlungPlzGemeinde = new(GalneLor.Datenbank.ASYDBUmwandlungPlzGemeinde.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listUmwandlungPlzGemeinde, $"ASYUmwandlungPlzGemeinde");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYVersicherung");
                            List<ASYMOVersicherung> _listVersicherung = new(GalneLor.Datenbank.ASYDBVersicherung.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listVersicherung, $"ASYVersicherung");

                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, $"ASYWaehrung");
                            List<ASYMOWaehrung> _listWaehrung = new(GalneLor.Datenbank.ASYDBWaehrung.SelectAllForXML(_ctxSystem));
                            DataFromDBToXML(_xmlDoc, _xmlSystem, _listWaehrung, $"ASYWaehrung");
                        }

                        // The System element is attached once, after every system table has been
                        // added, so the restore finds all of them under /Backup/System.
                        _xmlNode.AppendChild(_xmlSystem);
                    }
                    #endregion

                    // The info document and the data document are each saved to their own memory
                    // stream. Both streams are rewound to the start so the ZIP routine reads them
                    // from the beginning.
                    MemoryStream _streamInfo = new MemoryStream();
                    // Both documents are kept in memory. The only file written to disk is the ZIP
                    // archive created below.
                    _InfoXMLDoc.Save(_streamInfo);
                    _streamInfo.Seek(0, SeekOrigin.Begin);

                    MemoryStream _streamXML = new MemoryStream();
                    _xmlDoc.Save(_streamXML);
                    _streamXML.Seek(0, SeekOrigin.Begin);

                    #endregion

                    #region DS-File verpacken
                    // The archive is named <path>\<name>.zip and holds Info.xml and Sicherung.xml.
                    // The restore reads each of them by these entry names.
                    AALStrukError _errorZip = AALGlobal.ZipCreateDatenSicherungsDatei(new AALStrukZipFileMitInfoStream()
                    {
                        ZipDateiName = Path.Combine(pStrukDatensicherungErstellen.DatenSicherungsPfad, $"{pStrukDatensicherungErstellen.DatenSicherungsDateiName}.zip"),
                        DateiNameInfoImZip = "Info.xml",
                        FileStreamInfo = _streamInfo,
                        DateiNameDatenImZip = "Sicherung.xml",
                        FileStreamDaten = _streamXML,
                        Kommentar = GalneLor.Resources.Resources.AOResource.TXT_GalneLor_Datensicherung,
                        Passwort = "<backup-archive-password>",
                    });
                    // A ZIP failure is reported through the returned structure, not through an
                    // exception.
                    if (_errorZip.Error == true)
                    {
                        // The ZIP error is copied into _error without an exception, so the caller
                        // receives the message that the ZIP routine produced.
                        _error.Error = true;
                        _error.Message = _errorZip.Message;
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors thrown by DataFromDBToXML arrive here. The base exception text becomes
                // the user-facing message.
                _error.Error = true;
                // ToString on the base exception includes its type and stack trace, not only the
                // message text.
                _error.Message = ex.GetBaseException().ToString();
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
            }

            // Returned on every path. The caller has to check Error to tell a written backup from
            // a failed one.
            return _error;
        }

        /// <summary>
        /// DS - BackgroundWorker Text/Anzahl setzen
        /// </summary>
        /// <param name="pBackgroundWorker">Referenz zum BackgroundWorker</param>
        /// <param name="pAktuelleAnzahl">Aktuelle Anzahl</param>
        /// <param name="pText">Aktueller Text zum BackgroundWorker</param>
        public static void SetBackgroundWorkerAngaben(BackgroundWorker pBackgroundWorker, int pAktuelleAnzahl, string pText)
        {
            // A null worker is allowed and simply means no progress reporting. Synchronous callers
            // can pass null.
            if (pBackgroundWorker is not null)
            {
                // ReportProgress raises ProgressChanged, with the count as the percentage and the
                // text as UserState. It throws if the worker does not have WorkerReportsProgress
                // set.
                pBackgroundWorker.ReportProgress(pAktuelleAnzahl, pText);
            }
        }

        /// <summary>
        /// Aufbau der Infodatei
        /// </summary>
        /// <param name="pStrukDatensicherungErstellen">Angaben zur Struktur der Datensicherung</param>
        /// <returns>XmlDocument</returns>
        public static XmlDocument DatensicheringInfoDateiErstellen(AALStrukDatensicherungErstellen pStrukDatensicherungErstellen)
        {
            // The document is returned even after an exception, possibly half built, so the caller
            // always gets an object.
            XmlDocument _xmlDoc = new XmlDocument();

            // Builds Info with date, versions, structure version and backup type, and for client
            // backups adds one Mandant element per selected client with its module summary.
            try
            {
                //XML erstellen
                XmlDeclaration xmlDeclar;
                xmlDeclar = _xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDeclar.Encoding = "utf-8";
                _xmlDoc.AppendChild(xmlDeclar);
                XmlNode xmlNode;
                // Info is the root element. The readers select its fields with the XPath /Info.
                xmlNode = _xmlDoc.CreateElement("Info");//Erstes XML-Element, mit value  
                _xmlDoc.AppendChild(xmlNode);

                // The info file declares the same xsi prefix as the data file.
                _xmlDoc.DocumentElement.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                //Applikation
                XmlElement xmlElementAppData = _xmlDoc.CreateElement("Sicherungsdatum");
                // Uses the same date format the reader parses with GLDefaultCuture. A missing date
                // becomes 01.01.0001 00:00:00.
                xmlElementAppData.InnerText = pStrukDatensicherungErstellen.DatenSicherungsDatum.GetValueOrDefault().ToString("dd.MM.yyyy HH:mm:ss");
                xmlNode.AppendChild(xmlElementAppData);

                XmlElement xmlElementAppVersion = _xmlDoc.CreateElement("Programmversion");
                // The program version is a fixed text. The readers in this class only store it and
                // show it in DatensicherungInfoToString.
                xmlElementAppVersion.InnerText = "1.3.6";
                xmlNode.AppendChild(xmlElementAppVersion);

                // Only one of the two database-version elements is written: the application
                // version for client backups, the system version for system backups.
                if (pStrukDatensicherungErstellen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                {
                    XmlElement xmlElementAppDBVersion = _xmlDoc.CreateElement("ApplikationDatenbankVersion");
                    xmlElementAppDBVersion.InnerText = AALVersion.GLProgrammDBVersionApplikation.ToString();
                    xmlNode.AppendChild(xmlElementAppDBVersion);
                }

                // The restore uses this value to decide whether to run the system data upgrade
                // after committing.
                if (pStrukDatensicherungErstellen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                {
                    XmlElement xmlElementAppDBVersion = _xmlDoc.CreateElement("SystemDatenbankVersion");
                    xmlElementAppDBVersion.InnerText = AALVersion.GLProgrammDBVersionSystem.ToString();
                    xmlNode.AppendChild(xmlElementAppDBVersion);
                }

                XmlElement xmlElementXMLStrukturVersion = _xmlDoc.CreateElement("XMLStrukturVersion");
                // Holds AOUGLXMLStrukturVersion, which is 1. No reader in this class reads this
                // element back.
                xmlElementXMLStrukturVersion.InnerText = AOUGLXMLStrukturVersion.ToString();
                xmlNode.AppendChild(xmlElementXMLStrukturVersion);

                XmlElement xmlElementDatenSicherungsArt = _xmlDoc.CreateElement("SicherungsArt");
                // The backup type is stored as its numeric value. GetStreamFromDatenSicherung
                // reads it back first to block restoring a client backup as a system backup, and
                // the reverse.
                xmlElementDatenSicherungsArt.InnerText = pStrukDatensicherungErstellen.DatenSicherungsArt.ToString();
                xmlNode.AppendChild(xmlElementDatenSicherungsArt);

                if (pStrukDatensicherungErstellen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                {
                    // Saved and restored around the loop, like in the data pass, because the
                    // client loop switches the global connection string.
                    string? _connectionString = GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString;

                    // Walks the same client list as the data pass, in the same order, so the
                    // Mandant elements here line up with the Mandant nodes in Sicherung.xml.
                    foreach (AALStrukDatensicherungErstellenAuswahlMandant _itemMandant in pStrukDatensicherungErstellen.ListAuswahlMandant)
                    {
                        // Clients without a record are skipped. The Selektion filter matches the
                        // one used in the data pass, so the info file lists the same clients as
                        // Sicherung.xml.
                        if (_itemMandant.Mandant is not null)
                        {
                            if (_itemMandant.Selektion != false)
                            {
                                GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(_itemMandant.Mandant.AAPMAMandantID), _itemMandant.Mandant.AAPMAMandantID);

                                #region Mandant
                                XmlNode xmlMandantNode = _xmlDoc.CreateElement("Mandant");

                                //Mandantdaten
                                string _appDBVersion = AALVersion.GLProgrammDBVersionMandant.ToString();
                                // Datenbankversion is the program's current client DB version, not
                                // a value read from the client database. The restore passes it as
                                // the starting version of the data upgrade.
                                XmlElement xmlElementDatenbankVersion = _xmlDoc.CreateElement("Datenbankversion");
                                xmlElementDatenbankVersion.InnerText = _appDBVersion;
                                xmlMandantNode.AppendChild(xmlElementDatenbankVersion);

                                XmlElement xmlElementMandantNr = _xmlDoc.CreateElement("MandantNr");
                                // MandantNr is the key the restore later uses both to find the
                                // Mandant node by its MandantID attribute and to build the client
                                // connection string.
                                xmlElementMandantNr.InnerText = _itemMandant.Mandant.AAPMAMandantID.ToString();
                                xmlMandantNode.AppendChild(xmlElementMandantNr);

                                // Optional address fields are written only when they are
                                // non-empty. The reader treats a missing element as an empty
                                // value.
                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAFirmenname))
                                {
                                    XmlElement xmlElementMandantFirmenname = _xmlDoc.CreateElement("Firmenname");
                                    xmlElementMandantFirmenname.InnerText = _itemMandant.Mandant.AAPMAFirmenname;
                                    xmlMandantNode.AppendChild(xmlElementMandantFirmenname);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAName))
                                {
                                    XmlElement xmlElementMandantName = _xmlDoc.CreateElement("Name");
                                    xmlElementMandantName.InnerText = _itemMandant.Mandant.AAPMAName;
                                    xmlMandantNode.AppendChild(xmlElementMandantName);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAVorname))
                                {
                                    XmlElement xmlElementMandantVorname = _xmlDoc.CreateElement("Vorname");
                                    xmlElementMandantVorname.InnerText = _itemMandant.Mandant.AAPMAVorname;
                                    xmlMandantNode.AppendChild(xmlElementMandantVorname);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAStrasse))
                                {
                                    XmlElement xmlElementMandantStrasse = _xmlDoc.CreateElement("Strasse");
                                    xmlElementMandantStrasse.InnerText = _itemMandant.Mandant.AAPMAStrasse;
                                    xmlMandantNode.AppendChild(xmlElementMandantStrasse);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAPostfach))
                                {
                                    XmlElement xmlElementMandantPostfach = _xmlDoc.CreateElement("Postfach");
                                    xmlElementMandantPostfach.InnerText = _itemMandant.Mandant.AAPMAPostfach;
                                    xmlMandantNode.AppendChild(xmlElementMandantPostfach);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAPlz))
                                {
                                    XmlElement xmlElementMandantPlz = _xmlDoc.CreateElement("Plz");
                                    xmlElementMandantPlz.InnerText = _itemMandant.Mandant.AAPMAPlz;
                                    xmlMandantNode.AppendChild(xmlElementMandantPlz);
                                }

                                if (!string.IsNullOrEmpty(_itemMandant.Mandant.AAPMAOrt))
                                {
                                    XmlElement xmlElementMandantOrt = _xmlDoc.CreateElement("Ort");
                                    xmlElementMandantOrt.InnerText = _itemMandant.Mandant.AAPMAOrt;
                                    xmlMandantNode.AppendChild(xmlElementMandantOrt);
                                }

                                XmlElement xmlElementMandantTyp = _xmlDoc.CreateElement("Typ");
                                // The client type is always written. The reader falls back to 1
                                // only when the element is empty.
                                xmlElementMandantTyp.InnerText = _itemMandant.Mandant.AAPMAMandantTyp.ToString();
                                xmlMandantNode.AppendChild(xmlElementMandantTyp);

                                //Module
                                XmlNode xmlModuleNode = _xmlDoc.CreateElement("Module");

                                #region Fibu
                                XmlElement xmlElementModulFibu = _xmlDoc.CreateElement("Fibu");

                                XmlElement xmlElementModulFibuGesichert = _xmlDoc.CreateElement("Gesichert");
                                // Starts false, and stays false when the client's module list has
                                // no ledger entry.
                                bool _modulFibuGesichert = false;

                                AALStrukDatensicherungErstellenAuswahlModul? _itemModul = _itemMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Fibu);
                                if (_itemModul is not null)
                                {
                                    // "Gesichert" uses the same rule as the data pass: a ticked
                                    // module, or at least one ticked period.
                                    if (_itemModul.Selektion == true)
                                    {
                                        _modulFibuGesichert = true;
                                    }

                                    else if (_itemModul.ListFibuPeriode is not null)
                                    {
                                        foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _itemPeriode in _itemModul.ListFibuPeriode)
                                        {
                                            if (_itemPeriode.Selektion == true)
                                            {
                                                _modulFibuGesichert = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Convert.ToString on a bool gives "True" or "False", which
                                // Convert.ToBoolean parses back when the file is restored.
                                xmlElementModulFibuGesichert.InnerText = Convert.ToString(_modulFibuGesichert);
                                xmlElementModulFibu.AppendChild(xmlElementModulFibuGesichert);

                                //Wenn das Fibu-Modul gesichert wird, die selektierten Perioden mitgeben
                                if (_modulFibuGesichert)
                                {
                                    //Perioden
                                    XmlElement xmlElementModulFibuPeriode = _xmlDoc.CreateElement("Periode");

                                    // _itemModul is not null whenever _modulFibuGesichert is true,
                                    // because the flag can only be set inside the earlier null
                                    // check.
                                    if (_itemModul is not null)
                                    {
                                        // Only ticked periods are listed. The restore builds its
                                        // period choices from these rows.
                                        foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _itemPeriode in _itemModul.ListFibuPeriode)
                                        {
                                            if (_itemPeriode.Selektion == true)
                                            {
                                                // One Row per ticked period, holding PeriodeID, Von
                                                // and Bis. The reader turns each Row into one
                                                // selectable period.
                                                XmlElement xmlElementModulFibuPeriodenRow = _xmlDoc.CreateElement("Row");

                                                XmlElement xmlElementModulFibuPeriodenRowPeriodenID = _xmlDoc.CreateElement("PeriodeID");
                                                // Von and Bis use the full date-time format so the
                                                // reader can parse them with GLDefaultCuture.
                                                xmlElementModulFibuPeriodenRowPeriodenID.InnerText = _itemPeriode.FIPeriode.AMAPEPeriodeID.ToString();
                                                xmlElementModulFibuPeriodenRow.AppendChild(xmlElementModulFibuPeriodenRowPeriodenID);

                                                XmlElement xmlElementModulFibuPeriodenRowPeriodenVon = _xmlDoc.CreateElement("Von");
                                                // Example: a period starting on 1 January 2023 is
                                                // written as "01.01.2023 00:00:00".
                                                xmlElementModulFibuPeriodenRowPeriodenVon.InnerText = _itemPeriode.FIPeriode.AMAPEDatumVon.GetValueOrDefault().ToString("dd.MM.yyyy HH:mm:ss");
                                                xmlElementModulFibuPeriodenRow.AppendChild(xmlElementModulFibuPeriodenRowPeriodenVon);

                                                XmlElement xmlElementModulFibuPeriodenRowPeriodenBis = _xmlDoc.CreateElement("Bis");
                                                xmlElementModulFibuPeriodenRowPeriodenBis.InnerText = _itemPeriode.FIPeriode.AMAPEDatumBis.GetValueOrDefault().ToString("dd.MM.yyyy HH:mm:ss");
                                                xmlElementModulFibuPeriodenRow.AppendChild(xmlElementModulFibuPeriodenRowPeriodenBis);

                                                xmlElementModulFibuPeriode.AppendChild(xmlElementModulFibuPeriodenRow);
                                            }
                                        }
                                    }

                                    // With the module ticked but no period ticked, Periode is
                                    // attached with no rows, and the reader then offers no periods
                                    // for this client.
                                    xmlElementModulFibu.AppendChild(xmlElementModulFibuPeriode);
                                }

                                xmlModuleNode.AppendChild(xmlElementModulFibu);
                                #endregion

                                #region Lohn
                                XmlElement xmlElementModulLohn = _xmlDoc.CreateElement("Lohn");

                                XmlElement xmlElementModulLohnGesichert = _xmlDoc.CreateElement("Gesichert");
                                bool _modulLohnGesichert = false;
                                // Payroll has no per-period option. Only the module tick decides
                                // whether it is marked as backed up.
                                AALStrukDatensicherungErstellenAuswahlModul? _itemModulLohn = _itemMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Lohn);
                                if (_itemModulLohn is not null)
                                {
                                    if (_itemModulLohn.Selektion == true)
                                    {
                                        _modulLohnGesichert = true;
                                    }
                                }

                                xmlElementModulLohnGesichert.InnerText = Convert.ToString(_modulLohnGesichert);
                                xmlElementModulLohn.AppendChild(xmlElementModulLohnGesichert);

                                xmlModuleNode.AppendChild(xmlElementModulLohn);
                                #endregion

                                xmlMandantNode.AppendChild(xmlModuleNode);
                                #endregion

                                // The Mandant element goes under the Info root, where the reader
                                // finds it with /Info/Mandant.
                                xmlNode.AppendChild(xmlMandantNode);
                            }
                        }
                    }

                    // Restores the connection string that was active before this method switched
                    // it.
                    GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = _connectionString;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only. The caller still receives the partial document and zips
                // it.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
            }

            return _xmlDoc;
        }

        /// <summary>
        /// Methode zur Übertrag der Daten aus der Datenbank in das XML-Format in die XMLDateline weitergeben
        /// </summary>
        /// <typeparam name="T">Model-Daten des zu bearbeitenden Datenblockes</typeparam>
        /// <param name="pXMLDoc">XMLDateline</param>
        /// <param name="pParentNode">ParentNode, unter dem der XML-Abschnitt (XmlNode) angefügt wird</param>
        /// <param name="pLitsDaten">List mit Daten</param>
        /// <param name="pTabellenname">Tabellennahme, die hinzugefügt werden soll</param>
        public static void DataFromDBToXML<T>(XmlDocument pXMLDoc, XmlNode pParentNode, List<T> pLitsDaten, string pTabellenname)
        {
            // Holds the type name of the current property. It is declared outside the loop so it
            // is still in scope in the catch block.
            string _propertyTypeNumber = string.Empty;

            // The try block covers both reflection and value formatting. Any exception is logged
            // and passed on to the caller.
            try
            {
                // A null document, null list or empty list writes nothing, so no table element
                // appears. The restore then finds zero rows for that table.
                if (pXMLDoc is not null && pLitsDaten is not null && pLitsDaten.Count > 0)
                {
                    // Every public property becomes a child element named after the property.
                    // Renaming a model property breaks restoring older backups, because the reader
                    // matches elements to properties by name.
                    PropertyInfo[] _pilist = typeof(T).GetProperties();//Alle Felder mit den Eigenschaften

                    List<string> _propertyNameList = typeof(T).GetProperties().Select(t => t.Name).ToList<string>();//Nach Spaltennamen

                    XmlNode _parentNode = pParentNode;
                    // The table element is named after pTabellenname, and each record becomes a
                    // Row child under it, for example AMALOSprache/Row.
                    XmlNode _xmlDS = pXMLDoc.CreateElement(pTabellenname);

                    // The table element is attached to its parent before any rows are added.
                    // XmlNode children can be appended in either order.
                    _parentNode.AppendChild(_xmlDS);

                    //Alle Daten werden aus dem Datastore als Row ausgegeben
                    foreach (T _itemListDatenBank in pLitsDaten)//Datensätze einlesen
                    {
                        // A new Row per record. Its child elements follow the property order that
                        // GetProperties returns for the model type.
                        XmlNode _xmlRow = pXMLDoc.CreateElement("Row");//Alle Datenfelder

                        foreach (PropertyInfo pi in _pilist)
                        {
                            // Reset for each property, so one ignored property does not hide the
                            // properties that follow it.
                            bool _xmlIgnore = false;
                            if (pi.CustomAttributes is not null && pi.CustomAttributes.Count() > 0)
                            {
                                foreach (CustomAttributeData _attribItem in pi.CustomAttributes)
                                {
                                    // Attributes are matched by type name only, so any attribute
                                    // called XmlIgnoreAttribute excludes the property, whatever
                                    // its namespace.
                                    if (_attribItem.AttributeType.Name == "XmlIgnoreAttribute")
                                    {
                                        _xmlIgnore = true;
                                    }
                                }
                            }

                            if (!_xmlIgnore)
                            {
                                // The element is created before the value is known. A null value
                                // leaves it empty and adds the nil attribute instead of text.
                                XmlElement _altZuGefZusammensetzung = pXMLDoc.CreateElement(pi.Name);

                                //Propertytype und Wert: Byte[]
                                _propertyTypeNumber = pi.PropertyType.FullName;
                                // Generic types are reduced to their first type argument, so int?
                                // is handled as System.Int32 and DateTime? as System.DateTime.
                                if (pi.PropertyType.GenericTypeArguments is not null && pi.PropertyType.GenericTypeArguments.Count() > 0)
                                {
                                    _propertyTypeNumber = pi.PropertyType.GenericTypeArguments[0].FullName;
                                }

                                //Wert
                                if (_itemListDatenBank.GetType().GetProperty(pi.Name)?.GetValue(_itemListDatenBank, null) is not null)
                                {
                                    // byte[] values become Base64 text. DataFromXMLToDB decodes
                                    // them with Convert.FromBase64String.
                                    if (_propertyTypeNumber == "System.Byte[]")
                                    {
                                        // The value is read again by property name through the
                                        // runtime type of the record.
                                        byte[] _imageByteArray = _itemListDatenBank.GetType().GetProperty(pi.Name)
                                                                                 .GetValue(_itemListDatenBank, null) as byte[];

                                        _altZuGefZusammensetzung.InnerText = Convert.ToBase64String(_imageByteArray);
                                    }
                                    else if (_propertyTypeNumber == "System.DateTime")
                                    {
                                        // Convert.ToDateTime returns a boxed DateTime unchanged.
                                        // The culture argument only matters for string input.
                                        DateTime _Value = Convert.ToDateTime(_itemListDatenBank.GetType().GetProperty(pi.Name)
                                                                             .GetValue(_itemListDatenBank, null), AALGlobal.GLDefaultCuture);

                                        // Dates are written as dd.MM.yyyy HH:mm:ss, so
                                        // milliseconds are dropped. For example, 05.03.2023
                                        // 14:07:09.250 is stored as "05.03.2023 14:07:09".
                                        _altZuGefZusammensetzung.InnerText = _Value.ToString("dd.MM.yyyy HH:mm:ss");
                                    }
                                    else if (_propertyTypeNumber == "System.Decimal")
                                    {
                                        // Example: 1234.5 written with a culture whose decimal
                                        // separator is a period gives "1234.5". The actual
                                        // separator depends on GLDefaultCuture.
                                        decimal _Value = Convert.ToDecimal(_itemListDatenBank.GetType().GetProperty(pi.Name)
                                                                             .GetValue(_itemListDatenBank, null), AALGlobal.GLDefaultCuture);

                                        // Decimals and doubles are formatted with GLDefaultCuture.
                                        // The reader parses them with the same culture, so both
                                        // sides must keep using it.
                                        _altZuGefZusammensetzung.InnerText = _Value.ToString(AALGlobal.GLDefaultCuture);
                                    }
                                    else if (_propertyTypeNumber == "System.Double")
                                    {
                                        double _Value = Convert.ToDouble(_itemListDatenBank.GetType().GetProperty(pi.Name)
                                                                             .GetValue(_itemListDatenBank, null), AALGlobal.GLDefaultCuture);

                                        _altZuGefZusammensetzung.InnerText = _Value.ToString(AALGlobal.GLDefaultCuture);
                                    }
                                    else
                                    {
                                        // All other types use ToString(). Booleans become "True"
                                        // or "False", which Convert.ToBoolean accepts when reading
                                        // back.
                                        _altZuGefZusammensetzung.InnerText = _itemListDatenBank.GetType().GetProperty(pi.Name)
                                                                             .GetValue(_itemListDatenBank, null).ToString();
                                    }
                                }
                                else
                                {
                                    // A null value becomes an empty element with xsi:nil="true".
                                    // Because the root declares the xsi prefix, the element
                                    // serializes with that qualified name, which the reader looks
                                    // up.
                                    _altZuGefZusammensetzung.SetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance", "true");
                                }

                                // Every property that is not ignored gets an element, null or not,
                                // so all rows of a table have the same element list.
                                _xmlRow.AppendChild(_altZuGefZusammensetzung);
                            }
                        }

                        // The Row is attached once all its property elements are in place.
                        _xmlDS.AppendChild(_xmlRow);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the base exception is logged. The full exception is passed on by the next
                // line.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
                // The exception is rethrown so the backup aborts. A backup with a missing table is
                // never zipped.
                throw ex;
            }
        }

        /// <summary>
        /// Methode zum Datenholen aus der Datensicherung
        /// </summary>
        /// <param name="pDatensicherungsArt">Entsprechend der Aufruf-Stelle (Art) der Datensicherung (Arten gemäss AALEnumDatensicherungArt)</param>
        public static void MandantDatensicherungZurueckHolenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt pDatensicherungsArt)
        {
            // Same dialog pattern as the backup dialog: wait cursor, dimming for client restores,
            // and cleanup after the dialog closes.
            AALGlobal.SetMouseCursorToWait();

            // Same structure as the backup dialog: dimming in the try block, cursor and opacity
            // reset in the finally block for the same two types.
            try
            {
                if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)

                {

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                }

                else if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)

                {

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                }

                // The view model receives the restore type so the dialog offers the matching
                // choices.
                WIDatensicherungZurueckHolenView _daAuszuegeView = new WIDatensicherungZurueckHolenView();
                // A new restore view model is created for each call, so no choice from an earlier
                // restore dialog remains.
                WIDatensicherungZurueckHolenViewModel _daAuszuegeIAutomatStarterVML = new WIDatensicherungZurueckHolenViewModel();

                _daAuszuegeIAutomatStarterVML.StartDatensicherungsArt = pDatensicherungsArt;
                _daAuszuegeView.Owner = Application.Current.MainWindow;
                _daAuszuegeView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                _daAuszuegeIAutomatStarterVML.StartOwnerWindow = _daAuszuegeView;
                _daAuszuegeView.DataContext = _daAuszuegeIAutomatStarterVML;

                // This method only shows the dialog. It does not itself call
                // DatasicherungAusXMLEinlesen.
                _daAuszuegeView.ShowDialog();

                // Views that implement IAOCleanup release their resources once the dialog has
                // closed.
                if (_daAuszuegeView is IAOCleanup _wiView) { _wiView.AOCleanup(); }

                // Clearing the locals drops this method's references to the closed dialog and its
                // view model.
                _daAuszuegeView = null;
                _daAuszuegeIAutomatStarterVML = null;
            }
            catch (Exception ex)
            {
                // Logged and swallowed. The finally block still resets the cursor and the opacity.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();

                // Mirrors the test in the try block, so opacity goes back to 100 only for the
                // types that dimmed the view.
                if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)

                {

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                }

                else if (pDatensicherungsArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)

                {

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                }
            }
        }

        /// <summary>
        /// Datensicherung einlesen
        /// </summary>
        /// <param name="pStrukDatensicherungZurueckHolen">StrukDatensicherungZurueckHolen</param>
        /// <param name="pStreamSicherungs">MemoryStream Datenteil</param>
        /// <param name="pBackgroundWorker">BackgroundWorker für Progrssanzeige</param>
        /// <returns>AALStrukError</returns>
        public static AALStrukError DatasicherungAusXMLEinlesen(AALStrukDatensicherungZurueckHolen pStrukDatensicherungZurueckHolen, MemoryStream pStreamSicherungs, BackgroundWorker pBackgroundWorker)
        {
            // Restore flow per client: schema upgrade, then inside one transaction delete the
            // module data and insert the XML rows, then commit, then upgrade the restored data,
            // then sync the client record in the application database.
            AALStrukError _error = new AALStrukError();
            // _anzahl is the per-client progress in percent and is set to 90, 95 and 100 near the
            // end. anzahl counts clients.
            int _anzahl = 1;
            // anzahl counts clients for the outer progress. _anzahl is reset for each client and
            // carries that client's percentage.
            int anzahl = 0;
            // Set by the base checks. When it is set, no database work is done, and the method
            // returns an error structure that is not marked as an error.
            bool _datenCheckError = false;
            bool _infoModulFibuAktiv = false;
            bool _infoModulLohnAktiv = false;
            // Set when neither module is restorable for a client. That client is then skipped
            // entirely, and nothing is deleted.
            bool _daMistgemacht = false;

            try
            {
                AALGlobalLog.Write(TraceLevel.Info, "Start Datensicherung zurück holen");

                #region Basischecks...
                // The checks run in sequence, and each one only runs while no earlier check has
                // failed. This order keeps the null struct from being dereferenced.
                if (pStreamSicherungs == null)
                {
                    _datenCheckError = true;
                }

                if (!_datenCheckError && pStrukDatensicherungZurueckHolen is null)
                {
                    _datenCheckError = true;
                }

                // A system restore needs no client list. Every other type needs at least one
                // client in the selection.
                if (!_datenCheckError && pStrukDatensicherungZurueckHolen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                {
                    if ((pStrukDatensicherungZurueckHolen.ListAuswahlMandant is null) || (pStrukDatensicherungZurueckHolen.ListAuswahlMandant.Count == 0))
                    {
                        _datenCheckError = true;
                    }
                }
                #endregion

                if (!_datenCheckError)
                {

                    #region Mandant
                    // Every type other than SystemDB goes through the client branch.
                    if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
                    {
                        #region Mandanten-Datenbank
                        //ConString aktuell lesen
                        string _connectionStringMandant = GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString;

                        //Datenbank der Mandanten (eines einzelnen oder mehrere)... Eintritt pro Mandant
                        foreach (var mAuswahlMandant in pStrukDatensicherungZurueckHolen.ListAuswahlMandant)
                        {
                            // The flags are reset per client so one client's modules never carry
                            // over to the next.
                            _infoModulFibuAktiv = false;
                            _infoModulLohnAktiv = false;
                            _daMistgemacht = false;
                            // Reports the client count with the label "Mandant" before this
                            // client's percentage steps start.
                            SetBackgroundWorkerAngaben(pBackgroundWorker, anzahl += 1, "Mandant");
                            // The per-client percentage starts again from 0 for each client.
                            _anzahl = 0;

                            //Mandanten-Datenbank ändern, wenn mehrere Mandanten in der DS ("SicherungsArt == 20") eingeschlossen sind
                            if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                            {
                                // In single-client mode the connection string is left as it is, so
                                // the restore goes into the database that is currently open.
                                GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(mAuswahlMandant.MandantNr), mAuswahlMandant.MandantNr);
                            }

                            //Prüfen, wie es mit den Module ausschaut...
                            AALStrukDatensicherungErstellenAuswahlModul? _modulFibu = mAuswahlMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Fibu);
                            if (_modulFibu is not null)
                            {
                                // Same selection rules as when creating the backup: a ticked
                                // module, or at least one ticked period, and only if the client
                                // has the module enabled.
                                if (_modulFibu.Selektion == true)
                                {
                                    //Fibu selektiert, Infos ermitteln
                                    if (mAuswahlMandant.Mandant.AAPMAModulFibuAktiv == true)
                                    {
                                        _infoModulFibuAktiv = true;
                                    }
                                }
                                else   //nach Perioden
                                {
                                    if (_modulFibu.ListFibuPeriode is not null && _modulFibu.ListFibuPeriode.Count > 0)
                                    {
                                        foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _auswahlPeriode in _modulFibu.ListFibuPeriode)
                                        {
                                            //Fibu selektiert, Infos ermitteln
                                            if (_auswahlPeriode.Selektion == true)
                                            {
                                                if (mAuswahlMandant.Mandant.AAPMAModulFibuAktiv == true)
                                                {
                                                    _infoModulFibuAktiv = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            AALStrukDatensicherungErstellenAuswahlModul? _modulLohn = mAuswahlMandant.ListModule.Find(f => f.Modul == AALGlobal.AALModul.Lohn);
                            if (_modulLohn is not null)
                            {
                                if (_modulLohn.Selektion == true)
                                {
                                    //Lohn selektiert, Infos ermitteln
                                    if (mAuswahlMandant.Mandant.AAPMAModulLohnAktiv == true)
                                    {
                                        _infoModulLohnAktiv = true;
                                    }
                                }
                            }


                            // Skipping here matters, because the delete step below would otherwise
                            // empty the general tables of a client that gets no data back.
                            if (!_infoModulFibuAktiv && !_infoModulLohnAktiv)
                            {
                                _daMistgemacht = true;
                            }

                            // Every database step for this client happens inside this block. A
                            // skipped client gets no delete, no insert, no upgrade and no
                            // application-record sync.
                            if (!_daMistgemacht)
                            {
                                #region Alle DB-Daten löschen
                                // The context reads the global string set above, so in
                                // multi-client mode each client's data goes into its own database.
                                using (AOMandantLohnContextCore _ctxMandantDB = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    // Progress starts at 15 for each client.
                                    _anzahl += 15;

                                    // Only multi-client restores upgrade the target schema here,
                                    // before the transaction, so the inserts find every column.
                                    if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                                    {
                                        //Versionsnachführungs-Update des Mandant
                                        //Sicherheitshalber: Eine Art "Upgrade" der Datenbank. Es könnten evt. Felder nicht vorhanden sein (update)
                                        SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Datenbank_Mandant_Erstellen_Nachfuehren);
                                        // Only the client ID is passed in the record. The true
                                        // argument matches the call in the backup pass.
                                        AALVersion.CreateOrUpgraPfaddDBMandantNEU(_ctxMandantDB, new AAPMOMandant()
                                        {
                                            AAPMAMandantID = mAuswahlMandant.MandantNr
                                        }, true);
                                    }


                                    // The connection is opened before BeginTransaction so all the
                                    // deletes and inserts share one connection and one
                                    // transaction.
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(_ctxMandantDB);

                                    // Every delete and insert for this client lives in this
                                    // transaction. The catch below rolls it back, which leaves the
                                    // old data in place.
                                    using (IDbContextTransaction _dbTransaction = _ctxMandantDB.Database.BeginTransaction())
                                    {
                                        // This inner try keeps one client's failure from stopping
                                        // the others. The outer try only sees what escapes from
                                        // it.
                                        try
                                        {
                                            #region Tabellen Leeren...
                                            AALGlobalLog.Write(TraceLevel.Info, $"Start Datenbank löschen");

                                            #region Datenbank-Inhalt löschen die Allg. Modulübergreifenden Einträge

                                            AALGlobalLog.Write(TraceLevel.Info, $"Start  Allgemeine Modulübergreifende-Daten löschen");
                                            // 15 + 5 makes 20 when the general delete starts.
                                            _anzahl += 5;
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Datenbankinhalt_ModulAllg_loeschen);

                                            // The general, module-wide tables are always emptied.
                                            // The ledger and payroll tables are emptied only for
                                            // the modules being restored, so a module that is not
                                            // restored keeps its current data.
                                            GalneLor.Datenbank.DBLoeschen.LoeschenMandantDBAllgemein(_ctxMandantDB, true);
                                            // Each delete step is saved at once, inside the open
                                            // transaction, before the next step runs.
                                            _ctxMandantDB.SaveChanges();
                                            AALGlobalLog.Write(TraceLevel.Info, $"Ende  Allgemeine Modulübergreifende-Daten löschen");
                                            #endregion

                                            #region Datenbank-Inhalt löschen - Fibu-Modul

                                            // The progress steps add up to 5 whether one module or
                                            // both are deleted: 2 + 3 when both, 5 when only one.
                                            if (_infoModulFibuAktiv == true)
                                            {
                                                if (_infoModulLohnAktiv == true)
                                                {
                                                    // Example: with both modules, progress goes 20 + 2 =
                                                    // 22 before the ledger delete and 22 + 3 = 25 before
                                                    // the payroll delete. With one module it goes 20 + 5
                                                    // = 25.
                                                    _anzahl += 2;
                                                }
                                                else
                                                {
                                                    _anzahl += 5;
                                                }

                                                AALGlobalLog.Write(TraceLevel.Info, $"Start Fibu-Daten löschen");
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Datenbankinhalt_ModulFibu_loeschen);
                                                GalneLor.Datenbank.DBLoeschen.LoeschenMandantDBFibu(_ctxMandantDB, true);
                                                _ctxMandantDB.SaveChanges();
                                                AALGlobalLog.Write(TraceLevel.Info, $"Ende Fibu-Daten löschen");
                                            }
                                            #endregion

                                            #region Datenbank-Inhalt löschen - Lohn-Modul

                                            if (_infoModulLohnAktiv == true)
                                            {
                                                if (_infoModulFibuAktiv == true)
                                                {
                                                    _anzahl += 3;
                                                }
                                                else
                                                {
                                                    _anzahl += 5;
                                                }

                                                AALGlobalLog.Write(TraceLevel.Info, $"Start Lohn-Daten löschen");
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Datenbankinhalt_ModulLohn_loeschen);
                                                GalneLor.Datenbank.DBLoeschen.LoeschenMandantDBLohn(_ctxMandantDB, true);
                                                _ctxMandantDB.SaveChanges();

                                                AALGlobalLog.Write(TraceLevel.Info, $"Ende Lohn-Daten löschen");
                                            }
                                            #endregion

                                            #endregion

                                            #region Daten einlesen
                                            // The backup XML is parsed again for every client. The
                                            // stream is rewound first because the previous parse
                                            // left it at the end.
                                            XmlDocument _xmlDSatei = new XmlDocument();
                                            if (pStreamSicherungs is not null)
                                            {
                                                pStreamSicherungs.Seek(0, SeekOrigin.Begin);
                                            }

                                            // Load reads the whole backup into memory each time.
                                            // The stream stays open and is closed only in the
                                            // finally block of this method.
                                            _xmlDSatei.Load(pStreamSicherungs);

                                            // The client number comes from the info file. In
                                            // single-client mode it picks the backup's node, while
                                            // the data goes into the open client's database.
                                            string _mandantID = mAuswahlMandant.MandantNr.ToString();
                                            // Numeric XPath comparison, for example
                                            // /Backup/Mandant[@MandantID=7]. If no node matches,
                                            // _nodeMandant is null and every DataFromXMLToDB call
                                            // below returns an empty list.
                                            XmlNode? _nodeMandant = _xmlDSatei.SelectSingleNode("/Backup/Mandant[@MandantID=" + _mandantID + "]");

                                            #region Allgemeine-Einträge
                                            AALGlobalLog.Write(TraceLevel.Info, $"Start Modulübergreifende-Daten einlesen");

                                            #region Allgemein - Parameter und Sichergestellt
                                            // Parameters are upserted, not bulk inserted. The
                                            // parameter table is not guaranteed to be empty after
                                            // the delete step, so existing codes are updated and
                                            // missing ones inserted.
                                            List<AMAMOParameter> _listParameter = DataFromXMLToDB<AMAMOParameter>(_nodeMandant, "AMAALParameter", AALGlobal.AALDatensicherungBereich.Allgemein);

                                            if (_listParameter is not null && _listParameter.Count > 0)
                                            {
                                                // "MADBVE" holds the client database version that
                                                // the backup reads as MandantDBVersion. It is left
                                                // out so the restored database keeps its own version
                                                // value, which the data upgrade after commit relies
                                                // on.
                                                _listParameter = _listParameter.Where(w => w.AMAPACode != "MADBVE").ToList();   //Dafür werden keine Daten eingelesen...
                                                // The filter can leave the list empty, for example
                                                // when MADBVE was the only parameter. Then nothing
                                                // is written and nothing is saved here.
                                                if (_listParameter is not null && _listParameter.Count > 0)
                                                {
                                                    //Vorhandene Daten aktualisieren, fehlende neu erstellen
                                                    foreach (AMAMOParameter _itemParameter in _listParameter)
                                                    {
                                                        // SelectOne looks the parameter up with the restored
                                                        // object as its key.
                                                        AMAMOParameter? _itemParameterVorhanden = GalneLor.Datenbank.AMADBParameter.SelectOne(_ctxMandantDB, _itemParameter);
                                                        if (_itemParameterVorhanden is null)
                                                        {
                                                            GalneLor.Datenbank.AMADBParameter.Insert(_ctxMandantDB, _itemParameter);
                                                        }
                                                        else
                                                        {
                                                            // Update gets the object from the XML, not the row
                                                            // just loaded, so the backup's values replace the
                                                            // stored ones.
                                                            GalneLor.Datenbank.AMADBParameter.Update(_ctxMandantDB, _itemParameter);
                                                        }
                                                    }
                                                    // Saved before the next tables are read, because the
                                                    // comment above notes that saving these global
                                                    // parameters can produce further parameters.
                                                    _ctxMandantDB.SaveChanges(); //Globale Paramter sichern, dadurch ergeben sich andere Parameter, welche ggf von neuen Globalen überschrieben werden
                                                }
                                            }
                                            #endregion
                                            // Progress for parameters is reported after the
                                            // upsert. Most other tables report after reading and
                                            // before inserting.
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAALParameter");

                                            #region Allgemein - MandantEmailAdresse
                                            // An empty list comes back when the backup has no such
                                            // table or no node for this client.
                                            var _listMandantEmailAdresse = DataFromXMLToDB<AMAMOMandantEMailAdresse>(_nodeMandant, "AMAALMandantEMailAdresse", AALGlobal.AALDatensicherungBereich.Allgemein);

                                            //Daten werden immer neu eingefügt...
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAALMandantEMailAdresse");
                                            // These tables were emptied by the general delete
                                            // step, so their rows are inserted without any
                                            // existence check.
                                            GalneLor.Datenbank.AMADBMandantEMailAdresse.InsertList(_ctxMandantDB, _listMandantEmailAdresse);
                                            _ctxMandantDB.SaveChanges();

                                            #endregion

                                            #region Allgemein - MandantEMailVorlage
                                            var _listMandantEMailVorlage = DataFromXMLToDB<AMAMOMandantEMailVorlage>(_nodeMandant, "AMAALMandantEMailVorlage", AALGlobal.AALDatensicherungBereich.Allgemein);

                                            //Daten werden immer neu eingefügt...
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAALMandantEMailVorlage");
                                            GalneLor.Datenbank.AMADBMandantEMailVorlage.InsertList(_ctxMandantDB, _listMandantEMailVorlage);
                                            _ctxMandantDB.SaveChanges();

                                            #endregion

                                            AALGlobalLog.Write(TraceLevel.Info, $"Ende Modulübergreifende-Daten einlesen");
                                            #endregion

                                            #region Modul-Angaben Fibu
                                            //Fibu
                                            if (_infoModulFibuAktiv == true)
                                            {
                                                AALGlobalLog.Write(TraceLevel.Info, $"Start Fibu-Daten einlesen");

                                                #region Fibu Periode

                                                // Periods are inserted before the chart of accounts,
                                                // whose rows carry AMAPEPeriodeID.
                                                List<AMAMOFIPeriode> _listPeriode = DataFromXMLToDB<AMAMOFIPeriode>(_nodeMandant, "AMAFIPeriode", AALGlobal.AALDatensicherungBereich.Fibu);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAFIPeriode");
                                                // Periods are restored in full in both modes. Only
                                                // the chart of accounts is filtered.
                                                GalneLor.Datenbank.AMADBFIPeriode.InsertList(_ctxMandantDB, _listPeriode);
                                                _ctxMandantDB.SaveChanges();
                                                #endregion

                                                #region Fibu Kontoplan
                                                //Kontoplan muss in den Periodenstamm hinzugefügt werde
                                                if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)
                                                {
                                                    // Only the single-client restore filters by period.
                                                    // It uses the periods the info file offered and the
                                                    // user ticked. With no periods in that list, no
                                                    // accounts are restored.
                                                    if (_modulFibu.ListFibuPeriode is not null && _modulFibu.ListFibuPeriode.Count > 0)
                                                    {
                                                        SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAFIKontoplan");
                                                        List<AMAMOFIKontoplan> _listKontoplan = new List<AMAMOFIKontoplan>();

                                                        // All account rows in the backup are read once and
                                                        // then filtered for each ticked period.
                                                        List<AMAMOFIKontoplan> _listKontoplanDB = DataFromXMLToDB<AMAMOFIKontoplan>(_nodeMandant, "AMAFIKontoplan", AALGlobal.AALDatensicherungBereich.Fibu);

                                                        foreach (AALStrukDatensicherungErstellenAuswahlFibuPeriode _itemAuswahlPeriode in _modulFibu.ListFibuPeriode)
                                                        {
                                                            if (_itemAuswahlPeriode.Selektion == true)
                                                            {
                                                                // Matches on the period ID from the info file.
                                                                // Accounts whose period was not ticked are dropped.
                                                                List<AMAMOFIKontoplan> _listKontoplanSearch = new List<AMAMOFIKontoplan>(_listKontoplanDB.Where(w => w.AMAPEPeriodeID == _itemAuswahlPeriode.FIPeriode.AMAPEPeriodeID).ToList());
                                                                // Example: with periods 3 and 5 ticked and 4
                                                                // unticked, only rows with AMAPEPeriodeID 3 or 5 are
                                                                // kept.
                                                                _listKontoplan.AddRange(_listKontoplanSearch);
                                                            }
                                                        }

                                                        GalneLor.Datenbank.AMADBFIKontoplan.InsertList(_ctxMandantDB, _listKontoplan);
                                                    }
                                                }
                                                else if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                                                {
                                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMAFIKontoplan");
                                                    // In multi-client mode every account row in the
                                                    // backup is restored, because the info reader builds
                                                    // no period list for that mode.
                                                    List<AMAMOFIKontoplan> _listKontoplan = DataFromXMLToDB<AMAMOFIKontoplan>(_nodeMandant, "AMAFIKontoplan", AALGlobal.AALDatensicherungBereich.Fibu);

                                                    GalneLor.Datenbank.AMADBFIKontoplan.InsertList(_ctxMandantDB, _listKontoplan);
                                                }
                                                // One save covers whichever Kontoplan branch ran, or
                                                // nothing if neither did.
                                                _ctxMandantDB.SaveChanges();
                                                #endregion
                                            }
                                            else
                                            {
                                                // The ledger is not restored, so progress is
                                                // advanced by its entity count to keep the bar in
                                                // step with a full restore.
                                                _anzahl += AODBToolsCore.GetAnzahlEntitiesMandantDB(AALGlobal.AALModul.Fibu);
                                            }
                                            AALGlobalLog.Write(TraceLevel.Info, $"Ende Fibu-Daten einlesen");
                                            #endregion

                                            #region Modul-Angaben Lohn
                                            //Lohn
                                            if (_infoModulLohnAktiv == true)
                                            {
                                                AALGlobalLog.Write(TraceLevel.Info, $"Start Lohn-Daten einlesen");

                                                // Payroll tables are inserted one at a time, each
                                                // saved before the next. All of them stay inside the
                                                // same transaction.
                                                List<AMAMOLOSprache> _listLOSprache = DataFromXMLToDB<AMAMOLOSprache>(_nodeMandant, "AMALOSprache", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOSprache");
                                                // The last argument is passed as false to most
                                                // InsertList calls. Its meaning is defined in the
                                                // Datenbank helpers.
                                                GalneLor.Datenbank.AMADBLOSprache.InsertList(_ctxMandantDB, _listLOSprache, false);
                                                // Each payroll table is saved right after its
                                                // insert, while the transaction stays open. Nothing
                                                // becomes permanent until the commit further down.
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOFinanzInstitut> _listLOFinanzInstitut = DataFromXMLToDB<AMAMOLOFinanzInstitut>(_nodeMandant, "AMALOFinanzInstitut", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOFinanzInstitut");
                                                GalneLor.Datenbank.AMADBLOFinanzInstitut.InsertList(_ctxMandantDB, _listLOFinanzInstitut, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOFinanzInstitutKonto> _listLOFinanzInstitutKonto = DataFromXMLToDB<AMAMOLOFinanzInstitutKonto>(_nodeMandant, "AMALOFinanzInstitutKonto", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOFinanzInstitutKonto");
                                                GalneLor.Datenbank.AMADBLOFinanzInstitutKonto.InsertList(_ctxMandantDB, _listLOFinanzInstitutKonto, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOFinanzInstitutVertrag> _listLOFinanzInstitutVertrag = DataFromXMLToDB<AMAMOLOFinanzInstitutVertrag>(_nodeMandant, "AMALOFinanzInstitutVertrag", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOFinanzInstitutVertrag");
                                                GalneLor.Datenbank.AMADBLOFinanzInstitutVertrag.InsertList(_ctxMandantDB, _listLOFinanzInstitutVertrag, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOReport> _listLOReport = DataFromXMLToDB<AMAMOLOReport>(_nodeMandant, "AMALOReport", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOAbrechnungsPeriode");
                                                // Reports and third-party accounts are inserted
                                                // without the false argument that the other payroll
                                                // InsertList calls pass.
                                                GalneLor.Datenbank.AMADBLOReport.InsertList(_ctxMandantDB, _listLOReport);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOKalenderjahr> _listAMALOKalenderjahr = DataFromXMLToDB<AMAMOLOKalenderjahr>(_nodeMandant, "AMALOKalenderjahr", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOKalenderjahr");
                                                GalneLor.Datenbank.AMADBLOKalenderjahr.InsertList(_ctxMandantDB, _listAMALOKalenderjahr, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOAbrechnungsPeriode> _listAMALOAbrechnungsPeriode = DataFromXMLToDB<AMAMOLOAbrechnungsPeriode>(_nodeMandant, "AMALOAbrechnungsPeriode", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOAbrechnungsPeriode");
                                                GalneLor.Datenbank.AMADBLOAbrechnungsPeriode.InsertList(_ctxMandantDB, _listAMALOAbrechnungsPeriode, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOKontoplanDritte> _listAMALOKontoplanDritte = DataFromXMLToDB<AMAMOLOKontoplanDritte>(_nodeMandant, "AMALOKontoplanDritte", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOKontoplanDritte");
                                                GalneLor.Datenbank.AMADBLOKontenplanDritte.InsertList(_ctxMandantDB, _listAMALOKontoplanDritte);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOAbteilung> _listAMALOAbteilung = DataFromXMLToDB<AMAMOLOAbteilung>(_nodeMandant, "AMALOAbteilung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOAbteilung");
                                                GalneLor.Datenbank.AMADBLOAbteilung.InsertList(_ctxMandantDB, _listAMALOAbteilung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOGruppe> _listAMALOGruppe = DataFromXMLToDB<AMAMOLOGruppe>(_nodeMandant, "AMALOGruppe", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOGruppe");
                                                GalneLor.Datenbank.AMADBLOGruppe.InsertList(_ctxMandantDB, _listAMALOGruppe, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOUmrechnungsKurs> _listAMALOUmrechnungsKurs = DataFromXMLToDB<AMAMOLOUmrechnungsKurs>(_nodeMandant, "AMALOUmrechnungsKurs", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOUmrechnungsKurs");
                                                GalneLor.Datenbank.AMADBLOUmrechnungsKurs.InsertList(_ctxMandantDB, _listAMALOUmrechnungsKurs, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohnart> _listAMALOLohnart = DataFromXMLToDB<AMAMOLOLohnart>(_nodeMandant, "AMALOLohnart", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohnart");
                                                // Wage types are inserted before their language
                                                // rows, and the language rows are inserted right
                                                // after them.
                                                GalneLor.Datenbank.AMADBLOLohnart.InsertList(_ctxMandantDB, _listAMALOLohnart, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohnartSprache> _listLOLohnartSprache = DataFromXMLToDB<AMAMOLOLohnartSprache>(_nodeMandant, "AMALOLohnartSprache", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohnartSprache");
                                                GalneLor.Datenbank.AMADBLOLohnartSprache.InsertList(_ctxMandantDB, _listLOLohnartSprache, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMandantLohn> _listLOMandantLohn = DataFromXMLToDB<AMAMOLOMandantLohn>(_nodeMandant, "AMALOMandantLohn", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMandantLohn");
                                                // The client's payroll settings are restored here,
                                                // so the row reloaded into GLMandantLohn at the end
                                                // already holds the restored values.
                                                GalneLor.Datenbank.AMADBLOMandantLohn.InsertList(_ctxMandantDB, _listLOMandantLohn, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMandantArbeitsstaette> _listLOMandantArbeitsstaette = DataFromXMLToDB<AMAMOLOMandantArbeitsstaette>(_nodeMandant, "AMALOMandantArbeitsstaette", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMandantArbeitsstaette");
                                                GalneLor.Datenbank.AMADBLOMandantArbeitsstaette.InsertList(_ctxMandantDB, _listLOMandantArbeitsstaette, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMandantArbeitsstaetteDetail> _listLOMandantArbeitsstaetteDetail = DataFromXMLToDB<AMAMOLOMandantArbeitsstaetteDetail>(_nodeMandant, "AMALOMandantArbeitsstaetteDetail", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMandantArbeitsstaetteDetail");
                                                GalneLor.Datenbank.AMADBLOMandantArbeitsstaetteDetail.InsertList(_ctxMandantDB, _listLOMandantArbeitsstaetteDetail, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMandantQST> _listLOMandantQST = DataFromXMLToDB<AMAMOLOMandantQST>(_nodeMandant, "AMALOMandantQST", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMandantQST");
                                                GalneLor.Datenbank.AMADBLOMandantQST.InsertList(_ctxMandantDB, _listLOMandantQST, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMandantVorerfassungLA> _listLOMandantVorerfassungLA = DataFromXMLToDB<AMAMOLOMandantVorerfassungLA>(_nodeMandant, "AMALOMandantVorerfassungLA", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMandantVorerfassungLA");
                                                GalneLor.Datenbank.AMADBLOMandantVorerfassungLA.InsertList(_ctxMandantDB, _listLOMandantVorerfassungLA, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOVersicherung> _listAMALOVersicherung = DataFromXMLToDB<AMAMOLOVersicherung>(_nodeMandant, "AMALOVersicherung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOVersicherung");
                                                GalneLor.Datenbank.AMADBLOVersicherung.InsertList(_ctxMandantDB, _listAMALOVersicherung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOVersicherungDetail> _listLOVersicherungDetail = DataFromXMLToDB<AMAMOLOVersicherungDetail>(_nodeMandant, "AMALOVersicherungDetail", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOVersicherungDetail");
                                                GalneLor.Datenbank.AMADBLOVersicherungDetail.InsertList(_ctxMandantDB, _listLOVersicherungDetail, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOVersicherungDetailBVG> _listLOVersicherungDetailBVG = DataFromXMLToDB<AMAMOLOVersicherungDetailBVG>(_nodeMandant, "AMALOVersicherungDetailBVG", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOVersicherungDetailBVG");
                                                GalneLor.Datenbank.AMADBLOVersicherungDetailBVG.InsertList(_ctxMandantDB, _listLOVersicherungDetailBVG, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOVersicherungFAKAnsatz> _listLOVersicherungFAKAnsatz = DataFromXMLToDB<AMAMOLOVersicherungFAKAnsatz>(_nodeMandant, "AMALOVersicherungFAKAnsatz", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOVersicherungFAKAnsatz");
                                                GalneLor.Datenbank.AMADBLOVersicherungFAKAnsatz.InsertList(_ctxMandantDB, _listLOVersicherungFAKAnsatz, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOBuchungsbeleg> _listAMALOBuchungsbeleg = DataFromXMLToDB<AMAMOLOBuchungsbeleg>(_nodeMandant, "AMALOBuchungsbeleg", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOBuchungsbeleg");
                                                GalneLor.Datenbank.AMADBLOBuchungsbeleg.InsertList(_ctxMandantDB, _listAMALOBuchungsbeleg, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenKopf> _listAMALOLohndatenKopf = DataFromXMLToDB<AMAMOLOLohndatenKopf>(_nodeMandant, "AMALOLohndatenKopf", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenKopf");
                                                // Payroll head rows are inserted before the
                                                // employees and before the booking detail rows in
                                                // this restore order.
                                                GalneLor.Datenbank.AMADBLOLohndatenKopf.InsertList(_ctxMandantDB, _listAMALOLohndatenKopf, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiter> _listAMALOMitarbeiter = DataFromXMLToDB<AMAMOLOMitarbeiter>(_nodeMandant, "AMALOMitarbeiter", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiter");
                                                // The first of the employee-related inserts. Every
                                                // other employee table below comes after it.
                                                GalneLor.Datenbank.AMADBLOMitarbeiter.InsertList(_ctxMandantDB, _listAMALOMitarbeiter, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOBuchungsbelegDetail> _listAMALOBuchungsbelegDetail = DataFromXMLToDB<AMAMOLOBuchungsbelegDetail>(_nodeMandant, "AMALOBuchungsbelegDetail", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOBuchungsbelegDetail");
                                                GalneLor.Datenbank.AMADBLOBuchungsbelegDetail.InsertList(_ctxMandantDB, _listAMALOBuchungsbelegDetail, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOZahlungsAuftrag> _listLOZahlungsAuftrag = DataFromXMLToDB<AMAMOLOZahlungsAuftrag>(_nodeMandant, "AMALOZahlungsAuftrag", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOZahlungsAuftrag");
                                                // Payment orders are inserted after the employees
                                                // and booking details, later than the position in
                                                // which the backup wrote them.
                                                GalneLor.Datenbank.AMADBLOZahlungsAuftrag.InsertList(_ctxMandantDB, _listLOZahlungsAuftrag, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterEinAustritt> _listLOMitarbeiterEinAustritt = DataFromXMLToDB<AMAMOLOMitarbeiterEinAustritt>(_nodeMandant, "AMALOMitarbeiterEinAustritt", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterEinAustritt");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterEinAustritt.InsertList(_ctxMandantDB, _listLOMitarbeiterEinAustritt, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterKind> _listLOMitarbeiterKind = DataFromXMLToDB<AMAMOLOMitarbeiterKind>(_nodeMandant, "AMALOMitarbeiterKind", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterKind");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterKind.InsertList(_ctxMandantDB, _listLOMitarbeiterKind, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterLohnjahr> _listLOMitarbeiterLohnjahr = DataFromXMLToDB<AMAMOLOMitarbeiterLohnjahr>(_nodeMandant, "AMALOMitarbeiterLohnjahr", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterLohnjahr");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterLohnjahr.InsertList(_ctxMandantDB, _listLOMitarbeiterLohnjahr, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterQST> _listLOMitarbeiterQST = DataFromXMLToDB<AMAMOLOMitarbeiterQST>(_nodeMandant, "AMALOMitarbeiterQST", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterQST");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterQST.InsertList(_ctxMandantDB, _listLOMitarbeiterQST, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterQSTKind> _listLOMitarbeiterQSTKind = DataFromXMLToDB<AMAMOLOMitarbeiterQSTKind>(_nodeMandant, "AMALOMitarbeiterQSTKind", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterQSTKind");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterQSTKind.InsertList(_ctxMandantDB, _listLOMitarbeiterQSTKind, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterLA> _listLOMitarbeiterLA = DataFromXMLToDB<AMAMOLOMitarbeiterLA>(_nodeMandant, "AMALOMitarbeiterLA", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterLA");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterLA.InsertList(_ctxMandantDB, _listLOMitarbeiterLA, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterVersicherung> _listLOMitarbeiterVersicherung = DataFromXMLToDB<AMAMOLOMitarbeiterVersicherung>(_nodeMandant, "AMALOMitarbeiterVersicherung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterVersicherung");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterVersicherung.InsertList(_ctxMandantDB, _listLOMitarbeiterVersicherung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterAuszahlung> _listLOMitarbeiterAuszahlung = DataFromXMLToDB<AMAMOLOMitarbeiterAuszahlung>(_nodeMandant, "AMALOMitarbeiterAuszahlung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterAuszahlung");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterAuszahlung.InsertList(_ctxMandantDB, _listLOMitarbeiterAuszahlung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOMitarbeiterVorschuss> _listLOMitarbeiterVorschuss = DataFromXMLToDB<AMAMOLOMitarbeiterVorschuss>(_nodeMandant, "AMALOMitarbeiterVorschuss", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOMitarbeiterVorschuss");
                                                GalneLor.Datenbank.AMADBLOMitarbeiterVorschuss.InsertList(_ctxMandantDB, _listLOMitarbeiterVorschuss, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOZahlungsAuftragStorno> _listLOZahlungsAuftragStorno = DataFromXMLToDB<AMAMOLOZahlungsAuftragStorno>(_nodeMandant, "AMALOZahlungsAuftragStorno", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOZahlungsAuftragStorno");
                                                // The cancellation rows go through
                                                // AMADBLOAuszahlungStorno, the same helper the
                                                // backup used to read them.
                                                GalneLor.Datenbank.AMADBLOAuszahlungStorno.InsertList(_ctxMandantDB, _listLOZahlungsAuftragStorno, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOAufgabe> _listLOAufgabe = DataFromXMLToDB<AMAMOLOAufgabe>(_nodeMandant, "AMALOAufgabe", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOAufgabe");
                                                // Tasks are restored after the advance and
                                                // cancellation tables.
                                                GalneLor.Datenbank.AMADBLOAufgabe.InsertList(_ctxMandantDB, _listLOAufgabe, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOVorerfassungLA> _listLOVorerfassungLA = DataFromXMLToDB<AMAMOLOVorerfassungLA>(_nodeMandant, "AMALOVorerfassungLA", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOVorerfassungLA");
                                                GalneLor.Datenbank.AMADBLOVorerfassungLA.InsertList(_ctxMandantDB, _listLOVorerfassungLA, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenMitarbeiter> _listLOLohndatenMitarbeiter = DataFromXMLToDB<AMAMOLOLohndatenMitarbeiter>(_nodeMandant, "AMALOLohndatenMitarbeiter", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenMitarbeiter");
                                                // The payroll run tables follow the pre-entered wage
                                                // types, starting with the per-employee run rows.
                                                GalneLor.Datenbank.AMADBLOLohndatenMitarbeiter.InsertList(_ctxMandantDB, _listLOLohndatenMitarbeiter, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenMitarbeiterVersicherung> _listLOLohndatenMitarbeiterVersicherung = DataFromXMLToDB<AMAMOLOLohndatenMitarbeiterVersicherung>(_nodeMandant, "AMALOLohndatenMitarbeiterVersicherung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenMitarbeiterVersicherung");
                                                GalneLor.Datenbank.AMADBLOLohndatenMitarbeiterVersicherung.InsertList(_ctxMandantDB, _listLOLohndatenMitarbeiterVersicherung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listLOLohndatenMitarbeiterAuszahlung = DataFromXMLToDB<AMAMOLOLohndatenMitarbeiterAuszahlung>(_nodeMandant, "AMALOLohndatenMitarbeiterAuszahlung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenMitarbeiterAuszahlung");
                                                GalneLor.Datenbank.AMADBLOLohndatenMitarbeiterAuszahlung.InsertList(_ctxMandantDB, _listLOLohndatenMitarbeiterAuszahlung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenVersicherungHL> _listLOLohndatenVersicherungHL = DataFromXMLToDB<AMAMOLOLohndatenVersicherungHL>(_nodeMandant, "AMALOLohndatenVersicherungHL", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenVersicherungHL");
                                                GalneLor.Datenbank.AMADBLOLohndatenVersicherungHL.InsertList(_ctxMandantDB, _listLOLohndatenVersicherungHL, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenLA> _listLOLohndatenLA = DataFromXMLToDB<AMAMOLOLohndatenLA>(_nodeMandant, "AMALOLohndatenLA", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenLA");
                                                GalneLor.Datenbank.AMADBLOLohndatenLA.InsertList(_ctxMandantDB, _listLOLohndatenLA, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenQST> _listLOLohndatenQST = DataFromXMLToDB<AMAMOLOLohndatenQST>(_nodeMandant, "AMALOLohndatenQST", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenQST");
                                                GalneLor.Datenbank.AMADBLOLohndatenQST.InsertList(_ctxMandantDB, _listLOLohndatenQST, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenLAKind> _listLOLohndatenLAKind = DataFromXMLToDB<AMAMOLOLohndatenLAKind>(_nodeMandant, "AMALOLohndatenLAKind", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenLAKind");
                                                GalneLor.Datenbank.AMADBLOLohndatenLAKind.InsertList(_ctxMandantDB, _listLOLohndatenLAKind, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenLAVorschuss> _listLOLohndatenLAVorschuss = DataFromXMLToDB<AMAMOLOLohndatenLAVorschuss>(_nodeMandant, "AMALOLohndatenLAVorschuss", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenLAVorschuss");
                                                GalneLor.Datenbank.AMADBLOLohndatenLAVorschuss.InsertList(_ctxMandantDB, _listLOLohndatenLAVorschuss, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenBasen> _listLOLohndatenBasen = DataFromXMLToDB<AMAMOLOLohndatenBasen>(_nodeMandant, "AMALOLohndatenBasen", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenBasen");
                                                GalneLor.Datenbank.AMADBLOLohndatenBasen.InsertList(_ctxMandantDB, _listLOLohndatenBasen, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenBasenNachAustritt> _listLOLohndatenBasenNachAustritt = DataFromXMLToDB<AMAMOLOLohndatenBasenNachAustritt>(_nodeMandant, "AMALOLohndatenBasenNachAustritt", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenBasenNachAustritt");
                                                GalneLor.Datenbank.AMADBLOLohndatenBasenNachAustritt.InsertList(_ctxMandantDB, _listLOLohndatenBasenNachAustritt, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOLohndatenBasenNachAustrittEroeffnung> _listLOLohndatenBasenNachAustrittEroeffnung = DataFromXMLToDB<AMAMOLOLohndatenBasenNachAustrittEroeffnung>(_nodeMandant, "AMALOLohndatenBasenNachAustrittEroeffnung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOLohndatenBasenNachAustrittEroeffnung");
                                                GalneLor.Datenbank.AMADBLOLohndatenBasenNachAustrittEroeffnung.InsertList(_ctxMandantDB, _listLOLohndatenBasenNachAustrittEroeffnung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOQSTKorrektur> _listLOQSTKorrektur = DataFromXMLToDB<AMAMOLOQSTKorrektur>(_nodeMandant, "AMALOQSTKorrektur", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOQSTKorrektur");
                                                GalneLor.Datenbank.AMADBLOQSTKorrektur.InsertList(_ctxMandantDB, _listLOQSTKorrektur, false);
                                                // Correction detail rows follow their correction
                                                // head rows directly.
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOQSTKorrekturDetail> _listLOQSTKorrekturDetail = DataFromXMLToDB<AMAMOLOQSTKorrekturDetail>(_nodeMandant, "AMALOQSTKorrekturDetail", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOQSTKorrekturDetail");
                                                GalneLor.Datenbank.AMADBLOQSTKorrekturDetail.InsertList(_ctxMandantDB, _listLOQSTKorrekturDetail, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterKonfiguration> _listLOTransmitterKonfiguration = DataFromXMLToDB<AMAMOLOTransmitterKonfiguration>(_nodeMandant, "AMALOTransmitterKonfiguration", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterKonfiguration");
                                                GalneLor.Datenbank.AMADBLOTransmitterKonfiguration.InsertList(_ctxMandantDB, _listLOTransmitterKonfiguration, false);
                                                // The transmitter configuration comes first among
                                                // the transmitter tables, ahead of the job tables.
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobKopf> _listLOTransmitterJobKopf = DataFromXMLToDB<AMAMOLOTransmitterJobKopf>(_nodeMandant, "AMALOTransmitterJobKopf", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobKopf");
                                                GalneLor.Datenbank.AMADBLOTransmitterJobKopf.InsertList(_ctxMandantDB, _listLOTransmitterJobKopf, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobInstitution> _listLOTransmitterJobInstitution = DataFromXMLToDB<AMAMOLOTransmitterJobInstitution>(_nodeMandant, "AMALOTransmitterJobInstitution", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobInstitution");
                                                // Job institution rows are inserted before job
                                                // detail rows, the reverse of the order the backup
                                                // wrote them.
                                                GalneLor.Datenbank.AMADBLOTransmitterJobInstitution.InsertList(_ctxMandantDB, _listLOTransmitterJobInstitution, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobDetail> _listLOTransmitterJobDetail = DataFromXMLToDB<AMAMOLOTransmitterJobDetail>(_nodeMandant, "AMALOTransmitterJobDetail", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobDetail");
                                                GalneLor.Datenbank.AMADBLOTransmitterJobDetail.InsertList(_ctxMandantDB, _listLOTransmitterJobDetail, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobKopfMeldung> _listLOTransmitterJobKopfMeldung = DataFromXMLToDB<AMAMOLOTransmitterJobKopfMeldung>(_nodeMandant, "AMALOTransmitterJobKopfMeldung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobKopfMeldung");
                                                GalneLor.Datenbank.AMADBLOTransmitterJobKopfMeldung.InsertList(_ctxMandantDB, _listLOTransmitterJobKopfMeldung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobInstitutionMeldung> _listLOTransmitterJobInstitutionMeldung = DataFromXMLToDB<AMAMOLOTransmitterJobInstitutionMeldung>(_nodeMandant, "AMALOTransmitterJobInstitutionMeldung", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobInstitutionMeldung");
                                                GalneLor.Datenbank.AMADBLOTransmitterJobInstitutionMeldung.InsertList(_ctxMandantDB, _listLOTransmitterJobInstitutionMeldung, false);
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOTransmitterJobInstQSTResultPers> _listLOTransmitterJobInstQSTResultPers = DataFromXMLToDB<AMAMOLOTransmitterJobInstQSTResultPers>(_nodeMandant, "AMALOTransmitterJobInstQSTResultPers", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOTransmitterJobInstitutionMeldung");
                                                GalneLor.Datenbank.AMADBLOTransmitterJobInstQSTResultPers.InsertList(_ctxMandantDB, _listLOTransmitterJobInstQSTResultPers, false);
                                                // Saves the last transmitter table before
                                                // ValidierungCancel is inserted.
                                                _ctxMandantDB.SaveChanges();

                                                List<AMAMOLOValidierungCancel> _listLOValidierungCancel = DataFromXMLToDB<AMAMOLOValidierungCancel>(_nodeMandant, "AMALOValidierungCancel", AALGlobal.AALDatensicherungBereich.Lohn);
                                                SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"AMALOValidierungCancel");
                                                GalneLor.Datenbank.AMADBLOValidierungCancel.InsertList(_ctxMandantDB, _listLOValidierungCancel, false);
                                                // The last payroll table is saved. The licence
                                                // update below then runs on the same context and the
                                                // same transaction.
                                                _ctxMandantDB.SaveChanges();

                                                // The licence update needs the client number: the
                                                // number from the backup in multi-client mode, the
                                                // currently open client otherwise.
                                                int _nrMandant = 0;

                                                // In multi-client mode the connection was switched
                                                // to the backup's client. Otherwise the open client
                                                // is the target, so its ID is used.
                                                if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                                                {
                                                    _nrMandant = mAuswahlMandant.MandantNr;
                                                }
                                                else
                                                {
                                                    _nrMandant = AALGlobal.GLAktuelleMandantenID;
                                                }

                                                // Runs inside the transaction, so a failure here
                                                // also rolls back the inserted payroll data.
                                                GalneLor.Datenbank.AAPDBLizenzierungLohn.NachfuehrenEinesMandantenNachDatensicherungEinlesen(_ctxMandantDB, _nrMandant);

                                                AALGlobalLog.Write(TraceLevel.Info, $"Ende Lohn-Daten einlesen");
                                            }
                                            else
                                            {
                                                // The skipped payroll tables still count toward
                                                // progress, as for the ledger.
                                                _anzahl += AODBToolsCore.GetAnzahlEntitiesMandantDB(AALGlobal.AALModul.Lohn);
                                            }
                                            #endregion
                                            #endregion

                                            #region Commit Mandanten-Datenbank

                                            // Fixed milestones follow: 90 for commit, 95 after the
                                            // data upgrade, 100 when the client is done.
                                            _anzahl = 90;
                                            // Progress jumps to 90 however far the table steps had
                                            // counted.
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Daten_erfolgreich_gespeichert);
                                            AALGlobalLog.Write(TraceLevel.Info, $"Start Datenbank Commit");
                                            // The client data is committed here. Every step after
                                            // this line runs outside the transaction.
                                            _dbTransaction.Commit();
                                            AALGlobalLog.Write(TraceLevel.Info, $"Ende Datenbank Commit");
                                            #endregion

                                            #region Nachupgrade der Mandanten-Datenbank

                                            // The version comes from the info file's
                                            // Datenbankversion element. The data upgrade starts
                                            // from this version.
                                            int _mandantDBVersion = Convert.ToInt32(mAuswahlMandant.MandantDBVersion);
                                            // A new record carrying only the ID is enough for the
                                            // upgrade call below.
                                            AAPMOMandant _mandantUpgrade = new AAPMOMandant();
                                            if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                                            {
                                                _mandantUpgrade.AAPMAMandantID = mAuswahlMandant.MandantNr;
                                            }

                                            // 10 is the single-client type. The upgrade then
                                            // targets the currently open client. For any other
                                            // type the ID stays at its default unless the
                                            // multi-client branch above set it.
                                            if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == 10)//Mandant
                                            {
                                                _mandantUpgrade.AAPMAMandantID = AALGlobal.GLAktuelleMandantenID;
                                            }

                                            AALGlobalLog.Write(TraceLevel.Info, $"Mandanten-Datenbank, Start Daten Anpassen");
                                            // Adjusts the restored data from the backup's client
                                            // version to the current one. It runs after the
                                            // commit.
                                            AALVersion.Version_DatenupgradeCore(_mandantUpgrade, _mandantDBVersion);
                                            AALGlobalLog.Write(TraceLevel.Info, $"Mandanten-Datenbank, Ende Daten Anpassen");

                                            _anzahl = 95;
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Daten_erfolgreich_gespeichert);
                                            #endregion

                                            #region Applikation - Tabelle Mandant
                                            // Only multi-client restores write the client record
                                            // and memo back into the application database. A
                                            // single-client restore leaves them unchanged.
                                            if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                                            {
                                                #region Abholen
                                                AALGlobalLog.Write(TraceLevel.Info, $"Start Mandanten-Daten einlesen");
                                                // The application database gets its own context and
                                                // is saved without the client transaction, which is
                                                // already committed at this point.
                                                using (AOApplikationContextCore _ctxApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                                                {
                                                    AOApplikationContextCore.CheckDbConnectionOpen(_ctxApplikation);

                                                    bool _mandantExist = false;

                                                    // Existence is checked before the XML is read, so
                                                    // insert or update is decided by the current
                                                    // application database.
                                                    if (GalneLor.Datenbank.AAPDBMandant.SelectOne(_ctxApplikation, new AAPMOMandant()
                                                    {
                                                        AAPMAMandantID = mAuswahlMandant.MandantNr,
                                                    }) is not null)

                                                    {
                                                        _mandantExist = true;
                                                    }

                                                    // The client record is read from the Mandant node
                                                    // itself (empty path). It is written only when
                                                    // exactly one row is present, and it is an update if
                                                    // the client exists, an insert otherwise.
                                                    List<AAPMOMandant> _listAAPMOMandant = DataFromXMLToDB<AAPMOMandant>(_nodeMandant, $"AAPMandant", AALGlobal.AALDatensicherungBereich.Applikation_Mandant);

                                                    AALGlobalLog.Write(TraceLevel.Info, $"Ende Mandanten-Daten einlesen");
                                                    AALGlobalLog.Write(TraceLevel.Info, $"Start Mandanten-Daten in Datenbank speichern");
                                                    // A backup without the AAPMandant table, or with
                                                    // more than one row in it, leaves the application
                                                    // record unchanged.
                                                    if (_listAAPMOMandant is not null && _listAAPMOMandant.Count == 1)
                                                    {
                                                        if (_mandantExist == true)
                                                        {
                                                            GalneLor.Datenbank.AAPDBMandant.Update(_ctxApplikation, _listAAPMOMandant[0]);
                                                        }
                                                        else
                                                        {
                                                            GalneLor.Datenbank.AAPDBMandant.Insert(_ctxApplikation, _listAAPMOMandant[0]);
                                                        }
                                                    }

                                                    // The memo is deleted first and then inserted, so at
                                                    // most one memo exists per client after the restore.
                                                    if (GalneLor.Datenbank.AAPDBMandantMemo.SelectOne(_ctxApplikation, new AAPMOMandantMemo()
                                                    {
                                                        AAPMAMMandantID = mAuswahlMandant.MandantNr,
                                                    }) is not null)
                                                    {
                                                        GalneLor.Datenbank.AAPDBMandantMemo.Loeschen(_ctxApplikation, new AAPMOMandantMemo()
                                                        {
                                                            AAPMAMMandantID = mAuswahlMandant.MandantNr,
                                                        });
                                                    }

                                                    List<AAPMOMandantMemo> _listAAPMOMandantMemo = DataFromXMLToDB<AAPMOMandantMemo>(_nodeMandant, $"AAPMandantMemo", AALGlobal.AALDatensicherungBereich.Applikation_Mandant);
                                                    if (_listAAPMOMandantMemo is not null && _listAAPMOMandantMemo.Count == 1)
                                                    {
                                                        GalneLor.Datenbank.AAPDBMandantMemo.Insert(_ctxApplikation, _listAAPMOMandantMemo[0]);
                                                    }

                                                    // One save writes the client record, the memo delete
                                                    // and the memo insert together.
                                                    _ctxApplikation.SaveChanges();
                                                    AALGlobalLog.Write(TraceLevel.Info, $"Ende Mandanten-Daten in Datenbank speichern");
                                                }
                                                #endregion
                                            }
                                            #endregion

                                            _anzahl = 100;
                                            SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Daten_erfolgreich_gespeichert);

                                            #region Mandanten Globale AALMandantLohn speichern
                                            // Reloads the global payroll settings (ID 1) from the
                                            // restored database so the running application uses
                                            // the restored values.
                                            if (pStrukDatensicherungZurueckHolen.DatenSicherungsArt != (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant || mAuswahlMandant.MandantNr == AALGlobal.GLAktuelleMandantenID)
                                            {
                                                // Reads the global connection string, which in
                                                // multi-client mode still points at the restored
                                                // client and otherwise at the open client.
                                                using (AOMandantLohnContextCore _ctxLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                                {
                                                    AOMandantLohnContextCore.CheckDbConnectionOpen(_ctxLohn);

                                                    AALGlobal.GLMandantLohn = GalneLor.Datenbank.AMADBLOMandantLohn.SelectOneLight(_ctxLohn, new AMAMOLOMandantLohn()
                                                    {
                                                        AMAMLMandantLohnID = 1,
                                                    });
                                                }
                                            }
                                            #endregion
                                        }
                                        catch (Exception ex)
                                        {
                                            // The rollback happens only when the exception came
                                            // before the commit. Either way the error is recorded
                                            // and the loop goes on to the next client.
                                            if (_dbTransaction is not null)
                                            {
                                                AALGlobalLog.Write(TraceLevel.Info, $"Start - Fehler beim Zurückholen der Daten. Rollback (Ursprung wieder herstellen).");
                                                _dbTransaction.Rollback();
                                                AALGlobalLog.Write(TraceLevel.Info, $"Ende - Fehler beim Zurückholen der Daten. Rollback (Ursprung wieder herstellen).");
                                            }

                                            // The error is kept and the loop continues. With
                                            // several clients, the message returned is the one
                                            // from the last client that failed.
                                            _error.Error = true;
                                            _error.Message = ex.GetBaseException().ToString();

                                            AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
                                        }
                                    }
                                }
                                #endregion
                            }
                        }

                        // Restores the connection string that was active before the client loop.
                        GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString = _connectionStringMandant;
                        #endregion
                    }
                    #endregion

                    #region System
                    else
                    {
                        // The system restore reads the system connection string and does not touch
                        // the client connection string.
                        using (AOSystemContextCore _ctxSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            _anzahl = 0;
                            AOSystemContextCore.CheckDbConnectionOpen(_ctxSystem);

                            // One transaction covers emptying the system database and inserting
                            // every reference table, so a failure brings back the previous
                            // content.
                            using (IDbContextTransaction _dbTransaction = _ctxSystem.Database.BeginTransaction())
                            {
                                try
                                {
                                    #region Tabellen Leeren...

                                    #region System-Datenbank-Inhalt löschen
                                    // The system restore uses small steps: 2 for the delete, then
                                    // one per progress call.
                                    _anzahl += 2;
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Datenbankinhalt_ModulLohn_loeschen);
                                    AALGlobalLog.Write(TraceLevel.Info, $"Start System-Datenbank löschen");
                                    // Every system table is emptied before the inserts, so each
                                    // InsertList adds into an empty table.
                                    DBLoeschen.LoeschenSystemDB(_ctxSystem, true);
                                    _ctxSystem.SaveChanges();
                                    AALGlobalLog.Write(TraceLevel.Info, $"Ende System-Datenbank löschen");
                                    #endregion

                                    #endregion

                                    #region Daten einlesen

                                    //Datei laden
                                    XmlDocument _xmlDSatei = new XmlDocument();
                                    if (pStreamSicherungs is not null)
                                    {
                                        pStreamSicherungs.Seek(0, SeekOrigin.Begin);
                                    }

                                    // The stream is rewound and parsed once, because the system
                                    // restore has only one pass.
                                    _xmlDSatei.Load(pStreamSicherungs);

                                    //System raus filtern...
                                    XmlNode? _nodeSystem = _xmlDSatei.SelectSingleNode("/Backup/System");

                                    #region System: Daten einlesen
                                    AALGlobalLog.Write(TraceLevel.Info, $"Start System-Daten einlesen");

                                    // The System area has an empty subpath, so each table element
                                    // is read directly under /Backup/System.
                                    List<ASYMOBankenZusatzInfo> _listASYBankenZusatzInfo = DataFromXMLToDB<ASYMOBankenZusatzInfo>(_nodeSystem, "ASYBankenZuastzInfo", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYBankenZuastzInfo");
                                    GalneLor.Datenbank.ASYDBBankenZusatzInfo.InsertList(_ctxSystem, _listASYBankenZusatzInfo);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYBankenZuastzInfo");
                                    List<ASYMOBCBankenstamm> _listASYBCBankenstamm = DataFromXMLToDB<ASYMOBCBankenstamm>(_nodeSystem, "ASYBCBankenstamm", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYBCBankenstamm");
                                    GalneLor.Datenbank.ASYDBBCBankenstamm.InsertList(_ctxSystem, _listASYBCBankenstamm);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYBCBankenstamm");
                                    List<ASYMOIBANLand> _listASYIBANLand = DataFromXMLToDB<ASYMOIBANLand>(_nodeSystem, "ASYIBANLand", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYIBANLand");
                                    GalneLor.Datenbank.ASYDBIBANLand.InsertList(_ctxSystem, _listASYIBANLand);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYIBANLand");
                                    List<ASYMOKantone> _listASYKantone = DataFromXMLToDB<ASYMOKantone>(_nodeSystem, "ASYKantone", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYKantone");
                                    GalneLor.Datenbank.ASYDBKantone.InsertList(_ctxSystem, _listASYKantone);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYKantone");
                                    List<ASYMOLizenz> _listASYLizenz = DataFromXMLToDB<ASYMOLizenz>(_nodeSystem, "ASYLizenz", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYLizenz");
                                    // Licence rows are replaced like every other system table,
                                    // after LoeschenSystemDB has emptied them.
                                    GalneLor.Datenbank.ASYDBLizenz.InsertList(_ctxSystem, _listASYLizenz);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYLizenz");
                                    List<ASYMOLogo> _listASYLogo = DataFromXMLToDB<ASYMOLogo>(_nodeSystem, "ASYLogo", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYLogo");
                                    GalneLor.Datenbank.ASYDBLogo.InsertList(_ctxSystem, _listASYLogo);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYUmwandlungPlzGemeinde");
                                    List<ASYMOPartner> _listASYPartner = DataFromXMLToDB<ASYMOPartner>(_nodeSystem, "ASYPartner", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPartner");
                                    GalneLor.Datenbank.ASYDBPartner.InsertList(_ctxSystem, _listASYPartner);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPartner");
                                    List<ASYMOPartnerDetail> _listASYPartnerDetail = DataFromXMLToDB<ASYMOPartnerDetail>(_nodeSystem, "ASYPartnerDetail", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPartnerDetail");
                                    GalneLor.Datenbank.ASYDBPartnerDetail.InsertList(_ctxSystem, _listASYPartnerDetail);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPartnerDetail");
                                    List<ASYMOPlz> _listASYPlz = DataFromXMLToDB<ASYMOPlz>(_nodeSystem, "ASYPlz", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPlz");
                                    GalneLor.Datenbank.ASYDBPlz.InsertList(_ctxSystem, _listASYPlz);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYPlz");
                                    List<ASYMOStaaten> _listASYStaaten = DataFromXMLToDB<ASYMOStaaten>(_nodeSystem, "ASYStaaten", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYStaaten");
                                    GalneLor.Datenbank.ASYDBStaaten.InsertList(_ctxSystem, _listASYStaaten);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYStaaten");
                                    List<ASYMOUmwandlungPlzGemeinde> _listASYUmwandlungPlzGemeinde = DataFromXMLToDB<ASYMOUmwandlungPlzGemeinde>(_nodeSystem, "ASYUmwandlungPlzGemeinde", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYUmwandlungPlzGemeinde");
                                    GalneLor.Datenbank.ASYDBUmwandlungPlzGemeinde.InsertList(_ctxSystem, _listASYUmwandlungPlzGemeinde);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYUmwandlungPlzGemeinde");
                                    List<ASYMOVersicherung> _listASYVersicherung = DataFromXMLToDB<ASYMOVersicherung>(_nodeSystem, "ASYVersicherung", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYVersicherung");
                                    GalneLor.Datenbank.ASYDBVersicherung.InsertList(_ctxSystem, _listASYVersicherung);
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYVersicherung");
                                    List<ASYMOWaehrung> _listASYWaehrung = DataFromXMLToDB<ASYMOWaehrung>(_nodeSystem, "ASYWaehrung", AALGlobal.AALDatensicherungBereich.System);
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYWaehrung");
                                    GalneLor.Datenbank.ASYDBWaehrung.InsertList(_ctxSystem, _listASYWaehrung);
                                    // The last system table is saved before the commit.
                                    _ctxSystem.SaveChanges();

                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl += 1, $"ASYWaehrung");
                                    AALGlobalLog.Write(TraceLevel.Info, $"Ende System-Daten einlesen");
                                    #endregion

                                    #endregion

                                    #region Commit System-Datenbank
                                    AALGlobalLog.Write(TraceLevel.Info, $"Start System-Datenbank Commit");
                                    _dbTransaction.Commit();
                                    AALGlobalLog.Write(TraceLevel.Info, $"Ende System-Datenbank Commit");
                                    #endregion
                                    // Fixed progress milestones for the system restore: 29 after
                                    // commit, 32 at the end.
                                    _anzahl = 29;
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Daten_erfolgreich_gespeichert);
                                    #region Nachupgrade der System-Datenbank

                                    // The data upgrade runs only when the info file held a system
                                    // DB version. It starts from that version and runs after the
                                    // commit.
                                    if (!string.IsNullOrEmpty(pStrukDatensicherungZurueckHolen.SystemDatenbankVersion))
                                    {
                                        AALGlobalLog.Write(TraceLevel.Info, $"System-Datenbank, Start Daten Anpassen");
                                        // Convert.ToInt32 turns the version text from the info
                                        // file into the starting version of the upgrade.
                                        // Non-numeric text throws and reaches the catch below.
                                        AALVersion.Version_SystemDB_Datenupgrade(Convert.ToInt32(pStrukDatensicherungZurueckHolen.SystemDatenbankVersion));
                                        AALGlobalLog.Write(TraceLevel.Info, $"System-Datenbank, Ende Daten Anpassen");
                                    }

                                    AALGlobalLog.Write(TraceLevel.Info, $"System-Datenbank, Start Globale-List-Variablen füllen (Plz, Staaten, usw.)");
                                    // Reloads the in-memory lists filled from the system database
                                    // so the application sees the restored data without a restart.
                                    AOUTools.GlobaleSystemListenLesen();
                                    AALGlobalLog.Write(TraceLevel.Info, $"System-Datenbank, Ende Globale-List-Variablen füllen (Plz, Staaten, usw.)");

                                    #endregion

                                    _anzahl = 32;
                                    SetBackgroundWorkerAngaben(pBackgroundWorker, _anzahl, GalneLor.Resources.Resources.AOResource.TXT_Daten_erfolgreich_gespeichert);
                                }
                                catch (Exception ex)
                                {
                                    if (_dbTransaction is not null)
                                    {
                                        AALGlobalLog.Write(TraceLevel.Info, $"Start - Fehler beim Zurückholen der System-Daten. Rollback (Ursprung wieder herstellen).");
                                        _dbTransaction.Rollback();
                                        AALGlobalLog.Write(TraceLevel.Info, $"Ende - Fehler beim Zurückholen der System-Daten. Rollback (Ursprung wieder herstellen).");
                                    }

                                    // A failed system restore sets the error here. No further work
                                    // follows in this branch.
                                    _error.Error = true;
                                    _error.Message = ex.GetBaseException().ToString();

                                    AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
                                }
                            }
                        }
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the per-client or system transaction end up here, and only as
                // an error result.
                _error.Error = true;
                _error.Message = ex.GetBaseException().ToString();

                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
            }
            finally
            {
                // The caller's stream is always closed here, on success or failure. The caller
                // cannot reuse it afterwards.
                if (pStreamSicherungs is not null)
                {
                    pStreamSicherungs.Close();
                }
            }

            // Logged whether or not an error occurred. The returned structure tells the two cases
            // apart.
            AALGlobalLog.Write(TraceLevel.Info, $"Ende Datensicherung zurück holen");
            return _error;
        }


        /// <summary>
        /// Methode zur Übertrag der Daten aus dem XML-Format aufeinen Node 
        /// </summary>
        /// <typeparam name="T">Model-Daten des zu bearbeitenden Datenblockes</typeparam>
        /// <param name="pXMLMandant">XML-Mandant Node</param>
        /// <param name="pTabellenname">Tabellennahme, woher Daten geholt werden wird</param>
        /// <param name="pBereich">Anhand der Bereiche wird es geteilt in Allgemein, Lohn und Fibu.</param>
        /// <returns>Objektliste T</returns>
        public static List<T> DataFromXMLToDB<T>(XmlNode pXMLMandant, string pTabellenname, AALGlobal.AALDatensicherungBereich pBereich) where T : new()
        {
            // Reads the table at "<area path><table>/Row" under the given node, for example
            // "Lohn/AMALOSprache/Row". It returns one new T per row.
            bool _isNil = false;
            // Reused for each element. It holds the full type name of the target property after
            // nullable types are reduced.
            string _propertyTypeNumber = string.Empty;
            // Subpath for the area. It stays empty for an area not listed below.
            string _pfad = string.Empty;
            // Starts empty and is returned as it is when the node is null or the table has no
            // rows.
            List<T> _newElementList = new List<T>();

            try
            {
                // A null node gives an empty list, so a missing client or section restores no rows
                // and does not throw.
                if (pXMLMandant is not null)
                {
                    // Client records and system tables sit directly under their node. The
                    // Allgemein, Fibu and Lohn tables sit in a subfolder of the same name.
                    if (pBereich == AALGlobal.AALDatensicherungBereich.Applikation_Mandant)
                    {
                        // Client records sit directly under the Mandant node, for example
                        // AAPMandant/Row.
                        _pfad = "";
                    }
                    else if (pBereich == AALGlobal.AALDatensicherungBereich.Allgemein)
                    {
                        _pfad = "Allgemein/";
                    }
                    else if (pBereich == AALGlobal.AALDatensicherungBereich.Fibu)
                    {
                        _pfad = "Fibu/";
                    }
                    else if (pBereich == AALGlobal.AALDatensicherungBereich.Lohn)
                    {
                        _pfad = "Lohn/";
                    }
                    else if (pBereich == AALGlobal.AALDatensicherungBereich.System)
                    {
                        _pfad = "";
                    }
                    
                    // Example: the Fibu area with table AMAFIKontoplan selects
                    // Fibu/AMAFIKontoplan/Row under the Mandant node. A missing table element
                    // yields no nodes and no rows.
                    foreach (XmlNode node in pXMLMandant.SelectNodes(_pfad + pTabellenname + "/Row"))
                    {
                        // Each row starts as new T(). Properties without a matching element keep
                        // the defaults set by the constructor.
                        T _newModelObject = new T();

                        // Child elements are read in document order. Their order does not matter,
                        // since each one is matched by name.
                        foreach (XmlNode _xmlNodeListItem in node.ChildNodes)
                        {
                            _isNil = false;

                            // Elements are matched to properties by name. Elements with no
                            // matching property are ignored, so backups from older models with
                            // extra columns still load.
                            PropertyInfo? _propertyInfo = _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString());
                            if (_propertyInfo != null)
                            {
                                //Propertytype
                                _propertyTypeNumber = _propertyInfo.PropertyType.FullName;
                                // Nullable types are reduced to their base type, the same way the
                                // writer does it.
                                if (_propertyInfo.PropertyType.GenericTypeArguments is not null && _propertyInfo.PropertyType.GenericTypeArguments.Count() > 0)
                                {
                                    _propertyTypeNumber = _propertyInfo.PropertyType.GenericTypeArguments[0].FullName;
                                }

                                //Prüfen, ob es ein Nil-Datensatz ist?
                                if (_xmlNodeListItem.Attributes is not null && _xmlNodeListItem.Attributes.Count > 0 && _xmlNodeListItem.Attributes["xsi:nil"].Value == "true")
                                {
                                    _isNil = true;
                                    // The property is set to null explicitly, which replaces any
                                    // non-null default from the constructor.
                                    _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, null, null);
                                }

                                if (!_isNil)
                                {   //Da nicht Nil (leeren Wert enthält), kann der erste Wert aus der XML-Funktion gelesen werden
                                    // Only the types listed below are converted. A property of any
                                    // other type is left at its default.
                                    if (_propertyTypeNumber == "System.Int32")
                                    {
                                        // Convert.ToInt32 throws FormatException on an empty
                                        // string, and the catch below passes that on.
                                        int _xmlNewModelValue = Convert.ToInt32(_xmlNodeListItem.InnerText);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.DateTime")
                                    {
                                        // Parses the dd.MM.yyyy HH:mm:ss text written by
                                        // DataFromDBToXML, using GLDefaultCuture.
                                        DateTime _xmlNewModelValue = Convert.ToDateTime(_xmlNodeListItem.InnerText, AALGlobal.GLDefaultCuture);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.Boolean")
                                    {
                                        // Accepts "True" and "False" in any casing, as written by
                                        // the backup's ToString.
                                        bool _xmlNewModelValue = Convert.ToBoolean(_xmlNodeListItem.InnerText);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.Decimal")
                                    {
                                        decimal _xmlNewModelValue = Convert.ToDecimal(_xmlNodeListItem.InnerText, AALGlobal.GLDefaultCuture);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.Double")
                                    {
                                        double _xmlNewModelValue = Convert.ToDouble(_xmlNodeListItem.InnerText, AALGlobal.GLDefaultCuture);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.Byte[]")
                                    {
                                        // An empty element decodes to an empty byte array. A nil
                                        // element does not reach this line.
                                        byte[] _xmlNewModelValue = Convert.FromBase64String(_xmlNodeListItem.InnerText);
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNewModelValue, null);
                                    }
                                    else if (_propertyTypeNumber == "System.String")
                                    {
                                        // Strings are assigned as they are. An empty element gives
                                        // "", not null.
                                        _newModelObject.GetType().GetProperty(_xmlNodeListItem.Name.ToString()).SetValue(_newModelObject, _xmlNodeListItem.InnerText, null);
                                    }
                                }
                            }
                        }

                        // Every Row yields an object, even when none of its elements matched a
                        // property.
                        _newElementList.Add(_newModelObject);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
                // The exception is rethrown so the restore's catch block rolls back the
                // transaction.
                throw ex;
            }

            return _newElementList;
        }


        /// <summary>
        /// Stream aus der aktuellen Datei einlesen. Dabei entspricht der Datenblock für "pInfoTeilDerSicherung == true" dem Infoblock und andererseits dem Datenblock.
        /// Zuerst den Infoblock einlesen, dann den Datenblock ohne Infoangeben
        /// </summary>
        /// <param name="pZipPfadUndDateiName">Datei, welche eingelesen werden soll</param>
        /// <param name="pDateiNameImZip">Dateiname in einer Datei welche im komprimierten Zustand eingelesen werden soll</param>
        /// <param name="pPassword">Kennwort zur Öffnung der Datei</param>
        /// <param name="pDatensicherungArt">DatensicherungArt, welche man haben wollte</param>
        /// <param name="pInfoTeilDerSicherung">Infoblock oder Datenblock</param>
        /// <returns>AALStrukDatensicherungEntpacken</returns>
        public static AALStrukDatensicherungEntpacken GetStreamFromDatenSicherung(string pZipPfadUndDateiName, string pDateiNameImZip, string pPassword, int pDatensicherungArt, bool pInfoTeilDerSicherung)
        {
            // The result carries the stream, or null, together with an error structure.
            AALStrukDatensicherungEntpacken _xmlStreamReturn = new AALStrukDatensicherungEntpacken();
            // Set by any failed check. It keeps the stream from being returned.
            bool _isError = false;

            try
            {
                // The entry is extracted into memory with the password. A null stream means the
                // file or entry could not be opened, and that is reported as an invalid backup
                // file.
                MemoryStream _xmlStream = AALGlobal.ZipExtractDateiWithPasswordToStream(pZipPfadUndDateiName, pDateiNameImZip, pPassword);
                if (_xmlStream is not null)
                {
                    // Rewound before the info part is parsed.
                    _xmlStream.Seek(0, SeekOrigin.Begin);
                    // In info mode the backup type is checked before anything else is read.
                    if (pInfoTeilDerSicherung)
                    {
                        //Nur Sicherungsart aus dem Infoteil holen
                        AALStrukDatensicherungZurueckHolenInfo? _datasicherungInfo = DatensicherungInfoGetSicherungsArt(_xmlStream);
                        // A type of 0 means no SicherungsArt element was found, and the file is
                        // rejected.
                        if (_datasicherungInfo is not null && _datasicherungInfo.DatenSicherungsArt > 0)
                        {
                            //Kontrolle, ob Mandant-Sicherung mit System-DB-Sicherung (40) vermischt wird
                            if (_datasicherungInfo.DatenSicherungsArt != pDatensicherungArt && (_datasicherungInfo.DatenSicherungsArt == 40 || pDatensicherungArt == 40))
                            {
                                // Example: asking for a system restore (40) with a single-client
                                // backup (10) fails here, and so does the reverse. Type 10 against
                                // type 20 passes.
                                _isError = true;
                                _xmlStreamReturn.StrukError.Error = true;
                                // The message names the type found in the file, using the labels
                                // from GetDatensicherungsartText.
                                string _infoSicherungsArt = GetDatensicherungsartText(_datasicherungInfo.DatenSicherungsArt);
                                _xmlStreamReturn.StrukError.Message = string.Format(GalneLor.Resources.Resources.AOResource.VAL_Datensicherung_SicherungsArt_ungueltig, _infoSicherungsArt);
                            }
                        }
                        else
                        {
                            _isError = true;
                            _xmlStreamReturn.StrukError.Error = true;
                            _xmlStreamReturn.StrukError.Message = GalneLor.Resources.Resources.AOResource.VAL_Datensicherung_Keine_Gueltige_SicherungsDatei;
                        }
                    }
                }
                else
                {
                    _isError = true;
                    _xmlStreamReturn.StrukError.Error = true;
                    _xmlStreamReturn.StrukError.Message = GalneLor.Resources.Resources.AOResource.VAL_Datensicherung_Keine_Gueltige_SicherungsDatei;
                }

                // The stream is handed back only when no check failed, and it is rewound so the
                // caller reads it from the start.
                if (!_isError)
                {
                    if (_xmlStream is not null)
                    {
                        // In info mode, parsing moved the position, so the stream is rewound again
                        // before it is handed back.
                        _xmlStream.Seek(0, SeekOrigin.Begin);
                    }

                    // In data mode the stream is passed on without any check of its content.
                    _xmlStreamReturn.XMLStream = _xmlStream;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one keeps only the exception message and the
                // HResult for the caller.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.Message}");

                _xmlStreamReturn.StrukError.Error = true;
                _xmlStreamReturn.StrukError.Message = ex.Message;
                _xmlStreamReturn.StrukError.HResult = ex.HResult;

                // After an exception, a null stream goes back together with the error.
                _xmlStreamReturn.XMLStream = null;
            }

            return _xmlStreamReturn;
        }

        /// <summary>
        /// Datensicherungs-Informationen aus der aktuellen Datei einlesen
        /// </summary>
        /// <param name="pInfoStream">Generiertes Stream mit der Infodatei</param>
        /// <returns>AALStrukDatensicherungZurueckHolenInfo</returns>
        public static AALStrukDatensicherungZurueckHolenInfo DatensicherungInfoGetSicherungsArt(MemoryStream pInfoStream)
        {
            // Only the backup type is read. All other fields of the result keep their defaults.
            AALStrukDatensicherungZurueckHolenInfo _returnInfo = new AALStrukDatensicherungZurueckHolenInfo();
            XmlDocument _xmlDoc = new XmlDocument();

            //XML-Datei lesen
            if (pInfoStream is not null)
            {
                // Load reads from the stream's current position, which is why the caller rewinds
                // it first.
                _xmlDoc.Load(pInfoStream);

                // Takes the SicherungsArt from the /Info root. If the element is missing, the
                // value stays at its default.
                foreach (XmlNode _node in _xmlDoc.DocumentElement.SelectNodes("/Info"))
                {
                    if (_node.SelectSingleNode("SicherungsArt") is not null)
                    {
                        // Non-numeric text here throws. This method has no catch, so
                        // GetStreamFromDatenSicherung turns the exception into an error result.
                        _returnInfo.DatenSicherungsArt = Convert.ToInt32(_node.SelectSingleNode("SicherungsArt").InnerText);
                    }
                }
            }
            return _returnInfo;
        }

        /// <summary>
        /// Datensicherungs-Informationen aus der aktuellen Datei einlesen
        /// </summary>
        /// <param name="pInfoStream">Generiertes Stream mit der Infodatei</param>
        /// <param name="pDatenSicherungArt">Entsprechend der Aufruf-Stelle (Art) der Datensicherung (Arten gemäss AALEnumDatensicherungArt)</param>
        /// <returns>AALStrukDatensicherungZurueckHolenInfo</returns>
        public static AALStrukDatensicherungZurueckHolenInfo DatensicherungInfoDateiZurueckHolen(MemoryStream pInfoStream, AALStrukDatensicherungErstellen.AALEnumDatensicherungArt pDatenSicherungArt)
        {
            AALStrukDatensicherungZurueckHolenInfo _returnInfo = new AALStrukDatensicherungZurueckHolenInfo();
            XmlDocument _xmlDoc = new XmlDocument();

            //XML-Datei lesen
            if (pInfoStream is not null)
            {
                // The method has no catch block. A parse or conversion error goes straight to the
                // caller.
                _xmlDoc.Load(pInfoStream);
                // Reads every field the info file offers. Missing elements leave the matching
                // properties unset.
                XmlElement? _root = _xmlDoc.DocumentElement;

                //Info-Block
                foreach (XmlNode _node in _xmlDoc.DocumentElement.SelectNodes("/Info"))
                {
                    if (_node.SelectSingleNode("Sicherungsdatum") is not null)
                    {
                        // Parsed with GLDefaultCuture from the dd.MM.yyyy HH:mm:ss text the backup
                        // wrote.
                        _returnInfo.SicherungsDatum = Convert.ToDateTime(_node.SelectSingleNode("Sicherungsdatum").InnerText, AALGlobal.GLDefaultCuture);
                    }
                    if (_node.SelectSingleNode("Programmversion") is not null)
                    {
                        _returnInfo.ProgrammVersion = _node.SelectSingleNode("Programmversion").InnerText;
                    }
                    if (_node.SelectSingleNode("ApplikationDatenbankVersion") is not null)
                    {
                        _returnInfo.ApplikationDatenbankVersion = _node.SelectSingleNode("ApplikationDatenbankVersion").InnerText;
                    }
                    if (_node.SelectSingleNode("SystemDatenbankVersion") is not null)
                    {
                        _returnInfo.SystemDatenbankVersion = _node.SelectSingleNode("SystemDatenbankVersion").InnerText;
                    }
                    if (_node.SelectSingleNode("SicherungsArt") is not null)
                    {
                        _returnInfo.DatenSicherungsArt = Convert.ToInt32(_node.SelectSingleNode("SicherungsArt").InnerText);
                    }

                    #region Mandant
                    //Bei Datensicherung wird es selektiert, wenn nur ein Mandant vorhanden ist...
                    XmlNodeList _listMandant = _root.SelectNodes("/Info/Mandant");
                    // The absolute path does not depend on _node. With the single Info root, the
                    // clients are read once.
                    foreach (XmlNode _nodeMandat in _listMandant)
                    {
                        AALStrukDatensicherungZurueckHolenInfoMandant _itemMandant = new AALStrukDatensicherungZurueckHolenInfoMandant();
                        // A backup with exactly one client is pre-selected. With several clients,
                        // the user must pick them in the dialog.
                        if (_listMandant.Count == 1)
                        {
                            _itemMandant.Selektion = true;
                        }
                        else
                        {
                            _itemMandant.Selektion = false;
                        }
                        if (_nodeMandat.SelectSingleNode("Datenbankversion") is not null)
                        {
                            // Kept as text. The restore converts it with Convert.ToInt32 to get
                            // the starting version of the data upgrade.
                            _itemMandant.MandantDBVersion = _nodeMandat.SelectSingleNode("Datenbankversion").InnerText;
                        }
                        if (_nodeMandat.SelectSingleNode("MandantNr") is not null)
                        {
                            _itemMandant.MandantNr = Convert.ToInt32(_nodeMandat.SelectSingleNode("MandantNr").InnerText);
                        }
                        if (_nodeMandat.SelectSingleNode("Firmenname") is not null)
                        {
                            _itemMandant.MandantFirmenname = _nodeMandat.SelectSingleNode("Firmenname").InnerText;
                            // When a company name is present it becomes the label, and the name
                            // fallback below is skipped.
                            _itemMandant.Bezeichnung = _itemMandant.MandantFirmenname;
                        }
                        if (_nodeMandat.SelectSingleNode("Name") is not null)
                        {
                            _itemMandant.MandantName = _nodeMandat.SelectSingleNode("Name").InnerText;
                        }
                        if (_nodeMandat.SelectSingleNode("Vorname") is not null)
                        {
                            _itemMandant.MandantVorname = _nodeMandat.SelectSingleNode("Vorname").InnerText;
                        }

                        // The label falls back to "Name Vorname" when no company name exists, for
                        // example "Muster Hans".
                        if (string.IsNullOrEmpty(_itemMandant.Bezeichnung))
                        {
                            string _work1 = string.Empty;
                            if (!string.IsNullOrEmpty(_itemMandant.MandantName))
                            {
                                _work1 = _itemMandant.MandantName;
                            }
                            if (!string.IsNullOrEmpty(_itemMandant.MandantVorname))
                            {
                                if (!string.IsNullOrEmpty(_work1))
                                {
                                    _work1 = $"{_work1} {_itemMandant.MandantVorname}";
                                }
                                else
                                {
                                    _work1 = _itemMandant.MandantVorname;
                                }
                            }
                            // Stays empty when neither name part is present.
                            _itemMandant.Bezeichnung = _work1;
                        }

                        if (_nodeMandat.SelectSingleNode("Strasse") is not null)
                        {
                            _itemMandant.MandantStrasse = _nodeMandat.SelectSingleNode("Strasse").InnerText;
                        }
                        if (_nodeMandat.SelectSingleNode("Postfach") is not null)
                        {
                            _itemMandant.MandantPostfach = _nodeMandat.SelectSingleNode("Postfach").InnerText;
                        }
                        if (_nodeMandat.SelectSingleNode("Plz") is not null)
                        {
                            _itemMandant.MandantPlz = _nodeMandat.SelectSingleNode("Plz").InnerText;
                        }
                        if (_nodeMandat.SelectSingleNode("Ort") is not null)
                        {
                            _itemMandant.MandantOrt = _nodeMandat.SelectSingleNode("Ort").InnerText;
                        }

                        string _workPlzOrt = string.Empty;
                        if (!string.IsNullOrEmpty(_itemMandant.MandantPlz))
                        {
                            _workPlzOrt = _itemMandant.MandantPlz;
                        }
                        if (!string.IsNullOrEmpty(_itemMandant.MandantOrt))
                        {
                            if (!string.IsNullOrEmpty(_workPlzOrt))
                            {
                                // Example: Plz "3000" and Ort "Bern" give "3000 - Bern". If only
                                // one of them is present, it stands alone.
                                _workPlzOrt = $"{_workPlzOrt} - {_itemMandant.MandantOrt}";
                            }
                            else
                            {
                                _workPlzOrt = _itemMandant.MandantOrt;
                            }
                        }

                        // Example: number 7, name "Muster Hans", PLZ "8000", town "Bern" gives "7
                        // - Muster Hans, 8000 - Bern". With no PLZ and no town it ends in ", ".
                        _itemMandant.Bezeichnung = $"{_itemMandant.MandantNr} - {_itemMandant.Bezeichnung}, {_workPlzOrt}";

                        //Typ
                        _itemMandant.MandantTyp = 1;
                        if (_nodeMandat.SelectSingleNode("Typ")?.InnerText is not null && !string.IsNullOrEmpty(_nodeMandat.SelectSingleNode("Typ").InnerText))
                        {
                            _itemMandant.MandantTyp = Convert.ToInt32(_nodeMandat.SelectSingleNode("Typ").InnerText);
                        }

                        if (_nodeMandat.SelectSingleNode("Module") is not null)
                        {
                            XmlNode _nodeModule = _nodeMandat.SelectSingleNode("Module");

                            if (_nodeModule.SelectSingleNode("Fibu") is not null)
                            {
                                XmlNode _nodeModulFibu = _nodeModule.SelectSingleNode("Fibu");

                                if (_nodeModulFibu.SelectSingleNode("Gesichert") is not null)
                                {
                                    // Only modules marked "Gesichert" = True are offered for
                                    // restore. Module selection follows the client selection.
                                    if (Convert.ToBoolean(_nodeModulFibu.SelectSingleNode("Gesichert").InnerText))
                                    {
                                        // Modules not marked as backed up get no entry. The
                                        // restore's Find then returns null for them, and they are
                                        // not restored.
                                        AALStrukDatensicherungErstellenAuswahlModul _auswahlitemModule = new AALStrukDatensicherungErstellenAuswahlModul();

                                        _auswahlitemModule.Selektion = _itemMandant.Selektion;
                                        _auswahlitemModule.Bezeichnung = GalneLor.Resources.Resources.AOResource.TXT_Fibu;

                                        _auswahlitemModule.Modul = AALGlobal.AALModul.Fibu;

                                        //Perioden
                                        if (pDatenSicherungArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)
                                        {
                                            // Periods are offered only for a single-client
                                            // restore. In other modes no periods are added, and
                                            // the restore then takes the whole chart of accounts.
                                            foreach (XmlNode _nodePeriode in _nodeModulFibu.SelectNodes("Periode/Row"))
                                            {
                                                AALStrukDatensicherungErstellenAuswahlFibuPeriode _auswahlPeriode = new AALStrukDatensicherungErstellenAuswahlFibuPeriode();

                                                _auswahlPeriode.FIPeriode = new AMAMOFIPeriode();

                                                if (_nodePeriode.SelectSingleNode("PeriodeID") is not null)
                                                {
                                                    _auswahlPeriode.FIPeriode.AMAPEPeriodeID = Convert.ToInt32(_nodePeriode.SelectSingleNode("PeriodeID").InnerText);
                                                }

                                                // A missing Von or Bis leaves the period's date
                                                // unset. The label then shows 01.01.0001.
                                                DateTime _dateVon = new DateTime();
                                                if (_nodePeriode.SelectSingleNode("Von") is not null)
                                                {
                                                    _dateVon = Convert.ToDateTime(_nodePeriode.SelectSingleNode("Von").InnerText, AALGlobal.GLDefaultCuture);
                                                    _auswahlPeriode.FIPeriode.AMAPEDatumVon = _dateVon;
                                                }

                                                DateTime _dateBis = new DateTime();
                                                if (_nodePeriode.SelectSingleNode("Bis") is not null)
                                                {
                                                    _dateBis = Convert.ToDateTime(_nodePeriode.SelectSingleNode("Bis").InnerText, AALGlobal.GLDefaultCuture);
                                                    _auswahlPeriode.FIPeriode.AMAPEDatumBis = _dateBis;
                                                }

                                                // A period starts ticked only when its client is
                                                // pre-selected, which happens when the backup holds
                                                // exactly one client.
                                                _auswahlPeriode.Selektion = _itemMandant.Selektion;
                                                // Example: Von 01.01.2023 and Bis 31.12.2023 give
                                                // the period resource text followed by ": 01.01.2023
                                                // - 31.12.2023".
                                                _auswahlPeriode.Bezeichnung = $"{GalneLor.Resources.Resources.AOResource.TXT_Periode}: {_dateVon.ToString("dd.MM.yyyy")} - {_dateBis.ToString("dd.MM.yyyy")}";


                                                _auswahlitemModule.ListFibuPeriode.Add(_auswahlPeriode);
                                            }
                                        }

                                        _itemMandant.ListModule.Add(_auswahlitemModule);
                                    }
                                }
                            }

                            if (_nodeModule.SelectSingleNode("Lohn") is not null)
                            {
                                XmlNode _nodeModulLohn = _nodeModule.SelectSingleNode("Lohn");
                                if (_nodeModulLohn.SelectSingleNode("Gesichert") is not null)
                                {
                                    if (Convert.ToBoolean(_nodeModulLohn.SelectSingleNode("Gesichert").InnerText))
                                    {
                                        AALStrukDatensicherungErstellenAuswahlModul _auswahlitemModule = new AALStrukDatensicherungErstellenAuswahlModul();

                                        _auswahlitemModule.Selektion = _itemMandant.Selektion;
                                        _auswahlitemModule.Bezeichnung = GalneLor.Resources.Resources.AOResource.TXT_Lohn;
                                        _auswahlitemModule.Modul = AALGlobal.AALModul.Lohn;
                                        // Payroll has no periods. The list is set to null, and the
                                        // restore checks it only for the ledger module.
                                        _auswahlitemModule.ListFibuPeriode = null;

                                        _itemMandant.ListModule.Add(_auswahlitemModule);
                                    }
                                }
                            }
                        }

                        // Every client in the info file is added, whether or not it has modules.
                        _returnInfo.ListAuswahlMandant.Add(_itemMandant);
                    }
                    #endregion
                }
            }
            return _returnInfo;
        }

        /// <summary>
        /// DS - Text für Datensicherungsart
        /// </summary>
        /// <param name="pSicherungsArt">Sicherungsart 10, 20, ...</param>
        /// <returns>Text der DS-Art oder Empty</returns>
        public static string GetDatensicherungsartText(int pSicherungsArt)
        {
            // Unknown types return an empty string.
            string _returnValue = string.Empty;

            // Maps the numeric type to a resource text. The try block only guards the resource
            // lookups.
            try
            {
                if (pSicherungsArt == 10)
                {
                    _returnValue = GalneLor.Resources.Resources.AOResource.TXT_Ein_Mandant;
                }
                else if (pSicherungsArt == 20)
                {
                    _returnValue = GalneLor.Resources.Resources.AOResource.TXT_Mehrere_Mandanten;
                }
                else if (pSicherungsArt == 30)
                {
                    _returnValue = GalneLor.Resources.Resources.AOResource.TXT_Fibu_Datenaustausch_Geschaeftsjahr;
                }
                else if (pSicherungsArt == 40)
                {
                    _returnValue = GalneLor.Resources.Resources.AOResource.TXT_System_Datenbank;
                }
                #region Vorbereitung
                //10 = Mandant
                //20 = Mehrere Mandanten
                //30 = Fibu Datenaustausch
                //40 = SystemDB
                #endregion
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true);
            }

            return _returnValue;
        }

        /// <summary>
        /// Datensicherungs-Informationen aus der aktuellen Datei einlesen in einen String
        /// </summary>
        /// <param name="pDatensicherungInfo">Objekt mit den Datasicherungs-Informationen aus der Sicherungsdatei welche im XML file einegebtet ist</param>
        /// <returns>Generierter String mit den Sicherungsinformationen</returns>
        public static string DatensicherungInfoToString(AALStrukDatensicherungZurueckHolenInfo pDatensicherungInfo)
        {
            // Returned when the info object is null or an exception occurs.
            string _output = string.Empty;
            string _ergebnis = string.Empty;

            try
            {
                // A null info object gives an empty string. Each line is added only when its value
                // is present.
                if (pDatensicherungInfo is not null)
                {
                    if (pDatensicherungInfo.SicherungsDatum.HasValue)
                    {
                        // Tabs align the values after the captions. The date uses the nullable's
                        // ToString, so its format follows the current culture.
                        _ergebnis = $"{GalneLor.Resources.Resources.AOResource.TXT_Sicherungsdatum}\t\t\t{pDatensicherungInfo.SicherungsDatum.ToString()}" + Environment.NewLine;
                    }
                    if (pDatensicherungInfo.ProgrammVersion is not null)
                    {
                        _ergebnis = _ergebnis + $"{GalneLor.Resources.Resources.AOResource.TXT_Programmversion}\t\t\t{pDatensicherungInfo.ProgrammVersion}" + Environment.NewLine;
                    }
                    if (pDatensicherungInfo.ApplikationDatenbankVersion is not null)
                    {
                        _ergebnis = _ergebnis + $"{GalneLor.Resources.Resources.AOResource.TXT_DBApplikation_Version}\t\t\t{pDatensicherungInfo.ApplikationDatenbankVersion}" + Environment.NewLine;
                    }
                    // Type 40 (system database) gets no label here, so the line shows the caption
                    // with an empty value.
                    if (pDatensicherungInfo.DatenSicherungsArt != 0)
                    {
                        string _strDatenSicherungsArt = string.Empty;
                        if (pDatensicherungInfo.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)
                        {
                            _strDatenSicherungsArt = GalneLor.Resources.Resources.AOResource.TXT_Ein_Mandant;
                        }
                        else if (pDatensicherungInfo.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                        {
                            _strDatenSicherungsArt = GalneLor.Resources.Resources.AOResource.TXT_Mehrere_Mandanten;
                        }

                        // This is a separate if rather than an else-if. Since the types are
                        // distinct values, it gives the same result.
                        if (pDatensicherungInfo.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MandantGeschaeftsjahr)
                        {
                            _strDatenSicherungsArt = GalneLor.Resources.Resources.AOResource.TXT_Fibu_Datenaustausch_Geschaeftsjahr;
                        }


                        // The last line has no trailing newline, unlike the lines before it.
                        _ergebnis = _ergebnis + $"{GalneLor.Resources.Resources.AOResource.TXT_Sicherungsart}\t\t\t{_strDatenSicherungsArt}";
                    }

                    _output = _ergebnis;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}");
            }

            return _output;
        }
    }
}
