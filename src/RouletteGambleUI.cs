/*
 * Declares an empty subclass of UIManager, adding no fields or methods of its own.
 */
using UnityEngine;
using Manage.App;

public class RouletteGambleUI : UIManager
{
	
}
