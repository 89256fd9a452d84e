namespace GalneLor.Lohn;

using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

public partial class WILohnverarbeitungErstellungView : IAOCleanup
{
  public WILohnverarbeitungErstellungView()
  {
    // Registrations run before InitializeComponent, but the handlers only look up named grid
    // elements when a message arrives. The view is the recipient key that AOCleanup later
    // unregisters by.
    WeakReferenceMessenger.Default.Register<CloseWILohnverarbeitungErstellungViewMessage>((object)this, (r, m) => this.CloseExecute(m.Action));
    WeakReferenceMessenger.Default.Register<SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>((object)this, (r, m) => this.SetFocusedRowLohnNachAustritt(m.Index));
    WeakReferenceMessenger.Default.Register<SetFocusedRowUCLohndatenViewWizardMessage>((object)this, (r, m) => this.SetFocusedLohndaten(m.Index));
    this.InitializeComponent();
    // The view model builds its pages on Loaded (LoadedCommand, attached first); the wizard then
    // opens on the first page.
    this.Loaded += (s, e) =>
    {
      // Only fills an empty selection from a non-empty page list, so a page the view model already
      // chose during its own load handling is kept.
      if (this.ViewModel != null && this.ViewModel.SelectedItem == null && this.ViewModel.ListeWizardSeiten?.Count > 0)
        this.ViewModel.SelectedItem = this.ViewModel.ListeWizardSeiten[0];
    };
  }

  /// <summary>
  /// Null when the DataContext is unset or of another type, so every caller checks it or uses the
  /// null-conditional operator.
  /// </summary>
  private WILohnverarbeitungErstellungViewModel ViewModel => this.DataContext as WILohnverarbeitungErstellungViewModel;

  // Next, back and finish ask the view model first: it may cancel the move or pick another page
  // itself (then it cancels the default step to the neighbouring page).
  private void Blaettern(int pRichtung)
  {
    WILohnverarbeitungErstellungViewModel lViewModel = this.ViewModel;
    if (lViewModel == null || lViewModel.ListeWizardSeiten == null)
      return;
    // IndexOf gives -1 when SelectedItem is not in the list. Stepping forward then gives 0, the
    // first page, while stepping back gives -2 and is ignored. Moves past either end do nothing,
    // so navigation never wraps.
    int lIndex = lViewModel.ListeWizardSeiten.IndexOf(lViewModel.SelectedItem) + pRichtung;
    if (lIndex >= 0 && lIndex < lViewModel.ListeWizardSeiten.Count)
      lViewModel.SelectedItem = lViewModel.ListeWizardSeiten[lIndex];
  }

  private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
  {
    // The command receives this same args instance and can set Cancel on it. With no view model,
    // Cancel stays false, and Blaettern then returns at its own null check.
    System.ComponentModel.CancelEventArgs lArgs = new System.ComponentModel.CancelEventArgs();
    this.ViewModel?.WeiterCommand.Execute(lArgs);
    if (!lArgs.Cancel)
      this.Blaettern(1);
  }

  private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
  {
    System.ComponentModel.CancelEventArgs lArgs = new System.ComponentModel.CancelEventArgs();
    this.ViewModel?.ZurueckCommand.Execute(lArgs);
    if (!lArgs.Cancel)
      this.Blaettern(-1);
  }

  private void ButtonBeenden_Click(object sender, RoutedEventArgs e)
  {
    // The args' Cancel flag is not read here; Close follows the command in every case.
    this.ViewModel?.BeendenCommand.Execute(new System.ComponentModel.CancelEventArgs());
    this.Close();
  }

  /// <summary>
  /// The close action carried by the message is not used; every such message closes the window.
  /// </summary>
  private void CloseExecute(MessageEnumCloseAction pAction) => this.Close();

  private void RefreshRowLohnNachAustritt(string pAction)
  {
    GridControl gridControl = LayoutHelper.FindElementByName((FrameworkElement)this, "gridControlMitarbeiterBasen") as GridControl;
    // Commits the pending cell edit before redrawing the focused row, so the refresh shows the
    // edited value.
    gridControl.View.CommitEditing(true, false);
    gridControl.RefreshRow(gridControl.View.FocusedRowHandle);
  }

  private void SetFocusedOnGirdRowLohnNachAustritt(int row)
  {
    TableView tableView = LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewMitarbeiterBasen") as TableView;
    // A negative row skips the move but still gives keyboard focus to the table view.
    if (row >= 0)
      tableView.MoveFocusedRow(row);
    AALGlobal.PutFocusOnControl((Control)tableView);
  }

