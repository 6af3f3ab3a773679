/*
 * Runs club-occupy matches as the single player module; a fully automatic play style also reports
 * the direct play type.
 */
namespace Match
{
	using UnityEngine;

	public class ClubOccupyPlayModule : SinglePlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.ClubOccupy;
		}

		public override bool Initialize()
		{
			base.Initialize();

			if( this.gameInfo.playStyle == PlayStyle.AllAuto )
			{
				GameKeeper.OnSend_INGAME_PLAYTYPE( PlayType.Play );
			}
			return true;
		}
	}
}
