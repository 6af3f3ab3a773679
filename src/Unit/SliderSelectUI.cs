using UnityEngine;

namespace Unit
{
	/// <summary>A slider picking a whole value between min and max; onFinish gets the value when the drag ends.</summary>
	public class SliderSelectUI : UIBase
	{
		public delegate void dgOnSlicerFinish(int value);

		public UISlider slider = null;
		public UILabel label_Value = null;
		public dgOnSlicerFinish onFinish;

		public int max { get; private set; }
		public int min { get; private set; }
		public float value { get; private set; }

		public void Setting(int max, int min, float value)
		{
			this.max = max;
			this.min = min;
			this.value = Mathf.Clamp(value, min, max);
			if (null != slider) slider.value = (max > min) ? (this.value - min) / (max - min) : 0f;
			UIUtil.SetLabel(label_Value, Mathf.RoundToInt(this.value).ToString());
		}

		/// <summary>Slider callback: the thumb was released at ratio (0-1).</summary>
		public void OnDragFinish(float ratio)
		{
			Setting(max, min, min + Mathf.Clamp01(ratio) * (max - min));
			if (null != onFinish) onFinish(Mathf.RoundToInt(value));
		}
	}
}
