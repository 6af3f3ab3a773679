public class SplineData
{
}