  private void SetFocusedRowLohnNachAustritt(int ListIndex)
  {
    GridControl gridControl = LayoutHelper.FindElementByName((FrameworkElement)this, "gridControlMitarbeiterBasen") as GridControl;
    TableView tableView = LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewMitarbeiterBasen") as TableView;
    // Translates a position in the bound source list into a grid row handle, since sorting or
    // grouping can change the displayed order. A negative handle leaves the focused row as it was.
    int rowHandleByListIndex = gridControl.GetRowHandleByListIndex(ListIndex);
    if (rowHandleByListIndex >= 0)
      tableView.FocusedRowHandle = rowHandleByListIndex;
    AALGlobal.PutFocusOnControl((Control)tableView);
  }

  private void SetFocusedLohndaten(int ListIndex)
  {
    GridControl gridControl = LayoutHelper.FindElementByName((FrameworkElement)this, "gridControlLohndaten") as GridControl;
    TableView tableView = LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewLohndaten") as TableView;
    // Same translation as for the employee grid, applied to the Lohndaten grid and its table view.
    int rowHandleByListIndex = gridControl.GetRowHandleByListIndex(ListIndex);
    if (rowHandleByListIndex >= 0)
      tableView.FocusedRowHandle = rowHandleByListIndex;
    AALGlobal.PutFocusOnControl((Control)tableView);
  }

