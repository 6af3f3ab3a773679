/// <summary>
/// Login steps, in the order the sequence goes through them.
/// </summary>
public enum LoginSceneSeq
{
	None = -1,
	CDNCheck = 0,
	CreateNMSession,
	PolicyAgreement,
	NMSignIn,
	PatchResources,
	PatchComplete,
	ServerConnect,
	GameServerLogin,
	Error,
}
