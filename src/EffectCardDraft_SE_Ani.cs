/*
 * Watches a card slot's Animation every frame and, once it stops playing, calls the registered
 * callback with the slot index one time, then clears it.
 */
using UnityEngine;
using Manage;

public class EffectCardDraft_SE_Ani : MonoBehaviour
{
	System.Action<int> finish = null;
	int index;
	Animation anis;

	void Awake()
	{
		anis = GetComponent<Animation>();
	}

	public void Apply(System.Action<int> ac, int idx)
	{
		index = idx;
		finish = ac;
	}

	void Update()
	{
		if(finish == null)
			return;

		if(anis.isPlaying == false)
		{
			if(finish != null)
				finish(index);
			
			finish = null;
		}
	}
}
