/*
 * An empty team info panel: Init and Clear only call the base, and Apply does nothing.
 */
using UnityEngine;

public class SeasonTeamInfoUI : UIBase
{
	public override void Init()
    {
        base.Init();        
    }

    public override void Clear()
    {
        base.Clear();
    }

    private bool Initialize()
    { 
		return true;
    }

    public void Apply()
    {	
	}
}
