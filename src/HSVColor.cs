/*
 * Converts a Color to hue, saturation and value and back, carrying alpha through unchanged.
 * FromColor takes value as the largest channel and saturation as the spread over it, and finds hue
 * from which channel is largest. ToColor splits hue into six sectors and adds value minus chroma
 * to every channel.
 */
using UnityEngine;

/// <summary>
/// Hue, saturation and value, each 0..1, with the alpha kept as it is.
/// </summary>
public struct HSVColor
{
	public float h;
	public float s;
	public float v;
	public float a;

	public static HSVColor FromColor(Color color)
	{
		HSVColor hsv = new HSVColor();
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;

		if(delta > 0)
		{
			// Repeat wraps the negative case: g below b gives a result from -1 to 0, which moves
			// to 5 to 6 before the divide.
			if(max == color.r) hsv.h = Mathf.Repeat((color.g - color.b) / delta, 6) / 6;
			else if(max == color.g) hsv.h = ((color.b - color.r) / delta + 2) / 6;
			else hsv.h = ((color.r - color.g) / delta + 4) / 6;
		}

		hsv.s = max > 0 ? delta / max : 0;
		hsv.v = max;
		hsv.a = color.a;
		return hsv;
	}

	public Color ToColor()
	{
		float sector = Mathf.Repeat(h, 1) * 6;
		float c = v * s;
		float x = c * (1 - Mathf.Abs(Mathf.Repeat(sector, 2) - 1));
		float m = v - c;

		Color color;
		if(sector < 1) color = new Color(c, x, 0);
		else if(sector < 2) color = new Color(x, c, 0);
		else if(sector < 3) color = new Color(0, c, x);
		else if(sector < 4) color = new Color(0, x, c);
		else if(sector < 5) color = new Color(x, 0, c);
		else color = new Color(c, 0, x);

		return new Color(color.r + m, color.g + m, color.b + m, a);
	}
}
