/*
 * Per-channel color blend helpers used by GraphicColorGroup; each result is clamped to 0..1, and
 * None, Through and any other mode return the first color unchanged.
 */
using UnityEngine;

namespace Product.UI.Component {
public static class GraphicColorCalcUtil {

	public static Color CalcBlendColor(Color a, Color b, EffectType effectType) {
		switch (effectType) {

			case EffectType.Additive:

				Color c;

				// Additive sums the channels, e.g. r 0.6 + 0.7 = 1.3, which clamps to 1.
				c.r = Mathf.Clamp(a.r + b.r, 0f, 1f);
				c.g = Mathf.Clamp(a.g + b.g, 0f, 1f);
				c.b = Mathf.Clamp(a.b + b.b, 0f, 1f);
				c.a = Mathf.Clamp(a.a + b.a, 0f, 1f);

				return c;
			case EffectType.Multiply:

				// The multiply-by-255 and divide-by-255 cancel out, leaving a plain product, e.g.
				// 0.5 × 0.8 = 0.4.
				c.r = Mathf.Clamp(a.r * 255 * b.r / 255, 0f, 1f);
				c.g = Mathf.Clamp(a.g * 255 * b.g / 255, 0f, 1f);
				c.b = Mathf.Clamp(a.b * 255 * b.b / 255, 0f, 1f);
				c.a = Mathf.Clamp(a.a * b.a, 0f, 1f);

				return c;
			default:
			case EffectType.None:
			case EffectType.Through:
				return a;
		}

	}


	public static Color CalcEffectedColor(Color a, Color b, EffectType effectType) {
		switch (effectType) {

			case EffectType.Additive:

				Color c;

				// Adds the inverse of b, so a white b leaves a unchanged; e.g. a.r 0.3 with b.r
				// 0.5 gives 0.8.
				c.r = Mathf.Clamp(a.r + 1 - b.r, 0f, 1f);
				c.g = Mathf.Clamp(a.g + 1 - b.g, 0f, 1f);
				c.b = Mathf.Clamp(a.b + 1 - b.b, 0f, 1f);
				c.a = Mathf.Clamp(a.a + 1 - b.a, 0f, 1f);

				return c;
			case EffectType.Multiply:

				c.r = Mathf.Clamp(a.r * 255 * b.r / 255, 0f, 1f);
				c.g = Mathf.Clamp(a.g * 255 * b.g / 255, 0f, 1f);
				c.b = Mathf.Clamp(a.b * 255 * b.b / 255, 0f, 1f);
				c.a = Mathf.Clamp(a.a * b.a, 0f, 1f);

				return c;
			default:
			case EffectType.None:
			case EffectType.Through:
				return a;
		}

	}

}
}
