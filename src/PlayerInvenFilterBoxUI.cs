using System.Collections.Generic;

/// <summary>
/// 필터박스 UI - 投手 / 野手 / 全体
/// </summary>
public class PlayerInvenFilterBoxUI : UIBase
{ 
	#region Variables
    public System.Action<Card.FilterType> onFilterType;          // 필터 타입 눌림
    public System.Action             onCloseEvent;          // 单纯关闭面板
    #endregion

    #region Local Variables
    List<PlayerInvenFilterItemUI>   lstFiletItems;           //필터아이템 리스트
    #endregion
    #region Override

    // 초기화
	public override void Init()
    {
        base.Init();
        
        // Buttons are collected and wired once. A second Init appends to the same list, so buttons
        // would be registered twice.
        FindFilterItem();           // 필터 아이템을 다 셋업
        // Closing here also fires onCloseEvent if it is already set.
        CloseBoxUI();		        // 필터박스를 끈다
	}

    #endregion

    #region local functions

    // 초기 셋업
    public void Apply( Card.FilterType filterType )
	{
        OpenBoxUI();

        // lstFiletItems is null if Apply runs before Init.
        if (0 < lstFiletItems.Count)
            foreach( PlayerInvenFilterItemUI p in lstFiletItems )
                p.Apply( filterType );
	}

    // 필터 버튼 찾아서 시스템 적용
    private void FindFilterItem()
    {
		if( null == lstFiletItems )
		{
            lstFiletItems = new List<PlayerInvenFilterItemUI>();
        }

        // 프레임어 아이템을 다 찾아서 시스템에 바인딩한다
        GameObjectUtil.FindChildInComponents<PlayerInvenFilterItemUI>( transform, lstFiletItems );
        
		if(0 < lstFiletItems.Count)
			foreach( PlayerInvenFilterItemUI p in lstFiletItems )
			{
				p.Init();
				// Every item's click goes through this box, so a choice always closes it.
				p.onFilterType = OnClickFilter;
			}
    }
   	#endregion
	
	#region Event
	
    // 필터박스 연다
    // 각프레임, 박스UI에서 호출
    private void OpenBoxUI()
    {
        SetActive( true );
    }
    
    // 필터박스 끈다
    public void CloseBoxUI()
    {
        // The close event fires on every close, including one that follows a selection, before the
        // box is hidden.
        if(null != onCloseEvent)
            onCloseEvent();

        SetActive( false );
    }
    
    // 필터를 누름
    void OnClickFilter( Card.FilterType filterType )
	{
        // 콜백이 있다면
        if( null != onFilterType )
            onFilterType( filterType );

        // 필터박스 끄기
        CloseBoxUI();
    }
	
	#endregion
}
