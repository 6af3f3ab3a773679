/*
 * Runs club-occupy matches as the single AI module; a fully automatic play style also reports the
 * simulated play type.
 */
namespace Match
{
	using UnityEngine;

	public class ClubOccupyAIModule : SingleAIPlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.ClubOccupyAI;
		}

		public override bool Initialize()
		{
			base.Initialize();

			if( this.gameInfo.playStyle == PlayStyle.AllAuto )
			{
				GameKeeper.OnSend_INGAME_PLAYTYPE( PlayType.Simul );
			}			
			return true;
		}
	}
}
