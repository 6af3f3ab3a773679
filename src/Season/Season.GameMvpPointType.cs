/*
 * MVP point kinds; None is 0 and Max is 12, the count before it.
 */
namespace Season
{
    public enum GameMvpPointType
    {
        None,
        Win,
        Save,
        Hold,
        Out,
        SO,
        Hit,
        _2B,
        _3B,
        HR,
        RBI,
        SB,
        Max
    }
}
