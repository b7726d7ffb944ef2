namespace Bravilia.Util.Gui.Panels {
    /// <summary>
    /// Specifies the advanced brush type used by
    /// ucGradientAdvancedPanel
    /// </summary>
	public enum AdvancedBrushType {
        /// <summary>
        /// Horizontal gradient
        /// </summary>
		HorizontalGradient, 

        /// <summary>
        /// Vertical gradient
        /// </summary>
		VerticalGradient, 
        
        /// <summary>
        /// Free angle Gradient
        /// </summary>
		FreeAngleGradient
	}
}
