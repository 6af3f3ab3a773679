/*
 * Club shop shortcut on the main screen. It sets two static strings at Init, loads its background
 * on Apply, and opens the shop popup on the club goods category when clicked.
 */
using UnityEngine;
using Unit;
public class ClubMainShopInfoUI : UIBase
{
    [SerializeField]
    private StringUIs unit_String = null;
    [SerializeField]
    private UITexture texture_BG = null;

    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }

    public void Apply()
    {
        if (texture_BG != null)
        {
            // The background texture is loaded again on every Apply.
            UIUtil.SetTexture(texture_BG, AssetLoader.LoadAsset<Texture2D>("Texture/Club/BackGround/C_BG_003"), false);
        }
    }

    private void ApplyStrings()
    {
        StringUIs.SetLabel(unit_String, 0, 970346);
        StringUIs.SetLabel(unit_String, 1, 970347);
    }

    public void OnShopOpen()
    {
        // The popup opens on the club category with subcategory 0.
        ClubShopPopupUI.Open(new ClubShopPopupUI.SetInfo(){openCategory = GoodsCategory.Club, subCategory = 0});
    }

    public void OnOkSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
}
