/*
 * Creates T through its parameterless constructor the first time Inst is read, then returns that
 * same object on every later read.
 */
using System;

public class Singleton< T > where T : class, new()
{
	private static T instance;

	public static T Inst
	{
		get
		{
			if(instance == null)
			{
				instance = Activator.CreateInstance< T >();
			}
			return instance;
		}
	}
}
