/*
 * Names ten image effects, among them blur, grayscale, sharpen, emboss, invert and noise.
 */
namespace EasyCreateCard4 {
    
    
    public enum EffectType {
        
        Blur,
        
        Grayscale,
        
        Pencil,
        
        Sharpen,
        
        Emboss,
        
        Invert,
        
        RadialBlur,
        
        Water,
        
        Noise,
		
        IndianInk
    }
}
