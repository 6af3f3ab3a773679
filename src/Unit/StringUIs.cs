/*
 * Wraps a fixed array of labels addressed by index. Text is given directly or as a string table ID
 * resolved through Manage.Utility.GetString. Instance Apply reports failure with a false return.
 * The static SetLabel helpers also log an error when the wrapper is null or the index is out of
 * range.
 */
using System;
using UnityEngine;

namespace Unit
{
	[System.Serializable]
	public class StringUIs
	{
		[SerializeField]private UILabel[]	labels	= null;
		public StringUIs(int count)
		{
			labels = new UILabel[count];
		}

		public int Length
		{
			get
			{
				// Reports 0 when no label array is assigned.
				return null != labels ? labels.Length : 0;
			}
		}
			
		public bool Apply(int index, int numText, UIColor color = null)
		{
			return Apply(index, Manage.Utility.GetString(numText), color);
		}

		public bool Apply(int index, string strText, UIColor color = null)
		{
			if(null == labels)
			{
				return false;
			}

			// Valid indexes run from 0 to Length - 1; anything else returns false without touching
			// a label.
			if(0 > index || labels.Length <= index)
			{
				return false;
			}

			UIUtil.SetLabel(labels[index], strText, color);
			return true;
		}

		public static bool SetLabel(StringUIs ui, int index, int numText, UIColor color = null)
		{
			if(null != ui && ui.Apply(index, numText, color))
			{
				return true;
			}

			// The error line also resolves the string ID, so the log shows the text that was meant
			// to be written.
			Debug.LogErrorFormat("[StringUIs] set label failed! : {000}.{1}.{2}", index, numText, Manage.Utility.GetString(numText));
			return false;
		}

		public static bool SetLabel(StringUIs ui, int index, string strText, UIColor color = null)
		{
			if(null != ui && ui.Apply(index, strText, color))
			{
				return true;
			}

			Debug.LogErrorFormat("[StringUIs] set label failed! : {000}.{1}", index, strText);
			return false;
		}
	}
}
