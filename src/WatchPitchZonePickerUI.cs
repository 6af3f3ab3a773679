/*
 * Plots numbered pitch markers, taken from a pool of WatchPickerItem objects, over the pitch zone
 * with the newest highlighted, and flips them between pitcher and batter views from the game
 * camera's rotation. ballPos keeps the markers in pitch order so each new one can unhighlight its
 * predecessor. A marker is added at the ball's splineZeroPos on Hit or ThrowEnd, and the list is
 * cleared at a reset turn end or at an inning change after three outs. Init must run first, since
 * it creates the list and pool and captures the camera.
 */
using System.Collections.Generic;
using UILib;
using UnityEngine;
using Match;

public class WatchPitchZonePickerUI : UIBase, IGameStateUI
{
    public enum CameraAcitve
    {
        OFF,
        ON,
        NONE
    }

    [SerializeField] private WatchPickerItem picker;
    [SerializeField] private GameObject root;
    [SerializeField] private Transform transForm;
    [SerializeField] private UISprite sprite_HomeBase;
    [SerializeField] private UILabel label_Title;

    private GameObjectPool goPool;

    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public BallManager ballMgr { get { return gameMgr.ballMgr; } }
    public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    public GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    private List<GameObject> ballPos;
    private int prvBall = 0;

    GameObject gameCam;

    private bool isPitcher = true;

    public override void Init()
    {
        base.Init();
        ballPos = new List<GameObject>();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Watch/PikerItem")), 5, 5);

        gameCam = gameMgr.gameCamera.GetCameraObj();

        // isPitcher starts true; OnWatchSwitch flips it only if the camera disagrees, and
        // SetSprite covers the case where no switch happened.
        OnWatchSwitch();
        SetSprite(isPitcher);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnWatchSwitch()
    {
        // Quaternion.Angle gives 0 to 180 degrees from the identity rotation; a camera turned 180
        // degrees about its vertical axis gives 180, which counts as the pitcher view.
        float angle = Quaternion.Angle(Quaternion.identity, gameCam.transform.rotation);

        // Switching only on a change keeps markers from being mirrored twice.
        if(isPitcher != (angle > 90.0f))
        {
            isPitcher = angle > 90.0f;
            Switch();
        }
    }

    void SetPosition(Vector3 position)
    {
        Vector3 localPos = GameUtil.WatchWorldToNGUIWorld(position, transForm.position);
        localPos.z = 0.0f;

        AddItem(localPos);
    }

    void AddItem(Vector3 pos)
    {
        GameObject go = goPool.AddChild(root.gameObject);

        if (null != go)
        {
            WatchPickerItem item = go.GetComponent<WatchPickerItem>();

            if (null != item)
            {
                // prvBall is the index of the current last marker: with two markers it is 1, the
                // new one becomes number 3 and marker 1 loses its highlight; for the first marker
                // it is -1 and nothing is unhighlighted.
                prvBall = ballPos.Count - 1;
                ballPos.Add(go);
                item.Apply(pos, ballPos.Count, true, isPitcher);

                if (prvBall >= 0)
                {
                    WatchPickerItem prvItem = ballPos[prvBall].GetComponent<WatchPickerItem>();
                    if (null != prvItem)
                    {
                        prvItem.SetSprite(false);
                    }
                }
            }
        }
    }

    void ClearPool()
    {
        goPool.Remove(root.gameObject);
        ballPos.Clear();
    }

    public void ResetBall()
    {
        ClearPool();

        // Markers are rebuilt in ball data order, so numbering restarts at 1 and the last entry
        // ends highlighted.
        for(int i = 0; i < ballMgr.lstBallData.Count; i++)
        {
            SetPosition(ballMgr.lstBallData[i]);
        }
    }

    public void Switch()
    {
        for (int i = 0; i < ballPos.Count; i++)
        {
            WatchPickerItem item = ballPos[i].GetComponent<WatchPickerItem>();

            if (item != null)
            {
                item.Switch();
            }
        }

        SetSprite(isPitcher);
    }

    void SetSprite(bool isPitcher)
    {
        if(isPitcher)
        {
            UIUtil.SetLabel(label_Title, 972025);
            UIUtil.SetSprite(sprite_HomeBase, "PITCH_IMG_006");
        }
        else
        {
            UIUtil.SetLabel(label_Title, 972026);
            UIUtil.SetSprite(sprite_HomeBase, "PITCH_IMG_007");
        }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        switch (state)
        {
            case StateType.ThrowStart:
                break;
            case StateType.Throw:
                break;
            case StateType.Hit:
            case StateType.ThrowEnd:
                SetPosition(gameMgr.ballMgr.splineZeroPos);
                break;
            case StateType.TurnEnd:
                if (gameMgr.IsReset())
                {
                    ClearPool();
                }
                break;
            case StateType.ChangeInning:
                if(gameMgr.gameInfo.outCount >= 3)
                {
                    ClearPool();
                }
                break;
        }
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }

    public void SetActive(StateType state)
    {
        int active = 0;

        if (WatchPitchzoneTBL.GetData(state, ref active))
        {
            // OFF or ON sets visibility; NONE or a state missing from the table leaves it
            // unchanged.
            if(active == (int)CameraAcitve.OFF || active == (int)CameraAcitve.ON)
            {
                base.SetActive(active == (int)CameraAcitve.ON ? true : false);
            }

            // The view side is rechecked each time the table shows the picker.
            if(active == (int)CameraAcitve.ON)
            {
                OnWatchSwitch();
            }
        }
    }
}
