public class EffectManager
{
}
