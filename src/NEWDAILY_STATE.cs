public enum NEWDAILY_STATE
{
    NONE,
    NEW,
    USE,
}
