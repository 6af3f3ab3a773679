/*
 * Adds nothing to SpecialUserPakageBoxUI and behaves exactly as its base class.
 */
using UnityEngine;

public class ReturnUserPakageBoxUI : SpecialUserPakageBoxUI
{
}
