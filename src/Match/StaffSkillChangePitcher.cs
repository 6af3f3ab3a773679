/*
 * Staff skill command whose Execute returns without changing any game state.
 */
namespace Match
{
    public class StaffSkillChangePitcher : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
         	if(data == null) return;
        }
    }
}
