using PlayerPiece;

/// <summary>
/// Player pieces of the recruit lobby: the lobby summary, the players that pieces can be
/// exchanged for, and the slot picked for an exchange.
/// </summary>
public class PlayerPieceManager : Singleton<PlayerPieceManager>
{
    public PieceLobbyInfo pieceLobbyInfo { get; private set; }
    public PlayerPieceData playerPieceData { get; private set; }
    public byte selectSlotNo { get; set; }

    public void Initialize()
    {
        pieceLobbyInfo = null;
        playerPieceData = null;
        selectSlotNo = 0;
    }

    public void Destroy()
    {
        Initialize();
    }

    public void SetPieceLobbyInfo(PieceLobbyInfo info) { pieceLobbyInfo = info; }

    public void SetPlayerPieceData(PlayerPieceData data) { playerPieceData = data; }

    /// <summary>The player of the picked slot, or the first one listed.</summary>
    public PiecePlayerInfo GetSelectedPlayerPieceData()
    {
        if (playerPieceData == null || playerPieceData.pPlayerList == null || playerPieceData.pPlayerList.Count == 0) return null;
        PiecePlayerInfo info = playerPieceData.FindPiecePlayer(selectSlotNo);
        return info ?? playerPieceData.pPlayerList[0];
    }
}
