/// <summary>Row of BeginnerCareTBL: a batted ball forced for a beginner (angles and force).</summary>
public class BeginnerCareData
{
	public int uID;
	public float degreeX;
	public float degreeY;
	public float hitForce;
}
