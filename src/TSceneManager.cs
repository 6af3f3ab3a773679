using System.Collections.Generic;

/// <summary>
/// A state manager for scenes with a back stack. Leaving a back scene pushes it, entering a root
/// scene empties the stack, entering the last pushed one takes it off, and Return goes back to
/// the last pushed scene.
/// </summary>
public class TSceneManager<T> : TStateManager<T>
{
	/// <summary>
	/// What a scene state says about the stack.
	/// </summary>
	public interface IScene
	{
		bool isRootScene { get; }
		bool isBackScene { get; }
	}

	List<T> stack;

	public TSceneManager(object owner, int stackSize) : base(owner)
	{
		stack = new List<T>(stackSize);
	}

	public T currentScene { get { return currentState; } }
	public int stackCount { get { return stack.Count; } }

	public override bool Initialize()
	{
		stack.Clear();
		return base.Initialize();
	}

	public override void Destroy()
	{
		stack.Clear();
		base.Destroy();
	}

	/// <summary>
	/// False for an unknown scene, or the current one unless forced.
	/// </summary>
	public bool Change(T type, bool force = false)
	{
		IScene next = Find(type) as IScene;
		if (null == next)
			return false;

		if (!force && null != currentObject && EqualityComparer<T>.Default.Equals(currentState, type))
			return false;

		if (next.isRootScene)
		{
			stack.Clear();
		}
		else if (stack.Count > 0 && EqualityComparer<T>.Default.Equals(stack[stack.Count - 1], type))
		{
			// going on to the scene left last (a match's scene back to its lobby) is a return to it:
			// it is not kept on the stack twice
			stack.RemoveAt(stack.Count - 1);
		}
		else
		{
			IScene curr = currentObject as IScene;
			if (null != curr && curr.isBackScene && !EqualityComparer<T>.Default.Equals(currentState, type))
				stack.Add(currentState);
		}

		return ChangeState(type, true);
	}

	/// <summary>
	/// Back to the last pushed scene; false when the stack is empty.
	/// </summary>
	public bool Return()
	{
		while (stack.Count > 0)
		{
			T prev = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);

			if (null != Find(prev))
				return ChangeState(prev, true);
		}
		return false;
	}
}
