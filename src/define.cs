/// <summary>
/// Max is fixed at 2 so that it equals the number of sides and can size per-side arrays.
/// </summary>
public enum FieldType
{
    Away = 0,    //	기본은 away.
    Home,        //  home()

    Max = 2,
}

/// <summary>
/// Max counts the forced result kinds, Hit and Out.
/// </summary>
public enum ForcedType
{
	Hit,
	Out,

	Max,
}
