public class PlayerStateMachineBase
{
}