  private void tableViewOffeneVorschuesse_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
  {
    if (!(sender is TableView tableView))
      return;
    // Double-clicking a master row toggles its detail rows: collapsed rows expand and expanded
    // rows collapse.
    if (!tableView.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle))
      tableView.Grid.ExpandMasterRow(e.HitInfo.RowHandle);
    else
      tableView.Grid.CollapseMasterRow(e.HitInfo.RowHandle);
  }

  private void OnColumnsGenerated(object sender, RoutedEventArgs e)
  {
    if (sender is not GridControl gridControl)
      return;
    // Columns are matched by FieldName. Any field not named in the chain falls through to the last
    // branch and is formatted as a right-aligned amount.
    foreach (GridColumn column in (ICollection<GridColumn>)gridControl.Columns)
    {
      if (column.FieldName == "MitarbeiterID")
        column.Visible = false;
      else if (column.FieldName == "Personalnummer")
      {
        column.Header = (object)AOResource.TXT_Personalnummer;
        column.Fixed = FixedStyle.Left;
        column.Width = new GridColumnWidth(50.0);
      }
      else if (column.FieldName == "Name")
      {
        column.Header = (object)AOResource.TXT_Name;
        column.Fixed = FixedStyle.Left;
      }
      else if (column.FieldName == "Vorname")
      {
        column.Header = (object)AOResource.TXT_Vorname;
        column.Fixed = FixedStyle.Left;
      }
      else if (column.FieldName == "BeschaeftigungVon")
      {
        column.Header = (object)AOResource.TXT_Eintritt;
        column.Fixed = FixedStyle.Left;
        column.Width = new GridColumnWidth(80.0);
        // "d" is the standard short-date format of the current culture; the value is centred in
        // its cell and header.
        column.EditSettings = (BaseEditSettings)new DevExpress.Xpf.Editors.Settings.TextEditSettings()
        {
          DisplayFormat = "d",
          HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center
        };
        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
      }
      else if (column.FieldName == "BeschaeftigungBis")
      {
        column.Header = (object)AOResource.TXT_Austritt;
        column.Fixed = FixedStyle.Left;
        column.Width = new GridColumnWidth(80.0);
        column.EditSettings = (BaseEditSettings)new DevExpress.Xpf.Editors.Settings.TextEditSettings()
        {
          DisplayFormat = "d",
          HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center
        };
        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
      }
      else
      {
        column.EditSettings = (BaseEditSettings)new DevExpress.Xpf.Editors.Settings.TextEditSettings()
        {
          // Custom numeric format with culture group separators and two fixed decimals. For
          // example, 1234567.5 shows as 1,234,567.50 under an English culture, and 0 shows as 0.00
          // because the last integer placeholder is a 0.
          DisplayFormat = "#,###,###,###,###,##0.00",
          HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right
        };
        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Right;
      }
    }
  }

  private void OnColumnsGeneratedLohndatenUebersicht(object sender, RoutedEventArgs e)
  {
    if (sender is not GridControl gridControl)
      return;
    foreach (GridColumn column in (ICollection<GridColumn>)gridControl.Columns)
    {
      if (column.FieldName == "Status")
      {
        // The Status column stays visible with an empty header; its cells are the hover target for
        // the status flyout in TableViewLohndaten_MouseMove.
        column.Header = (object)string.Empty;
        column.Fixed = FixedStyle.Left;
        column.Visible = true;
      }
      else if (column.FieldName == "MitarbeiterID")
        column.Visible = false;
      else if (column.FieldName == "Personalnummer")
      {
        column.Header = (object)AOResource.TXT_Personalnummer;
        column.Fixed = FixedStyle.Left;
        column.Width = new GridColumnWidth(50.0);
      }
      else if (column.FieldName == "Name")
      {
        column.Header = (object)AOResource.TXT_Name;
        column.Fixed = FixedStyle.Left;
      }
      else if (column.FieldName == "Vorname")
      {
        column.Header = (object)AOResource.TXT_Vorname;
        column.Fixed = FixedStyle.Left;
      }
      else if (column.FieldName == "Mutierbar")
      {
        // These flag and info fields are hidden and headerless; they stay in the row data without
        // being shown as columns.
        column.Header = (object)string.Empty;
        column.Visible = false;
      }
      else if (column.FieldName == "Loeschbar")
      {
        column.Header = (object)string.Empty;
        column.Visible = false;
      }
      else if (column.FieldName == "Abrechnungsdatum")
      {
        column.Header = (object)AOResource.TXT_Abrechungsdatum;
        column.EditSettings = (BaseEditSettings)new DevExpress.Xpf.Editors.Settings.TextEditSettings()
        {
          // Fixed day.month.year pattern, unlike the culture short date used in the other grid, so
          // 3 January shows as 03.01 plus the four-digit year.
          DisplayFormat = "dd.MM.yyyy",
          HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center
        };
        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
        column.Fixed = FixedStyle.Left;
      }
      else if (column.FieldName == "LohnabrechnungTyp")
      {
        column.Header = (object)string.Empty;
        column.Visible = false;
      }
      else if (column.FieldName == "LohnabrechnungStatus")
      {
        column.Header = (object)string.Empty;
        column.Visible = false;
      }
      else if (column.FieldName == "Loeschinfo")
      {
        column.Header = (object)string.Empty;
        column.Visible = false;
      }
      else
      {
        column.EditSettings = (BaseEditSettings)new DevExpress.Xpf.Editors.Settings.TextEditSettings()
        {
          DisplayFormat = "#,###,###,###,###,##0.00",
          HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right
        };
        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Right;
      }
    }
  }

  private void ContextMenuWxportToExcel_Click(object sender, RoutedEventArgs e)
  {
    try
    {
      if (LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewLohndaten") is not TableView tableView)
        return;
      DXSaveFileDialog dxSaveFileDialog = new DXSaveFileDialog();
      // The filter offers only xlsx files.
      dxSaveFileDialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
      dxSaveFileDialog.FilterIndex = 2;
      dxSaveFileDialog.RestoreDirectory = true;
      bool? nullable = dxSaveFileDialog.ShowDialog();
      // A cancelled dialog (false or null result) or an empty file name ends the export without
      // writing anything.
      if (nullable != true || string.IsNullOrEmpty(dxSaveFileDialog.FileName))
        return;
      tableView.ExportToXlsx(dxSaveFileDialog.FileName);
    }
    catch (Exception ex)
    {
      // Failures are only written to the error log with the innermost exception; the user gets no
      // message.
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }
  }

  private void TableViewQSTKorrekturen_MouseMove(object sender, MouseEventArgs e)
  {
    int lastRowHandle = int.MinValue;
    try
    {
      // If any of the three named elements cannot be found, the handler returns without touching
      // the flyout.
      if (!(LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewQSTKorrektur") is TableView tableView) || !(LayoutHelper.FindElementByName((FrameworkElement)this, "flyoutControlHilfeQSTKorrektur") is DevExpress.Xpf.Editors.Flyout.FlyoutControl flyoutControl) || !(LayoutHelper.FindElementByName((FrameworkElement)this, "gridControlQSTKorrektur") is GridControl gridControl))
        return;
      TableViewHitInfo tableViewHitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
      // Only a hit inside a data cell of the BildStatus column can open the flyout; any other
      // position closes it.
      if (tableViewHitInfo.InRowCell && tableViewHitInfo.Column.FieldName == "BildStatus")
      {
        if (lastRowHandle == tableViewHitInfo.RowHandle)
          return;
        lastRowHandle = tableViewHitInfo.RowHandle;
        AALStrukQSTKorrektur row = (AALStrukQSTKorrektur)gridControl.GetRow(tableViewHitInfo.RowHandle);
        // The warning flyout appears only for rows whose BildStatus is set. It is anchored to the
        // hovered cell and explains why that correction cannot be selected.
        if (row != null && row.BildStatus != null)
        {
          flyoutControl.PlacementTarget = (UIElement)tableView.GetCellElementByRowHandleAndColumn(tableViewHitInfo.RowHandle, tableViewHitInfo.Column);
          AALStrukHelp aalStrukHelp = new AALStrukHelp();
          aalStrukHelp.Titel = "Die QST-Korrektur kann nicht selektiert werden";
          aalStrukHelp.TitelBild = AOUImgResources.ImgWarnung;
          aalStrukHelp.VisibilityTitelBild = Visibility.Visible;
          aalStrukHelp.Text = AOResource.HLP_QST_Korrektur_Nachzahlung;
          aalStrukHelp.VisibilityLink = Visibility.Collapsed;
          flyoutControl.Content = (object)aalStrukHelp;
          // Resource lookup by key; the style is null if the key is not in this view's resources.
          flyoutControl.Style = this.Resources[(object)"AMOHelpFlyoutControlOnElementRightStyle"] as Style;
          flyoutControl.IsOpen = true;
        }
        else
          flyoutControl.IsOpen = false;
      }
      else
      {
        // Leaving the BildStatus column closes the flyout.
        lastRowHandle = int.MinValue;
        flyoutControl.IsOpen = false;
      }
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }
  }

  public void AOCleanup()
  {
    // Without a DataContext, the method returns before any cleanup or unregistering.
    if (this.DataContext == null)
      return;
    ((IAOCleanup)this.DataContext).AOCleanup();
    WeakReferenceMessenger.Default.Unregister<CloseWILohnverarbeitungErstellungViewMessage>((object)this);
    WeakReferenceMessenger.Default.Unregister<SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>((object)this);
    WeakReferenceMessenger.Default.Unregister<SetFocusedRowUCLohndatenViewWizardMessage>((object)this);
    WeakReferenceMessenger.Default.UnregisterAll((object)this);
    // Clearing the DataContext detaches the bindings from the view model, and ViewModel returns
    // null from then on.
    this.DataContext = (object)null;
  }

  private void TableViewLohndaten_MouseMove(object sender, MouseEventArgs e)
  {
    int lastRowHandle = int.MinValue;
    GridControl gridControl = LayoutHelper.FindElementByName((FrameworkElement)this, "gridControlLohndaten") as GridControl;
    TableView tableView = LayoutHelper.FindElementByName((FrameworkElement)this, "tableViewLohndaten") as TableView;
    DevExpress.Xpf.Editors.Flyout.FlyoutControl flyoutControl = LayoutHelper.FindElementByName((FrameworkElement)this, "flyoutControlLohndaten") as DevExpress.Xpf.Editors.Flyout.FlyoutControl;
    try
    {
      TableViewHitInfo tableViewHitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
      // Only the Status column opens this flyout, mirroring the BildStatus handling in the QST
      // correction grid.
      if (tableViewHitInfo.InRowCell && tableViewHitInfo.Column.FieldName == "Status")
      {
        if (lastRowHandle == tableViewHitInfo.RowHandle)
          return;
        lastRowHandle = tableViewHitInfo.RowHandle;
        // Rows of this grid are DataRowView items, so the grid is bound to a data view rather than
        // to typed objects.
        DataRowView row = (DataRowView)gridControl.GetRow(tableViewHitInfo.RowHandle);
        if (row != null)
        {
          flyoutControl.PlacementTarget = (UIElement)tableView.GetCellElementByRowHandleAndColumn(tableViewHitInfo.RowHandle, tableViewHitInfo.Column);
          AALStrukHelp aalStrukHelp = new AALStrukHelp();
          aalStrukHelp.VisibilityTitelBild = Visibility.Visible;
          aalStrukHelp.TitelBild = AOUImgResources.ImgInformation;
          // Title and formatted body both come from AOLOTools.GetStatusText for the hovered row,
          // so the flyout text follows that row's data.
          AOLOStrukturen.AALStructStatusLohnabrechnung statusText = AOLOTools.GetStatusText(row);
          aalStrukHelp.Titel = statusText.Titel;
          aalStrukHelp.TextBlock = statusText.TextBlock;
          aalStrukHelp.VisibilityLink = Visibility.Collapsed;
          flyoutControl.Content = (object)aalStrukHelp;
          flyoutControl.Style = this.Resources[(object)"AMOHelpFlyoutControlOnElementRightStyle"] as Style;
          flyoutControl.IsOpen = true;
        }
        else
          flyoutControl.IsOpen = false;
      }
      else
      {
        lastRowHandle = int.MinValue;
        flyoutControl.IsOpen = false;
      }
    }
    catch (Exception ex)
    {
      // The element lookups sit outside the try, but their first use is inside it, so any failure
      // here ends in this log entry.
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }
  }
}
