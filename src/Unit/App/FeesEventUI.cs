using UnityEngine;

namespace Unit.App
{
    /// <summary>
    /// The auction fee event badge: hidden when no fee event applies, else the event's text
    /// (a reduced fee, or no fee at all).
    /// </summary>
    public class FeesEventUI : MonoBehaviour
    {
        [SerializeField] GameObject go_Root;
        [SerializeField] UILabel label_Desc;

        public void ApplyByPlayerID(int playerID)
        {
            Show(Auction.App.Utility.GetFeesEventInfoByPlayerID(playerID));
        }

        public void ApplyByFeesProport(int value)
        {
            Show(Auction.App.Utility.GetFeesEventInfoByProport(value));
        }

        void Show(string desc)
        {
            bool active = !string.IsNullOrEmpty(desc);
            UIUtil.SetActive(go_Root != null ? go_Root : gameObject, active);
            if (active) UIUtil.SetLabel(label_Desc, desc);
        }
    }
}
