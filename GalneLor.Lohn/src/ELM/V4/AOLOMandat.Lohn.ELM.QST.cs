namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
    }
}
