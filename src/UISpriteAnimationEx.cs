using UnityEngine;

/// <summary>
/// Sprite animation that restarts from its first frame whenever its frame list is rebuilt, so a
/// new atlas (a different emoticon) plays from the start.
/// </summary>
[AddComponentMenu("NGUI/UI/Sprite AnimationEx")]
public class UISpriteAnimationEx : UISpriteAnimation
{
    public override void RebuildSpriteList()
    {
        base.RebuildSpriteList();
        mDelta = 0f;
        ResetToBeginning();
    }
}
