/*
 * Second-level payout node that only inherits the base's notifying properties.
 */
namespace GalneLor.Lohn;

public class AuszahlungLevel2 : AuszahlungBase
{
}
