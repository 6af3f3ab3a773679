public class BallData
{
}
