// How a defender put out a runner: touching the base (force) or tagging the runner.
public enum BASE_TAG_TYPE
{
	None = 0,
	Base,
	Runner,
	Max
}
