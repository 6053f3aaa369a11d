/*
 * Checks that millimetres become pixels as centimetres × 0.3937 × 2 × dpi, and that GetCmLength
 * reverses this to six decimals.
 */
using EasyCreateCard4;
using Xunit;

namespace EasyCreateCard4.Tests
{
    public class UnitTests
    {
        [Theory]
        [InlineData(85d, 96d)]
        [InlineData(56d, 300d)]
        public void CardLengthInMillimetresConvertsToPixelsAndBack(double millimetres, double dpi)
        {
            double pixels = Utils.GetDpiLength(millimetres, dpi);

            // For example, 85 mm at 96 dpi gives 8.5 × 0.3937 × 2 × 96 = 642.5184 pixels.
            Assert.Equal(millimetres / 10d * 0.3937d * 2d * dpi, pixels, 6);
            Assert.Equal(millimetres / 10d, Utils.GetCmLength(pixels, dpi), 6);
        }
    }
}
