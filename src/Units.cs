/*
 * Names four measurement units: millimeter, centimeter, inch and pixel.
 */
namespace EasyCreateCard4
{
    public enum Units
    {
        Millimeter,
        Centimeter,
        Inch,    
        Pixel
    }
}
