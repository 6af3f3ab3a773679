/*
 * Fills a detail panel for one piece of equipment. Apply calls a fixed series of setters that each
 * fill one widget from the same EquipBase. Name, description and icon need a valid item, and the
 * grade icon needs only a non-null one. The tuning label is written twice, so the order of calls
 * in Apply decides what it finally shows.
 */
using UnityEngine;
using System.Text;
using Equip;
using Manage;

public class EquipBaseUI : UIBase
{
	[SerializeField]
	private UILabel		label_EquipName;
	[SerializeField]
	private UILabel		label_EquipDesc;
	[SerializeField]
	private UITexture	texture_EquipIcon;
	[SerializeField]
	private UISprite	sprite_GradeIcon;
	[SerializeField]
	private UILabel		label_DefaultStat;
	[SerializeField]
	private UILabel		label_TuningStat;

	[SerializeField]
	private GameObject	goEffTuning;

	public void Apply( EquipBase equipBase )
	{
		SetEquipName(equipBase);
		SetEquipDesc(equipBase);
		SetEquipIcon(equipBase);
		SetGradeIcon(equipBase);
		SetDefaultStat(equipBase);
		SetTuningStat(equipBase);
		SetEffectTuning(equipBase);
	}

	private void SetEquipName(EquipBase equipBase)
	{
		if( equipBase != null && equipBase.isValid )
		{
			UIUtil.SetLabel( label_EquipName, equipBase.itemData.itemName );
		}
	}

	private void SetEquipDesc(EquipBase equipBase)
	{
		if( equipBase != null && equipBase.isValid )
		{
			UIUtil.SetLabel( label_EquipDesc, equipBase.itemData.itemDesc );
		}
	}

	private void SetEquipIcon(EquipBase equipBase)
	{
		if( equipBase != null && equipBase.isValid )
		{
			UIUtil.SetTexture( texture_EquipIcon, Manage.Utility.GetItemIcon( equipBase.itemID ) );
		}
	}

	private void SetGradeIcon(EquipBase equipBase)
	{
		if( equipBase != null )
		{
			Equip.Utility.SetEquipGrade( sprite_GradeIcon, Manage.Utility.GetEquipGradeIconName( equipBase.itemData ), true );
		}
	}

	private void SetDefaultStat( EquipBase eqBase )
	{
		if (eqBase != null && eqBase.equipData != null)
		{
			// Only the first addStat entry is shown, as "name +value", so the array must hold at
			// least one entry.
			string value = string.Format( "{0} +{1}", Manage.Utility.GetAddStatName(eqBase.equipData.addStat[0].statType), eqBase.equipData.addStat[0].statValue);
			UIUtil.SetLabel( label_DefaultStat, value );
			// This is provisional, because SetTuningStat runs next in Apply and overwrites this
			// label.
			UIUtil.SetLabel( label_TuningStat, value );
		}
	}

	private void SetTuningStat( EquipBase eqBase )
	{
		StringBuilder sb = new StringBuilder();
		sb.Length = 0;

		int tuneCnt = 0;

		if (eqBase != null)
		{
			foreach (AddStatData stat in eqBase.tuningAddStat.listStat)
			{
				if (stat.isValid)
				{
					// The separator goes before every entry after the first, so two valid stats
					// give "X +3, Y +1" with no trailing comma.
					if (0 < tuneCnt)
					{
						sb.Append( ", " );
					}

					sb.Append( string.Format( "{0} +{1}", Manage.Utility.GetAddStatName(stat.statType), stat.statValue ) );
					tuneCnt++;
				}
			}
		}

		// With a null item or no valid tuning stat, the label gets a localized string looked up by
		// id instead of staying blank.
		if( tuneCnt <= 0 )
		{
			sb.Append( Manage.Utility.GetString( 932512 ) );
		}

		UIUtil.SetLabel( label_TuningStat, sb.ToString() );
	}

	private void SetEffectTuning(EquipBase equipBase)
	{
		UIUtil.SetActive( goEffTuning, equipBase != null ? equipBase.isTuning : false );
	}
}
