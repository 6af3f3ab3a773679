/*
 * Holds a staff transcendence result: the state before and after, the material staff consumed, and
 * a success byte.
 */
using System.Collections.Generic;

namespace Net
{
	public class ResultStaffTranscent
	{
		#region var
		public StaffBase							prevBase;					// 이전 상태
		public StaffBase							currBase;					// 초월의 결과

		public List<StaffBase>						materialBases;				// 초월의 재료들
		public byte									btSuccess;					// 성공여부

		// constructor
		public ResultStaffTranscent()
		{
			// Created here so that AddMaterialBase can append without first creating the list.
			materialBases = new List<StaffBase>();
		}

		#endregion

		#region property
		/// <summary>
		/// Any nonzero btSuccess counts as success, and 0 counts as failure.
		/// </summary>
		public bool isSuccess														{ get { return (0 < btSuccess) ? true : false; } }

		#endregion

		#region methods
		public void AddMaterialBase(StaffBase stBase)
		{
			if(materialBases != null)
			{
				materialBases.Add(stBase);
			}
		}

		#endregion
	}
}
