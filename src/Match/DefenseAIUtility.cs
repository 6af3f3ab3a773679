using UnityEngine;

namespace Match
{
	/// <summary>Choices the defense makes from the flight of the ball alone.</summary>
	public static class DefenseAIUtility
	{
		/// <summary>
		/// The infielder who covers second while the outfielders chase a ball over or off the
		/// fence: the shortstop on balls to the right side, the second baseman on the left.
		/// </summary>
		public static E_PLAYER_POSITION SelectBaseCoverPlayer(BallPhysics physics)
		{
			Vector3 p = physics != null ? physics.GetImpactPosition(0) : Vector3.zero;
			return p.x >= 0f ? E_PLAYER_POSITION.ePP_SS : E_PLAYER_POSITION.ePP_2B;
		}
	}
}
