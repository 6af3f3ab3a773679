/*
 * Adds the small box frame in Awake: Load instantiates the frame prefab from Resources, attaches
 * it under this object, registers the serialized close event and sets the title from
 * titleStringID. The null check on BaseFrameRC makes Load run once.
 */
using System;
using UnityEngine;

public class SmallBoxBaseFrameUI : MonoBehaviour
{
	[SerializeField]
	private EventDelegate CloseEvent;
	[SerializeField]
	private int titleStringID;
	private SmallBoxBaseFrameRC BaseFrameRC;
	public UILabel Title
	{
		get
		{
			return this.BaseFrameRC.Title;
		}
	}

	private void Awake()
	{
		this.Load();
	}

	private void Load()
	{
		if (null == this.BaseFrameRC)
		{
			GameObject original = Resources.Load("BoxUI/SmallBoxBaseFrameRC") as GameObject;
			this.BaseFrameRC = UnityEngine.Object.Instantiate<GameObject>(original).GetComponent<SmallBoxBaseFrameRC>();
			GameObjectUtil.AttachObject(base.gameObject, this.BaseFrameRC.gameObject);
			this.BaseFrameRC.onClose.Add(this.CloseEvent);
			UIUtil.SetLabel(this.Title, this.titleStringID, null);
		}
	}

	/// <summary>
	/// Only stores the ID; it takes effect only if set before Awake runs Load, and afterwards the
	/// SetTitleString overloads are needed.
	/// </summary>
	public void SetTitleStringID(int stringID)
	{
		this.titleStringID = stringID;
	}

	public void SetTitleString(string title)
	{
		UIUtil.SetLabel(this.BaseFrameRC.Title, title, null);
	}

	public void SetTitleString(int title)
	{
		UIUtil.SetLabel(this.BaseFrameRC.Title, title, null);
	}
}
