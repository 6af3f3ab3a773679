// The pitcher's mood at the end of a half inning, from the score as his team sees it.
public enum INNING_END_EMOTION_TYPE
{
	None = 0,
	Lead,
	BigLead,
	Tie,
	Behind,
	BigBehind,
	Max
}
