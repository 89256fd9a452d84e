/*
 * Shows one Mandant's memo as RTF in a rich edit control, lets the user edit it and writes it back
 * through an insert-or-update call. The constructor that takes an ID loads the existing record, or
 * marks the window as new when none is found, and records the loaded RTF as a baseline. Speichern
 * stores the text, resets the baseline and broadcasts a save message carrying the Mandant ID.
 * Closing compares the editor against the baseline, offers to save, then removes the window from
 * AALWindow's window list.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.AALKlassen;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using System.Windows;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaktionslogik für WIMandantMemoWindow.xaml
    /// </summary>
    public partial class WIMandantMemoWindow : DXWindow
    {
        int MandantID;
        AAPMOMandantMemo MandantMemo;
        /// <summary>
        /// RTF baseline compared with the editor on closing to detect unsaved edits.
        /// </summary>
        string OldBemerkung;
        /// <summary>
        /// True while no record exists, so Speichern builds a new object instead of updating the
        /// loaded one.
        /// </summary>
        bool NeuModus;

        public WIMandantMemoWindow()
        {
            MandantMemo = new AAPMOMandantMemo();

            OldBemerkung = "";

            // The weak reference messenger does not keep this window alive; any received control
            // name ends up focusing the editor.
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusEelementWIMandantMemoWindowMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();

            // Fills the primary screen's working-area height from the top edge.
            Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            Top = 0;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the messenger registration and
        /// InitializeComponent run before richEditControl1 is used.
        /// </summary>
        public WIMandantMemoWindow(int pMandantID) : this()
        {
            AALGlobal.SetMouseCursorToWait();

            MandantID = pMandantID;
            using (var applikationsdbcontext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(applikationsdbcontext);

                // Looks up by Mandant ID only; a null result leaves NeuModus true and the editor
                // empty.
                MandantMemo = AAPDBMandantMemo.SelectOne(applikationsdbcontext,
                                                               new AAPMOMandantMemo()
                                                               {
                                                                   AAPMAMMandantID = MandantID
                                                               });
            }

            NeuModus = true;
            if (MandantMemo != null)
            {
                NeuModus = false;
                richEditControl1.Document.RtfText = MandantMemo.AAPMAMBemerkung;
            }

            // Taken after loading, so closing an untouched memo does not prompt.
            OldBemerkung = richEditControl1.Document.RtfText;

            AALGlobal.SetMouseCursorToNull();
        }

        private void SetFocusOnElement(string pAction)
        {
            if (pAction == "richEditControl1")
            {
                richEditControl1.FocusKeyCodeTextBox();
                return;
            }

            richEditControl1.FocusKeyCodeTextBox();
        }

        private void buttonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            Speichern();
        }
        private void Speichern()
        {
            AALGlobal.SetMouseCursorToWait();

            // After the first save NeuModus is false, so later saves reuse this object and update
            // rather than insert again.
            if (NeuModus == true)
            {
                MandantMemo = new AAPMOMandantMemo();
                MandantMemo.AAPMAMMandantID = MandantID;
            }

            MandantMemo.AAPMAMBemerkung = richEditControl1.Document.RtfText;

            using (var applikationsdbcontext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(applikationsdbcontext);

                AAPDBMandantMemo.InsertOderUpdate(applikationsdbcontext,
                                                      MandantMemo);

                applikationsdbcontext.SaveChanges();
            }

            // Resetting the baseline stops the close prompt from appearing for text that was just
            // saved.
            OldBemerkung = richEditControl1.Document.RtfText;

            NeuModus = false;

            // Listeners receive the Mandant ID so they can refresh that Mandant's data.
            WeakReferenceMessenger.Default.Send(new AOMessage.OnSaveWIMandantMemoWindowMessage(MandantMemo.AAPMAMMandantID));

            AALGlobal.SetMouseCursorToNull();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Prompts only when saving is enabled and the RTF differs from the baseline; answering
            // No still closes without saving, since e is never cancelled.
            if ((buttonSpeichern.IsEnabled == true) && !(OldBemerkung == null) && !(OldBemerkung.Equals(richEditControl1.Document.RtfText) == true))
            {
                //Fenster nach vorne holen
                AALWindow.FensterSuchenUndAktivieren(MandantID, AALWindow.WindowTyp.MandantInterneBemerkung);

                // The address shown is resolved from a Mandant object holding just the ID.
                if (WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                    AOResource.MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Text + "\n\n" +
                    AAPDBMandant.AdresseToString(new AAPMOMandant() { AAPMAMandantID = MandantID }, false, true),
                    AOResource.MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Titel,
                    MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    Speichern();
                }
            }

            // Runs whatever the answer, so the window leaves the list on every close.
            AALWindow.FensterAusListeLoeschen(MandantID, AALWindow.WindowTyp.MandantInterneBemerkung);

            base.OnClosing(e);
        }

        private void buttonAbbruch_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through OnClosing, so cancelling with unsaved edits still asks to save.
            Close();
        }
    }
}
