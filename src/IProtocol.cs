/// <summary>A scene's packet handler: registers its receive callbacks on Initialize and gives them
/// back to GlobalProtocol on Destroy.</summary>
public interface IProtocol
{
	bool Initialize(IScene obj);
	void Destroy();
}
