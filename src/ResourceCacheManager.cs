public class ResourceCacheManager
{
}
