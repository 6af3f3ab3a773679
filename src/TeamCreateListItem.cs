/*
 * One team logo in a scrolling team carousel. Only the item currently at the centre reacts to a
 * click by passing its TeamGroupData to the click action. Any click also scrolls the item to the
 * centre, so the first click on an off-centre logo only centres it and a later click selects it.
 */
using UnityEngine;

public class TeamCreateListItem : UIDragScrollView
{
    [SerializeField] private UISprite	sprite_black;
	[SerializeField] private UISprite	sprite_team;

    [SerializeField] private GameObject	eff_TeamSelect;

    public TeamGroupData teamData;

    System.Action<TeamGroupData> clickAction;

    public bool isCenter { get; private set; }

    /// <summary>
    /// Every item starts off-centre; the carousel is expected to call Center(true) on the one it
    /// settles on.
    /// </summary>
    public void Apply(TeamGroupData data, System.Action<TeamGroupData> clickaction, string teamlogo) {
        teamData = data;

        clickAction = clickaction;

		sprite_team.spriteName	= teamlogo;
		
		Center(false);
    }

    public void Center(bool bCenter) {
        isCenter = bCenter;

		sprite_black.gameObject.SetActive(!bCenter);
		// The centred logo is drawn at depth 4, above the dark overlay, and the others at depth 2,
		// below it.
		sprite_team.depth		= (bCenter)? 4: 2;
        
		// 이펙트
		UIUtil.SetActive(eff_TeamSelect, bCenter);
    }

    void OnClick() {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The centre check uses the state from before this click, since the centring below has not
        // run yet.
        if (clickAction != null && isCenter)
        {
            clickAction(teamData);
        }

        UICenterOnChild		centerParent = NGUITools.FindInParents<UICenterOnChild>(this.gameObject);
        UIPanel				panelParent = NGUITools.FindInParents<UIPanel>(this.gameObject);

        // A UICenterOnChild parent, when present, handles centring; it is skipped when disabled.
        if (centerParent != null)
        {
            if (centerParent.enabled)
            {
                centerParent.CenterOn(transform);
            }
        }
        else if (panelParent != null && panelParent.clipping != UIDrawCall.Clipping.None) {
            // Figure out the difference between the chosen child and the panel's center in local coordinates
            UIScrollView			scrollView			= panelParent.GetComponent<UIScrollView>();
            Vector3					target				= -panelParent.cachedTransform.InverseTransformPoint(transform.position);
            // An axis the scroll view cannot move along keeps the panel's current position, so the
            // spring moves only along scrollable axes.
            if (!scrollView.canMoveHorizontally) target.x = panelParent.cachedTransform.localPosition.x;
            if (!scrollView.canMoveVertically) target.y = panelParent.cachedTransform.localPosition.y;
            // Spring the panel to this calculated position
            SpringPanel.Begin(panelParent.cachedGameObject, target, 6f);
        }
    }
}
