/// <summary>
/// Click callback receiving the clicked TeamDeckData.
/// </summary>
public delegate void dgOnClickTeamDeck(TeamDeckData data);
