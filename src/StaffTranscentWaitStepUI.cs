using System;
using UnityEngine;

/// <summary>
/// StaffTranscentWaitStepUIクラス
/// </summary>
public class StaffTranscentWaitStepUI : UIBase, IState
{
	/// <summary>
	/// 空カード
	/// </summary>
	[Serializable]
	public class EmptyCard
	{
		/// <summary>
		/// SelectDesc
		/// </summary>
		[SerializeField]
		private UILabel label_SelectDesc;

		/// <summary>
		/// ExceptDesc
		/// </summary>
		[SerializeField]
		private UILabel label_ExceptDesc;

		/// <summary>
		/// ExpupDesc
		/// </summary>
		[SerializeField]
		private UILabel label_ExpupDesc;

		/// <summary>
		/// NextKindDesc
		/// </summary>
		[SerializeField]
		private UILabel label_NextKindDesc;

		/// <summary>
		/// 適用
		/// </summary>
		public void Apply ()
		{
			// Only fixed text is set; the empty card shows no card data.
			UIUtil.SetLabel (this.label_SelectDesc, 929801);
			UIUtil.SetLabel (this.label_ExceptDesc, 929802);
			UIUtil.SetLabel (this.label_ExpupDesc, 929804);
			UIUtil.SetLabel (this.label_NextKindDesc, 929813);
		}
	}

	/// <summary>
	/// 空カード
	/// </summary>
	[SerializeField]
	private EmptyCard uiCard;

	/// <summary>
	/// 入場時イベント
	/// </summary>
	public Action onEnterEvent;

	public void Enter ()
	{
		SetActive (true);

		// Enter shows this step, then lets the scene fill its content.
		if (null != this.onEnterEvent) {
			this.onEnterEvent ();
		}
	}

	public void Execute ()
	{
	}

	public void Exit ()
	{
		SetActive (false);
	}

	public void Apply ()
	{
		this.uiCard.Apply ();
	}
}
