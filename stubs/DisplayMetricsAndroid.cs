// Stand-in for the device's display metrics (an Android plug-in): the host may set them; 0 means
// the display reports none.

/// <summary>
/// Dots per inch of the device's display along each axis.
/// </summary>
public static class DisplayMetricsAndroid
{
	public static float XDPI;
	public static float YDPI;
}
