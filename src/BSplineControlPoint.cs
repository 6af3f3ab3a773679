public class BSplineControlPoint
{
}
