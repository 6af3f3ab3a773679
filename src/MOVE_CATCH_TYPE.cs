// How a fielder reaches the thrown or hit ball.
public enum MOVE_CATCH_TYPE
{
	None = 0,
	Stand,
	Run,
	Dive,
	Jump,
	Max
}
