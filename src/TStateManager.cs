using System.Collections.Generic;

/// <summary>
/// States keyed by T; one is current. ChangeState exits the current state, then enters the new
/// one, so Exit still sees the old currentState and Enter the new one (previousState is the old).
/// </summary>
public class TStateManager<T>
{
	protected Dictionary<T, IState> dicState = new Dictionary<T, IState>();

	public object owner { get; private set; }

	public T currentState { get; private set; }
	public T previousState { get; private set; }
	public IState currentObject { get; private set; }
	public IState previousObject { get; private set; }

	public TStateManager() : this(null) { }

	public TStateManager(object owner)
	{
		this.owner = owner;
	}

	public virtual bool Initialize()
	{
		dicState.Clear();
		currentState = default(T);
		previousState = default(T);
		currentObject = null;
		previousObject = null;
		return true;
	}

	/// <summary>
	/// The current state is exited; every state is dropped.
	/// </summary>
	public virtual void Destroy()
	{
		if (null != currentObject)
			currentObject.Exit();

		currentObject = null;
		previousObject = null;
		dicState.Clear();
	}

	public bool Add(T type, IState state)
	{
		if (null == state)
			return false;

		dicState[type] = state;
		return true;
	}

	public IState Find(T type)
	{
		IState state = null;
		dicState.TryGetValue(type, out state);
		return state;
	}

	/// <summary>
	/// A change to the current state is ignored unless changeNow. A key with no state leaves no state
	/// current (false), as the logo sequence's End.
	/// </summary>
	public virtual bool ChangeState(T type, bool changeNow = false)
	{
		if (!changeNow && null != currentObject && EqualityComparer<T>.Default.Equals(currentState, type))
			return false;

		IState next = Find(type);

		if (null != currentObject)
			currentObject.Exit();

		previousState = currentState;
		previousObject = currentObject;

		currentState = type;
		currentObject = next;

		if (null == next)
			return false;

		next.Enter();
		return true;
	}

	public void Update()
	{
		if (null != currentObject)
			currentObject.Execute();
	}
}
