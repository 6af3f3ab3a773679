/*
 * Shows a timed special-shop banner from a BannerSpacialData. ApplySpacialShop stores the data and
 * then does one of two things: it shows the object and starts a refresh loop, or it hides the
 * object and clears the main-shop banner entry in BannerManager. Each refresh waits a delay and
 * re-checks the data. While the data is still unexpired, it rewrites the title, remaining time,
 * icon and background colour, then schedules the next refresh, so the banner ticks about once a
 * second. Active shows or hides the banner only while the data is valid, and drops the data
 * otherwise.
 */
using UnityEngine;
using System.Collections;

public class BannerSpacial2UI : UIBase
{
	#region Inspector variables

	[SerializeField] GameObject				group_SpacialShop		= null;
	
	[SerializeField] UILabel				label_SpacialShopTitle	= null;
	[SerializeField] UILabel				label_SpacialShopExpire	= null;
	[SerializeField] UISprite				sprite_SpacialIcon		= null;
	[SerializeField] UISprite				sprite_Background		= null;
	#endregion Inspector variables
	
	public BannerSpacialData bannerData;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The group stays hidden until the first refresh tick finds unexpired data.
		UIUtil.SetActive(group_SpacialShop, false);
	}
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();
	}
	
	IEnumerator doUpdateBanner(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);

		UIUtil.SetActive(group_SpacialShop, null != bannerData && bannerData.expireTimer.isExpire == false);
		if (null != bannerData && bannerData.expireTimer.isExpire == false)
		{
			UIUtil.SetLabel(label_SpacialShopTitle, bannerData.titleName, null);
			UIUtil.SetLabel(label_SpacialShopExpire, bannerData.expireTimer.ToString(), null);
			ItemTBLData data = ItemTBL.GetData(bannerData.itemID);
			if (data != null)
			{
				// Roster card packs get icon suffix 2 and colour 17, and every other category gets
				// suffix 1 and colour 21; for example, a Roster pack gives "E_MAIN_ICON_002".
				UIUtil.SetSprite(sprite_SpacialIcon, string.Format("E_MAIN_ICON_00{0}", data.effectCategory != ITEM_EFFECT_CATEGORY.CardPack_Roster ? 1 : 2), true);
				UIUtil.SetColor(sprite_Background, ContentsColorTBL.GetColor(data.effectCategory != ITEM_EFFECT_CATEGORY.CardPack_Roster ? 21 : 17));
			}
			// Reschedules with the default 1-second delay; the loop stops on the first tick that
			// finds the data null or expired.
			UpdateBanner();
		}
	}
	
	public void UpdateBanner(float t = 1f)
	{
		StartCoroutine(doUpdateBanner(t));
	}
	
	public void ApplySpacialShop(BannerSpacialData data)
	{
		bannerData = data;
		if (null != data && data.expireTimer.isExpire == false)
		{
			UIUtil.SetActive(gameObject, true);
			UpdateBanner();
		}
		else
		{
			UIUtil.SetActive(gameObject, false);
			// The main-shop entry in the manager is cleared even when data was only expired, not
			// null.
			Singleton<BannerManager>.Inst.ClearSpacialBanner(BannerSpacialData.E_BANNER_TYPE.E_MAIN_SHOP);
		}
	}

	public void Active(bool bActive)
	{
		if (null != bannerData && bannerData.expireTimer.isExpire == false)
		{
			UIUtil.SetActive(gameObject, bActive);
			if (bActive) { UpdateBanner(); }
		}
		else
		{
			// Dropping the data keeps later Active(true) calls hidden until ApplySpacialShop
			// supplies new data.
			bannerData = null;
			UIUtil.SetActive(gameObject, false);
		}
	}
	
	/// <summary>
	/// Raises the click spacial procudt event.
	/// </summary>
	public void OnClickSpacialProcudt()
	{
		// Requests the special-shop list with argument 1, where BannerSpacialUI sends 0.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_SPACIAL_LIST(1);
	}
}
