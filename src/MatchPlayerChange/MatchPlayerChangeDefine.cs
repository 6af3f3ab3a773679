/*
 * A Refresh-only sub-UI contract and change step values from None to Changeable.
 */
using UnityEngine;

namespace MatchPlayerChange
{
	public interface ISubUI
	{
		void Refresh();
	}

	public enum ChangingStep
	{
		None,
		MainSelect,
		SubSelect,
		Changeable
	};
}
