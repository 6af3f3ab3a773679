public class MatchSkillInfo : UIBase
{
}
