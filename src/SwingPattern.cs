/// <summary>The batter's nSwingType animator value when he meets the ball: a swing or a bunt.</summary>
public enum SwingPattern
{
	None = 0,
	Swing = 1,
	Bunt = 2,
}
