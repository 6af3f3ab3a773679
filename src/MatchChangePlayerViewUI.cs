/*
 * Declares an empty UIBase subclass with no members of its own.
 */
using UnityEngine;

public class MatchChangePlayerViewUI : UIBase
{
}
