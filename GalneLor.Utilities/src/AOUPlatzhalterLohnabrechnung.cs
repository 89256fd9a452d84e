namespace GalneLor.Utilities
{
    /// <summary>
    /// The placeholders of the payslip e-mail texts (held by AOUGlobalDefition; the placeholder
    /// strings themselves stand there).
    /// </summary>
    public class AOUPlatzhalterLohnabrechnung
    {
    }
}
