using System;
using System.Collections.Generic;

/// <summary>
/// One mission notice shown on the lobby bottom bar.
/// </summary>
public class MissionNoticeData
{
    public MissionNoticeType type;
    public int missionID;
    public int count;
    public int term;
    public int userType;
    public int stage;
}
