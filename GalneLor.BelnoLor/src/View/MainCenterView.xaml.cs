/*
 * Main application window that restores and saves its size, position and state in an XML file and
 * guards application shutdown. Loading restores the window from the file, sends a load message and
 * makes this window the application's main window. Closing goes through several checks in order:
 * unsaved data, a confirmation prompt, and a cancel callback from the view model. Only then does
 * it close the other windows, save settings and configuration, and end the log. The close message
 * registered in the constructor sets a flag that skips the confirmation prompt when shutdown
 * starts from the center view.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Properties;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.BelnoLor.View;

public partial class MainCenterView : IAOCleanup
{
  #region Membervariablen

  /// <summary>
  /// Set by CloseCallback during OnClosing. When true after the view-model notification, the close
  /// is cancelled.
  /// </summary>
  private bool mAbbruchClose;
  /// <summary>
  /// Set true when shutdown is requested through OnClosingUCMainCenterViewMessage, so OnClosing
  /// does not ask for confirmation.
  /// </summary>
  private bool mApplikationBeendenAusCenter;

  #endregion

  #region Konstruktoren

  public MainCenterView()
  {
    InitializeComponent();
    // Binds the numeric keypad Divide key in every TableView to ApplicationCommands.NotACommand,
    // which WPF ignores, so that key triggers no command there.
    CommandManager.RegisterClassInputBinding(typeof(TableView), new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Divide)));

    WeakReferenceMessenger.Default.Register<OnClosingUCMainCenterViewMessage>(this, (r, m) =>
    {
      OnClosingFromCenter(m.Closing);
    });
  }

  private void OnTargetUpdated(object sender, DataTransferEventArgs args)
  {
  }

  #endregion

  #region Steuerelement-Ereignisse

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    // Reset on each load so a shutdown request from an earlier session does not skip the prompt.
    mApplikationBeendenAusCenter = false;
    RestoreFromXML();

    AALGlobal.GLCloseInitialisierungsWizard = true;
    var message = WeakReferenceMessenger.Default.Send<OnApplicationLoadUCCenterViewMessage>();
    
    // Later message boxes use Application.Current.MainWindow as owner, so this window must be set
    // as main window here.
    Application.Current.MainWindow = this;
    Activate();
  }

  /// <summary>
  /// Passed as the callback of the close notification. A true result from the recipient sets the
  /// cancel flag that OnClosing reads right after sending.
  /// </summary>
  private void CloseCallback(bool pResult)
  {
    mAbbruchClose = false;
    if (pResult)
      mAbbruchClose = true;
  }

  private void OnClosingFromCenter(bool pAction)
  {
    mApplikationBeendenAusCenter = pAction;
  }

  protected override void OnClosing(CancelEventArgs e)
  {
    mAbbruchClose = false;
    // Unsaved data always blocks closing, whichever path started it; the user only gets a warning
    // with no option to continue.
    if (AALGlobal.GLDatenGeaendert)
    {
      e.Cancel = true;
      WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_ApplikationSchliessen_Text, AOResource.MSG_Box_ApplikationSchliessen_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
      return;
    }

    if (!mApplikationBeendenAusCenter)
    {
      if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Applikation_Beenden, AOResource.MSG_Box_ApplikationSchliessen_Titel,
            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
      {
        e.Cancel = true;
        return;
      }
    }

    var message = WeakReferenceMessenger.Default.Send<OnApplicationCloseUCCenterViewMessage>();

    var message1 = WeakReferenceMessenger.Default.Send(new AONotificationMessageAction("UCMainModuleViewModelOnCloseApplication", CloseCallback));
    // Read right after the send, so it only cancels the close if the recipient calls CloseCallback
    // during Send.
    if (mAbbruchClose)
    {
      e.Cancel = true;
      return;
    }

    CloseAllWindows();

    Settings.Default.Save();
    AOUKonfigurationsDateien.SetBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen);

    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AALGlobal.GetLogEintragMitVersion(AOResource.TRC_Applikation_Ende));
    AALGlobalLog.ListenerFlush();
    AALGlobalLog.ListenerClose();
    
    // Runs last so the window XML is written and the view model is cleaned up only once the close
    // can no longer be cancelled.
    AOCleanup();

    base.OnClosing(e);
  }

  private void CloseAllWindows()
  {
    // Walks backwards so closing windows does not shift the indexes still to visit; the window at
    // index 0 is left open.
    for (var i = Application.Current.Windows.Count - 1; i > 0; i--)
    {
      Application.Current.Windows[i].Close();
    }
  }

  private static void RunTypeInitializers(System.Reflection.Assembly a)
  {
    foreach (Type t in a.GetExportedTypes())
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
    }
  }

  #endregion

  #region Methoden

  private void WriteToXML()
  {
    try
    {
      if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
      {
        System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
      }

      // When maximized, Top and Left are stored as 0 rather than the current values.
      if (WindowState == WindowState.Maximized)
      {
        Top = 0;
        Left = 0;
      }

      var writer = System.Xml.XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlCEMainCenter);

      writer.WriteStartElement("DXWindow");
      this.WritePropertyToXML(writer, TopProperty, "Top");
      this.WritePropertyToXML(writer, LeftProperty, "Left");
      this.WritePropertyToXML(writer, WidthProperty, "Width");
      this.WritePropertyToXML(writer, HeightProperty, "Height");
      this.WritePropertyToXML(writer, WindowStateProperty, "WindowState");
      writer.Close();
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.Message);
    }
  }

  private void RestoreFromXML()
  {
    // Without a saved file the window opens centred at its default size.
    if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlCEMainCenter))
    {
      try
      {
        var reader = System.Xml.XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlCEMainCenter);
        while (reader.Read())
        {
          if (reader.Name == "DXWindow")
          {
            Top = Convert.ToDouble(reader.GetAttribute("Top"));
            Left = Convert.ToDouble(reader.GetAttribute("Left"));
            Width = Convert.ToDouble(reader.GetAttribute("Width"));
            Height = Convert.ToDouble(reader.GetAttribute("Height"));

            // The stored Top and Left are replaced by the values AOUTools.CheckFensterPositionen
            // returns.
            var fensterPositionen = AOUTools.CheckFensterPositionen(Top, Left);
            Top = fensterPositionen.Top;
            Left = fensterPositionen.Left;

            var state = reader.GetAttribute("WindowState");
            if (!string.IsNullOrEmpty(state))
            {
              if (state == "Maximized") WindowState = WindowState.Maximized;
              // A saved minimized state reopens as a normal 1200 by 800 window instead of starting
              // minimized.
              if (state == "Minimized")
              {
                WindowState = WindowState.Normal;
                Width = 1200;
                Height = 800;
              }
            }
          }
        }
        reader.Close();
      }
      catch (Exception e)
      {
        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.Message);
      }
    }
    else
    {
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }
  }

  /// <summary>
  /// Window geometry is written on every call. The view model cleanup and unregistering run only
  /// while a DataContext is set, and the DataContext must implement IAOCleanup.
  /// </summary>
  public void AOCleanup()
  {
    WriteToXML();

    if (DataContext != null)
    {
      ((IAOCleanup)DataContext).AOCleanup();

      // Messenger abmelden
      WeakReferenceMessenger.Default.Unregister<OnClosingUCMainCenterViewMessage>(this);
      WeakReferenceMessenger.Default.UnregisterAll(this);

      // Clearing the DataContext makes a second call skip the view-model cleanup and
      // unregistering.
      DataContext = null;
    }
  }

  #endregion
}
