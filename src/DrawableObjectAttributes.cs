namespace EasyCreateCard4
{
    /// <summary>
    /// Structure des attributs d'un objet de dessin
    /// </summary>
    public struct DrawableObjectAttributes
    {
        /// <summary>
        /// Angle de rotation
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// Symétrie horizontale
        /// </summary>
        public bool HSymmetry { get; set; }

        /// <summary>
        /// Symétrie verticale
        /// </summary>
        public bool VSymmetry { get; set; }    
    }
}
