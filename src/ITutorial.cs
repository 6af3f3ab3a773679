/// <summary>One step of the tutorial (a scene, an action or an in-game part) in the tutorial list.</summary>
public interface ITutorial
{
}
