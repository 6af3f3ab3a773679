using Staff.Expup;
using UnityEngine;

namespace Staff.App
{
    /// <summary>
    /// Keeps the selected staff member in static state so it survives scene loads until Clear is
    /// called.
    /// </summary>
    static class Agent
    {
        /// <summary>
        /// 대항전 LineUp No.
        /// </summary>
        public static int rosterNo { get; private set; }

        /// <summary>
        /// Staff Base
        /// </summary>
        public static StaffBase selBase { get; private set; }

        /// <summary>
        /// 고유 아이디
        /// </summary>
        public static int selectUID { get { return (null != selBase) ? selBase.uniqueID : 0; } }

        /// <summary>
        /// 고유 아이디로 스태프 셋팅
        /// </summary>
        /// <param name="uID">고유 아이디</param>
        /// <param name="bCheckRosterNo">라인업 번호 체크</param>
        public static void Set(int uID, bool bCheckRosterNo = false)
        {
            Set(Singleton<StaffManager>.Inst.FindCard(uID), bCheckRosterNo);
        }

        /// <summary>
        /// 고유 아이디 셋팅
        /// </summary>
        /// <param name="stBase">스태프 정보</param>
        /// <param name="bCheckRosterNo">라인업 번호 체크</param>
        public static void Set(StaffBase stBase, bool bCheckRosterNo = false)
        {
            // selBase is overwritten even when the lookup fails. A null result clears the
            // selection and shows a message instead.
            selBase = stBase;

            if (null != selBase)
            {
                // rosterNo is updated only when requested. Otherwise it keeps the value from an
                // earlier selection.
                if (bCheckRosterNo)
                    rosterNo = GetRosterNo();
            }
            else
                MessageUI.Active(string.Format(Manage.Utility.GetString(929426), 1.5f), -1f, true);
        }

        /// <summary>
        /// 고유 아이디 셋팅 및 씬 이동
        /// </summary>
        /// <param name="uID">고유 아이디</param>
        /// <param name="sceneType">씬타입</param>
        /// <param name="subTypeNo">서브키</param>
        /// <param name="bCheckRosterNo">대항전 라인업 셋팅</param>
        public static void SetMove(int uID, SceneType sceneType, int subTypeNo, bool bCheckRosterNo = false)
        {
            SetMove(Singleton<StaffManager>.Inst.FindCard(uID), sceneType, subTypeNo, bCheckRosterNo);
        }

        /// <summary>
        /// 스태프 베이스 셋팅 및 씬 이동
        /// </summary>
        /// <param name="stBase">스태프</param>
        /// <param name="sceneType">씬타입</param>
        /// <param name="subTypeNo">서브키</param>
        /// <param name="bCheckRosterNo">대항전 라인업 셋팅</param>
        public static void SetMove(StaffBase stBase, SceneType sceneType, int subTypeNo, bool bCheckRosterNo = false)
        {
            selBase = stBase;

            if (null != selBase)
            {
                if (bCheckRosterNo)
                    rosterNo = GetRosterNo();

                // The scene loads only when a staff member was found.
                AppScene.Load(sceneType, subTypeNo, true);
            }
            else
                MessageUI.Active(string.Format(Manage.Utility.GetString(929426), 1.5f), -1f, true);
        }

        /// <summary>
        /// 정보 초기화
        /// </summary>
        public static void Clear()
        {
            rosterNo = noneRosterNo;
            selBase  = null;
        }

        /// <summary>
        /// 현재 스태프의 대항전 라인에 등록된 번호
        /// </summary>
        /// <returns></returns>
        static int GetRosterNo()
        {
            // The loop body is empty, so this method always returns noneRosterNo.
            if (isSelStaff && selBase.isEquip)
            {
				for (int i = defRosterNo; i <= maxRosterNo; ++i)
                {
                }
            }

            return noneRosterNo;
        }

        /// <summary>
        /// Staff베이스가 설정되어 있는지 없는
        /// </summary>
        public static bool isSelStaff { get { return (null != selBase) ? true : false; } }

        /// <summary>
        /// 라인업 NO
        /// </summary>
        public static int noneRosterNo { get { return 0; } }
        public static int defRosterNo { get { return 1; } }
        public static int maxRosterNo { get { return 2; } }

        /// <summary>
        /// True whenever any staff member is selected.
        /// </summary>
        public static bool IsChangeOtherScene() { return isSelStaff; }
    }
}
