/*
 * Holds an ordered list of tutorial steps with a current index. Reset clears the steps and
 * rewinds. Add appends a step. Start positions the index. End advances it and marks the tutorial
 * finished once it passes the last step.
 */
using System.Collections.Generic;
using UnityEngine;


// -------------------------------------------------------------------------------
// 튜토리얼
// -------------------------------------------------------------------------------
public class Tutorial
{
    public int                              index { get; private set; }
    public bool                             isEnd { get; private set; }

    public TutorialInfoData                 data = null;

    /// <summary>
    /// While the list is empty, length reads 0 and the current step reads null.
    /// </summary>
    public int                              length { get { return (isActive == true) ? lstDatas.Count : 0; } }

    public bool                             isActive { get { return ((lstDatas != null) && (0 < lstDatas.Count)) ? true : false; } }
    public ITutorial                        tutorial { get { return (isActive == true) ? lstDatas[index] : null; } }
    private List<ITutorial>                 lstDatas = new List<ITutorial>();                   // 튜토리얼 데이터

    public bool                             bComplete = false;

    public Tutorial(TutorialInfoData _data) { data = _data; }

    // 튜토리얼 초기화
    public void Reset()
    {
        if (lstDatas == null) lstDatas = new List<ITutorial>();
        if (lstDatas != null) lstDatas.Clear();
        index = 0;

        isEnd = false;
    }

    // 튜토리얼 추가
    public void Add(ITutorial tutorial)
    {
        if (lstDatas == null) lstDatas = new List<ITutorial>();
        lstDatas.Add(tutorial);
    }

    // 튜토리얼 실행
    public void Start()
    {
        Start(index);
    }

    public void Start(int idx)
    {
        // Only moves the index; isEnd keeps its value.
        index = idx;
    }

    // 튜토리얼 종료
    public void End()
    {
        index++;

        // For example, with 3 steps the third End call moves index to 3 and sets isEnd.
        if (lstDatas.Count <= index)
        {
            SetEnd(true);
        }
    }

    // 튜토리얼 완료
    public void SetEnd(bool bEnd)
    {
        isEnd = bEnd;
    }
}
