using System.Collections.Generic;

namespace Net
{
	/// <summary>
	/// Result of a player limit break, with the consumed cards and the success odds.
	/// </summary>
	public class PlayerLimitBreakInfo
	{
		#region var
		public PlayerBase									prevBase;				// 한계 돌파 이전 Base
		public PlayerBase									currBase;				// 한계 돌파 이후 Base
		public List<PlayerBase>								lstMaterial;			// 한계 돌파시 소모된 선수카드 리스트

		public bool											isSuccess;				// 한계 돌파 성공 여부

		// 레벨업 모험 아이템 사용을 위한 추가 변수.
		public int											totalProbability;		// 전체 확률 (1000000 이상일 경우 100% 확률이다.)
		/// <summary>
		/// Do not use this value outside its current callers.
		/// </summary>
		public int											boosterPoint;			// 결과로 나오는 부스터 포인트(일부 매서드에서 값 오류 발생.. 다른곳에서 사용하지 말것)
		#endregion

		public PlayerLimitBreakInfo()
		{
			lstMaterial = new List<PlayerBase>();
		}

		#region property
		/// <summary>
		/// lstMaterial is non-null from the constructor, so in practice this checks the two bases.
		/// </summary>
		public bool											isValid					{ get { return (prevBase != null && currBase != null && lstMaterial != null) ? true : false; } }

		public int											useItemID				{ get; set; }			// 사용한 아이템 ID
		public int											useItemCount			{ get; set; }			// 사용한 아이템 개수

		/// <summary>
		/// totalProbability is scaled so that 1000000 means 100%. For example, 250000 gives 0.25.
		/// Values above 1000000 give results above 1.
		/// </summary>
		public float										totalPersent			{ get { return totalProbability / 1000000f; } }
		#endregion

		#region method
		public void AddMaterial(PlayerBase player)
		{
			// Keeps the method from throwing if the list field has been replaced with null.
			if(lstMaterial != null)
			{
				lstMaterial.Add(player);
			}
		}
		#endregion
	}
}
