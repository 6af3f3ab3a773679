using System;
using System.Collections.Generic;

/// <summary>
/// Event rates of one scouter kind: common, rare and legend player values and the event value.
/// </summary>
public class ScouterEvent
{
    public byte btCommonPlayerValue;
    public byte btRarePlayerValue;
    public byte btLegendPlayerValue;
    public byte btEventValue;

    public ScouterEvent(byte common, byte rare, byte legend, byte eventValue)
    {
        btCommonPlayerValue = common;
        btRarePlayerValue = rare;
        btLegendPlayerValue = legend;
        btEventValue = eventValue;
    }

    public bool isActive { get { return btEventValue != 0; } }
}
