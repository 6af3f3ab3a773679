/// <summary>What a runner is doing: waiting on his base, running to the target, going back, stopped.</summary>
public enum AttackStatus
{
	wait = 0,
	run,
	returnbase,
	moveStop,
}
