/*
 * Runs club-occupy matches as the single view module; a fully automatic play style also reports
 * the view play type.
 */
namespace Match
{
	using UnityEngine;

	public class ClubOccupyViewModule : SingleViewPlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.ClubOccupyView;
		}

		public override bool Initialize()
		{
			base.Initialize();

			if( this.gameInfo.playStyle == PlayStyle.AllAuto )
			{
				GameKeeper.OnSend_INGAME_PLAYTYPE( PlayType.View );
			}
			return true;
		}
	}
}
