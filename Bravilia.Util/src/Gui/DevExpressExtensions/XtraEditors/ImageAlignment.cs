/*
 * Three vertical positions for an image: top, center or bottom.
 */
namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors {
	public enum ImageAlignment {
		Top,
		Center,
		Bottom
	}
}
