/*
 * Declares an empty UIBase subclass that adds no fields or behavior of its own.
 */
using UnityEngine;
using Manage.App;

public class RouletteControlUI : UIBase
{
	
}
