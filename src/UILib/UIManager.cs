using UnityEngine;

namespace UILib
{
	/// <summary>
	/// A UI holding child UIs in numbered slots (NewBases sizes them). Active finds or makes the
	/// child of a slot from its UIResc; uiMainMgr is the manager of the MainUI tree.
	/// </summary>
	public class UIManager : UIBase
	{
		public static UIManager uiMainMgr = null;

		public Camera uiCamera;

		protected UIBase[] uiBases = new UIBase[0];

		public void NewBases(int count)
		{
			uiBases = new UIBase[count];
		}

		public override void Init()
		{
			base.Init();

			if (null == uiCamera)
				uiCamera = GetComponentInChildren<Camera>(true);
		}

		/// <summary>
		/// Clears every child; the slots keep them.
		/// </summary>
		public override void Clear()
		{
			for (int i = 0; i < uiBases.Length; ++i)
			{
				if (null != uiBases[i])
					uiBases[i].Clear();
			}
			base.Clear();
		}

		/// <summary>
		/// The back key goes to the active children from the one shown last (on top) down, those
		/// never shown through SetActive last, in slot order; true when one of them closed.
		/// </summary>
		public override bool Shuts()
		{
			foreach (UIBase ui in System.Linq.Enumerable.OrderByDescending(uiBases, b => null != b ? b.shown : 0))
			{
				if (null != ui && ui.isActive && ui.Shuts())
					return true;
			}
			return false;
		}

		public void ShutsAll()
		{
			for (int i = uiBases.Length - 1; i >= 0; --i)
			{
				UIBase ui = uiBases[i];
				if (null != ui && ui.isActive)
					ui.Shuts();
			}
		}

		public void SetActiveAll(bool isActive)
		{
			for (int i = 0; i < uiBases.Length; ++i)
			{
				if (null != uiBases[i])
					uiBases[i].SetActive(isActive);
			}
		}

		/// <summary>Shows or hides the UI of one slot; an empty slot is left alone.</summary>
		public void SetActive(bool isActive, int index)
		{
			UIBase ui = At(index);
			if (null != ui)
				ui.SetActive(isActive);
		}

		//------------------------------------------------------------------------------------------
		// slots

		public UIBase At(int index)
		{
			if (index < 0 || index >= uiBases.Length)
				return null;
			return uiBases[index];
		}

		public T At<T>(int index) where T : UIBase
		{
			return At(index) as T;
		}

		/// <summary>
		/// The UI of the slot, shown. When the slot is empty it is found under goParent (find) or
		/// made from resc there, then initialized.
		/// </summary>
		public T Active<T>(int index, UIResc resc, GameObject goParent = null, bool find = true, bool make = false) where T : UIBase
		{
			if (index < 0 || index >= uiBases.Length)
			{
				Debug.LogErrorFormat("[UI] {0} slot({1}) is out of range!", typeof(T).Name, index);
				return null;
			}

			T ui = uiBases[index] as T;
			if (null == ui)
			{
				if (null == goParent)
					goParent = gameObject;

				if (find && !make)
					ui = FindChild<T>(goParent, resc);

				if (null == ui)
				{
					GameObject go = MakeOBJ(resc, goParent);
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
					Debug.Log("[UI] open " + typeof(T).Name);
				}

				uiBases[index] = ui;
				ui.Init();
			}

			ui.SetActive(true);
			ui.opening = (this == uiMainMgr);
			return ui;
		}

		public T Inactive<T>(int index) where T : UIBase
		{
			T ui = At<T>(index);
			if (null != ui)
				ui.SetActive(false);
			return ui;
		}

		/// <summary>
		/// Registers an existing object's UI in a slot, under goParent; hidden unless active is asked,
		/// as AddByMake keeps it.
		/// </summary>
		public T Add<T>(int index, GameObject go, GameObject goParent, bool active = false, bool bStatic = true) where T : UIBase
		{
			if (null == go || index < 0 || index >= uiBases.Length)
				return null;

			if (null != goParent && go.transform.parent != goParent.transform)
				GameObjectUtil.AttachObject(goParent, go);

			T ui = go.GetComponent<T>();
			if (null == ui)
				ui = go.GetComponentInChildren<T>(true);
			if (null == ui)
				return null;

			uiBases[index] = ui;
			ui.Init();
			ui.SetActive(active);
			ui.SetStatic(bStatic);
			return ui;
		}

		public UIBase Add(int index, GameObject go, GameObject goParent)
		{
			return Add<UIBase>(index, go, goParent, true, true);
		}

		/// <summary>
		/// Makes the UI from resc under goParent and keeps it in the slot, hidden and static.
		/// </summary>
		public T AddByMake<T>(int index, UIResc resc, GameObject goParent) where T : UIBase
		{
			GameObject go = MakeOBJ(resc, goParent);
			if (null == go)
				return null;
			return Add<T>(index, go, goParent, false, true);
		}

		/// <summary>
		/// Keeps in the slot the UI found under goParent (this object when null) by resc's name,
		/// made from resc there when it is missing.
		/// </summary>
		public T AddByFind<T>(int index, UIResc resc, GameObject goParent, bool active = true, bool bStatic = true) where T : UIBase
		{
			if (null == goParent)
				goParent = gameObject;
			T ui = FindChild<T>(goParent, resc);
			GameObject go = null != ui ? ui.gameObject : MakeOBJ(resc, goParent);
			if (null == go)
				return null;
			return Add<T>(index, go, null != ui ? go.transform.parent.gameObject : goParent, active, bStatic);
		}

		public void Remove(int index)
		{
			UIBase ui = At(index);
			if (null == ui)
				return;

			uiBases[index] = null;
			ui.Clear();
			Object.Destroy(ui.gameObject);
		}

		//------------------------------------------------------------------------------------------
		// objects

		/// <summary>
		/// The T on the child of goParent named as resc's prefab (a screen already in the parent's
		/// prefab), or null.
		/// </summary>
		public static T FindChild<T>(GameObject goParent, UIResc resc) where T : UIBase
		{
			if (null == goParent || null == resc || string.IsNullOrEmpty(resc.path))
				return null;

			string name = System.IO.Path.GetFileName(resc.path);
			Transform found = GameObjectUtil.FindChildByName(goParent.transform, name);
			return (null != found && found != goParent.transform) ? found.GetComponent<T>() : null;
		}

		/// <summary>
		/// The prefab of resc, not instantiated (for pools).
		/// </summary>
		public static GameObject LoadOBJ(UIResc resc)
		{
			GameObject prefab = (null != resc) ? resc.GetObject() : null;
			if (null == prefab)
				Debug.LogErrorFormat("[UI] prefab({0}) load failed!", resc);
			return prefab;
		}

		public static GameObject MakeOBJ(UIResc resc)
		{
			return MakeOBJ(resc, null);
		}

		/// <summary>
		/// An instance of resc's prefab, named as the prefab and placed at goParent's origin.
		/// </summary>
		public static GameObject MakeOBJ(UIResc resc, GameObject goParent)
		{
			GameObject prefab = LoadOBJ(resc);
			if (null == prefab)
				return null;

			GameObject go = Object.Instantiate(prefab);
			if (null == go)
				return null;

			go.name = prefab.name;
			if (null != goParent)
				GameObjectUtil.AttachObject(goParent, go);
			return go;
		}
	}
}
