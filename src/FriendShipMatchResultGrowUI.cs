using UnityEngine;

/// <summary>
/// 친선전 경기 결과 획득 보상(선택 획득) 및 선수 성장 화면
/// </summary>
public class FriendShipMatchResultGrowUI : UIBase {
    [SerializeField]
    private UILabel label_Next;  // 다음

    [SerializeField]
    private GameObject goRoot_Growth;  // 선수성장 모듈
    [SerializeField]
    private MatchResultGrowthUI prefab_Growth;  // 선수성장 모듈

    // 선수 성장 UI 모듈
    public MatchResultGrowthUI uiGrowth { get; set; }

    // 다음으로 버튼 클릭 이벤트
    public System.Action onClickNext { get; set; }
    // 선수 성장 버튼 클릭 이벤트
    public dgOnUIEventArg1 onClickGrow { get; set; }

    // 초기화
    public override void Init() {
        base.Init();

        // 다음
        UIUtil.SetLabel(label_Next, 910901);

        // 선수성장 모듈
        uiGrowth = UIBase.MakeUI<MatchResultGrowthUI>(goRoot_Growth
            , new UIResc("Match/MatchResultGrowthUI", prefab_Growth), true, false);
    }

    // 정리
    public override void Clear() {
        base.Clear();
    }

    // 경기 결과 획득 보상(선택 획득) 및 선수 성장 갱신
    public bool Apply(Match.GameReward reward) {
        // Returns false while the growth module is missing, for example before Init. The result
        // scene then skips this page.
        if (null == uiGrowth) return false;
        uiGrowth.Apply(reward, OnClickGrow);
        return true;
    }

    // 선수 성장 버튼 클릭
    public void OnClickGrow(int uID) {
        if (onClickGrow != null)
            onClickGrow(uID);
    }

    // 다음으로 버튼 클릭
    public void OnClickNext() {
        if (onClickNext != null)
            onClickNext();
    }


}
