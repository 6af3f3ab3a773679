/*
 * Builds a rotating banner carousel from a table lookup by banner type and the current language,
 * with one page-indicator icon per banner. Initialize fills the banner and icon lists in parallel
 * from object pools, so one index addresses a banner, its icon and its data entry. Update waits
 * one second, then times the centered banner against its own aliveTime and asks the
 * UICenterOnChild to center the next one, wrapping to the first. The centering callbacks close the
 * loop: OnCenter records which banner is centered and highlights its icon, and the finish callback
 * restarts the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BannerUI : MonoBehaviour
{
    public UICenterOnChild m_Center = null;
    private List<CommonMainBannerData> m_bannerDataList;

    private List<UISprite> m_bannerList = new List<UISprite>(5);
    public UIGrid mGridBann;
    public UIGrid mGridIcon;
    public GameObjectPool mPoolBanner;
    public GameObjectPool mPoolIcon;

    private List<UISprite> m_bannerPageIconList = new List<UISprite>(5);
    public System.Action<CommonMainBannerData> m_ClickAction;
    /// <summary>
    /// Time spent on the current banner. It is -1 while a centering move runs, which stops Update
    /// from counting until OnCenterMoveEventFinish resets it to 0.
    /// </summary>
    private float m_DeltaTime = 0f;
    private int m_Index;

    /// <summary>
    /// Together with m_bannerTimer, this delays automatic scrolling by one second after Initialize.
    /// </summary>
    private bool m_bannerScrollStart;
    private float m_bannerTimer;


    public void Initialize(int bannerType, Action<CommonMainBannerData> action)
    {
        m_bannerDataList = CommonMainBannerTBL.GetDataList(bannerType, (int)GameSetting.Language);

        if (m_bannerDataList != null && null != mGridBann && null != mGridIcon)
        {
            for (int i = 0; i < m_bannerDataList.Count; i++)
            {
                GameObject bannerItem = mPoolBanner.AddChild(mGridBann.gameObject);
                GameObject pageItem = mPoolIcon.AddChild(mGridIcon.gameObject);

                m_bannerList.Add(bannerItem.GetComponent<UISprite>());
                m_bannerPageIconList.Add(pageItem.GetComponent<UISprite>());

                AppAtlas.Utility.SetMainBanner(bannerItem.GetComponent<UISprite>(), m_bannerDataList[i].imageName, true);
                
                bannerItem.GetComponent<UIEventComponent>().AddClickAction(OnBannerClick, i);
            }
        }

        // Every icon starts in the unselected color, and OnCenter later recolors the centered one.
        for (int i = 0; i < m_bannerList.Count; i++)
        {
            m_bannerPageIconList[i].color = CustomColor.Color_09;
        }

        if (null != mGridBann)
            mGridBann.repositionNow = true;

        if (null != mGridIcon)
            mGridIcon.repositionNow = true;

        m_bannerScrollStart = false;
        m_bannerTimer = 0f;

        m_ClickAction = action;

        if (null != m_Center)
        {
            m_Center.onCenter = OnCenter;
            m_Center.onFinished = OnCenterMoveEventFinish;
        }
    }

    void OnCenter(GameObject go)
    {
        Color color = CustomColor.Color_07;

        for (int i = 0; i < m_bannerList.Count; ++i)
        {
            if (m_bannerList[i].gameObject == go)
            {
                m_Index = i;

                // A Config flag picks which of two highlight colors marks the centered banner's
                // icon.
                if (Config.isSYVIZO || Config.isCPBL)
                {
                    color = new Color(0.105882354f, 0.6509804f, 0.99607843f);
                }
                else
                {
                    color = new Color(1f, 0.627451f, 0f);
                }

                m_bannerPageIconList[i].color = color;
            }
            else
            {
                color = CustomColor.Color_09;
                m_bannerPageIconList[i].color = color;
            }
        }
    }

    void OnCenterMoveEventFinish()
    {
        m_DeltaTime = 0f;
    }

    /// <summary>
    /// index is the position i registered for this banner in Initialize, which is also its index
    /// into m_bannerDataList.
    /// </summary>
    private void OnBannerClick(object index)
    {
        m_ClickAction(this.m_bannerDataList[(int)index]);
    }

    void Update()
    {
        if (m_bannerList.Count <= 0)
            return;

        if (!m_bannerScrollStart)
        {
            m_bannerTimer += Time.deltaTime;

            if (1f <= m_bannerTimer)
            {
                m_bannerTimer = 0f;
                m_bannerScrollStart = true;
            }

            return;
        }

        if (m_DeltaTime < 0f)
            return;

        m_DeltaTime += Time.deltaTime;

        if (null == m_bannerDataList)
            return;

        if (m_bannerDataList.Count <= m_Index)
            return;

        if (null == m_bannerDataList[m_Index])
            return;

        // Example with three banners: on banner 2, once its aliveTime elapses the index becomes 3
        // and wraps to 0, and the first banner is centered. Timing then pauses at -1 until the
        // move finishes.
        if (m_bannerDataList[m_Index].aliveTime <= m_DeltaTime)
        {
            m_DeltaTime = -1f;
            ++m_Index;

            if (m_Index >= m_bannerList.Count)
                m_Index = 0;

            m_Center.CenterOn(m_bannerList[m_Index].transform);
        }
    }
}
