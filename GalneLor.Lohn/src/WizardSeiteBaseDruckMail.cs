using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
	/// <summary>
	/// Abstrakte Basisklasse für eine einzelne Wizard-Seite
	/// Beinhaltet einige Properties, welche festlegen wie die Buttons auf der Wizard-Seite verfügbar sind
	/// </summary>
	public abstract class WizardSeiteBaseDruckMail : ObservableRecipient
	{
		#region Properties

		public const string CanNextPropertyName = "CanNext";
		private bool _canNext;

		public const string CanBackPropertyName = "CanBack";
		private bool _canBack;

		public const string CanCancelPropertyName = "CanCancel";
		private bool _canCancel;

		public const string CanFinishPropertyName = "CanFinish";
		private bool _canFinish;

		public const string ShowBackPropertyName = "ShowBack";
		private bool _showBack;

		public const string ShowCancelPropertyName = "ShowCancel";
		private bool _showCancel;

		public const string ShowFinishPropertyName = "ShowFinish";
		private bool _showFinish;

		public const string ShowNextPropertyName = "ShowNext";
		private bool _showNext;

		/// <summary>
		/// Indiziert ob der Weiterbutton aktiviert ist.
		/// </summary>
		public bool CanNext
		{
			get { return _canNext; }
			set
			{
				if (_canNext == value)
					return;

				_canNext = value;
				OnPropertyChanged(CanNextPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob der Zurückbutton aktiviert ist.
		/// </summary>
		public bool CanBack
		{
			get { return _canBack; }
			set
			{
				if (_canBack == value)
					return;

				_canBack = value;
				OnPropertyChanged(CanBackPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob der Abbrechenknopf aktiv ist
		/// </summary>
		public bool CanCancel
		{
			get { return _canCancel; }
			set
			{
				if (_canCancel == value)
					return;

				_canCancel = value;
				OnPropertyChanged(CanCancelPropertyName);
			}
		}

		/// <summary>
		/// Ist die Fertig-Schaltfläche aktiv?
		/// </summary>
		public bool CanFinish
		{
			get { return _canFinish; }
			set
			{
				if (_canFinish == value)
					return;

				_canFinish = value;
				OnPropertyChanged(CanFinishPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob die "Zurück"-Schaltfläche eingeblendet wird.
		/// </summary>
		public bool ShowBack
		{
			get { return _showBack; }
			set
			{
				if (_showBack == value)
					return;

				_showBack = value;
				OnPropertyChanged(ShowBackPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob die "Abbruch"-Schaltfläche eingeblendet wird.
		/// </summary>
		public bool ShowCancel
		{
			get { return _showCancel; }
			set
			{
				if (_showCancel == value)
					return;

				_showCancel = value;
				OnPropertyChanged(ShowCancelPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob die "Fertig"-Schaltfläche eingeblendet wird.
		/// </summary>
		public bool ShowFinish
		{
			get { return _showFinish; }
			set
			{
				if (_showFinish == value)
					return;

				_showFinish = value;
				OnPropertyChanged(ShowFinishPropertyName);
			}
		}

		/// <summary>
		/// Indiziert ob die "Weiter"-Schaltfläche eingeblendet wird.
		/// </summary>
		public bool ShowNext
		{
			get { return _showNext; }
			set
			{
				if (_showNext == value)
					return;

				_showNext = value;
				OnPropertyChanged(ShowNextPropertyName);
			}
		}

		/// <summary>
		/// Seite, welche als nächste angezeigt werden soll.
		/// </summary>
		public virtual object GoToPage { get; set; }

		/// <summary>
		/// Titel der Wizard-Seite
		/// Hinweis: Muss überschrieben werden.
		/// </summary>
		public abstract string Header { get; }

		/// <summary>
		/// Beschreibung der Wizard-Seite
		/// Hinweis: Muss überschrieben werden.
		/// </summary>
		public abstract string Description { get; }
		#endregion Properties

		public WizardSeiteBaseDruckMail()
			: base()
		{
			// Default for a middle page: Next, Back and Cancel visible and enabled, Finish hidden
			// and disabled. The last page must switch these itself.
			this.CanNext = this.CanBack = this.CanCancel = true;
			this.CanFinish = false;
			this.ShowBack = this.ShowCancel = this.ShowNext = true;
			this.ShowFinish = false;
		}

		#region Cleanup

		/// <summary>
		/// Drops all messenger registrations of this page and deactivates it so it no longer
		/// receives messages after the wizard closes.
		/// </summary>
		public void AOCleanup()
		{
			this.Messenger.UnregisterAll(this);
			this.OnDeactivated();
		}

		#endregion Cleanup
	}
}
