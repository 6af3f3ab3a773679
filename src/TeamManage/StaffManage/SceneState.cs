using UnityEngine;

namespace TeamManage.StaffManage
{
	/// <summary>
	/// Values are fixed by hand and follow the order of progress.
	/// </summary>
	public enum SceneState
	{
		None = 0, // 진행사항 : 시작전
		Wait = 1, // 진행사항 : 화면 준비
		Select = 2, // 진행사항 : Select 중
	}
}
