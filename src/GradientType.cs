/*
 * Names a gradient kind; None, as the first member, is the default value.
 */
namespace EasyCreateCard4
{
    public enum GradientType
    {
        None,
        Linear,
        Radial
    }
}
