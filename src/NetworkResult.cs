/// <summary>The outcome of a connect, handed to the connect callback on the frame loop.</summary>
public class NetworkResult
{
	public SERVER_TYPE serverType { get; private set; }
	public bool bResult { get; private set; }
	public string message { get; private set; }

	public NetworkResult(SERVER_TYPE serverType, bool bResult, string message = null)
	{
		this.serverType = serverType;
		this.bResult = bResult;
		this.message = message;
	}

	public override string ToString()
	{
		return string.Format("{0} {1} {2}", serverType, bResult, message);
	}
}
