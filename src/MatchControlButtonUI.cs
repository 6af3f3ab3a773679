using UnityEngine;

/// <summary>
/// 경기 조작 버튼 UI
/// </summary>
public class MatchControlButtonUI : UIBase, Match.IGameStateUI
{
	#region Field & Property

	[SerializeField]
	private MatchControlButtonItem[]	button_Objects;

	public MatchControlButtonItem this[ int idx]
	{
		// Out-of-range indexes return null instead of throwing, so callers must null-check; a
		// negative index still throws.
		get { return button_Objects != null && idx < button_Objects.Length ? button_Objects[ idx] : null; }
	}

	#endregion

	#region IGameStateUI Methode

	/// <summary>
	/// 진입
	/// </summary>
	public void OnEnter( Match.StateType state)
	{
		// 개체 활성화
		SetActive( true);

		// 각 버튼에도 전달
		if( button_Objects != null)
		{
			for( int i=0 ; i<button_Objects.Length ; ++i)
			{
				if( button_Objects[ i] != null)
				{
					button_Objects[ i].OnEnter( state);
				}
			}
		}
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	public void OnUpdate( Match.StateType state)
	{
		// 각 버튼에도 전달
		if( button_Objects != null)
		{
			for( int i=0 ; i<button_Objects.Length ; ++i)
			{
				if( button_Objects[ i] != null)
				{
					button_Objects[ i].OnUpdate( state);
				}
			}
		}
	}

	/// <summary>
	/// 퇴장
	/// </summary>
	public void OnExit( Match.StateType state)
	{
		// 각 버튼에도 전달
		if( button_Objects != null)
		{
			for( int i=0 ; i<button_Objects.Length ; ++i)
			{
				if( button_Objects[ i] != null)
				{
					button_Objects[ i].OnExit( state);
				}
			}
		}
	}

	#endregion
}
