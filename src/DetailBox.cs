/// <summary>
/// Shared parts of the player detail boxes.
/// </summary>
public static class DetailBox
{
	/// <summary>
	/// Which action buttons a detail box offers: a mask of PlayerDetailStateUI.btnType flags; with
	/// none set the buttons are off.
	/// </summary>
	public class DetailButton
	{
		public int typeNo { get; private set; }

		public bool isEnable { get { return 0 != typeNo; } }

		public void SetTypeNo(int type)
		{
			typeNo = type;
		}
	}
}
