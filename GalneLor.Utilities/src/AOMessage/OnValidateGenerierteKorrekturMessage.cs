/*
 * Empty class with a do-nothing constructor and no fields, so only its type carries meaning.
 */
namespace GalneLor.Utilities.AOMessage;

using GalneLor.Model;
using System.Runtime.CompilerServices;

public class OnValidateGenerierteKorrekturMessage
{
    public OnValidateGenerierteKorrekturMessage() { }
}
