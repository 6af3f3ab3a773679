/*
 * Shows one promotional banner on the lobby frame, picked by the current scene. Awake hides both
 * banner widgets. Start copies the nearest parent panel's depth onto this panel, then turns on and
 * initializes either the centre banner (team manage, player recruit and mission scenes) or the
 * left banner (game mode scene). A click either moves within the app by link code or opens a web
 * view on the link URL.
 */
using UnityEngine;

public class LobbyBaseFrameRC : MonoBehaviour
{
	// ==============================
	// インスペクタ
	// ==============================
	public UILabel Title;
    public BannerUI bannerUICenter;
    public BannerUI bannerUILeft;

    #region unitymessage
    private void Awake() {
        UIUtil.SetActive(bannerUICenter, false);
        UIUtil.SetActive(bannerUILeft, false);
    }
    private void Start()
	{
        // The search starts from transform.parent, so the frame must already sit under a parent
        // when Start runs. Copying the parent's depth draws this panel at the same depth as its
        // container.
        UIPanel panel = NGUITools.FindInParents<UIPanel>( transform.parent.gameObject);
        if (panel != null) {
            gameObject.GetComponent<UIPanel>().depth = panel.depth;
        }
        // Any other scene type keeps both banners hidden, as Awake left them.
        switch (AppScene.sceneType)
        {
            case SceneType.TeamManageScene:
            case SceneType.PlayerRecruitScene:
            case SceneType.MissionScene:
                UIUtil.SetActive(bannerUICenter, true);
                bannerUICenter.Initialize(1, OnClickBanner);
                break;
            case SceneType.GameModeScene:
                UIUtil.SetActive(bannerUILeft, true);
                bannerUILeft.Initialize(1, OnClickBanner);
                break;
        }
    }
    #endregion //unitymessage

    private void Clear() {
        bannerUILeft = bannerUICenter = null;
    }

    void OnClickBanner(CommonMainBannerData data)
    {
        if(null != data)
        {
            // A positive link code means an in-app move. Zero or a negative code falls back to
            // opening the link URL.
            if (0 < data.linkCode)
            {
                AppMove.Action(data.linkCode, data.linkSubCode);
            }
            else
            {
                Singleton<ServiceModule>.Inst.WebView(data.linkURL);
            }
        }
    }

}
