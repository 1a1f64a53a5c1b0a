// Stand-in for the HSBColor plug-in type that the colour picker sends: hue, saturation and brightness (0 to 1 each).
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b, float a) { this.h = h; this.s = s; this.b = b; this.a = a; }
	public HSBColor(float h, float s, float b) : this(h, s, b, 1f) { }

	/// <summary>The RGB colour: the hue picks a sector of the colour wheel, saturation and brightness scale it.</summary>
	public Color ToColor()
	{
		if (s <= 0) return new Color(b, b, b, a);
		float sector = (h - Mathf.Floor(h)) * 6f;
		int i = (int)Mathf.Floor(sector);
		float f = sector - i;
		float p = b * (1 - s), q = b * (1 - s * f), t = b * (1 - s * (1 - f));
		switch (i)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
