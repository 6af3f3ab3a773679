/*
 * Shows a timed special-shop banner with a normal and a shining look. After each delay, the
 * refresh coroutine picks the shining look once few enough minutes remain, updates the title and
 * remaining time, and schedules itself again while the data stays unexpired. When ApplySpacialShop
 * gets valid data, it registers a Shop_Close refresh under the key "BannerSpacial1"; that refresh
 * re-runs Active(true). Init records the panel's starting depth so SetDepth can restore it, and
 * MainTopUI passes its own depth through SetDepth.
 */
using UnityEngine;
using System.Collections;

public class BannerSpacialUI : UIBase
{
	#region Inspector variables

	[SerializeField] GameObject				group_SpacialShop		= null;
	
	[SerializeField] UIPanel				panel					= null;
	[SerializeField] UILabel				label_SpacialShopTitle	= null;
	[SerializeField] UILabel				label_SpacialShopExpire	= null;
	[SerializeField] GameObject				go_SpacialNormal		= null;
	[SerializeField] GameObject				go_SpacialShining		= null;
	#endregion Inspector variables

	public BannerSpacialData bannerData;
	/// <summary>
	/// Captured in Init only when a panel is assigned; it stays 0 otherwise.
	/// </summary>
	public int					defDepth	{ get; private set; }

	public override void Init()
	{
		base.Init();

		if (null != panel) {
			defDepth = panel.depth;
		}
	}

	IEnumerator doUpdateBanner(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);

		UIUtil.SetActive(group_SpacialShop, null != bannerData && bannerData.expireTimer.isExpire == false);
		if (null != bannerData && bannerData.expireTimer.isExpire == false)
		{
			// Shining only while total minutes are strictly below the threshold; at the threshold
			// or above, the normal look shows.
			onSwitch(bannerData.expireTimer.totalMinutes < SystemDefine.SpacialShopShiningMinute);
			UIUtil.SetLabel(label_SpacialShopTitle, bannerData.titleName, null);
			UIUtil.SetLabel(label_SpacialShopExpire, bannerData.expireTimer.ToString(), null);
			UpdateBanner();
		}
	}

	public void UpdateBanner(float t = 1f)
	{
		StartCoroutine(doUpdateBanner(t));
	}

	void onSwitch(bool bShining)
	{
		UIUtil.SetActive(go_SpacialNormal, !bShining);
		UIUtil.SetActive(go_SpacialShining, bShining);
	}

	/// <summary>
	/// Active(true) here still shows nothing unless the stored data is unexpired.
	/// </summary>
	void onRefresh()
	{
		// 강제적으로 추가한 배너가 로그인때 받은 배너리스트(roster)가 내려오는 시점보다 느릴경우처리 
		Active(true);
	}

	public void ApplySpacialShop(BannerSpacialData data)
	{
		bannerData = data;
		if (null != data && data.expireTimer.isExpire == false)
		{
			// Removing first keeps a single callback under the key when valid data arrives more
			// than once.
			RefreshUI.Remove("BannerSpacial1");
			RefreshUI.Register("BannerSpacial1", RefreshType.Shop_Close, onRefresh);
			UIUtil.SetActive(gameObject, true);
			UpdateBanner();
		} else {
			// The data is still stored and any earlier Shop_Close registration is left in place.
			UIUtil.SetActive(gameObject, false);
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
			// Unlike the other banner, bannerData is kept here, so a later Active(true) re-checks
			// the same data.
			UIUtil.SetActive(gameObject, false);
		}
	}

	/// <summary>
	/// Raises the click spacial procudt event.
	/// </summary>
	public void OnClickSpacialProcudt()
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_SPACIAL_LIST(0);
	}

	public void SetDepth(int depth = -1)
	{
		if (null != panel) {
			if (0 <= depth) {
				// A caller depth d puts the panel at d + 2, above the bar it belongs to; for
				// example, 50 becomes 52. Any negative depth restores defDepth.
				panel.depth = depth + 2;
			} else {
				panel.depth = defDepth;
			}
		}
	}
}
