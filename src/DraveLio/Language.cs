/*
 * Language values where None is 0, so Korean is 1 and English 3; UnitEnum.Language numbers them
 * differently.
 */
namespace DraveLio
{
    // NMAppLanguage
    public enum Language
    {
        None,
        Korean,
        Japanese,
        English,
        Thai,
        SimplifiedChinese,
        TraditionalChinese,
        Turkish,
        Arabic,
        French,
        Italian,
        German,
        Spanish,
        Portuguese,
        Indonesian,
        Russian,
        Dutch,
        Vietnamese
    }
}
