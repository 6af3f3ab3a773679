using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The animator parameters of one player on the field: each value is kept here and passed on
	/// to the Animator, so the state machines and the game logic read the same values.
	/// </summary>
	public class PlayerParameter
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Animator animator { get; set; }

		public PlayerParameter(Animator animator = null) { this.animator = animator; }

		public void SetParameterINT(string name, int value)
		{
			ints[name] = value;
			if (animator != null) animator.SetInteger(name, value);
		}

		public int GetParameterINT(string name)
		{
			int v; return ints.TryGetValue(name, out v) ? v : 0;
		}

		/// <summary>Bools are passed as 0/1, as the callers send them.</summary>
		public void SetParameterBOOL(string name, int value)
		{
			ints[name] = value != 0 ? 1 : 0;
			if (animator != null) animator.SetBool(name, value != 0);
		}

		public void SetParameterBOOL(string name, bool value)
		{
			SetParameterBOOL(name, value ? 1 : 0);
		}

		public bool GetParameterBOOL(string name)
		{
			int v; return ints.TryGetValue(name, out v) && v != 0;
		}

		public void SetParameterFLOAT(string name, float value)
		{
			floats[name] = value;
			if (animator != null) animator.SetFloat(name, value);
		}

		public float GetParameterFLOAT(string name)
		{
			float v; return floats.TryGetValue(name, out v) ? v : 0f;
		}

		public void SetParameterTRIGGER(string name)
		{
			if (animator != null) animator.SetTrigger(name);
			++triggerCount;
			lastTrigger = name;
		}

		/// <summary>Sets the trigger; reset first clears one still pending, value goes to the int of the same name.</summary>
		public void SetParameterTRIGGER(string name, bool reset, int value)
		{
			if (reset && animator != null) animator.ResetTrigger(name);
			ints[name] = value;
			SetParameterTRIGGER(name);
		}

		public int triggerCount { get; private set; }
		public string lastTrigger { get; private set; }

		public void Clear()
		{
			ints.Clear();
			floats.Clear();
		}
	}
}
