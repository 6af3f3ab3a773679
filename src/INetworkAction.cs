/// <summary>What the network layer asks the application to do when a connection breaks.</summary>
public interface INetworkAction
{
	void GoToMenuScene();
	void GoToLoginScene(bool force);
	void OnBreakGamePlay();
	void OnReconnectMode(System.Action reconnect);
	void OnPacketDisorder();
	void OnException(string msg);
}
