public class BallPhysics
{
}
