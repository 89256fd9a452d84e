using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.BelnoLor.ViewModel
{
	/// <summary>
	/// Base of a page of the initialisation wizard: title and description of the page, which of
	/// the wizard's buttons it shows and enables, and the validation state of its fields.
	/// </summary>
	public abstract class WizardSeiteBaseInitialisierungsWizard : ObservableRecipient
	{
		public const string CanNextPropertyName = "CanNext";
		private bool _canNext;

		public const string CanFinishPropertyName = "CanFinish";
		private bool _canFinish;

		public const string ShowBackPropertyName = "ShowBack";
		private bool _showBack;

		public const string ShowNextPropertyName = "ShowNext";
		private bool _showNext = true;

		public const string ShowFinishPropertyName = "ShowFinish";
		private bool _showFinish;

		public const string HeaderPropertyName = "Header";
		private string _header = string.Empty;

		public const string DescriptionPropertyName = "Description";
		private string _description = string.Empty;

		public const string NullTextPropertyName = "NullText";
		private string _nullText = GalneLor.Resources.Resources.AOResource.TXT_Pflichtfeld;

		public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
		private bool _allPropertiesValid;

		/// <summary>
		/// Set once the page has been shown the first time; later loads keep the user's entries.
		/// </summary>
		public bool MErstesMalLaden { get; set; }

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

		public string Header
		{
			get { return _header; }
			set
			{
				if (_header == value)
					return;
				_header = value;
				OnPropertyChanged(HeaderPropertyName);
			}
		}

		public string Description
		{
			get { return _description; }
			set
			{
				if (_description == value)
					return;
				_description = value;
				OnPropertyChanged(DescriptionPropertyName);
			}
		}

		/// <summary>Placeholder text of the required fields.</summary>
		public string NullText
		{
			get { return _nullText; }
			set
			{
				if (_nullText == value)
					return;
				_nullText = value;
				OnPropertyChanged(NullTextPropertyName);
			}
		}

		/// <summary>True while every field the page has validated so far is valid.</summary>
		public bool AllPropertiesValid
		{
			get { return _allPropertiesValid; }
			set
			{
				if (_allPropertiesValid == value)
					return;
				_allPropertiesValid = value;
				OnPropertyChanged(AllPropertiesValidPropertyName);
			}
		}
	}
}
