/*
 * Declares an empty UIBase subclass that adds no fields or methods.
 */
using UnityEngine;
using Manage.App;

public class RouletteItemListBoxUI : UIBase 
{
}
