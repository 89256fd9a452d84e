/*
 * Remembers the size of a department detail dialog between sessions and lets other code close the
 * dialog through a message. The constructor subscribes to the close message before the XAML is
 * built. On load, the dialog hides its minimize and maximize buttons and then restores its width
 * and height from a per-user XML file. AOCleanup handles teardown: it saves the geometry to that
 * file, cleans up the view model and removes this window's messenger registrations. Errors while
 * reading or writing the XML are logged, not thrown.
 */
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Global;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for WIAbteilungDetailView.xaml
    /// </summary>
    public partial class WIAbteilungDetailView : DXWindow, IAOCleanup
    {
        /// <summary>
        /// Registering before InitializeComponent means the close message is heard from the moment
        /// the window exists. The messenger holds the window only weakly, and AOCleanup removes the
        /// registration.
        /// </summary>
        public WIAbteilungDetailView()
        {
            // Messenger
            WeakReferenceMessenger.Default.Register<AOMessage.CloseWIAbteilungDetailViewMessage>(this, (r, m) =>
            {
                // The action carried by the message is handed on, but CloseExecute ignores it, so
                // every action ends in the same Close call.
                CloseExecute(m.Action);
            });

            InitializeComponent();
        }

        /// <summary>
        /// The two title bar buttons are only made transparent and unclickable, so they keep their
        /// place in the layout. The casts assume the DevExpress template contains parts with
        /// exactly these names.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((UIElement)LayoutHelper.FindElementByName(this, "PART_Minimize")).IsHitTestVisible = false;
            ((UIElement)LayoutHelper.FindElementByName(this, "PART_Minimize")).Opacity = 0.0;
            ((UIElement)LayoutHelper.FindElementByName(this, "PART_Maximize")).IsHitTestVisible = false;
            ((UIElement)LayoutHelper.FindElementByName(this, "PART_Maximize")).Opacity = 0.0;

            /// Konfiguration aus der XML Datei laden
            RestoreFromXML();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction pAction)
        {
            AbteilungDetailDXWindow.Close();
        }

        /// <summary>
        /// The geometry goes into one DXWindow element in the department detail file inside the
        /// per-user DevExpress settings folder. The folder is created first if it is missing. Any
        /// exception is logged with its message and not rethrown.
        /// </summary>
        private void WriteToXML()
        {
            System.Xml.XmlWriter xmlWriter;

            try
            {
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }

                /// Positionen
                xmlWriter = XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOAbteilungDetail);
                xmlWriter.WriteStartElement("DXWindow");

                this.WritePropertyToXML(xmlWriter, Window.TopProperty, "Top");
                this.WritePropertyToXML(xmlWriter, Window.LeftProperty, "Left");
                this.WritePropertyToXML(xmlWriter, Window.WidthProperty, "Width");
                this.WritePropertyToXML(xmlWriter, Window.HeightProperty, "Height");

                xmlWriter.Close();
            }
            catch (Exception fehler)
            {
                AALGlobalLog.Write(TraceLevel.Error, fehler.Message, true, "");
            }
        }
        /// <summary>
        /// xml restore
        /// </summary>
        private void RestoreFromXML()
        {
            // If no file has been saved yet, the window keeps its current size.
            if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOAbteilungDetail))
            {
                /// Positionen
                try
                {
                    System.Xml.XmlReader xmlReader = XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOAbteilungDetail);

                    while (xmlReader.Read())
                    {
                        if (xmlReader.Name == "DXWindow")
                        {
                            this.Width = Convert.ToDouble(xmlReader.GetAttribute("Width"));
                            this.Height = Convert.ToDouble(xmlReader.GetAttribute("Height"));
                        }
                    }

                    xmlReader.Close();
                }
                catch (Exception fehler)
                {
                    AALGlobalLog.Write(TraceLevel.Error, fehler.Message, true, "");
                }
            }
        }

        #region CleanUp Section
        /// <summary>
        /// The geometry is saved on every call, even after the view model is gone.
        /// </summary>
        public void AOCleanup()
        {
            // XML schreiben speichern
            WriteToXML();

            // The view model must implement IAOCleanup, or the cast throws. The messenger
            // registrations are removed only inside this block.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                // Messenger deregistrieren
                WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWIAbteilungDetailViewMessage>(this);

                // Messenger löscht alle Einträge in die App
                WeakReferenceMessenger.Default.UnregisterAll(this);

                // Clearing DataContext makes a repeated call skip the view model cleanup and the
                // messenger cleanup.
                DataContext = null;
            }
        }



        #endregion
    }
}
