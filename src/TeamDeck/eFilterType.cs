/*
 * Three deck filters: team 0, year 1, grade 2.
 */
namespace TeamDeck
{
    public enum eFilterType
    {
        eTeam,
        eYear,
        eGrade
    }

}
