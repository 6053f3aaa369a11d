/*
 * Names two language choices, Fr and En.
 */
namespace EasyCreateCard4
{
    public enum LanguageType
    {
        Fr,
        En
    }
}
