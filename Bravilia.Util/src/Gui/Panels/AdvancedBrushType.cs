namespace Bravilia.Util.Gui.Panels {
    /// <summary>
    /// Specifies the advanced brush type used by
    /// AdvancedBrushSettings
    /// </summary>
	public enum AdvancedBrushType {
        /// <summary>
        /// Solid color
        /// </summary>
		Solid,

        /// <summary>
        /// Horizontal gradient
        /// </summary>
		HorizontalGradient, 

        /// <summary>
        /// Vertical gradient
        /// </summary>
		VerticalGradient, 

        /// <summary>
        /// Diagonal gradient
        /// </summary>
		DiagonalGradient,

        /// <summary>
        /// Gradient to a darker color
        /// </summary>
		DarkerColor,

        /// <summary>
        /// Gradient to a lighter color
        /// </summary>
		LighterColor,
        
        /// <summary>
        /// Free angle Gradient
        /// </summary>
		FreeAngleGradient
	}
}
