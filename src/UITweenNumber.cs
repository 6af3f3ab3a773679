/*
 * Counts a label's number from a start value to a target over playTime seconds, drawn as "head
 * amount tail" through Utility.GetMoneyText. Set and Apply choose the start and target, and Update
 * draws each frame until the count reaches the target.
 */
using UnityEngine;
using Manage;

public class UITweenNumber : MonoBehaviour
{
	private UILabel label;
	[SerializeField]
	private float	playTime = 1.0f;
	private float	deltaTime = 0;
	string head = string.Empty;
	string tail = string.Empty;		
	long current = 0;
	long next    = 0;
	long before  = 0;
	long increase = 0;
		
	public void Awake ()  
	{
		label =  GetComponent<UILabel>();
	}
	
	public void Set( long next  )
	{
		// The start value is parsed from what the label currently shows, read as a
		// currency-formatted number.
		Apply(long.Parse(label.text, System.Globalization.NumberStyles.Currency), next);
	}
	
	public void SetPlayTime( float t )
	{
		playTime = t;
	}

	public void Set( long next, string h, string t)
	{
		head = h;
		tail = t;
		// Starts from the previous target passed to this overload, then stores the new target for
		// the next call.
		Apply (before, next);
		before = next;
	}
	
	public void SetForce( long finish)
	{
		UIUtil.SetLabel(label, string.Format( "{0} {1} {2}", head, Utility.GetMoneyText( finish ), tail));
		current = next = finish;
	}
	
	private void Apply( long _current, long _next )
	{
		// An object that is not active in the hierarchy gets no Update calls, so the label jumps
		// straight to the final value.
		if (!gameObject.activeInHierarchy)
		{
			current		= _next;
			UIUtil.SetLabel(label, string.Format( "{0} {1} {2}", head, Utility.GetMoneyText( _next ), tail));
		}
		else
		{
			current  = _current;
		}
		next	 = _next;
		deltaTime = 0;
		increase = next-current;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (current == next ) return;
		
		deltaTime += Time.deltaTime; 
		float validTime = Mathf.Clamp (deltaTime, 0.0f, playTime);		
		// current stays fixed as the start value, so the count is start + increase ×
		// elapsed/playTime: from 100 to 200 with playTime 1, after 0.25 s the label shows 125.
		float t = Mathf.Lerp (0.0f, 1.0f, validTime / playTime);
		long visualValue = current + (long)(increase * (double)t);
		// The count is cut off at next in the direction it is moving.
		if ( (increase >= 0 && visualValue >= next) || (increase < 0 && visualValue <= next))
		{
			current = next;
			visualValue = next;
		}
		UIUtil.SetLabel(label, string.Format( "{0} {1} {2}", head, Utility.GetMoneyText( visualValue ), tail));
	}
}
