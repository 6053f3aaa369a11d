/*
 * Names three fill styles: a solid color, a linear gradient or a radial gradient.
 */
namespace EasyCreateCard4
{
    public enum FillColorType
    {
        SolidColor,
        LinearGradient,
        RadialGradient
    }
}
