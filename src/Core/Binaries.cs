/*
 * Defines plain property bags that hold a card and its elements for saving. It also defines WPF
 * pixel-shader effects for pictures and a static registry that pairs each effect with a preview
 * image. The Saving classes carry no logic. A SavingType's Type takes one of the ElementType
 * constants, and the text, picture, shape and group classes all extend SavingObject for shared
 * size, position and rotation. Each shader class loads its compiled .ps file from the assembly's
 * resources through Utils.GetUriPath. AvailableEffects builds one instance of each shader in a
 * fixed order, next to a matching array of thumbnails.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;


namespace EasyCreateCard4
{
	#region Save Result Classes

	/// <summary>
	/// Tags a saved element with its kind; Type is a plain int holding one of the ElementType codes
	/// rather than an enum value.
	/// </summary>
	public class SavingType
	{
		public int Type { get; set; }

		/// <summary>
		/// Integer codes 0 to 3 for the four element kinds; nothing in this class checks that a
		/// value assigned to Type is one of them.
		/// </summary>
		public static class ElementType
		{
			public const int Text = 0;
			public const int Picture = 1;
			public const int Shape = 2;
			public const int Group = 3;
		}
	}

	/// <summary>
	/// Card-level settings: background colour, image and placement, size with DPI, grid, print
	/// sheet layout, gradient fill and border; the background image is held as a string with its
	/// extension kept separately.
	/// </summary>
	public class SavingCard
	{
		public Color BackgroundColor { get; set; }
		public string BackgroundImage { get; set; }
		public string BackgroundImageExtension { get; set; }
		public BackgroundAlignment BackgroundAlign { get; set; }
		public bool PhysicalResize { get; set; }
		public int TileModeIndex { get; set; }
		public double XShift { get; set; }
		public double YShift { get; set; }
		public double BackgroundRotation { get; set; }
		/// <summary>
		/// Size and the Print members store two values in a Point, so X and Y carry the pair rather
		/// than a screen location.
		/// </summary>
		public Point Size { get; set; }
		public double DPI { get; set; }
		public bool GridEnabled { get; set; }
		public double GridValue { get; set; }
		public Point PrintSheetSize { get; set; }
		public Point PrintCardMargin { get; set; }
		public Point PrintSheetMargin { get; set; }
		public Point PrintRepetition { get; set; }

		//Gradient
		public GradientType Gradient { get; set; }

		//Solid
		public Color Solid_Color { get; set; }

		//Linear
		public Point Linear_StartPoint { get; set; }
		public Point Linear_EndPoint { get; set; }
		public Color Linear_Color1 { get; set; }
		public Color Linear_Color2 { get; set; }

		//Radial
		public Point Radial_GradientOrigin { get; set; }
		public Point Radial_Center { get; set; }
		public double Radial_Offset { get; set; }
		public Color Radial_Color1 { get; set; }
		public Color Radial_Color2 { get; set; }
		public Color Radial_Color3 { get; set; }

		//CardBorder
		public bool ShowBorder { get; set; }
		public Color BorderColor { get; set; }
		public double BorderThickness { get; set; }
		public double BorderOpacity { get; set; }
		public bool EnableDashes { get; set; }
		/// <summary>
		/// DashArray is an array reference, so assigning one taken from a live object shares it
		/// unless the caller copies it.
		/// </summary>
		public double[] DashArray { get; set; }
	}

	/// <summary>
	/// Base for every saved element: size, position, rotation, front/back layering flags, symmetry
	/// flags and an integer GroupParentIndex.
	/// </summary>
	public class SavingObject
	{
		public double Width { get; set; }
		public double Height { get; set; }
		public bool AlwaysToFront { get; set; }
		public bool AlwaysToBack { get; set; }
		public bool HSymmetry { get; set; }
		public bool VSymmetry { get; set; }
		public Point Location { get; set; }
		public double Rotation { get; set; }
		public int GroupParentIndex { get; set; }
	}

	/// <summary>
	/// Text element: content, font family, size, style, weight, stretch, colour with opacity,
	/// drop-shadow settings, tilt and decoration flags; weight is kept as an index while FontStyle
	/// and FontStretch are stored as WPF structs.
	/// </summary>
	public class SavingTextObject :SavingObject
	{
		public string Content { get; set; }
		public string FamilyName { get; set; }
		public double FontSize { get; set; }
		public Color TextColor { get; set; }
		public double TextOpacity { get; set; }
		public FontStyle FontStyle { get; set; }
		public int FontWeightIndex { get; set; }
		public FontStretch FontStretch { get; set; }
		//Shadows
		public bool EnableShadows { get; set; }
		public Color ShadowColor { get; set; }
		public double ShadowDirection { get; set; }
		public double ShadowDepth { get; set; }
		public double ShadowOpacity { get; set; }
		public double ShadowBlur { get; set; }
		//Tilt
		public double TiltX { get; set; }
		public double TiltY { get; set; }
		//Underline
		public bool IsItalic { get; set; }
		public bool IsUnderline { get; set; }
		public bool IsOverline { get; set; }
		public bool IsBaseline { get; set; }
		public bool IsStrikethrough { get; set; }
	}

	/// <summary>
	/// Picture element: image data as a string, its DataSize, the chosen effect by both index and
	/// name with an on/off flag, opacity, a dashed border option and the image extension.
	/// </summary>
	public class SavingPictureObject : SavingObject
	{
		public string Image { get; set; }		
		public Point DataSize { get; set; }
		//Effect
		public int EffectIndex { get; set; }
		public string EffectName { get; set; }
		public bool EnableEffect { get; set; }		
		public double Opacity { get; set; }
		//Border
		public bool ShowBorder { get; set; }
		public Color BorderColor { get; set; }
		public double BorderThickness { get; set; }
		public double BorderOpacity { get; set; }
		public bool EnableDashes { get; set; }
		public double[] DashArray { get; set; }
		public bool ConservePhysicalDimensions { get; set; }
		public string BackgroundImageExtension { get; set; }
	}

	/// <summary>
	/// Shape element: fill (monochrome flag, gradient kind and the solid, linear and radial colour
	/// sets), opacity, shadow and border. Geometry is held both as a Points array and as a PathData
	/// string, and Type gives the polygon kind.
	/// </summary>
	public class SavingShapeObject : SavingObject
	{
		public bool IsMonochrome { get; set; }
		public double ShapeOpacity { get; set; }
		//Shadows
		public bool EnableShadows { get; set; }
		public Color ShadowColor { get; set; }
		public double ShadowDirection { get; set; }
		public double ShadowDepth { get; set; }		
		public double ShadowOpacity { get; set; }
		public double ShadowBlur { get; set; }		
		public Point DataSize { get; set; }
		//Border
		public bool ShowBorder { get; set; }
		public Color BorderColor { get; set; }
		public double BorderThickness { get; set; }
		public double BorderOpacity { get; set; }
		public bool EnableDashes { get; set; }
		public double[] DashArray { get; set; }
		//PolygoneOject
		public Point[] Points { get; set; }
		public string PathData { get; set; }
		//PolygoneType
		public PolygonType Type { get; set; }
		//Filling
		public FillColorType ColorType { get; set; }
		//Gradient
		public GradientType Gradient { get; set; }

		//Solid
		public Color Solid_Color { get; set; }

		//Linear
		public Point Linear_StartPoint { get; set; }
		public Point Linear_EndPoint { get; set; }
		public Color Linear_Color1 { get; set; }
		public Color Linear_Color2 { get; set; }

		//Radial
		public Point Radial_GradientOrigin { get; set; }
		public Point Radial_Center { get; set; }
		public double Radial_Offset { get; set; }
		public Color Radial_Color1 { get; set; }
		public Color Radial_Color2 { get; set; }
		public Color Radial_Color3 { get; set; }
	}

	/// <summary>
	/// Adds only GroupIndex, so a group's own size, position and rotation come from the inherited
	/// SavingObject fields.
	/// </summary>
	public class SavingGroupObject : SavingObject
	{
		public int GroupIndex { get; set; }				
	}

	#endregion

	#region Shader Effects

	/// <summary>
	/// Single-input shader effect; sampler register 0 is the slot the compiled shader reads its
	/// source pixels from.
	/// </summary>
	public class Monochrome : ShaderEffect
	{
		/// <summary>
		/// Registered once per type; the name and owner type tie this property to the Input wrapper
		/// below so GetValue and SetValue reach the shader sampler.
		/// </summary>
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Monochrome), 0);

		public Monochrome()
		{
			// The .ps file is resolved as a pack URI inside this assembly, so it must be built in
			// as a resource; UpdateShaderValue then pushes the sampler's current value into the
			// new shader.
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Monochrome.ps") };
			UpdateShaderValue(InputProperty);
		}

		/// <summary>
		/// CLR wrapper over InputProperty; bindings and styles go through the dependency property,
		/// not this accessor.
		/// </summary>
		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Same pattern as Monochrome using Invert.ps; sealed, unlike Monochrome and Pencil.
	/// </summary>
	public sealed class Invert : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Invert), 0);

		public Invert()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Invert.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads IndianInk.ps; Input is the only property registered, so the shader takes no other
	/// parameters from code.
	/// </summary>
	public sealed class IndianInk : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(IndianInk), 0);

		public IndianInk()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/IndianInk.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads Sharpen.ps with the same single-sampler setup; no strength value is exposed to C#.
	/// </summary>
	public sealed class Sharpen : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Sharpen), 0);

		public Sharpen()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Sharpen.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads Emboss.ps; like the others, its look is fixed by the shader since only Input is
	/// registered.
	/// </summary>
	public sealed class Emboss : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Emboss), 0);

		public Emboss()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Emboss.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads Pencil.ps; not sealed, so it can be subclassed like Monochrome.
	/// </summary>
	public class Pencil : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Pencil), 0);

		public Pencil()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Pencil.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads Water.ps with the shared constructor sequence: set PixelShader, then push Input.
	/// </summary>
	public sealed class Water : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Water), 0);

		public Water()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Water.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads RadialBlur.ps; any blur centre or amount lives inside the shader because no other
	/// dependency property is registered here.
	/// </summary>
	public sealed class RadialBlur : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(RadialBlur), 0);

		public RadialBlur()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/RadialBlur.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	/// <summary>
	/// Loads Noise.ps; the last of the single-input effect wrappers.
	/// </summary>
	public sealed class Noise : ShaderEffect
	{
		private static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Noise), 0);

		public Noise()
		{
			PixelShader = new PixelShader() { UriSource = Utils.GetUriPath("Picture/Effects/ps/Noise.ps") };
			UpdateShaderValue(InputProperty);
		}

		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}

	#endregion

	#region Available Effects
	/// <summary>
	/// Static registry of selectable effects. Effects and Pictures are parallel arrays in which
	/// index i of one matches index i of the other, so adding or moving an entry in one requires
	/// the same change in the other.
	/// </summary>
	public static class AvailableEffects
	{
		/// <summary>
		/// Each effect is created once, when the class is first used, and the property returns the
		/// same instances on every call.
		/// </summary>
		private static ShaderEffect[] effects = new ShaderEffect[]
		{
			new Monochrome(),
			new Pencil(),
			new Emboss(),
			new Sharpen(),
			new Water(),
			new RadialBlur(),
			new Noise(),
			new IndianInk(),
			new Invert()
		};

		/// <summary>
		/// All available effects
		/// </summary>
		public static ShaderEffect[] Effects
		{
			// Returns the backing array itself, not a copy, so a write to one of its slots is seen
			// by every later caller.
			get
			{
				return effects;
			}
		}

		/// <summary>
		/// Thumbnails in the same order as the effects, loaded from the assembly's images folder
		/// through the same pack URI scheme as the shaders.
		/// </summary>
		private static BitmapImage[] pictures = new BitmapImage[]
		{
			new BitmapImage(Utils.GetUriPath("images/monochrome.png")), 
			new BitmapImage(Utils.GetUriPath("images/pencil.png")),
			new BitmapImage(Utils.GetUriPath("images/emboss.png")), 
			new BitmapImage(Utils.GetUriPath("images/sharpen.png")),
			new BitmapImage(Utils.GetUriPath("images/water.png")), 
			new BitmapImage(Utils.GetUriPath("images/radial_blur.png")), 
			new BitmapImage(Utils.GetUriPath("images/noise.png")),
			new BitmapImage(Utils.GetUriPath("images/indian_ink.png")),
			new BitmapImage(Utils.GetUriPath("images/invert.png"))
		};

		public static BitmapImage[] Pictures
		{
			// Also exposes the live array; index it with the same value used for Effects.
			get
			{
				return pictures;
			}
		}
	}
	#endregion
}
