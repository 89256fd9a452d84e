/*
 * Code-behind for an insurance detail view that carries out focus and positioning requests sent
 * from its view model over WeakReferenceMessenger. The constructor registers one handler per
 * message type, and each handler calls a private method that works on the named XAML controls. For
 * each of the FAKAnsatz, UVG, UVGZ, KTG and BVG grids there are two focus paths: one by visible
 * row index and one by index in the bound list. The view sends a popup anchor point back to the
 * view model, computes a summed unbound UVG column, and routes help-button clicks to view-model
 * commands. AOCleanup ends this cycle by cleaning the view model and removing all registrations.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailView : UserControl, IAOCleanup
    {
        #region Konstruktor
        /// <summary>
        /// Each message type is bound to exactly one handler; the recipient is this view, and the
        /// weak messenger does not keep the view alive through these registrations.
        /// </summary>
        public UCVersicherungDetailView()
        {
            // Registrierung für Messages
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusEelementUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetRelativePointButtonEditVersicherungUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetRelativPointButtonEditVersicherung();
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridFAKAnsatzRowUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdFAKAnsatzRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedRowFAKAnsatz(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridUVGRowUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdUVGRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowUVGUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedRowUVG(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridUVGZRowUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdUVGZRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowUVGZUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedRowUVGZ(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridKTGRowUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdKTGRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowKTGUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedRowKTG(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridBVGRowUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdBVGRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowBVGUCVersicherungDetailViewMessage>(this, (r, m) =>
            {
                SetFocusedRowBVG(m.Index);
            });

            // Komponentinitialisierung
            InitializeComponent();

            // AllowInfiniteGridSize is a static DevExpress setting, so it applies to every grid in
            // the process, not just the grids of this view.
            DataControlBase.AllowInfiniteGridSize = true;
        }
        #endregion

        #region Messages
        #region SetFocusOnElement
        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to buttonAbbruch first, so the chosen control always receives focus
            // coming from another element, even if it already held focus.
            AALGlobal.PutFocusOnControl(this.buttonAbbruch);

            // Any name not matched below, including null, falls through to textName, so textName
            // is the fallback target.
            switch (pAction)
            {
                case "textAusgleichkassenNr":
                    AALGlobal.PutFocusOnControl(this.textAusgleichkassenNr);
                    break;
                case "textFAKAusgleichkassenNr":
                    AALGlobal.PutFocusOnControl(this.textFAKAusgleichkassenNr);
                    break;
                case "textVersichererNr":
                    AALGlobal.PutFocusOnControl(this.textVersichererNr);
                    break;
                case "textName":
                    AALGlobal.PutFocusOnControl(this.textName);
                    break;
                default:
                    AALGlobal.PutFocusOnControl(this.textName);
                    break;
            }
        }
        #endregion

        #region SetFocusedOnGirdFAKAnsatzRow
        /// <summary>
        /// Takes a visible row position in the FAKAnsatz grid; a negative value skips the move, but
        /// focus is still put on the grid.
        /// </summary>
        private void SetFocusedOnGirdFAKAnsatzRow(int row)
        {
            if (row >= 0)
            {
                tableViewFAKAnsatz.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(this.tableViewFAKAnsatz);
        }
        #endregion

        #region SetFocusedRowFAKAnsatz
        /// <summary>
        /// Takes an index into the bound list, which can differ from the visible row once the grid
        /// is sorted or filtered; GetRowHandleByListIndex maps it to the grid's row handle.
        /// </summary>
        private void SetFocusedRowFAKAnsatz(int ListIndex)
        {
            int rowhandle = gridControlFAKTabelle.GetRowHandleByListIndex(ListIndex);
            // A negative handle means no data row was found for that list index, so the current
            // focused row stays as it is while the grid still gets focus.
            if (rowhandle >= 0)
            {
                tableViewFAKAnsatz.FocusedRowHandle = rowhandle;
            }
            AALGlobal.PutFocusOnControl(this.tableViewFAKAnsatz);
        }
        #endregion

            #region SetFocusedOnGirdUVGRow
        /// <summary>
        /// Same pattern as the FAKAnsatz row-position handler, applied to the UVG grid.
        /// </summary>
        private void SetFocusedOnGirdUVGRow(int row)
        {
            if (row >= 0)
            {
                tableViewUVG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(this.tableViewUVG);
        }
        #endregion

        #region SetFocusedRowUVG
        /// <summary>
        /// Same list-index mapping as the FAKAnsatz version, using gridControlUVG and tableViewUVG.
        /// </summary>
        private void SetFocusedRowUVG(int ListIndex)
        {
            int rowhandle = gridControlUVG.GetRowHandleByListIndex(ListIndex);
            if (rowhandle >= 0)
            {
                tableViewUVG.FocusedRowHandle = rowhandle;
            }
            AALGlobal.PutFocusOnControl(this.tableViewUVG);
        }
        #endregion

        #region SetFocusedOnGirdUVGZRow
        /// <summary>
        /// Row-position focus for the UVGZ grid; negative rows only focus the grid.
        /// </summary>
        private void SetFocusedOnGirdUVGZRow(int row)
        {
            if (row >= 0)
            {
                tableViewUVGZ.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(this.tableViewUVGZ);
        }
        #endregion

        #region SetFocusedRowUVGZ
        /// <summary>
        /// List-index focus for the UVGZ grid through gridControlUVGZ.
        /// </summary>
        private void SetFocusedRowUVGZ(int ListIndex)
        {
            int rowhandle = gridControlUVGZ.GetRowHandleByListIndex(ListIndex);
            if (rowhandle >= 0)
            {
                tableViewUVGZ.FocusedRowHandle = rowhandle;
            }
            AALGlobal.PutFocusOnControl(this.tableViewUVGZ);
        }
        #endregion

        #region SetFocusedOnGirdKTGRow
        /// <summary>
        /// Row-position focus for the KTG grid; negative rows only focus the grid.
        /// </summary>
        private void SetFocusedOnGirdKTGRow(int row)
        {
            if (row >= 0)
            {
                tableViewKTG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(this.tableViewKTG);
        }
        #endregion

        #region SetFocusedRowKTG
        /// <summary>
        /// List-index focus for the KTG grid through gridControlKTG.
        /// </summary>
        private void SetFocusedRowKTG(int ListIndex)
        {
            int rowhandle = gridControlKTG.GetRowHandleByListIndex(ListIndex);
            if (rowhandle >= 0)
            {
                tableViewKTG.FocusedRowHandle = rowhandle;
            }
            AALGlobal.PutFocusOnControl(this.tableViewKTG);
        }
        #endregion

        #region SetFocusedOnGirdBVGRow
        /// <summary>
        /// Row-position focus for the BVG grid; negative rows only focus the grid.
        /// </summary>
        private void SetFocusedOnGirdBVGRow(int row)
        {
            if (row >= 0)
            {
                tableViewBVG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(this.tableViewBVG);
        }
        #endregion

        #region SetFocusedRowBVG
        /// <summary>
        /// List-index focus for the BVG grid through gridControlBVG.
        /// </summary>
        private void SetFocusedRowBVG(int ListIndex)
        {
            int rowhandle = gridControlBVG.GetRowHandleByListIndex(ListIndex);
            if (rowhandle >= 0)
            {
                tableViewBVG.FocusedRowHandle = rowhandle;
            }
            AALGlobal.PutFocusOnControl(this.tableViewBVG);
        }
        #endregion

        #region SetRelativPointButtonEditVersicherung
        /// <summary>
        /// Answers the view model's position request by sending the computed point back in a
        /// separate message, so the view model never touches the controls itself.
        /// </summary>
        private void SetRelativPointButtonEditVersicherung()
        {
            Point point = GetRelativPointButtonEditVersicherung();
            //Positon an ViewModel schicken für das PopUp Control
            WeakReferenceMessenger.Default.Send(new AOMessage.SetPositionVersicherungFieldUCVersicherungDetailViewModelMessage(point));
        }
        #endregion

        #region GetRelativPointButtonEditVersicherung
        //Relativer Punkt auf dem Window im ButtonEdit untendraufzeigen
        private Point GetRelativPointButtonEditVersicherung()
        {
            // If none of the three fields is visible, the returned point stays at (0,0).
            Point point = new Point();

            if (textAusgleichkassenNr.IsVisible)
            {
                // TranslatePoint converts the field's top-left corner into main-window
                // coordinates, because the popup is positioned relative to the window, not to this
                // control.
                point = textAusgleichkassenNr.TranslatePoint(new Point(0, 0), (UIElement)Application.Current.MainWindow);
                // Moves the point just below the field with a 5-unit gap; for example, a field at
                // (120, 40) with ActualHeight 22 yields (120, 67).
                point.Y = point.Y + textAusgleichkassenNr.ActualHeight + 5;
            }

            if (textFAKAusgleichkassenNr.IsVisible)
            {
                point = textFAKAusgleichkassenNr.TranslatePoint(new Point(0, 0), (UIElement)Application.Current.MainWindow);
                point.Y = point.Y + textFAKAusgleichkassenNr.ActualHeight + 5;
            }

            // The checks run in order and each visible field overwrites the point, so if several
            // are visible the last one, textVersichererNr, decides the position.
            if (textVersichererNr.IsVisible)
            {
                point = textVersichererNr.TranslatePoint(new Point(0, 0), (UIElement)Application.Current.MainWindow);
                point.Y = point.Y + textVersichererNr.ActualHeight + 5;
            }

            return point;
        }
        #endregion
        #endregion

        #region Schließen von View
        /// <summary>
        /// Runs only while a DataContext is set; the DataContext must implement IAOCleanup, since
        /// it is cast directly, and its cleanup runs before the view drops its own registrations.
        /// </summary>
        public void AOCleanup()
        {
            if (this.DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusEelementUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetRelativePointButtonEditVersicherungUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridFAKAnsatzRowUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUVGRowUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUVGUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUVGZRowUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUVGZUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridKTGRowUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowKTGUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridBVGRowUCVersicherungDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowBVGUCVersicherungDetailViewMessage>(this);
                // UnregisterAll removes any remaining registrations of this view, including those
                // not listed above.
                WeakReferenceMessenger.Default.UnregisterAll(this);

                // Clearing the DataContext makes a second AOCleanup call do nothing.
                this.DataContext = null;
            }
        }
        #endregion

        /// <summary>
        /// Supplies the value of an unbound UVG column as the sum of the employee and employer NBUV
        /// rates; only reads are handled, so edits to that column are not written back.
        /// </summary>
        private void gridControlUVG_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // Convert.ToDecimal turns a null field value into 0; for example, AN 0.5 and AG
                // 0.7 give 1.2, and AN null with AG 0.7 gives 0.7.
                decimal NBUVAnsatzAN = Convert.ToDecimal(e.GetListSourceFieldValue("AMAVEDUVGNBUVAnsatzAN"));
                decimal NBUVAnsatzAG= Convert.ToDecimal(e.GetListSourceFieldValue("AMAVEDUVGNBUVAnsatzAG"));
                e.Value = NBUVAnsatzAN + NBUVAnsatzAG;
            }
        }

        /// <summary>
        /// Every help button first sets the shared help flyout to the right-side style, then runs
        /// its own view-model command with the click arguments.
        /// </summary>
        private void buttonHelpVersicherNr_Click(object sender, RoutedEventArgs e)
        {
            // If the style key is missing, the as-cast sets the style to null; if the DataContext
            // is not a UCVersicherungDetailViewModel, the command call is skipped.
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailViewModel)?.HelpClickVersichererNRCommand.Execute(e);
        }

        /// <summary>
        /// Same flyout setup as the other help buttons, running HelpClickMitgliederNrCommand.
        /// </summary>
        private void buttonHelpMitgliederNr_Click(object sender, RoutedEventArgs e)
        {
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailViewModel)?.HelpClickMitgliederNrCommand.Execute(e);
        }

        /// <summary>
        /// Same flyout setup as the other help buttons, running HelpClickSubNrCommand.
        /// </summary>
        private void buttonHelpSubNr_Click(object sender, RoutedEventArgs e)
        {
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailViewModel)?.HelpClickSubNrCommand.Execute(e);
        }

        /// <summary>
        /// Same flyout setup as the other help buttons, running HelpClickVertragsNrCommand.
        /// </summary>
        private void buttonHelpVertragsNr_Click(object sender, RoutedEventArgs e)
        {
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailViewModel)?.HelpClickVertragsNrCommand.Execute(e);
        }

        /// <summary>
        /// Same flyout setup as the other help buttons, running HelpClickBuchungskreisCommand.
        /// </summary>
        private void buttonHelpBuchungskreis_Click(object sender, RoutedEventArgs e)
        {
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailViewModel)?.HelpClickBuchungskreisCommand.Execute(e);
        }
    }
}
