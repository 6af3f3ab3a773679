using UnityEngine;

/// <summary>
/// The result page shown after a club is made: the new club's card. ClubCreateBoxEffect reveals
/// its title, text and card in steps.
/// </summary>
public class ClubCreateBoxResultUI : UIBase
{
    [SerializeField] Unit.ClubBaseUI unit_ClubBase;

    public void Apply(Club.ClubBase clubBase)
    {
        if (unit_ClubBase != null && clubBase != null) unit_ClubBase.Apply(clubBase);
    }
}
