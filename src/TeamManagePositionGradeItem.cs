/*
 * Shows one player's overall as a slider bar, a grade color, a position name and a number. Apply
 * runs the four setters in order and expects a non-null player.
 */
using UnityEngine;

public class TeamManagePositionGradeItem : UIBase
{
    [SerializeField] private UISlider uiSlider;
    [SerializeField] private UISprite sprite_Bar;
    [SerializeField] private UILabel label_Value;
    [SerializeField] private UILabel label_Name;

    public override void Init()
	{
		base.Init();		
    }

    public void Apply(PlayerBase player)
    {
        SetSlider( player );
        SetBarColor( player );
        SetPosName( player );
        SetOvarallValue( player );
	}
    
    void SetSlider( PlayerBase player )
    {
        if (null != uiSlider)
        {
            // The float casts keep the division from truncating. For example, an overall of 60
            // against a max of 120 fills half the bar, where integer division would give 0.
            uiSlider.value = (float)player.overall / (float)GameCommonTBL.GetData( GameCommonData.DefaultStatMax );
        }
    }

    void SetBarColor( PlayerBase player )
    {
        UIUtil.SetColor( sprite_Bar, GetOverallColor( player.overall ) );
    }

	void SetPosName( PlayerBase player )
	{
		if (player.isPitcher)
		{
			//선발투수 결 번호 붙이기

			if(player.pitcherIndex < 5)
			{
                UIUtil.SetLabel( label_Name, string.Format( "{0}{1}", player.pitcherIndex + 1, TeamManage.Utility.GetLineupItemPitcherName( player.pitcherIndex ) ), ContentsColorTBL.GetColor( 11 ) );
			}
            else
            {
                UIUtil.SetLabel( label_Name, TeamManage.Utility.GetLineupItemPitcherName( player.pitcherIndex ), ContentsColorTBL.GetColor( 11 ) );
            }
		}
		else
		{
            // Batters are labelled with their batter position name only, with no slot number.
            UIUtil.SetLabel( label_Name, TeamManage.Utility.GetLineupItemBatterPositionName( player.batterPosition ), ContentsColorTBL.GetColor( 11 ) );
		}
    }

    void SetOvarallValue( PlayerBase player )
    {
        UIUtil.SetLabel( label_Value, player.overall );
    }

    // 선수 종합 색상 구하기
    UIColor GetOverallColor( int value )
	{
		// Thresholds are checked from high to low: 111 and up, 91 to 110, 66 to 90, then
		// everything below. For example, 95 gets Color_16 and 65 falls to Color_03.
		if (111 <= value)		// 전설
		{
            return CustomColor.Color_15;
        }
		else if (91 <= value)	// 특급
		{
            return CustomColor.Color_16;
        }
		else if (66 <= value)		// 최고
		{
            return CustomColor.Color_20;
        }			  
		return CustomColor.Color_03;	// 보통
	}
}
