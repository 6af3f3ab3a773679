/*
 * Shows one team's emblem and its glow mask in the team selection strip, and keeps the teamID that
 * the centering logic reads back.
 */
using UnityEngine;

public class SurvivalSelectTeamItemUI : UIDragScrollView
{
    public int teamID { get; private set; }

    [SerializeField]
    private UITexture texture_Emblem;
    [SerializeField]
    private UITexture texture_EmblemMask;

    public void Apply(SurvivalTeamSelectData data)
    {
        teamID = data.teamID;

        SetEmblem(data.emblemName, data.maskName);
    }

    private void SetEmblem(string emblemName, string maskName)
    {
        // The glow texture is looked up by maskName under Texture/EmblemGlow, separately from the
        // emblem itself.
        string emblemGlowPath = string.Format("Texture/EmblemGlow/{0}", maskName);

        UIUtil.SetTexture(texture_Emblem, Manage.Utility.GetTeamEmblemTexture(emblemName));
        UIUtil.SetTexture(texture_EmblemMask, AssetLoader.LoadAsset<Texture2D>(emblemGlowPath));
    }

    public void SetEmeblemSize(Vector3 scale)
    {
        // Both textures get the same scale so that the glow stays the same size as the emblem.
        texture_Emblem.transform.localScale = scale;
        texture_EmblemMask.transform.localScale = scale;
    }
}
