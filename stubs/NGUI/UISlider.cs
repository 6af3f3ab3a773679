// Small working replacement for the NGUI widget kit: UISlider, a progress bar that the user drags; the
// value is kept and set by code.
using UnityEngine;

public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }

	public bool isColliderEnabled { get { return enabled; } }
}
