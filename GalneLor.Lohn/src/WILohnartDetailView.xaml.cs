/*
 * Code-behind for a DevExpress detail window that closes when a close message arrives, hides its
 * minimize and maximize buttons, and keeps its size between sessions in an XML file. The
 * constructor registers the close handler before InitializeComponent. OnLoaded hides the buttons
 * and then restores Width and Height. AOCleanup writes the window geometry back, cascades cleanup
 * to the DataContext and unregisters from the messenger.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace GalneLor.Lohn;

/// <summary>
/// Detailfenster für die Lohnart
/// </summary>
public partial class WILohnartDetailView : DXWindow, IAOCleanup, System.Windows.Markup.IComponentConnector
{
        public WILohnartDetailView()
        {   
            WeakReferenceMessenger.Default.Register<CloseWILohnartDetailViewMessage>(this,
             (r, m) =>
             {
                 // The action carried by the message is passed on, but CloseExecute closes the
                 // window for any value.
                 CloseExecute(m.Action);
             });

            InitializeComponent();
        }

        /// <summary>
        /// The PART_Minimize and PART_Maximize template parts are made invisible and unclickable
        /// rather than removed, so the layout of the title bar does not change.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Control-Container wegnehmen(minimize)
            ((System.Windows.UIElement)LayoutHelper.FindElementByName(this, "PART_Minimize")).IsHitTestVisible = false;
            ((System.Windows.UIElement)LayoutHelper.FindElementByName(this, "PART_Minimize")).Opacity = 0;

            // Control-Container wegnehmen(maximize)
            ((System.Windows.UIElement)LayoutHelper.FindElementByName(this, "PART_Maximize")).IsHitTestVisible = false;
            ((System.Windows.UIElement)LayoutHelper.FindElementByName(this, "PART_Maximize")).Opacity = 0;

            // Restoring runs on Loaded, after the template parts above are available.
            RestoreFromXML();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
           
        }
    
        private void CloseExecute(MessageEnumCloseAction pAction)
        {
            Close();   
        }

        private void WriteToXML()
        {  
            try
            {
                // The folder is created first because XmlWriter.Create needs the target directory
                // to exist.
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }
               System.Xml.XmlWriter xwww = System.Xml.XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOLohnartDetail);
               // Every value goes under one DXWindow element, which RestoreFromXML looks for by
               // name.
               xwww.WriteStartElement("DXWindow");

               // Top and Left are written as well, but RestoreFromXML reads back only Width and
               // Height, so the position is not restored.
               this.WritePropertyToXML(xwww, System.Windows.Window.TopProperty, "Top");
               this.WritePropertyToXML(xwww, System.Windows.Window.LeftProperty, "Left");
               this.WritePropertyToXML(xwww, System.Windows.FrameworkElement.WidthProperty, "Width");
               this.WritePropertyToXML(xwww, System.Windows.FrameworkElement.HeightProperty, "Height");

               xwww.Close();    
            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.Message, true, "");
            }
        }

        private void RestoreFromXML()
        {
		  // Konfiguration für XAML-DXWindow-Parameter holen
		  if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOLohnartDetail))
            {
                try
                {
                    System.Xml.XmlReader xreader = System.Xml.XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOLohnartDetail);

                    // Every node named DXWindow is checked, and a later match overwrites an
                    // earlier one.
                    while (xreader.Read())
                    {
                        if (xreader.Name == "DXWindow")
                        {
                            Width = Convert.ToDouble(xreader.GetAttribute("Width"));
                            Height = Convert.ToDouble(xreader.GetAttribute("Height"));
                        }
                    }
                    xreader.Close();
                }
                catch (Exception ex)
                {
                    // Read errors are only logged, so a bad file leaves the window at its XAML
                    // size.
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
                }
            }
        }
     
        public void AOCleanup()
        {
            WriteToXML();

            if (DataContext is not null)
            {
                (DataContext as IAOCleanup).AOCleanup();
                // The same rule as in the grid view applies here: unregistering happens only when
                // a DataContext is set.
                WeakReferenceMessenger.Default.Unregister<CloseWILohnartDetailViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
