public class Spline
{
}
