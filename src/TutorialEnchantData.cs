/// <summary>A tutorial enchant step: the player card and the material used.</summary>
public class TutorialEnchantData
{
	public int PlayerID;
	public int EnchantMaterial;
}
