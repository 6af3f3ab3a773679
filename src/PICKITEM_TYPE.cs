/// <summary>Kind of a power-up item in a match reward.</summary>
public enum PICKITEM_TYPE : byte
{
	pIT_NONE = 0,
	pIT_TRAINING,
	pIT_CHAIN,
}
