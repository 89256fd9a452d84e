/*
 * Defines holder classes that each store one int, passed to a primary constructor, in a public
 * read-write Index property. Several targets have two separate types, one with Row and one with
 * OnGrid in the name, such as SetFocusedRowUCLohnartenstammViewMessage and
 * SetFocusedOnGridRowUCLohnartenstammViewMessage; their shape is identical, so only the type tells
 * them apart. The index is stored without any bounds check, so negative numbers or values beyond a
 * row count pass through unchanged.
 */
namespace GalneLor.Utilities.AOMessage
{
	/// <summary>
	/// Setzen des Fokus auf ein bestimmtes Feld im Kalenderjahr Kalenderjahr
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowKalenderjahrKalenderjahrViewMessage(int pIndex)
	{
		/// <summary>
		/// pIndex is read only by this initializer, so no separate field keeps it. Index holds the
		/// only copy, and any int from int.MinValue to int.MaxValue is accepted.
		/// </summary>
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// Setzen des Fokus auf ein bestimmtes Feld im Gridview beim Kalenderjahr
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridRowKalenderjahrKalenderjahrViewMessage(int pIndex)
	{
		/// <summary>
		/// Same shape as the class above; an instance built with 3 has Index 3 until something
		/// reassigns it through the setter.
		/// </summary>
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// Setzen des Fokus auf ein bestimmtes Feld im Gridview bei der Arbeitsstaette
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridArbeitsstaetteRowUCUnternehmesdatenViewMessage(int pIndex)
	{
		/// <summary>
		/// This class and the next both have Arbeitsstaette and UCUnternehmesdaten in their names,
		/// yet they are distinct types; creating one with index 0 says nothing about the other.
		/// </summary>
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// Setzen des Fokus auf ein bestimmtes Feld im Gridview bei der Arbeitsstaette
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocuseRowArbeitsstaetteRowUCUnternehmesdatenViewMessage(int pIndex)
	{
		/// <summary>
		/// Index is an int, so the instance holds its own copy, and later changes to the caller's
		/// variable do not reach it.
		/// </summary>
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// This class and the next lack the Message suffix of their neighbours, but they hold the same
	/// single Index property.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowUCArbeitsstaetteDetailView(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowUCFinanzInstitutKontoDetailView(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// Stores the index unchanged; for example, passing -1 gives Index -1, since nothing clamps it.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowWIBenutzerMailKonfigurationViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// The Row and OnGrid variants for UCEMailAbsenderMandant are separate types with one int each,
	/// and neither derives from the other.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowUCEMailAbsenderMandantViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridUCEMailAbsenderMandantViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// The same pairing appears for UCEMailVorlageMandant: this Row class and the OnGrid class
	/// below carry identical data.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowUCEMailVorlageMandantViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridUCEMailVorlageMandantViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// For UCKontenplanDritte the Row and OnGrid classes again differ only by type, each holding
	/// one Index.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowKontoUCKontenplanDritteViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridKontoUCKontenplanDritteViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// The Lohnartenstamm pair follows the same pattern; without an argument no instance can be
	/// created, so Index never starts at an implicit 0.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridRowUCLohnartenstammViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowUCLohnartenstammViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	/// <summary>
	/// The last pair, for WISprache, holds one int each; equality between instances is by
	/// reference, since nothing is overridden.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedOnGridRowSpracheWISpracheViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class SetFocusedRowSpracheWISpracheViewMessage(int pIndex)
	{
		public int Index { get; set; } = pIndex;
	}
}
