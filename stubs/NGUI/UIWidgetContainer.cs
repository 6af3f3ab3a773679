// Small working replacement for the NGUI widget kit: UIWidgetContainer, NGUI's base of containers and buttons.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }
