/*
 * Names four shape kinds: rectangle, ellipse, polygon and path.
 */
namespace EasyCreateCard4
{
    public enum PolygonType
    {
        Rectangle,
        Ellipse,
        Polygon,
        Path
    }
}
