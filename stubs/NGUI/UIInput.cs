// Small working replacement for the NGUI widget kit: UIInput, a text field. No keyboard is read; the value
// is kept, validated and limited as NGUI does, shown in its label, and onChange / onSubmit run.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In this stub, setting isSelected only changes the static selection and fires no focus events. In
/// NGUI it goes through UICamera's selected object, which then selects or deselects the field.
/// </summary>
public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }
	public enum KeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }
	public enum OnReturnKey { Default, Submit, NewLine }

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	static public UIInput current;
	static public UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public KeyboardType keyboardType = KeyboardType.Default;
	public bool hideInput = false;
	public bool selectAllTextOnFocus = true;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public string savedAs;
	public Color activeTextColor = Color.white;
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
	public Color selectionColor = new Color(1f, 223f / 255f, 141f / 255f, 0.5f);
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;

	[SerializeField] protected string mValue;
	[SerializeField] protected string mDefaultText = "";
	[SerializeField] protected Color mDefaultColor = Color.white;
	protected bool mDoInit = true;

	public string defaultText
	{
		get { if (mDoInit) Init(); return mDefaultText; }
		set
		{
			if (mDoInit) Init();
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public Color defaultColor { get { if (mDoInit) Init(); return mDefaultColor; } set { mDefaultColor = value; } }

	public bool inputShouldBeHidden { get { return hideInput && label != null && !label.multiLine && inputType != InputType.Password; } }

	public string text { get { return value; } set { this.value = value; } }

	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue ?? "";
		}
		set { Set(value, true); }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value) { if (isSelected) selection = null; }
			else selection = this;
		}
	}

	public bool selected { get { return isSelected; } set { isSelected = value; } }

	public void Set(string value, bool notify = true)
	{
		if (mDoInit) Init();
		value = Validate(value ?? "");
		if (mValue != value)
		{
			mValue = value;
			if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, mValue);
			UpdateLabel();
			if (notify) ExecuteOnChange();
		}
		else UpdateLabel();
	}

	public string Validate(string val)
	{
		if (string.IsNullOrEmpty(val)) return "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder(val.Length);
		for (int i = 0; i < val.Length; ++i)
		{
			char c = val[i];
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}
		if (characterLimit > 0 && sb.Length > characterLimit) return sb.ToString(0, characterLimit);
		return sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		if (validation == Validation.None || !enabled) return ch;
		if (validation == Validation.Integer)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
		}
		else if (validation == Validation.Float)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
			if (ch == '.' && !text.Contains(".")) return ch;
		}
		else if (validation == Validation.Alphanumeric)
		{
			if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
		}
		else if (validation == Validation.Username)
		{
			if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
			if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
		}
		else if (validation == Validation.Filename)
		{
			if (ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n') return (char)0;
			return ch;
		}
		else if (validation == Validation.Name)
		{
			char lastChar = (text.Length > 0) ? text[Mathf.Clamp(pos, 0, text.Length - 1)] : ' ';
			if (ch >= 'a' && ch <= 'z') return lastChar == ' ' ? (char)(ch - 'a' + 'A') : ch;
			if (ch >= 'A' && ch <= 'Z') return lastChar != ' ' && lastChar != '\'' ? (char)(ch - 'A' + 'a') : ch;
			if (ch == '\'' && lastChar != ' ' && lastChar != '\'' && !text.Contains("'")) return ch;
			if (ch == ' ' && lastChar != ' ' && lastChar != '\'') return ch;
		}
		return (char)0;
	}

	protected void Init()
	{
		if (mDoInit && label != null)
		{
			mDoInit = false;
			mDefaultText = label.text;
			mDefaultColor = label.color;
			if (mValue == null) mValue = "";
		}
		else if (mDoInit && mValue == null) mValue = "";
	}

	protected virtual void Start()
	{
		if (!string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
		else if (mDoInit) Init();
		UpdateLabel();
	}

	/// <summary>
	/// This stub draws no caret or selection highlight and opens no on-screen keyboard. caretColor,
	/// selectionColor, keyboardType and hideInput are kept but never read. In NGUI the input field
	/// draws the caret and selection and opens the mobile keyboard.
	/// </summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		if (mDoInit) Init();
		bool isEmpty = string.IsNullOrEmpty(mValue);
		if (isEmpty && !isSelected)
		{
			label.text = mDefaultText;
			label.color = mDefaultColor;
		}
		else
		{
			label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
			label.color = isSelected ? activeTextColor : mDefaultColor;
		}
	}

	public void Submit()
	{
		if (!NGUITools.GetActive(this)) return;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}

	protected void ExecuteOnChange()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public void RemoveFocus() { isSelected = false; }

	public void SaveValue() { if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, value); }

	public void LoadValue()
	{
		if (!string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
	}
}
