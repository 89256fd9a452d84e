/*
 * Defines a long run of holder classes, each built from a single constructor argument that it
 * stores in a public read-write property. All but one carry a MessageEnumCloseAction in Action;
 * SetWindowsVisibilityWIMigrationCompactSQLiteDXWindowViewMessage carries a bool in Visibility
 * instead. None of them has behaviour beyond storing that value, so the classes are told apart
 * only by their type. CloseWIAktivierteMaschinenViewMessage uses a primary constructor while the
 * rest use explicit ones, but in each case the property ends up equal to the argument.
 */
namespace GalneLor.Utilities.AOMessage
{
	/// <summary>
	/// Both SuppressMessage attributes, repeated on every class in this file, silence the analyzer
	/// rules RCS1102 and CA1052, which suggest making a class static. These classes have to stay
	/// instantiable because their only data arrives through an instance constructor.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIQuellensteuerKorrekturDetailViewMessage
	{
		/// <summary>
		/// No parameterless constructor is declared, so creating an instance always needs a
		/// MessageEnumCloseAction, and the constructor stores it without any check or conversion.
		/// </summary>
		public CloseWIQuellensteuerKorrekturDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		/// <summary>
		/// The setter is public, so code holding the instance can replace Action after
		/// construction. Every other reference to the same object then sees the new value.
		/// </summary>
		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIQuellensteuerKorrekturErstellenViewMessage
	{
		/// <summary>
		/// Construction is one assignment, so the object is ready as soon as the constructor
		/// returns, and no further call is needed before it is used.
		/// </summary>
		public CloseWIQuellensteuerKorrekturErstellenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// None of these classes overrides Equals or GetHashCode, so two instances built with the same
	/// Action still compare unequal, because reference equality applies.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILohnAuszahlungDetailViewMessage
	{
		/// <summary>
		/// Nothing here derives or transforms pAction; whatever the caller passes is exactly what
		/// Action returns until it is reassigned.
		/// </summary>
		public CloseWILohnAuszahlungDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// Like its neighbours, this class is neither sealed nor abstract, so derived classes could be
	/// declared, and a derived instance would still carry the inherited Action property.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIZahlungsauftragDetailViewMessage
	{
		/// <summary>
		/// pAction is copied into Action once. A later change to Action does not touch anything
		/// else in this class, since it has no other state.
		/// </summary>
		public CloseWIZahlungsauftragDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIZahlungsauftragUeberweisenViewMessage
	{
		/// <summary>
		/// Apart from its name, this type matches CloseWIZahlungsauftragDetailViewMessage above
		/// exactly; being a distinct type is what lets the two be handled separately.
		/// </summary>
		public CloseWIZahlungsauftragUeberweisenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIBuchungsbelegErstellenViewMessage
	{
		/// <summary>
		/// The constructor body is one statement, with no logging, event or other side effect when
		/// an instance is created.
		/// </summary>
		public CloseWIBuchungsbelegErstellenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
    public class CloseWIAOBuchungsbelegErstellenWizardMessage
    {
        /// <summary>
        /// As with the others, construction itself has no failing step: the only work is assigning
        /// the argument to the auto-property.
        /// </summary>
        public CloseWIAOBuchungsbelegErstellenWizardMessage(MessageEnumCloseAction pAction) { Action = pAction; }

        public MessageEnumCloseAction Action { get; set; }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
    public class CloseWIElektronischeLohnmeldungLogDetailMessage
    {
        /// <summary>
        /// Action on this class is independent of Action on every other class here, because each
        /// class declares its own property and none inherits from another.
        /// </summary>
        public CloseWIElektronischeLohnmeldungLogDetailMessage(MessageEnumCloseAction pAction) { Action = pAction; }

        public MessageEnumCloseAction Action { get; set; }
    }

	/// <summary>
	/// The CloseWIELM classes that follow are five separate types with the same single Action
	/// property, so code that must react to each of them has to name each type.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIELMFreigabeTechDetailViewMessage
	{
		/// <summary>
		/// Stores the caller's value as given; two instances created with different values keep
		/// them apart, since nothing is static or shared.
		/// </summary>
		public CloseWIELMFreigabeTechDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIELMFreigabeViewMessage
	{
		public CloseWIELMFreigabeViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIELMQuittungViewMessage
	{
		/// <summary>
		/// Same single assignment as the surrounding ELM classes, and again there is no default
		/// value when the caller omits one, because the parameter is required.
		/// </summary>
		public CloseWIELMQuittungViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIELMResultDetailViewMessage
	{
		public CloseWIELMResultDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIELMValidatorXMLFehlerViewMessage
	{
		/// <summary>
		/// The Action getter returns the stored value directly, with no computation, so reading it
		/// repeatedly always yields the same value until the setter is used.
		/// </summary>
		public CloseWIELMValidatorXMLFehlerViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWITransmitterMeldungenViewMessage
	{
		/// <summary>
		/// No ordering between construction and use is required beyond the constructor itself,
		/// since there is no initialization method to call afterwards.
		/// </summary>
		public CloseWITransmitterMeldungenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIElektronischeMeldungErstellenViewMessage
	{
		/// <summary>
		/// As elsewhere, the property is an auto-property, so its backing storage is generated and
		/// not reachable under any other name from this code.
		/// </summary>
		public CloseWIElektronischeMeldungErstellenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIDatensicherungErstellenAusfuehrenViewMessage
	{
		/// <summary>
		/// CloseWIDatensicherungErstellenAusfuehrenViewMessage and
		/// CloseWIDatensicherungErstellenViewMessage below are unrelated types despite the shared
		/// name prefix; neither derives from the other.
		/// </summary>
		public CloseWIDatensicherungErstellenAusfuehrenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIDatensicherungErstellenViewMessage
	{
		public CloseWIDatensicherungErstellenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIDatensicherungZurueckHolenViewMessage
	{
		/// <summary>
		/// Holds one MessageEnumCloseAction and nothing else, in the same way as the two
		/// Datensicherung classes before it.
		/// </summary>
		public CloseWIDatensicherungZurueckHolenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIMigrationCompactSQLiteDXWindowViewMessage
	{
		public CloseWIMigrationCompactSQLiteDXWindowViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// Unlike the surrounding classes, this one holds a bool rather than a MessageEnumCloseAction,
	/// so the only information it carries is whether Visibility is true or false.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetWindowsVisibilityWIMigrationCompactSQLiteDXWindowViewMessage
	{
		/// <summary>
		/// Because the constructor requires the bool, an instance holds false only when the caller
		/// passes false explicitly; there is no default-value path.
		/// </summary>
		public SetWindowsVisibilityWIMigrationCompactSQLiteDXWindowViewMessage(bool pVisibility) { Visibility = pVisibility; }

		/// <summary>
		/// Visibility is read-write like Action in the other classes, so it can be flipped on an
		/// existing instance.
		/// </summary>
		public bool Visibility { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILizenzierungVerwaltungDXWindowViewMessage
	{
		public CloseWILizenzierungVerwaltungDXWindowViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILizenzierungLoginDXWindowViewMessage
	{
		public CloseWILizenzierungLoginDXWindowViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIMaschineUebertragAnpassenViewMessage
	{
		public CloseWIMaschineUebertragAnpassenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// This class uses a C# primary constructor. pAction is referenced only in the property
	/// initializer, so the compiler keeps no separate captured field, and the result matches the
	/// explicit constructors elsewhere in this file.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIAktivierteMaschinenViewMessage(MessageEnumCloseAction pAction)
	{

		/// <summary>
		/// The initializer runs during construction, so Action equals pAction when the object is
		/// handed out; after that, the public setter can change it.
		/// </summary>
		public MessageEnumCloseAction Action
		{ get; set; } = pAction;
	}

	/// <summary>
	/// The Lizenzierung classes in this file are all separate types even though each holds the same
	/// single Action property.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILizenzierungBestellungViewMessage
	{
		public CloseWILizenzierungBestellungViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILizenzierungKennwortAendernViewMessage
	{
		public CloseWILizenzierungKennwortAendernViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILizenzierungViewMessage
	{
		/// <summary>
		/// Instances are mutable and not shared, so each creation yields a new object with its own
		/// Action.
		/// </summary>
		public CloseWILizenzierungViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIMaschineAktivierenMessage
	{
		/// <summary>
		/// Stores the argument without validation, exactly like every other Close class in this
		/// file.
		/// </summary>
		public CloseWIMaschineAktivierenMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIBenutzerMailAbsenderDetailViewMessage
	{
		public CloseWIBenutzerMailAbsenderDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// This type and CloseWIBenutzerMailAbsenderDetailViewMessage above differ only in name, and an
	/// instance of one can never be treated as an instance of the other.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIBenutzerMailKonfigurationViewMessage
	{
		public CloseWIBenutzerMailKonfigurationViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIEMailVorlagenDetailViewMessage
	{
		public CloseWIEMailVorlagenDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// The EMail classes follow the same single-property pattern and carry no address or text data,
	/// only the Action value.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIEMailAbsenderMandantDetailViewMessage
	{
		public CloseWIEMailAbsenderMandantDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIMsgBoxViewMessage
	{
		/// <summary>
		/// Action is the whole payload; nothing is computed from it inside this class.
		/// </summary>
		public CloseWIMsgBoxViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIProgrammInfoViewMessage
	{
		public CloseWIProgrammInfoViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWITextAnzeigenViewMessage
	{
		/// <summary>
		/// Another holder with the same shape, created by one constructor call with a required
		/// argument.
		/// </summary>
		public CloseWITextAnzeigenViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIReportAuswahlViewMessage
	{
		public CloseWIReportAuswahlViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// The Report classes close the file with the same pattern, and CloseWIReportDetailViewMessage
	/// stores its argument unchanged just as CloseWIReportAuswahlViewMessage does.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIReportDetailViewMessage
	{
		/// <summary>
		/// The single assignment here completes construction; there is no other member to
		/// initialize.
		/// </summary>
		public CloseWIReportDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}
}
