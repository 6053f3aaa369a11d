/*
 * Names four ways to fit a background: fill, center, tile and uniform.
 */
namespace EasyCreateCard4
{
    public enum BackgroundAlignment
    {
        Fill,
        Center,
        Tile,
        Uniform
    }
}
