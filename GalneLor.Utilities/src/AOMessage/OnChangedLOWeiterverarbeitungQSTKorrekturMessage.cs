/*
 * Wraps one AMAMOLOTransmitterJobInstQSTResultPers handed to the constructor and exposes it
 * through a public getter and setter; no validation or null check is applied.
 */
namespace GalneLor.Utilities.AOMessage;

using GalneLor.Model;
using System.Runtime.CompilerServices;

public class OnChangedLOWeiterverarbeitungQSTKorrekturMessage
{
    public OnChangedLOWeiterverarbeitungQSTKorrekturMessage(AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers)
    {
        this.TransmitterJobInstQSTResultPers = pTransmitterJobInstQSTResultPers;
    }

    public AMAMOLOTransmitterJobInstQSTResultPers TransmitterJobInstQSTResultPers { get; set; }
}
