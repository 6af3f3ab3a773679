/// <summary>
/// Shop categories. The first ones are the main tabs of the shop popup in their order (the tab
/// index is cast to this enum), as the shop move codes 800/0..820 list them.
/// </summary>
public enum GoodsCategory
{
    Hot = 0,
    Package,
    PlayerPack,
    Item,
    Uniform,
    Mileage,
    Charge,
    ComebackPakage,
    Monthly,
    Chain,
    MissionPackage,
    Spacial,
    UserCase,
    SurvivalItem,
    Club,
    ClubItem,
    ClubPlayerPack,
    ClubOccupy,
    Max,
}
