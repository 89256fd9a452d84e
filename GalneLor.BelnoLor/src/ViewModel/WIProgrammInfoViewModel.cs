using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel
{
	/// <summary>
	/// Program info: product version, database system, folder or server, and the versions of the
	/// system, application and client databases (filled by MainCenterViewModel.ProgrammInfoDialog).
	/// </summary>
	public class WIProgrammInfoViewModel : ObservableRecipient, IAOCleanup
	{
		public const string StartProgrammInfoDatenPropertyName = "StartProgrammInfoDaten";
		private AALStrukProgrammInfo _startProgrammInfoDaten = new AALStrukProgrammInfo();

		public WIProgrammInfoViewModel()
		{
			SchliessenCommand = new RelayCommand(() => StartOwnerWindow?.Close());
		}

		public RelayCommand SchliessenCommand { get; private set; }

		public AALStrukProgrammInfo StartProgrammInfoDaten
		{
			get { return _startProgrammInfoDaten; }
			set
			{
				if (_startProgrammInfoDaten == value)
					return;
				_startProgrammInfoDaten = value;
				OnPropertyChanged(StartProgrammInfoDatenPropertyName);
			}
		}

		/// <summary>The dialog window, closed by <see cref="SchliessenCommand"/>.</summary>
		public Window StartOwnerWindow { get; set; }

		public void AOCleanup()
		{
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
	}
}
