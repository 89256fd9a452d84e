/*
 * Two holder types, each taking one MessageEnumCloseAction in its constructor and exposing it
 * through a read-write Action property. They have the same shape, so only their type tells one
 * from the other.
 */
namespace GalneLor.Utilities.AOMessage
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILohnNachAustrittMitarbeiterViewMessage
	{
		/// <summary>
		/// No parameterless constructor exists, so every instance starts with an Action chosen by
		/// the caller, and the value is assigned without any check.
		/// </summary>
		public CloseWILohnNachAustrittMitarbeiterViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Static-Klassen müssen als „static“ markiert sein.", Justification = "<Ausstehend>")]
	public class CloseWILohnNachAustrittMitarbeiterDetailViewMessage
	{
		/// <summary>
		/// Construction is a single assignment, so the object is complete when the constructor
		/// returns, and the public setter on Action can still replace the value later.
		/// </summary>
		public CloseWILohnNachAustrittMitarbeiterDetailViewMessage(MessageEnumCloseAction pAction) { Action = pAction; }

		public MessageEnumCloseAction Action { get; set; }
	}
}
