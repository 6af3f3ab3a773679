/// <summary>
/// A draft step UI that PlayerDraftScene.Refresh redraws: Apply on a full refresh, Adjust otherwise.
/// </summary>
public interface IPlayerDraftRefresh
{
    void Apply(PlayerDraft.SetInfo setInfo);
    void Adjust(PlayerDraft.SetInfo setInfo);
}
