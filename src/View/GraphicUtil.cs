/*
 * Extension methods that turn a sprite's pixel rect inside its texture into UVs from 0 to 1,
 * packed as (minX, minY, maxX, maxY).
 */
using UnityEngine;
using UnityEngine.UI;


namespace Product.View {
	public static class GraphicUtil {
		/// <summary>スプライトのUv座標の取得. normalize.</summary>
		public static Vector4 GetSpriteUv(this Sprite target) {
			Rect sprRect = target.textureRect;
			Texture2D spMap = target.texture;

			// Example: a 64x32 rect at (128, 0) in a 256x256 texture gives (0.5, 0, 0.75, 0.125).
			float invW = 1.0f / spMap.width;
			float invH = 1.0f / spMap.height;

			Vector4 spriteUVs = new Vector4(
				sprRect.min.x * invW,
				sprRect.min.y * invH,
				sprRect.max.x * invW,
				sprRect.max.y * invH
				);

			return spriteUVs;
		}

		/// <summary>スプライトのUv座標の取得. normalize.</summary>
		public static Vector4 GetSpriteUv(this Image target) {
			return GetSpriteUv(target.sprite);
		}
	}

}
