using System.Collections.Generic;

/// <summary>
/// TeamManage - 정렬박스 UI
/// </summary>
public class PlayerInvenSortBoxUI : UIBase
{ 
	#region Variables
    public System.Action<Card.SortType> onSortType;         // 정렬타입 버튼 눌려짐
    public System.Action           onCloseEvent;       // 단순 패널끄기
    #endregion

    #region Local Variables
    /// <summary>
    /// Filled by FindFilterItem during Init. Apply needs it, so Init must run first.
    /// </summary>
    List<PlayerInvenSortItemUI>   lstItems;             // 팔턴 아이템 리스트
    #endregion
    #region Override

    // 초기화
	public override void Init()
    {
        base.Init();
        
        FindFilterItem();           // 필터 아이템을 다 셋업
        // The box starts hidden and opens only through Apply.
        CloseBoxUI();		        // 박스를 끈다. 보여질때 열음.
	}

    #endregion

    #region local functions

    // 초기 셋업
    public void Apply( Card.SortType type )
	{

        OpenBoxUI();

        // lstItems is null if Apply runs before Init.
        if (0 < lstItems.Count)
            foreach( PlayerInvenSortItemUI p in lstItems )
                p.Apply( type );  
	}

    // 필터 버튼 찾아서 시스템 적용
    private void FindFilterItem()
    {
		if( null == lstItems )
		{
            lstItems = new List<PlayerInvenSortItemUI>();
        }

        // 프레임어 아이템을 다 찾아서 시스템에 바인딩한다
        GameObjectUtil.FindChildInComponents<PlayerInvenSortItemUI>( transform, lstItems);
        
		if(0 < lstItems.Count)
			foreach( PlayerInvenSortItemUI p in lstItems )
			{
				p.Init();
				p.onSortType = OnClickSort;
			}
    }
   	#endregion
	
	#region Event
	
    // 박스를 연다
    // 각프레임, 박스UI에서 호출
    private void OpenBoxUI()
    {
        SetActive( true );
    }
    
    // 박스를 끈다
    public void CloseBoxUI()
    {
        if(null != onCloseEvent)
            onCloseEvent();

        SetActive( false );
    }
    
    // 정렬을 돌린다
    void OnClickSort(Card.SortType filterType)
	{
        // 콜백이 있다면
        if( null != onSortType )
            onSortType( filterType );

        // 닫기
        CloseBoxUI();
    }
	
	#endregion
}
