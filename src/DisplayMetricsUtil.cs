using UnityEngine;

/// <summary>
/// Font sizes are given for a screen of 160 dpi, Android's base density.
/// </summary>
public class DisplayMetricsUtil {

	public static int setFontSizeForResolution(int dpi, int size) {
		// Some devices report no density (0); they get the base size.
		if (dpi <= 0) return size;
		return size * dpi / 160;
	}
}
