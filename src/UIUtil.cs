/*
 * Static helpers for NGUI widgets, most of which skip a null target and return the widget they
 * changed so calls can be chained. Many come in layers: a GameObject overload forwards to a
 * Transform overload, which finds a named child component through GameObjectUtil and hands it to
 * the widget overload, while int overloads first turn a string ID into text with
 * Utility.GetString. Beyond labels, sprites, buttons, toggles and textures, the class tags log
 * lines, springs a scroll view onto a child, marks widget trees for redraw, instantiates prefabs
 * under a parent and tells whether input is over the UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;

public class UIUtil
{
	#region static LOG

	/// <summary>
	/// Wraps the entry in markers: name "Shop" and message "open" log as &gt;&gt;&gt; Shop
	/// :&lt;tab&gt;"open" &lt;tab&gt;&lt;&lt;&lt;, so an empty name leaves only the colon after the
	/// opening marker.
	/// </summary>
	public static void Log(string message, string name = "")
	{
		Debug.Log(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}

	public static void LogWarning(string message, string name = "")
	{
		Debug.LogWarning(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}

	public static void LogError(string message, string name = "")
	{
		Debug.LogError(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}
	
	#endregion
	
	#region 오브젝트 활성/비활성화, 버튼 활성/비활성화
	public static void SetActive(GameObject go, bool value)
	{
		if (go != null)
			go.SetActive(value);
	}

	public static void SetActive(MonoBehaviour gc, bool value = true)
	{
		if (gc != null)
			gc.gameObject.SetActive(value);
	}

	public static void SetEnable(MonoBehaviour gc, bool value)
	{
		if (gc != null)
			gc.enabled = value;
	}

	public static void SetButtonEnable(GameObject go, bool value)
	{
		if (go != null)
		{
			UIButton button = go.GetComponent<UIButton>();
			if (button != null)
				button.isEnabled = value;
		}
	}

	public static void SetButtonEnable(UIButton btn, bool value)
	{
		if (btn != null)
			btn.isEnabled = value;
	}
	#endregion 오브젝트 활성/비활성화, 버튼 활성/비활성화

	#region 이미지 SetSprite
	public static UISprite SetSprite(GameObject goRoot, string uiName, string imgName, bool refreshPixel = true)
	{
		return SetSprite(goRoot.transform, uiName, imgName, refreshPixel);
	}

	/// <summary>
	/// Returns null when no child with that name carries a UISprite; with refreshPixel the sprite
	/// is resized to its native pixel size after the name change.
	/// </summary>
	public static UISprite SetSprite(Transform goRoot, string uiName, string imgName, bool refreshPixel = true)
	{
		UISprite uiSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goRoot.transform, uiName);
		if (uiSprite != null)
		{
			uiSprite.spriteName = imgName;
			if (refreshPixel)
				uiSprite.MakePixelPerfect();
		}
		return uiSprite;
	}

	public static UISprite SetSprite(UISprite uiSprite, string imgName, bool refreshPixel = true)
	{
		if (uiSprite != null)
		{
			uiSprite.spriteName = imgName;
			if (refreshPixel)
				uiSprite.MakePixelPerfect();
		}
		return uiSprite;
	}
	#endregion 이미지 UI셋팅

	#region 텍스트(라벨) SetLabel

	public static UILabel SetLabel(GameObject goRoot, string gameObjectName, string text, UIColor color = null)
	{
		if (null == goRoot)
			return null;

		return SetLabel(goRoot.transform, gameObjectName, text, color);
	}

	public static UILabel SetLabel(GameObject goRoot, string gameObjectName, int stringID, UIColor color = null)
	{
		return SetLabel(goRoot, gameObjectName, Utility.GetString(stringID), color);
	}

	/// <summary>
	/// The label is returned even when it is null, so callers can test whether the named child was
	/// found.
	/// </summary>
	public static UILabel SetLabel(Transform goRoot, string gameObjectName, string text, UIColor color = null)
	{
		UILabel uiLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goRoot, gameObjectName);
        SetLabel(uiLabel, text, color);
        return uiLabel;
	}

	public static UILabel SetLabel(Transform goRoot, string gameObjectName, int stringID, UIColor color = null)
	{
		if(null != goRoot)
			return SetLabel(goRoot, gameObjectName, Utility.GetString(stringID), color);
		return null;
	}

	public static UILabel SetLabel(UILabel uiLabel, string text, UIColor color = null)
	{
		if (uiLabel != null)
		{
			// Null or empty text is assigned as is and skips the colour and MarkAsChanged steps
			// below.
			if (string.IsNullOrEmpty(text))
				uiLabel.text = text;
			else
			{
				//NGUI Text Field는 \n을 인식하지못해 모두 \\n으로 대체함.
				//www.tasharen.com/forum/index.php?topic=7016.0
				if (text.Contains("\\n"))
					text = text.Replace("\\n", Environment.NewLine);

				uiLabel.text = text;
                if (color != null)
                    SetColor(uiLabel, color);

				uiLabel.MarkAsChanged();
			}
		}
		return uiLabel;
	}

	public static UILabel SetLabel(UILabel uiLabel, int stringID, UIColor color = null)
	{
		return SetLabel(uiLabel, Utility.GetString(stringID), color);
	}

	/// <summary>
	/// Font style, then gradient, then effect; each overload ignores a null part on its own.
	/// </summary>
	public static UILabel SetLabel(UILabel uiLabel, LabelOptionData opData)
	{
		if(null != uiLabel && null != opData)
		{
			SetLabelStyle(uiLabel, opData.fontStyle);
			SetLabel(uiLabel, opData.gradation);
			SetLabel(uiLabel, opData.effect);
		}
		return uiLabel;
	}

	public static UILabel SetLabel(UILabel uiLabel, UILabelGradationData gradation)
	{
		if(null != uiLabel && null != gradation)
		{
			// Top and bottom colours are written only when the gradient is on, so turning it off
			// keeps the old colours on the label.
			uiLabel.applyGradient = gradation.isGradation;
			if(uiLabel.applyGradient )
			{
				uiLabel.gradientTop		= gradation.topColor;
				uiLabel.gradientBottom	= gradation.botColor;
			}
		}
		return uiLabel;
	}

	public static UILabel SetLabel(UILabel uiLabel, UILabelEffectData effect)
	{
		if(null != uiLabel && null != effect)
		{
			uiLabel.effectStyle		= effect.style;
			uiLabel.effectColor		= effect.color;
			uiLabel.effectDistance	= effect.spacing;
		}
		return uiLabel;
	}

	public static UILabel SetLabelStyle(UILabel uiLabel, FontStyle style)
	{
		if(null != uiLabel)
		{
			uiLabel.fontStyle = style;
		}
		return uiLabel;
	}

	public static UILabel SetLabelSize(UILabel uiLabel, int size)
	{
		if(null != uiLabel)
		{
			uiLabel.fontSize = size;
		}
		return uiLabel;
	}


	public static UILabel SetLabelOption(UILabel uilabel, int optionID)
	{
		// A negative ID means no option; a null table result is ignored by the LabelOptionData
		// overload.
		if( 0 <= optionID )
		{
			LabelOptionData opData = UILabelOptionTBL.GetData(optionID);
			SetLabel(uilabel, opData);
		}
		return uilabel;
	}

	public static UILabel SetLabelOption(UILabel uiLabel, int optionID, bool bUsed)
	{
		if( null != uiLabel )
		{	
			// The UILabelOption is looked up from the label's transform; a label without one is
			// returned unchanged.
			UILabelOption opt = GameObjectUtil.FindChildInComponent<UILabelOption>(uiLabel.transform);
			if(null != opt)
			{
				opt.SetOptionID(optionID);
				opt.SetIsUsed(bUsed);
				opt.Refresh();
			}			
		}
		return uiLabel;

	}

	public static UILabel SetLabelOption(UILabel uiLabel, bool bUsed = true)
	{
		if( null != uiLabel )
		{
			UILabelOption opt = GameObjectUtil.FindChildInComponent<UILabelOption>( uiLabel.transform );
			if(null != opt)
			{
				// Passes the option's own optionID back in, so only the used flag changes before
				// the refresh.
				SetLabelOption(uiLabel, opt.optionID, bUsed);
			}
		}
		return uiLabel;
	}

	public static UILabel SetLabelMainColor(UILabel uiLabel, UIColor color)
	{
		if(null != uiLabel && null != color)
		{
			uiLabel.color = color;
		}
		return uiLabel;
	}

	public static UILabel SetLabelEffectColor(UILabel uiLabel, UIColor color)
	{
		if(null != uiLabel)
		{
			uiLabel.effectColor = color;
		}
		return uiLabel;
	}

	public static string GetStringByHaxColor(string text, UIColor color)
	{
		if(null != color)
		{
			// Wraps the text in NGUI colour markup, which [-] closes; with a null colour the text
			// is returned unmarked.
			return string.Format("[{0}]{1}[-]", color.ToString(), text);
		}
		return text;
	}


	#endregion 텍스트(라벨) SetLabel
	
	#region 버튼(UIButton) SetButton
	public static UIButton SetButton(UIButton uiButton, bool uiActive, string text = null, UIColor color = null)
	{
		if (uiButton != null)
		{
			uiButton.isEnabled = uiActive;
			// Text goes to a child named "Label_Name" under the button; null or empty text leaves
			// that label as it is.
			if (!string.IsNullOrEmpty(text)) //텍스트가 나올때
				SetLabel(uiButton.gameObject, "Label_Name", text, color);
		}
		return uiButton;
	}

	public static UIButton SetButton(UIButton uiButton, bool uiActive, int stringID, UIColor color = null)
	{
		return SetButton(uiButton, uiActive, Utility.GetString(stringID), color);
	}
	#endregion 버튼(UIButton) SetButton

	#region 체크박스(UIToggled) SetToggle
	public static UIToggle SetToggle(UIToggle uiToggle, bool uiEnable, string text = null, UIColor color = null)
	{
		if (uiToggle != null)
		{
			// Enabling is done on a UIButton looked up from the toggle, passing no text, so the
			// button's own label stays untouched.
			UIButton uiButton = GameObjectUtil.FindChildInComponent<UIButton>(uiToggle.transform);
			if(null != uiButton)
				SetButton(uiButton, uiEnable, null, null);

			if (!string.IsNullOrEmpty(text)) //텍스트가 나올때
				SetLabel(uiToggle.gameObject, "Label_Name", text, color);
		}
		return uiToggle;
	}
  
	public static UIToggle SetToggle(UIToggle uiToggle, bool uiEnable, bool activeValue)
    {
        if (uiToggle != null)
        {
			UIButton uiButton = GameObjectUtil.FindChildInComponent<UIButton>(uiToggle.transform);
			if(null != uiButton)
				SetButton(uiButton, uiEnable, null, null);

			uiToggle.value = activeValue;
		}
		return uiToggle;
	}
	#endregion 체크박스(UIToggled) SetToggle

	#region 진행바(UIProgressBar) SetProgressBar
	public static UIProgressBar SetProgressBar(UIProgressBar uiProgressBar, float fValue, bool bActive = true)
	{
		if(null != uiProgressBar)
		{
			// The value is written before the active state, so it is set even when the bar is
			// being hidden.
			uiProgressBar.value = fValue;
			SetActive(uiProgressBar, bActive);
		}
		return null;
	}
	#endregion 진행바(UIProgressBar) SetProgressBar

	#region 텍스쳐(UITexture) SetTexture
	public static UITexture SetTexture(GameObject goRoot, string uiName, Texture2D tex2D, bool bRefreshPixel = false)
	{
		return SetTexture(goRoot.transform, uiName, tex2D, bRefreshPixel);
	}

	public static UITexture SetTexture(Transform goRoot, string uiName, Texture2D tex2D, bool bRefreshPixel = false)
	{
		UITexture uiTexture = GameObjectUtil.FindChildComponentByName<UITexture>(goRoot, uiName);
		if(null != uiTexture)
		{
			uiTexture.mainTexture = tex2D;
			if(bRefreshPixel)
				uiTexture.MakePixelPerfect();
		}
		return uiTexture;
	}

	public static UITexture SetTexture(UITexture uiTexture, Texture2D tex2D, bool bRefreshPixel = false)
	{
		if(null != uiTexture)
		{
			uiTexture.mainTexture = tex2D;

			// Resizing is skipped when the texture ends up null, since there would be no native
			// size to match.
			if(bRefreshPixel && null != uiTexture.mainTexture)
				uiTexture.MakePixelPerfect();
		}
		return uiTexture;
	}
	#endregion 텍스쳐(UITexture) SetTexture

	#region 스크롤뷰(UIScrollView) 위치지정(SetCenter)

	public static void SetCenter(GameObject gameObject)
	{
		UIPanel target = NGUITools.FindInParents<UIPanel>(gameObject);
		if (target != null && target.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView os = target.GetComponent<UIScrollView>();
			if (os == null) return;

			// Subtracting the child's offset from the clip centre, in panel space, from the panel's
			// current position gives the panel offset that brings the child to the clip centre.
			Vector3[] corners = target.worldCorners;
			Vector3 cc = target.cachedTransform.InverseTransformPoint((corners[2] + corners[0]) * 0.5f);
			Vector3 after = target.cachedTransform.localPosition - (target.cachedTransform.InverseTransformPoint(gameObject.transform.position) - cc);

			// An axis the scroll view cannot move along keeps the panel's current position, so
			// centring only shifts along the free axes.
			if (!os.canMoveHorizontally)
			{
				after.x = target.cachedTransform.localPosition.x;
			}

			if (!os.canMoveVertically)
			{
				after.y = target.cachedTransform.localPosition.y;
			}

			// SpringPanel moves the panel to the target over several frames with strength 6
			// instead of snapping there.
			SpringPanel.Begin(target.cachedGameObject, after, 6f);
		}
	}

	public static void SetCenter(MonoBehaviour target)
	{
		SetCenter(target.gameObject);
	}
	#endregion 스크롤뷰(UIScrollView) 위치지정(SetCenter)

	// 해당 오브젝트 UIWidget의 Set을 하여 UI에 바로 그려줄수 있도록한다.
	public static void MarkAsChanged(GameObject gameObject)
	{
		// The widget on the object itself and every widget GameObjectUtil collects beneath it are
		// marked, so NGUI rebuilds their geometry on the next draw.
		if (gameObject == null) return;
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (widget != null) widget.MarkAsChanged();
		
		List<UIWidget> list = new List<UIWidget>();
		GameObjectUtil.FindChildInComponents(gameObject.transform, list);
		foreach (UIWidget w in list)
		{
			w.MarkAsChanged();
		}
	}

	public static void MarkAsChanged(MonoBehaviour gc)
	{
		if (gc == null) return;
		MarkAsChanged(gc.gameObject);
	}

	#region 프리팹 생성 관련

	/// <summary>
	/// 부모오브젝트 하위에 goPrefab에 해당하는 오브젝트를 생성하여 넘겨줌
	/// </summary>
	public static GameObject GetPrefab(GameObject goRootObj, GameObject goPrefab, bool force = false)
	{
		GameObject goObject = null;

		if (null == goObject && null != goPrefab)
		{
			// Without a root the copy stays where Instantiate left it; with one it is re-parented
			// and reset to the parent's origin with unit scale and no rotation.
			goObject = GameObject.Instantiate( goPrefab );
			if (null != goObject && null != goRootObj)
			{
				goObject.transform.parent			= goRootObj.transform	;
				goObject.transform.localPosition	= Vector3.zero			;
				goObject.transform.localScale		= Vector3.one			;
				goObject.transform.localRotation	= Quaternion.Euler( Vector3.zero );
			}
		}

		if (null == goObject)
			Debug.LogError(string.Format("GetCardItem Error : {0}, {1}", goObject, goPrefab));

		return goObject;

	}

	public static T GetPrefab<T>(GameObject goRootObj, UIResc resc, bool force = false) where T : Component
	{
		return GetPrefab<T>(goRootObj, resc.GetObject(), force);
	}

	public static T GetPrefab<T>(GameObject goRootObj, UIBase goPrefab, bool force = false) where T : Component
	{
		return GetPrefab<T>(goRootObj, goPrefab.gameObject, force );
	}

	/// <summary>
	/// 부모오브젝트 하위에서 T 컴포넌트를 찾고, 없으면 goPrefab에 해당하는 오브젝트를 생성하여 T 컴포넌트를 찾아 넘겨줌
	/// </summary>
	public static T GetPrefab<T>(GameObject goRootObj, GameObject goPrefab, bool force = false) where T : Component
	{
		T item = null;
		UIBase uiBase = null;

		// Unless force is set, an existing T under the root is returned as is and no prefab is
		// created.
		if (!force && null != goRootObj)
		{
			item = GameObjectUtil.FindChildInComponent<T>(goRootObj.transform);
		}


		if (null == item && null != goPrefab)
		{
			GameObject goObject = GameObject.Instantiate( goPrefab );
			if (null != goObject && null != goRootObj)
			{
				goObject.transform.parent			= goRootObj.transform	;
				goObject.transform.localPosition	= Vector3.zero			;
				goObject.transform.localScale		= Vector3.one			;
				goObject.transform.localRotation	= Quaternion.Euler( Vector3.zero );
				
			}
			if (null != goObject)
			{
				// The T is looked up again inside the new copy, since the prefab's root may not
				// carry it.
				item = GameObjectUtil.FindChildInComponent<T>(goObject.transform);
				uiBase = item as UIBase;
			}
		}

		if (null == item)
			Debug.LogError(string.Format("GetCardItem Error : {0}, {1}", item, goPrefab));

		// Only an item created in this call is initialised; an existing item found under the root
		// is returned without Init.
		if(null != uiBase)
			uiBase.Init();
		return item;
	}

	#endregion

	#region SetColor

	public static void SetColor(GameObject goRoot, string uiName, Color color)
	{
		if(null == goRoot)
			return;
		SetColor(goRoot.transform, uiName, color);
	}
	
	public static void SetColor(Transform goRoot, string uiName, Color color)
	{
		UIWidget widget = GameObjectUtil.FindChildComponentByName<UIWidget>(goRoot, uiName);
		SetColor(widget, color );
	}

	public static void SetColor(UIWidget widget, Color color)
	{
		if( null != widget )
		{
			widget.color = color;
			widget.MarkAsChanged();
		}
	}

	public static void SetColor(UIWidget widget, float r, float g, float b, float a = 1.0f)
	{
		SetColor(widget, new Color(r, g, b, a));
	}

	/// <summary>
	/// Integer channels run from 0 to 255 and go through UIColor instead of Color.
	/// </summary>
	public static void SetColor(UIWidget widget, int r, int g, int b, int a = 255)
	{
        SetColor(widget, new UIColor(r, g, b, a));
	}

	public static void SetColor(UIWidget widget, float a)
	{
		// Keeps the widget's RGB and replaces only alpha; the widget is read here before any null
		// check.
		SetColor(widget, new Color(widget.color.r, widget.color.g, widget.color.b, a));
	}

	public static void SetColor(UIWidget widget, int a)
	{
		// Alpha is given on a 0–255 scale: a = 128 becomes 128/255, about 0.502.
		SetColor(widget, new Color(widget.color.r, widget.color.g, widget.color.b, a/255f));
	}


	#endregion

    #region IsOverUI
    public static bool IsOverUI()
    {
        // While NGUI is handling an event, the current touch already knows whether it is over the
        // UI.
        if (UICamera.currentTouch != null)
            return UICamera.currentTouch.isOverUI;

        for (int i = 0, imax = UICamera.activeTouches.Count; i < imax; ++i)
        {
            UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
            // Outside an event, any active touch that has pressed an object other than the
            // fall-through target, under a UIRoot, counts as over the UI.
            if (touch.pressed != null && touch.pressed != UICamera.fallThrough && NGUITools.FindInParents<UIRoot>(touch.pressed) != null)
                return true;
        }

        return false;
    }
    #endregion

    /// <summary>A choice box's list on one label: a line per choice, the current one marked "> ".</summary>
    public static void SetChoiceList<T>(UILabel label, IEnumerable<T> choices, T current, Func<T, string> name)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (T t in choices)
        {
            // A newline goes only between entries: choices A, B with current B give "  A\n> B",
            // and no choices give an empty string.
            if (0 < sb.Length) sb.Append("\n");
            sb.Append(EqualityComparer<T>.Default.Equals(t, current) ? "> " : "  ").Append(name(t));
        }
        SetLabel(label, sb.ToString());
    }
}
