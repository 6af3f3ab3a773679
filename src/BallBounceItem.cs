public class BallBounceItem
{
}
