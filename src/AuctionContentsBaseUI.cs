using UnityEngine;


/// <summary>
/// 경매 컨텐츠들의 기본이되는 클래스.
/// AuctionContentsBaseUI.cs
/// </summary>
[System.Serializable]
public class AuctionContentsBaseUI
{
	/// <summary>
	/// Every show and hide goes through this root object, not through the owner's game object.
	/// </summary>
	[SerializeField]
	GameObject		rootUI;

	/// <summary>
	/// Plain serializable class, not a component, so it can be embedded as a field in a UI
	/// behaviour.
	/// </summary>
	public void SetActive(bool active)
	{
		UIUtil.SetActive(rootUI, active);
	}
}
