using UnityEngine;
using Manage.Sound.Contents;

/// <summary>
/// Has no members of its own; all behaviour comes from UIBase.
/// </summary>
public class MatchChangePlayerViewUI : UIBase
{
}
