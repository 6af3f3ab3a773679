public interface ICameraData
{
}
