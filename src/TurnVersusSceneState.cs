/// <summary>
/// Where the turn versus scene opens after a match: the lobby, or the result while a finished
/// match is shown.
/// </summary>
public enum TurnVersusSceneState
{
	Main = (int)TurnVersusSubScene.Type.Main,
	Progress = (int)TurnVersusSubScene.Type.MatchResult,
}
