/*
 * Declares a UIBase subclass that adds no members of its own.
 */
using UnityEngine;

public class	IntegrationRecordMainSceneUI : UIBase
{
}
