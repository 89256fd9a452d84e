/*
 * Creates DevExpress document panels for module windows and records every instance built through
 * CreatePanel in one static list shared by all instances. CreatePanel adds the panel to the given
 * document group and styles its caption image. It then sizes or maximizes the panel according to
 * the user's window display setting, binds its close command, sets its content and finally
 * registers the instance. The list's count sets the cascaded start position of the next window.
 * The static helpers look entries up by index, by instance or by function.
 */
using DevExpress.Xpf.Docking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GalneLor.Center.AOCEKlassen
{
	public class AOCEModulFenster
	{
		public AOCEModulFenster()
		{
			this.MFModul = GalneLor.Global.AALGlobal.AALModul.Unbekannt;
			this.MFPanel = null;
			this.MFGeaendert = false;
		}

		/// <summary>
		/// GetModulFensterFromListWithFunctionName searches on this property. CreatePanel stores
		/// its function argument only in the panel's Tag.
		/// </summary>
		public GalneLor.Global.AALGlobal.AALModul MFModul { get; set; }
		public GalneLor.Global.AALGlobal.AALAlleFunktionen MFFunktion { get; set; }
		public DocumentPanel MFPanel { get; set; }
		public bool MFGeaendert { get; set; }

		private Point mStartModulPositionFenster = new Point(30, 30);
		private Size mFensterGroesse = new Size(800, 400);

		public void CreatePanel(DockLayoutManager pDockLayoutManager, DocumentGroup pMDIContainer, string pCaption, string pBenutzerFensterDarstellung, Binding pCloseBinding, string pContentUri, Global.AALGlobal.AALAlleFunktionen pTagFunktionsName, Object pContentObject = null, BitmapImage pCaptionImage = null)
		{

			this.MFPanel = pDockLayoutManager.DockController.AddDocumentPanel(pMDIContainer);
			this.MFPanel.Caption = pCaption;
			this.MFPanel.CaptionImage = pCaptionImage;
			this.MFPanel.Tag = pTagFunktionsName;

			// When a caption image is present, it is rebuilt from the same UriSource with a decode
			// height and width of 16. The tab icon is therefore decoded at 16×16 whatever the size
			// of the source.
			if (this.MFPanel.HasImage)
			{
				var image = new BitmapImage();
				image.BeginInit();
				image.UriSource = pCaptionImage.UriSource;
				image.DecodePixelHeight = 16;
				image.DecodePixelWidth = 16;
				image.EndInit();
				this.MFPanel.CaptionImage = image;
				this.MFPanel.CaptionImageLocation = ImageLocation.BeforeText;
				this.MFPanel.ImageToTextDistance = 15;
			}

			// pBenutzerFensterDarstellung is the ID string from AALFensterDarstellung. Only the
			// Fullscreen name maximizes the panel and hides its restore button. Every other value
			// gets the fixed 800×400 size and a cascaded position.
			if (pBenutzerFensterDarstellung == Global.AALGlobal.AALMDIStyle.Fullscreen.ToString())
			{
				DocumentPanel.SetMDIState(this.MFPanel, MDIState.Maximized);
				this.MFPanel.ShowRestoreButton = false;
			}
			else
			{
				DocumentPanel.SetMDISize(this.MFPanel, this.mFensterGroesse);
				var startPosition = GetLastWindowsPosition();
				DocumentPanel.SetMDILocation(this.MFPanel, startPosition);
			}

			this.MFPanel.SetBinding(BaseLayoutItem.CloseCommandProperty, pCloseBinding);

			// A content URI, read as relative, takes precedence over pContentObject. If both are
			// empty, the panel content is left unset.
			if (!string.IsNullOrEmpty(pContentUri))
			{
				this.MFPanel.Content = new Uri(pContentUri, UriKind.Relative);
			}
			else
			{
				if (pContentObject != null)
				{
					this.MFPanel.Content = pContentObject;
				}
			}

			// Registration comes last, so GetLastWindowsPosition above counts only the windows
			// opened before this one.
			AOCEModulFenster.AddFunctionToList(this);
		}

		/// <summary>
		/// Cascades new windows by 20 pixels per open window, starting from (30,30). With 2 windows
		/// open, 2 * 20 + 30 = 70 gives (70,70); with none open, the default (30,30) is returned.
		/// </summary>
		private Point GetLastWindowsPosition()
		{
			var startPoOint = new Point(30, 30);

			if (MFIListOffeneFunktionen.Count > 0)
			{
				var pos = MFIListOffeneFunktionen.Count * 20 + 30;
				return new Point(pos, pos);
			}
			return startPoOint;
		}

		#region Modulfenster aus Merkliste entfernen / Hinzufügen, usw

		public static List<AOCEModulFenster> MFIListOffeneFunktionen = new List<AOCEModulFenster>();

		public static void ClearList()
		{
			if (MFIListOffeneFunktionen != null)
			{
				MFIListOffeneFunktionen.Clear();
			}
		}

		public static void AddFunctionToList(AOCEModulFenster pModulFenster)
		{
			if (MFIListOffeneFunktionen != null)
			{
				MFIListOffeneFunktionen.Add(pModulFenster);
			}
		}

		/// <summary>
		/// Removing an instance that is not in the list leaves the list unchanged.
		/// </summary>
		public static void RemoveFunctionFromList(AOCEModulFenster pModulFenster)
		{
			if (MFIListOffeneFunktionen != null && MFIListOffeneFunktionen.Count > 0)
			{
				MFIListOffeneFunktionen.Remove(pModulFenster);
			}
		}

		public static int GetCountFromList()
		{
			var anzahlEintraege = 0;
			if (MFIListOffeneFunktionen != null)
			{
				anzahlEintraege = MFIListOffeneFunktionen.Count;
			}
			return anzahlEintraege;
		}

		/// <summary>
		/// Returns null instead of -1 when the instance is not in the list.
		/// </summary>
		public static int? GetIndexFromList(AOCEModulFenster pModulFenster)
		{
			int? index = null;
			if (MFIListOffeneFunktionen != null)
			{
				index = MFIListOffeneFunktionen.IndexOf(pModulFenster);
				if (index == -1)
				{
					index = null;
				}
			}
			return index;
		}

		/// <summary>
		/// Returns the first entry whose MFFunktion matches, or null if no entry does.
		/// </summary>
		public static AOCEModulFenster GetModulFensterFromListWithFunctionName(GalneLor.Global.AALGlobal.AALAlleFunktionen pTagFunktionsName)
		{
			AOCEModulFenster res = null;
			if (MFIListOffeneFunktionen != null)
			{
				for (var i = 0; i < MFIListOffeneFunktionen.Count(); i++)
				{
					if (MFIListOffeneFunktionen[i].MFFunktion == pTagFunktionsName)
					{
						res = MFIListOffeneFunktionen[i];
						break;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Returns null when pIndex is equal to or greater than the number of entries.
		/// </summary>
		public static AOCEModulFenster GetModulFensterFromList(int pIndex)
		{
			AOCEModulFenster res = null;
			if (MFIListOffeneFunktionen != null && MFIListOffeneFunktionen.Count > pIndex)
			{
				res = MFIListOffeneFunktionen[pIndex];
			}
			return res;
		}
		#endregion
	}
}
