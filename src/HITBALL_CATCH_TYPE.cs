// How the hit ball is caught, as the runners judge whether to advance.
public enum HITBALL_CATCH_TYPE
{
	None = 0,
	Fly,
	Liner,
	Ground,
	Fence,
	Max
}
