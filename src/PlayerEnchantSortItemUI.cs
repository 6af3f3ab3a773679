/*
 * A sort or filter button for the enchant list. Apply stores the label text, the group object to
 * hide and the click callback. A click reports the stored type through that callback and then
 * hides the group one frame later. Init and OnToggle keep the label colour in step with the
 * current select state.
 */
using UnityEngine;
using System.Collections;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSortItemUI : FrameFilterSortItem 
{
    #region Public

    public GameObject           root            { get; private set; }
    public dgOnUIEventArg1      onClickItem     { get; private set; }

    #endregion

    [SerializeField]
    UIToggle    toggle;
    [SerializeField]
    int         type;

    #region Override

    // 초기화
	public override void Init()
    {
        base.Init();
        UIUtil.SetColor( label_Name, GetColorByLabel( currSelType ) );
    }
    #endregion
    
    public void Apply( int type, int stringID, GameObject root, dgOnUIEventArg1 dg )
    {
        this.type       = type;
        onClickItem     = dg;
        this.root       = root;
        UIUtil.SetLabel( label_Name, stringID );
    }

    /// <summary>
    /// Only the callback, root and label are set here. The type field keeps its serialized value,
    /// and that value is what a click reports.
    /// </summary>
    public void Apply( PlayerSortType type, int stringID, GameObject root, dgOnUIEventArg1 dg )
    {
        onClickItem     = dg;
        this.root       = root;
        UIUtil.SetLabel( label_Name, stringID );
    }

    public void Apply( PositionFilterType type, int stringID, GameObject root, dgOnUIEventArg1 dg )
    {
        onClickItem     = dg;
        this.root       = root;
        UIUtil.SetLabel( label_Name, stringID );
    }

    IEnumerator Close()
    {
        yield return null;

        if (null != root)
            UIUtil.SetActive( root, false );
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        base.OnClickItem();

        if (null != onClickItem)
            onClickItem( type );

        // The coroutine is started by name, so the method must stay named Close. It yields one
        // frame before hiding the root.
        StartCoroutine( "Close" );
    }

	public void OnToggle()
	{
		if ( null == toggle )
			return;
		currSelType = toggle.value ? SelectType.Select : SelectType.Default;
		UIUtil.SetColor( label_Name, GetColorByLabel( currSelType ) );
	}
}
