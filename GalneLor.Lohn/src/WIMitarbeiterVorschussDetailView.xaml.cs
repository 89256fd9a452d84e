/*
 * Runs a detail window that closes on Enter or on a close message and keeps its width across
 * sessions. When loaded, it hides the minimize and maximize buttons and restores the width from an
 * XML file in the user's DevExpress configuration folder. AOCleanup writes the current width back
 * before the view model is cleaned up and the message registrations are removed. Failures in
 * reading or writing that file are logged, not raised, so the window still opens at its XAML
 * width.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterVorschussDetailView : DXWindow, IAOCleanup
    {
        public WIMitarbeiterVorschussDetailView()
        {
            // Subscribing before InitializeComponent ensures a close message is handled at any
            // point after construction; the weak messenger holds no strong reference to the
            // window.
            WeakReferenceMessenger.Default.Register<AOMessage.CloseWIMitarbeiterVorschussDetailViewMessage>(this, (r, m) =>
            {
                CloseExecute(m.Action);
            });

            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The buttons stay in the template with opacity 0 and no hit testing, so they are
            // invisible and inert but keep their layout space.
            LayoutHelper.FindElementByName(this, "PART_Minimize").IsHitTestVisible = false;
            LayoutHelper.FindElementByName(this, "PART_Minimize").Opacity = 0;

            LayoutHelper.FindElementByName(this, "PART_Maximize").IsHitTestVisible = false;
            LayoutHelper.FindElementByName(this, "PART_Maximize").Opacity = 0;

            RestoreFromXML();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter closes the window at once, with no other check; other keys are not
            // handled here.
            if (e.Key == Key.Enter)
            {
                MitarbeiterVorschussDetailDXWindow.Close();
            }
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction pAction)
        {
            MitarbeiterVorschussDetailDXWindow.Close();
        }

        private void WriteToXML()
        {
            try
            {
                // The directory must exist before XmlWriter.Create, which does not create it.
                if (AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad) == false)
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }

                XmlWriter lvXmlOutput = XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterVorschussDetail);
                lvXmlOutput.WriteStartElement("DXWindow");

                this.WritePropertyToXML(lvXmlOutput, WidthProperty, "Width");

                lvXmlOutput.Close();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
            }
        }

        private void RestoreFromXML()
        {
            // With no saved file nothing happens and the XAML width applies.
            if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterVorschussDetail) == true)
            {
                try
                {
                    XmlReader lvXmlReader = XmlReader.Create((AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterVorschussDetail));
                    while (lvXmlReader.Read())
                    {
                        if (lvXmlReader.Name == "DXWindow")
                        {
                            Width = Convert.ToDouble(lvXmlReader.GetAttribute("Width"));
                        }
                    }

                    lvXmlReader.Close();
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
                }
            }
        }

        public void AOCleanup()
        {
            // The width is stored first and on every call, while the window still holds it. The
            // view model cleanup and the unregistration run only while DataContext is set, and
            // setting it to null at the end makes later calls skip them. The cast throws unless
            // DataContext implements IAOCleanup.
            WriteToXML();

            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWIMitarbeiterVorschussDetailViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
