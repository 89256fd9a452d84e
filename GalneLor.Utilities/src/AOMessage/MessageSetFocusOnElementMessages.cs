/*
 * Defines holder classes that each store one string in a public read-write ControlName property.
 * One class, CloseWIVorerfassungImportDetailViewMessage, carries a MessageEnumCloseAction instead.
 * Almost all use C# primary constructors whose parameter pField is read only in the property
 * initializer, so the string is assigned once at construction and no hidden field keeps a second
 * copy. The classes have no behaviour and no shared state and differ only by type name, so
 * anything that handles them must tell them apart by type. The string is stored exactly as passed,
 * with no check for null, empty text or whitespace.
 */
namespace GalneLor.Utilities.AOMessage
{
	/// <summary>
	/// Setzen des Fokus auf ein bestimmtes Feld im Kalenderjahrn
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusElementUCKalenderjahrDetailViewMessage(string pField)
	{
		/// <summary>
		/// The value passed as pField ends up in ControlName unchanged. Because strings are
		/// immutable, the caller cannot alter the stored text afterwards; only assigning
		/// ControlName through its setter changes it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// Like every class here, this one keeps RCS1102 and CA1052 suppressed so the analyzers do not
	/// ask for a static class, which could not be instantiated with a ControlName.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCVorerfassungViewMessage(string pField)
	{
		/// <summary>
		/// No trimming, case folding or validation happens, so a null pField gives an instance
		/// whose ControlName is null, and an empty string gives an empty ControlName.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// This class is the only one in this file built around MessageEnumCloseAction rather than a
	/// string, and it uses an explicit constructor instead of a primary constructor.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWIVorerfassungImportDetailViewMessage
	{
		/// <summary>
		/// The explicit constructor stores pAction in Action in one step; the outcome is the same
		/// as a primary constructor with a property initializer.
		/// </summary>
		public CloseWIVorerfassungImportDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		/// <summary>
		/// Action can be replaced later through the public setter, just like ControlName on the
		/// string-carrying classes.
		/// </summary>
		public MessageEnumCloseAction Action { get; set; }
	}

	/// <summary>
	/// The WIAusw classes that follow are separate types sharing the same single ControlName
	/// property. Since none derives from another, an instance of one is never an instance of
	/// another.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswBuchungsbelegViewMessage(string pField)
	{
		/// <summary>
		/// pField appears only in the initializer, so the compiler does not keep it in a field, and
		/// reading ControlName is the only way to get the value back.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswLohnabrechnungViewMessage(string pField)
	{
		/// <summary>
		/// Two instances created with the same string are still distinct objects, because no
		/// equality members are overridden and reference equality applies.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswLohnartenRekapViewMessage(string pField)
	{
		/// <summary>
		/// The property getter returns the stored reference directly, so repeated reads give the
		/// same string until the setter assigns a new one.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswLohnausweisViewMessage(string pField)
	{
		/// <summary>
		/// Holds one string and nothing else; for example, constructing it with the text "Jahr"
		/// yields ControlName "Jahr" with the same casing and spacing.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswLohnkontoViewMessage(string pField)
	{
		/// <summary>
		/// No parameterless constructor exists, because a class with a primary constructor must be
		/// created through it, so pField is always supplied, even if it is null.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// SetFocusEelementWIAuswMitarbeiterstammblattLeerViewMessage and the next class differ by name
	/// only; passing one where a parameter is typed as the other is a compile-time error, not a
	/// runtime mismatch.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswMitarbeiterstammblattLeerViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIAuswMitarbeiterstammblattViewMessage(string pField)
	{
		/// <summary>
		/// Same single ControlName as its Leer counterpart above, initialized the same way.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCUnternehmensdatenViewMessage(string pField)
	{
		/// <summary>
		/// The UC classes below follow the same pattern; each captures its string once and exposes
		/// it for reading and writing.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCFinanzInstitutKontoDetailViewMessage(string pField)
	{
		/// <summary>
		/// Stores pField unchanged; whitespace inside or around the string is kept, since nothing
		/// here trims it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIFinanzInstitutVertragDetailViewMessage(string pField)
	{
		/// <summary>
		/// This class does not share state with
		/// SetFocusEelementUCFinanzInstitutKontoDetailViewMessage above; each instance has its own
		/// ControlName.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// This class and SetFocusEelementUCArbeitsstaetteDetailDetailViewModelMessage below are
	/// separate types that hold the same kind of value, and only the type separates one from the
	/// other.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCArbeitsstaetteDetailViewModelMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCArbeitsstaetteDetailDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// Identical in shape to the class above; the extra Detail in its name is the only
		/// difference between them.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCKontenplanDritteDetailViewMessage(string pField)
	{
		/// <summary>
		/// Setting ControlName after construction overwrites the value given to the constructor,
		/// because the property is the only storage.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCLohnartDetailViewMessage(string pField)
	{
		/// <summary>
		/// The value is a plain string with no format imposed here, so any text, including one that
		/// contains spaces or punctuation, is accepted.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWISpracheViewMessage(string pField)
	{
		/// <summary>
		/// Like the others, this class is not sealed, so a derived class would inherit ControlName
		/// and still be an instance of this type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIMitarbeiterDetailViewMessage(string pField)
	{
		/// <summary>
		/// Initialization happens entirely in the property initializer, which runs as part of
		/// construction, so no call order has to be followed after creating the object.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// The Versicherung classes here, including the DetailDetail and DetailDetailBVG variants
	/// below, are three unrelated types with one string property each.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCVersicherungDetailViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCVersicherungDetailDetailViewMessage(string pField)
	{
		/// <summary>
		/// Stores pField in ControlName exactly as given, with no reference back to
		/// SetFocusEelementUCVersicherungDetailViewMessage.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCFAKAnsatzDetailViewMessage(string pField)
	{
		/// <summary>
		/// Holds a single string; constructing it twice with the same text produces two independent
		/// objects.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}
  
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCVersicherungDetailDetailBVGViewMessage(string pField)
	{
		/// <summary>
		/// Same single-initializer pattern as the Versicherung classes above; the BVG suffix only
		/// makes it a different type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}
 
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCMitarbeiterVorschussDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// The Mitarbeiter-related classes from here on all follow the same single-initializer
		/// pattern, each being its own type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCAbteilungDetailViewMessage(string pField)
	{
		/// <summary>
		/// A null argument is stored as null; nothing in this class substitutes a default or
		/// throws.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCGruppeDetailViewMessage(string pField)
	{
		/// <summary>
		/// ControlName is the whole payload; the class computes nothing from it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCSpracheDetailViewMessage(string pField)
	{
		/// <summary>
		/// The string is assigned during construction, so the object never exists with ControlName
		/// unset.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCMitarbeiterstammViewMessage(string pField)
	{
		/// <summary>
		/// Each instance keeps its own string, because nothing here is static.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCMitarbeiterEinAustrittDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// Identical in shape to the neighbouring Mitarbeiter classes; only the name distinguishes
		/// it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCMitarbeiterKindDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// The read-write property allows an existing instance to be reused with a different
		/// ControlName, since nothing prevents reassignment.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCMitarbeiterAuszahlungDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// pField is not kept anywhere else, so after construction the property is the single place
		/// the text lives.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// Its name spells Element rather than Eelement like its neighbours; since these classes are
	/// told apart by type name, code referring to it must use this exact spelling.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusElementUCMitarbeiterAufgabeDetailViewModelMessage(string pField)
	{
		/// <summary>
		/// Stores the string unchanged, exactly like the Eelement classes around it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWILohnlaufBezeichnungViewMessage(string pField)
	{
		/// <summary>
		/// The Lohn-named classes that follow are separate types with the same single ControlName
		/// property, and none derives from another.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCLohnverarbeitungViewMessage(string pField)
	{
		/// <summary>
		/// Any string, empty or not, is accepted, and the value is available immediately through
		/// ControlName.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWILohndatenZeileTextViewMessage(string pField)
	{
		/// <summary>
		/// Reads of ControlName return the reference given at construction until the setter
		/// replaces it.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementLohnartenAuswahlUCLohndatenMitarbeiterViewMessage(string pField)
	{
		/// <summary>
		/// Despite the longer name, this class holds exactly the same data as its neighbours: one
		/// string in ControlName.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWILohnverarbeitungFreigabeZahlungViewMessage(string pField)
	{
		/// <summary>
		/// No validation means an unusual or mistyped string is carried through unchanged.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWILohnNachAustrittMitarbeiterDetailViewMessage(string pField)
	{
		/// <summary>
		/// Construction has one step, the property initializer, so the object is complete once it
		/// is created.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// The Quellensteuer classes here are four independent types, each holding one string.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCQuellensteuerKantoneDetailViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIQuellensteuerTarifeEinlesenViewMessage(string pField)
	{
		/// <summary>
		/// Stores pField unchanged; the class has no other member that could depend on its value.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIQuellensteuerTarifeLoeschenViewMessage(string pField)
	{
		/// <summary>
		/// Same shape as the Einlesen variant above; the two are told apart only by type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCQuellensteuerKorrekturDetailViewMessage(string pField)
	{
		/// <summary>
		/// Holds one string set at construction and replaceable through the setter.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// SetFocusEelementUCLohnAuszahlungViewMessage and
	/// SetFocusEelementWILohnAuszahlungDetailViewMessage below are unrelated types with matching
	/// shape.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCLohnAuszahlungViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWILohnAuszahlungDetailViewMessage(string pField)
	{
		/// <summary>
		/// The string passes through untouched, so its casing and content are exactly what the
		/// caller gave.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIZahlungsauftragDetailViewMessage(string pField)
	{
		/// <summary>
		/// As with every class here, there is no Equals override, so comparing two instances
		/// compares references, not ControlName text.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIBuchungsbelegErstellenViewMessage(string pField)
	{
		/// <summary>
		/// Construction completes in the property initializer; nothing else runs.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// From here several classes are named SetFocusWI or SetFocusUC without Element, but each still
	/// carries just a ControlName string.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIDatensicherungErstellenViewMessage(string pField)
	{
		/// <summary>
		/// pField is stored as is; a null value yields a null ControlName.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIDatensicherungZurueckHolenViewMessage(string pField)
	{
		/// <summary>
		/// Same single-property shape as SetFocusWIDatensicherungErstellenViewMessage above, as a
		/// distinct type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWILizenzierungLoginDXWindowViewMessage(string pField)
	{
		/// <summary>
		/// The Lizenzierung and Maschine classes that follow hold one string each and share
		/// nothing.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIMaschineUebertragAnpassenViewMessage(string pField)
	{
		/// <summary>
		/// Initialized once from pField; later changes go through the public setter only.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWILizenzierungBestellungViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWILizenzierungKennwortAendernViewMessage(string pField)
	{
		/// <summary>
		/// Holds the string unchanged, with no length or content rule applied.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIMaschineAktivierenViewMessage(string pField)
	{
		/// <summary>
		/// Each instance is independent, so creating one does not affect any existing instance.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIBenutzerMailAbsenderDetailViewMessage(string pField)
	{
		/// <summary>
		/// The BenutzerMail and EMail classes below follow the same single-initializer pattern.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIBenutzerMailKonfigurationViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusUCEMailVorlagenDetailViewMessage(string pField)
	{
		/// <summary>
		/// Named with SetFocusUC rather than SetFocusWI, but otherwise identical in shape to its
		/// neighbours.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusWIEMailAbsenderMandantDetailViewMessage(string pField)
	{
		/// <summary>
		/// Stores the caller's string exactly; nothing checks it against any list of names.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusElementUCReportAuswahlViewMessage(string pField)
	{
		/// <summary>
		/// The two Report classes use the SetFocusElement spelling and each hold one string.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusElementUCReportDetailViewMessage(string pField)
	{
		/// <summary>
		/// Identical in shape to SetFocusElementUCReportAuswahlViewMessage above, but a separate
		/// type.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	/// <summary>
	/// The ElektronischeLohnmeldung classes and the ELM classes after them close the file, each
	/// with one ControlName string.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCElektronischeLohnmeldungViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCElektronischeLohnmeldungKonfigurationViewMessage(string pField)
	{
		/// <summary>
		/// Stores pField unchanged, as do its Logfile and LogDetail siblings.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementUCElektronischeLohnmeldungLogfileViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIElektronischeLohnmeldungLogDetailMessage(string pField)
	{
		/// <summary>
		/// Like the others, this class can be constructed with any string, and the value is
		/// readable at once.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIELMFreigabeTechDetailViewMessage(string pField)
	{
		/// <summary>
		/// The WIELM classes below are five separate types of identical shape.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIELMFreigabeViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIELMQuittungViewMessage(string pField)
	{
		/// <summary>
		/// No check is made on the string, so an empty value is kept as empty.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIELMResultDetailViewMessage(string pField)
	{
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWIELMValidatorXMLFehlerViewMessage(string pField)
	{
		/// <summary>
		/// Holds its string until the setter replaces it; there is no other state.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusEelementWITransmitterMeldungenViewMessage(string pField)
	{
		/// <summary>
		/// The last class stores pField in ControlName exactly as the others do.
		/// </summary>
		public string ControlName { get; set; } = pField;
	}
}
