/// <summary>
/// Parameterless void callback used for messages.
/// </summary>
public delegate void dgMessage();
