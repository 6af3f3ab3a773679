/// <summary>Client-side result codes of contents that refuse a request before it is sent.</summary>
public static class GlobalDefine
{
	public enum ContentsResultType : ushort
	{
		/// <summary>A versus invitation is already in progress.</summary>
		VERSUS_INVITE_PROGRESS = 3101,
	}
}
