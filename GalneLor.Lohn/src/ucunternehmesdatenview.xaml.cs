/*
 * Code-behind for a WPF user control with several tabs of company fields and a DevExpress grid of
 * Arbeitsstaetten. Its view model drives it through WeakReferenceMessenger messages: each message
 * is turned into a tab switch plus keyboard focus on a named editor, or into a focused grid row.
 * The grid's column layout is stored as XML in the user's DevExpress configuration folder. The
 * layout is restored when the control is built and saved again in AOCleanup. AOCleanup also passes
 * cleanup on to the DataContext and drops the message registrations.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCUnternehmesdatenView.xaml
    /// </summary>
    public partial class UCUnternehmesdatenView : UserControl, IAOCleanup
    {
        /// <summary>
        /// All three registrations use this control as recipient, so the UnregisterAll call in
        /// AOCleanup removes them together. After the layout restore, the constructor also sets a
        /// static DevExpress flag, which affects every DevExpress grid in the process, not just
        /// this one.
        /// </summary>
        public UCUnternehmesdatenView()
        {
            #region  Messenger
            //SetFocusEelement
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusEelementUCUnternehmensdatenViewMessage>(this,
            (r, m) => { SetFocusOnElement(m.ControlName); });
            //SetFocusedOnGridArbeitsstaetteRow
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridArbeitsstaetteRowUCUnternehmesdatenViewMessage>(this,
            (r, m) => { SetFocusedOnGirdArbeitsstaetteRow(m.Index); });
            //SetFocuseRowArbeitsstaetteRow
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocuseRowArbeitsstaetteRowUCUnternehmesdatenViewMessage>(this,
            (r, m) => { SetFocusedRow(m.Index); });
            #endregion


            // Must run before RestoreFromXML, because the grid field it uses is only assigned by
            // the generated XAML loader.
            InitializeComponent();

            // Applies a previously saved layout, if there is one. Errors are only logged, so a
            // corrupt layout file never stops the control from being built.
            RestoreFromXML();

            //Unlimmited row count
            DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;
        }



        #region Methods

        /// <summary>
        /// Turns a control name sent by the view model into a tab index plus a focus call. The tab
        /// is selected first, so the target editor is on the visible page before focus is
        /// requested. Example: "textEditStvName" selects tab 1 and focuses that editor.
        /// </summary>
        private void SetFocusOnElement(string pAction)
        {
            // A null or unknown name falls through to the default branch. Matching is
            // case-sensitive, so "TextEditName" also lands in default.
            switch (pAction)
            {

                // Tab 0 holds the company's own address fields and the contact-person fields, tab
                // 1 holds the Stv fields and tab 4 holds the Genehmigt fields. These indices must
                // follow the tab order in the XAML.
                case "textEditFirmenname":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditFirmenname);
                    break;
                case "textEditFirmennameZusatz1":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditFirmennameZusatz1);
                    break;
                case "textEditName":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditName);
                    break;
                case "textEditVorname":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditVorname);
                    break;
                case "lookUpEditLand":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(lookUpEditLand);
                    break;
                case "textAuslandPlz":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textAuslandPlz);
                    break;
                case "textAuslandOrt":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textAuslandOrt);
                    break;
                case "lookUpEditPlzOrt":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(lookUpEditPlzOrt);
                    break;
                case "textEditUIDBFS":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditUIDBFS);
                    break;
                case "textEditStvFirmenname":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textEditStvFirmenname);
                    break;
                case "textEditStvFirmennameZusatz1":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textEditStvFirmennameZusatz1);
                    break;
                case "textEditStvName":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textEditStvName);
                    break;
                case "textEditStvVorname":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textEditStvVorname);
                    break;
                case "lookUpEditStvLand":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(lookUpEditStvLand);
                    break;
                case "textStvAuslandPlz":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textStvAuslandPlz);
                    break;
                case "textStvAuslandOrt":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textStvAuslandOrt);
                    break;
                case "lookUpEditStvPlzOrt":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(lookUpEditStvPlzOrt);
                    break;
                case "textEditStvUIDBFS":
                    tabControlUnternehmen.SelectedIndex = 1;
                    AALGlobal.PutFocusOnControl(textEditStvUIDBFS);
                    break;
                // Although it is listed among the other groups, this contact e-mail field sits on
                // tab 0 with the other Kontaktperson editors.
                case "textEditKotaktPersEMail":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditKotaktPersEMail);
                    break;
                // Each Genehmigt pair is a canton lookup followed by a date editor, and all six of
                // these editors live on tab 4.
                case "lookUpEditGenehmigtSpesenreglementKanton":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(lookUpEditGenehmigtSpesenreglementKanton);
                    break;
                case "dateEditGenehmigtSpesenreglementDatum":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(dateEditGenehmigtSpesenreglementDatum);
                    break;
                case "lookUpEditGenehmigtPrivatGeschaeftswagenKanton":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(lookUpEditGenehmigtPrivatGeschaeftswagenKanton);
                    break;
                case "dateEditGenehmigtPrivatGeschaeftswagenDatum":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(dateEditGenehmigtPrivatGeschaeftswagenDatum);
                    break;
                case "lookUpEditGenehmigtMitarbeiterbeteiligungKanton":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(lookUpEditGenehmigtMitarbeiterbeteiligungKanton);
                    break;
                case "dateEditGenehmigtMitarbeiterbeteiligungDatum":
                    tabControlUnternehmen.SelectedIndex = 4;
                    AALGlobal.PutFocusOnControl(dateEditGenehmigtMitarbeiterbeteiligungDatum);
                    break;

                //Kontaktperson
                case "textKotaktPersName":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textKotaktPersName);
                    break;
                case "textKotaktPersVorname":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textKotaktPersVorname);
                    break;
                case "textKotaktPersTelefon":
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textKotaktPersTelefon);
                    break;
                // The fallback is the first company-name field on tab 0, so a focus request never
                // leaves focus undefined.
                default:
                    tabControlUnternehmen.SelectedIndex = 0;
                    AALGlobal.PutFocusOnControl(textEditFirmenname);
                    break;
            }
        }

        /// <summary>
        /// The index goes straight to MoveFocusedRow, so it counts rows as the view shows them, not
        /// as they sit in the source list. A negative value skips the move, but the grid view still
        /// receives focus.
        /// </summary>
        private void SetFocusedOnGirdArbeitsstaetteRow(int row)
        {
            if (row >= 0)
            {
                tableViewArbeitsstaetten.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewArbeitsstaetten);
        }


        /// <summary>
        /// Unlike the method above, this one takes a position in the bound data list and converts
        /// it to a grid row handle. The right row is therefore found even after the user has sorted
        /// or filtered the grid.
        /// </summary>
        private void SetFocusedRow(int ListIndex)
        {
            // When the list index cannot be mapped, the handle is negative and the focused row
            // stays unchanged. The grid is still focused afterwards.
            int rowHandle = gridControlArbeitsstaetten.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
            {
                tableViewArbeitsstaetten.FocusedRowHandle = rowHandle;
            }
            AALGlobal.PutFocusOnControl(tableViewArbeitsstaetten);
        }

        /// <summary>
        /// Methode um die Konfiguation der XML-Datei zu speichern
        /// </summary>
        public void WriteToXML()
        {
            try
            {
                // The folder is created on demand because SaveLayoutToXml does not create missing
                // directories.
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }

                // The path is built by plain string joining with a backslash. RestoreFromXML
                // builds the same path the same way, so any change must be made in both methods.
                gridControlArbeitsstaetten.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOArbeitsstaette);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. A failed save just means the next start
                // uses the previous or default layout.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Methode um die Konfiguration der XML-Datei zu holen
        /// </summary>
        public void RestoreFromXML()
        {
            try
            {
                // On a first run no file exists yet, and the grid keeps the column layout defined
                // in XAML.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOArbeitsstaette))
                {
                    gridControlArbeitsstaetten.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOArbeitsstaette);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// The layout is saved unconditionally, before anything else. The rest only runs while a
        /// DataContext is set, and that DataContext must implement IAOCleanup, or the cast throws.
        /// </summary>
        public void AOCleanup()
        {
            WriteToXML();

            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCUnternehmensdatenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridArbeitsstaetteRowUCUnternehmesdatenViewMessage>(this);

                // Removes every registration held by this recipient, including the row-focus
                // message registered in the constructor.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                // Clearing the DataContext makes a second AOCleanup call skip this block, while
                // the layout is still saved again.
                DataContext = null;
            }
        }


        #region Help Flyout


        /// <summary>
        /// Each help button swaps the flyout's style for a keyed Style from this control's own
        /// Resources. If that key is missing or is not a Style, the `as` cast yields null and the
        /// flyout's style is reset.
        /// </summary>
        private void ButtonHelpUIDUnternhemen_Click(object sender, RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
        }

        /// <summary>
        /// Same style swap as the UID help button; which help text appears depends on the XAML
        /// bindings, not on this handler.
        /// </summary>
        private void ButtonHelpStvUnternhemen_Click(object sender, RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
        }

        /// <summary>
        /// Same style swap for the Ansprechperson help button.
        /// </summary>
        private void ButtonHelpAnsprechperson_Click(object sender, RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
        }


        /// <summary>
        /// Same style swap for the status help button.
        /// </summary>
        private void ButtonHelpStatusAktiv_Click(object sender, RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
        }
        #endregion Help Flyout
        #endregion
    }
}
