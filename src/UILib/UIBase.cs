using UnityEngine;

namespace UILib
{
	/// <summary>
	/// Base of every screen and widget. Init runs once when the UI is made or registered, Clear when
	/// it is removed; Shuts closes the UI for the back key and says whether it did; a static UI
	/// survives MainUI.CleanUIs.
	/// </summary>
	public partial class UIBase : MonoBehaviour
	{
		public bool isInit { get; private set; }
		public bool isStatic { get; private set; }

		public bool isActive
		{
			get { return null != this && gameObject.activeSelf; }
		}

		/// <summary>
		/// Set when the main manager opens this UI for MainUI.ActiveUI: the SetActive that follows
		/// there (its _active, false unless the caller asks) leaves the opened UI shown.
		/// </summary>
		internal bool opening;

		/// <summary>When this UI was last shown (a count of shows): the one shown last is on top.</summary>
		internal int shown;
		static int shows;

		public virtual void Init()
		{
			isInit = true;
		}

		public virtual void Clear()
		{
			isInit = false;
		}

		/// <summary>
		/// Back key: true when this UI closed something. A plain UI has nothing to close.
		/// </summary>
		public virtual bool Shuts()
		{
			return false;
		}

		public virtual bool OnBack()
		{
			return false;
		}

		public virtual void SetActive(bool isActive)
		{
			if (opening)
			{
				opening = false;
				isActive = true;
			}
			if (null != this && isActive && (0 == shown || !gameObject.activeSelf))
				shown = ++shows;
			if (null != this && gameObject.activeSelf != isActive)
				gameObject.SetActive(isActive);
		}

		public void SetStatic(bool value)
		{
			isStatic = value;
		}

		//------------------------------------------------------------------------------------------
		// make

		/// <summary>
		/// Finds T on the child of goParent named as resc (when find) or makes it from resc under
		/// goParent; a newly made UI is initialized.
		/// </summary>
		public static T MakeUI<T>(GameObject goParent, UIResc resc, bool active = true, bool find = false) where T : UIBase
		{
			T ui = null;
			if (find && null != goParent)
				ui = UIManager.FindChild<T>(goParent, resc);

			if (null == ui)
			{
				GameObject go = UIManager.MakeOBJ(resc, goParent);
				if (null == go)
					return null;

				ui = go.GetComponent<T>();
				if (null == ui)
					ui = go.GetComponentInChildren<T>(true);
				if (null == ui)
				{
					Debug.LogErrorFormat("[UI] {0} is not in {1}!", typeof(T).Name, resc);
					return null;
				}
				ui.Init();
			}

			ui.SetActive(active);
			return ui;
		}
	}
}
