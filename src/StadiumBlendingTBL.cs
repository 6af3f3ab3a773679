/*
 * Plain data holders for stadium lighting: inning blend values, an RGB color stored as 0–255
 * integers, and a light setup that combines four such colors with intensity, shadow strength and
 * rotation.
 */
using UnityEngine;

public class StadiumInningBlendingData
{
	public int   InningNo;
	public float inningTop;
	public float inningBot;
}

public class StadiumLightConfigColorData
{
	public int colorR;
	public int colorG;
	public int colorB;

	Color mColor; // 동적 할당 방지용
	/// <summary>
	/// Divides by 255 without clamping, so 128 gives about 0.502 and 300 would give about 1.18.
	/// </summary>
	public float normalizeR { get { return colorR / 255.0f; } }
	public float normalizeG { get { return colorG / 255.0f; } }
	public float normalizeB { get { return colorB / 255.0f; } }

	public Color color
	{
		get
		{
			// The three-argument Color constructor sets alpha to 1.
			mColor = new Color(normalizeR, normalizeG, normalizeB);
			return mColor;
		}
	}
}

public class StadiumLightData
{
	public StadiumLightConfigColorData skyColorData;
	public StadiumLightConfigColorData equatorColorData;
	public StadiumLightConfigColorData groundColorData;
	public StadiumLightConfigColorData lightColorData;
	public float lightIntensity;
	public float shadowStrength;
	public float lightRotationX;
	public float lightRotationY;
	public float lightRotationZ;

	/// <summary>
	/// Missing color data falls back to black instead of throwing.
	/// </summary>
	public Color skyColor { get { return this.skyColorData != null ? this.skyColorData.color : Color.black; } }
	public Color equatorColor { get { return this.equatorColorData != null ? this.equatorColorData.color : Color.black; } }
	public Color groundColor { get { return this.groundColorData != null ? this.groundColorData.color : Color.black; } }
	public Color lightColor { get { return this.lightColorData != null ? this.lightColorData.color : Color.black; } }

	// 빛 각도 관련 
	public Vector3 vecLightRotation { get { return new Vector3(lightRotationX, lightRotationY, lightRotationZ); } }
}
