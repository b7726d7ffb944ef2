/*
 * Three vertical positions for an image: top, center or bottom.
 */
namespace Bravilia.Util.Gui.Panels {
	public enum ImageAlignment {
		Top,
        Center,
        Bottom
	}
}
