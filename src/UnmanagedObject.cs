using System;

/// <summary>
/// Disposable base: Dispose releases once through Dispose(bool); a finalizer releases what was not
/// disposed.
/// </summary>
public abstract class UnmanagedObject : IDisposable
{
	~UnmanagedObject()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool isDisposing)
	{
	}
}
