/*
 * Drives the auction player name search bar and its player-type dropdown. OnInputName caches the
 * typed name. Pressing search first passes the macro check in AuctionMacroBlocker, and only then
 * is the cached name validated and handed to onClickSearchName. The search and clear buttons swap
 * so that only one shows at a time. Apply must run before a type can be picked, since it hooks the
 * selector's callback to OnClickPlayerType, which closes the list and forwards the type through
 * onClickPlayerType.
 */
using System.Text.RegularExpressions;
using System;
using UnityEngine;
using Auction;
using Unit;

public class AuctionPlayerNameSearchUI : UIBase
{
	[SerializeField] UIButton button_SearchName;
	[SerializeField] UIButton button_SearchClear;
	[SerializeField] GameObject goListGroup;
	[SerializeField] UIInput input_NameInput;
	[SerializeField] UILabel label_selectedPlayerType;
	[SerializeField] AuctionCardTypeSelecterUI cardTypeSelecter;

	/// <summary>
	/// The last text reported by OnInputName; a search validates and sends this value, not the
	/// widget's current text.
	/// </summary>
	private string searchName = string.Empty;

	public Action<int> onClickPlayerType;

	public override void Init() 
	{
		base.Init();

		if(null != cardTypeSelecter)
		{
			cardTypeSelecter.Init();
		}
	}

	public Action<string> onClickSearchName { get; set; }
	public Action onClickSearchClear { get; set; }

	/// <summary>
	/// 강화&돌파 선택자 등록
	/// </summary>
	public void Apply()
	{
		// 강화&돌파 선택자 Callback 등록
		cardTypeSelecter.onClickPlayerType = OnClickPlayerType;
		ResetSearchName();
	}

	public void SetActiveSearchButton(bool isActive)
	{
		// Exactly one of the two buttons is visible: true shows search and hides clear, false does
		// the reverse.
		UIUtil.SetActive(button_SearchName, isActive);
		UIUtil.SetActive(button_SearchClear, !isActive);
	}

	/// <summary>
	/// Shows message 933061 and fails for null, empty or one-character names, and shows 933062 for
	/// any character outside ASCII letters, digits and the ㄱ–힣 range; e.g. "ab" passes, while "a"
	/// and "ab!" fail.
	/// </summary>
	private bool IsVaildName(string name)
	{
		if (string.IsNullOrEmpty (name))
		{
			MessageUI.Active (933061);
			return false;
		}

		if (name.Length < 2) 
		{
			MessageUI.Active (933061);
			return false;
		} 

		if (Regex.IsMatch(name, @"[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase)) 
		{
			MessageUI.Active (933062);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 이름 검색 문자열 설정
	/// </summary>
	public void SetSearchName(string name)
	{
		if(null != input_NameInput)
		{
			// Sets only the widget text without touching searchName, then switches to the clear
			// button as if a search had run.
			input_NameInput.value = name;
			SetActiveSearchButton(false);
		}
	}

	/// <summary>
	/// 강화&돌파 타입 이름 설정
	/// </summary>
	public void SetSelectedPlayerTypeName(string typeName)
	{
		UIUtil.SetLabel(label_selectedPlayerType, typeName);
	}

	/// <summary>
	/// 이름 검색창 초기화
	/// </summary>
	public void ResetSearchName()
	{
		// Finds the input by the child name "Input_Name" instead of using input_NameInput, and
		// empties both it and the cached name so the next search starts from empty.
		UIInput input = GameObjectUtil.FindChildComponentByName<UIInput>(transform, "Input_Name");
		input.value = string.Empty;
		searchName = string.Empty;
	}

	public void OnInputName(UIInput input)
	{
		searchName = input.value;
	}

	/// <summary>
	/// 이름 검색 버튼 클릭
	/// </summary>
	public void OnClickSearchName()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// The search runs only when the macro check calls back OnPassMacroNameSearch.
		AuctionMacroBlocker.OnVerify(OnPassMacroNameSearch);
	}

	/// <summary>
	/// 이름 검색창 클리어 버튼 클릭
	/// </summary>
	public void OnClickSearchClear()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActiveSearchButton(true);

		if (null != onClickSearchClear)
		{
			onClickSearchClear();
		}
	}

	private void OnPassMacroNameSearch()
	{
		if (IsVaildName (searchName)) 
		{
			// Only a valid name swaps to the clear button; an invalid one keeps the search button
			// and shows the message chosen by IsVaildName.
			SetActiveSearchButton (false);

			if (null != onClickSearchName) {
				onClickSearchName (searchName);
			}
		}
	}

	/// <summary>
	/// 카드 타입 선택자 활성화
	/// </summary>
	public void OnOpenCardTypeSelecter()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		UIUtil.SetActive(goListGroup, true);
		// The selector is rebuilt each time the list opens.
		cardTypeSelecter.Apply();
	}

	/// <summary>
	/// 카드 타입 선택자 비활성화
	/// </summary>
	public void OnCloseCardTypeSelecter()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		UIUtil.SetActive(goListGroup, false);
	}

	/// <summary>
	/// 강화&돌파 타입 선택 클릭
	/// </summary>
	private void OnClickPlayerType(int type)
	{
		UIUtil.SetActive(goListGroup, false);

		if(null != onClickPlayerType)
		{
			onClickPlayerType(type);
		}
	}
}
