/*
 * Decides whether the window may close: with unsaved changes it dims the window, asks whether to
 * continue without saving and cancels the close on No. Once closing proceeds, it tells the view
 * that opened this window to set its opacity back to 100 percent.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient,
        IAOCleanup, IDataErrorInfo
    {
        //Steuert anhand von MDataChanged, dass fenster geschlossen wird oder nicht
        private void OnClose(CancelEventArgs e)
        {
            // Start from "allow close" so only a No answer in the prompt can veto it.
            e.Cancel = false;

            if (MDataChanged)
            {
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);

                if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
                SetOpacity(100);
            }
            // A cancelled close sends no opacity message, so the opening view keeps its current
            // opacity.
            if (e.Cancel == false)
            {
                // Any other StartAufrufAus value sends no message at all.
                if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusMitarbeiterstamm)
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
                }
                else if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusLohnlaufValidierung)
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
                }
            }

        }

        /// <summary>
        /// Set opacity of window to front
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Opacity takes a percentage, converted by the global helper into the value the view
            // binds to.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

    }
}
