/*
 * Detail view for a Mandant that moves keyboard focus to one of its input controls whenever a
 * SetFocusEelementUCMandantDetailViewModelMessage arrives with a control name. AOCleanup cleans up
 * the view model and unregisters the messenger.
 */
using System.Windows;
using System.Windows.Controls;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Editors;

namespace GalneLor.BelnoLor.View;

public partial class UCMandantDetailView : IAOCleanup
{
  #region Konstruktoren

  public UCMandantDetailView()
  {
    WeakReferenceMessenger.Default.Register<SetFocusEelementUCMandantDetailViewModelMessage>(this, (r, m) =>
    {
      SetFocusOnElement(m.ControlName);
    });
    InitializeComponent();
  }

  #endregion

  #region Steuerelement-Ereignisse

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
  }

  #endregion

  #region Methoden

  /// <summary>
  /// Maps a control name from the message to the control to focus. Both "textEditNummer" and any
  /// unknown name focus the ID button editor.
  /// </summary>
  private void SetFocusOnElement(string pAction)
  {
    switch (pAction)
    {
      case "textEditNummer":
        buttonEditMandantID.Focus();
        break;
      case "textEditFirmenname":
        textEditFirmenname.Focus();
        break;
      case "textEditName":
        textEditName.Focus();
        break;
      case "stackPanelButtonMandant":
        stackPanelButtonMandant.Focus();
        break;
      default:
        buttonEditMandantID.Focus();
        break;
    }
  }

  /// <summary>
  /// Runs only while a DataContext is set, which must implement IAOCleanup. Clearing it afterwards
  /// turns repeated calls into no-ops.
  /// </summary>
  public void AOCleanup()
  {
    if (DataContext != null)
    {
      ((IAOCleanup)DataContext).AOCleanup();

      WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMandantDetailViewModelMessage>(this);
      WeakReferenceMessenger.Default.UnregisterAll(this);

      DataContext = null;
    }
  }

  #endregion
}
