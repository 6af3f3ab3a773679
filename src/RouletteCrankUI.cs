/*
 * Declares an empty UIBase subclass with no members beyond what it inherits.
 */
using UnityEngine;
using Manage.App;

public class RouletteCrankUI : UIBase
{
	
}
