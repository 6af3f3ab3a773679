/// <summary>A camera preset, or a group of presets picked by key.</summary>
public interface ICameraData
{
	CameraData getData { get; }
	CameraData GetData(int key);
}
