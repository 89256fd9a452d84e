/*
 * Code-behind for a DevExpress report detail window. It registers for
 * CloseWIReportDetailViewMessage so that any sender of that message can close it, hides the
 * minimize and maximize buttons once loaded, and closes on Enter. It stores its position and size
 * in an XML file under the user's DevExpress configuration path and reads the size back on load.
 * AOCleanup writes that file, cleans up the DataContext and unregisters from the messenger.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;


namespace GalneLor.Report
{
	/// <summary>
	/// Interaction logic for WIReportDetailView.xaml
	/// </summary>
	public partial class WIReportDetailView : DXWindow, IAOCleanup
	{
		public WIReportDetailView()
		{
			// WeakReferenceMessenger holds only a weak reference to this window, so this
			// registration on its own does not keep the window alive.
			WeakReferenceMessenger.Default.Register<CloseWIReportDetailViewMessage>(this, (r, m) => { CloseExecute(m.Action); });
			InitializeComponent();
		}

		#region WindowEvents

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Runs in Loaded, when the template parts exist. Opacity 0 together with hit testing
			// turned off hides the buttons while keeping their place in the layout.
			LayoutHelper.FindElementByName(this, "PART_Minimize").IsHitTestVisible = false;
			LayoutHelper.FindElementByName(this, "PART_Minimize").Opacity = 0;
			LayoutHelper.FindElementByName(this, "PART_Maximize").IsHitTestVisible = false;
			LayoutHelper.FindElementByName(this, "PART_Maximize").Opacity = 0;
			RestoreFromXML();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key is Key.Enter)
			{
				// Enter closes the window; other keys are left unhandled.
				ReportDetailDetailDXWindow.Close();
			}
		}

		private void CloseExecute(MessageEnumCloseAction pAction)
		{
			ReportDetailDetailDXWindow.Close();
		}

		#endregion WindowEvents

		#region XML

		/// <summary>
		/// Stores Top, Left, Width and Height under a DXWindow element in the report detail file,
		/// creating the configuration folder first if it does not exist. Errors are logged with
		/// their message only.
		/// </summary>
		private void WriteToXML()
		{
			try
			{
				if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
				{
					_ = Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
				}
				System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOReportDetail);
				writer.WriteStartElement("DXWindow");
				this.WritePropertyToXML(writer, TopProperty, "Top");
				this.WritePropertyToXML(writer, LeftProperty, "Left");
				this.WritePropertyToXML(writer, WidthProperty, "Width");
				this.WritePropertyToXML(writer, HeightProperty, "Height");
				writer.Close();
			}
			catch (System.Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
			}
		}

		private void RestoreFromXML()
		{
			if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOReportDetail))
			{
				try
				{
					System.Xml.XmlReader reader = System.Xml.XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOReportDetail);
					while (reader.Read())
					{
						// Only nodes named DXWindow are used; all other nodes are read past.
						if (reader.Name == "DXWindow")
						{
							Width = Convert.ToDouble(reader.GetAttribute("Width"));
							Height = Convert.ToDouble(reader.GetAttribute("Height"));
						}
					}
					reader.Close();
				}
				catch (System.Exception ex)
				{
					AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
				}
			}
		}

		#endregion

		#region Cleanup
		/// <summary>
		/// Saves the window geometry first. Only when a DataContext is set does it clean that up,
		/// unregister from the messenger and clear the DataContext. The cast requires the
		/// DataContext to implement IAOCleanup, otherwise it throws InvalidCastException.
		/// </summary>
		public void AOCleanup()
		{
			WriteToXML();
			if (DataContext != null)
			{
				((IAOCleanup)DataContext).AOCleanup();

				WeakReferenceMessenger.Default.Unregister<CloseWIReportDetailViewMessage>(this);
				// UnregisterAll removes any registrations of this window that remain, across all
				// channels and message types.
				WeakReferenceMessenger.Default.UnregisterAll(this);
				DataContext = null;
			}
		}
		#endregion Cleanup
	}
}
