/*
 * Groups a shape's fill, shadow, size and border settings as plain auto-properties with no logic
 * of their own. ShapeElement keeps one in a field and writes each value there before applying it
 * to the visuals, so its getters return what was last set. Copying the struct copies every value,
 * but the Brush and DashArray references still point at the same objects.
 */
namespace EasyCreateCard4
{
    public struct ShapeAttributes
    {
        public System.Windows.Media.Brush ShapeColor
        {
            get;
            set;
        }

        public bool IsMonochrome
        {
            get;
            set;
        }

        /// <summary>
        /// ShapeElement treats this as a percentage, so 100 becomes an opacity of 1.0.
        /// </summary>
        public double ShapeOpacity
        {
            get;
            set;
        }

        public bool EnableShadows
        {
            get;
            set;
        }

        public System.Windows.Media.Color ShadowColor
        {
            get;
            set;
        }

        /// <summary>
        /// Kept unshifted here; ShapeElement adds 90 degrees only when it passes the value to the
        /// shadow effect.
        /// </summary>
        public double ShadowDirection
        {
            get;
            set;
        }

        public double ShadowDepth
        {
            get;
            set;
        }

        public double ShadowOpacity
        {
            get;
            set;
        }

        public double ShadowBlur
        {
            get;
            set;
        }

        public System.Windows.Point DataSize
        {
            get;
            set;
        }

        // Border Attributes
        public bool ShowBorder
        {
            get;
            set;
        }

        public System.Windows.Media.Color BorderColor
        {
            get;
            set;
        }

        public double BorderThickness
        {
            get;
            set;
        }

        public double BorderOpacity
        {
            get;
            set;
        }

        public bool EnableDashes
        {
            get;
            set;
        }

        public double[] DashArray
        {
            get;
            set;
        }


    }
}
