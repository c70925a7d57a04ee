/*
 * Shows a character as two UI images, a body pose and a face, each placed by per-character
 * offsets, with a GraphicColorGroup for tinting. Create loads the prefab under a cache key and
 * attaches it at a local position. Show fills both images from a CharacterPoseInfo and sizes the
 * root to the pose sprite. Clear resets images, offsets, sizes, materials and the group colour,
 * and Show falls back to it on null. Width and RealHeight read the current layout, so they only
 * mean something after Show.
 */
using Product.UI.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	キャラポーズ表示
	/// [Summary]		トレーナーと種の色味合わせたいねパーツ作ろか！
	/// [CreateDate]	2017/06/09
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	[RequireComponent(typeof(GraphicColorGroup))]
	public class CharacterPoseParts : MonoBehaviour
	{
		[SerializeField]
		private RectTransform rectTransform;

		[SerializeField]
		private GraphicColorGroup colorGroup;
		[SerializeField]
		private Image poseImage;
		[SerializeField]
		private Image faceImage;

		#region Properties

		public GraphicColorGroup ColorGroup
		{
			get
			{
				return this.colorGroup;
			}
		}

		/// <summary>
		/// キャラの事を確実に直で取ってくる
		/// 相対的な横幅を取るときに使う
		/// </summary>
		public float Width
		{
			get
			{
				return this.poseImage.preferredWidth;
			}
		}

		/// <summary>
		/// キャラの事を確実に直で取ってくる
		/// ポーズ画像の位置から顔画像の上端までをキャラの高さとする
		/// </summary>
		public float RealHeight
		{
			get
			{
				// Example: a face 120 high positioned at y 300, over a pose anchored at y 20,
				// gives 60 + 300 - 20 = 340. With the face pivot centred, that is the span from
				// the pose position to the face's top edge.
				return this.faceImage.preferredHeight * 0.5f + this.faceImage.transform.localPosition.y - this.poseImage.rectTransform.anchoredPosition.y;
			}
		}

		/// <summary>
		/// 大きさを確認したいのでプロパティ化
		/// </summary>
		protected RectTransform PoseImageTransform
		{
			get
			{
				return this.poseImage.rectTransform;
			}
		}

		/// <summary>
		/// 大きさを確認したいのでプロパティ化
		/// </summary>
		protected RectTransform FaceImageTransform
		{
			get
			{
				return this.faceImage.rectTransform;
			}
		}
		#endregion

		/// <summary>
		/// 指定した画面階層の下にCharacterPosePartsを生成する
		/// </summary>
		/// <param name="root"></param>
		/// <param name="cacheKey"></param>
		/// <param name="pos"></param>
		/// <returns></returns>
		public static CharacterPoseParts Create(ScreenRoot root, ResourceCacheKey cacheKey, Vector3 pos)
		{
			// Resolves the screen layer's RectTransform and delegates to the parent overload.
			return CharacterPoseParts.Create(ScreenManager.GetParent(root), cacheKey, pos);
		}

		/// <summary>
		/// 指定した親の下にCharacterPosePartsを生成する
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="cacheKey"></param>
		/// <param name="pos"></param>
		/// <returns></returns>
		public static CharacterPoseParts Create(RectTransform parent, ResourceCacheKey cacheKey, Vector3 pos)
		{
			var target = ResourceManager.GetSync<GameObject>("Common/CharacterPoseParts", cacheKey);
			// SetParent with one argument keeps the world transform. Scale, rotation and position
			// are therefore reset afterwards in the new parent's local space.
			target.transform.SetParent(parent);
			target.transform.localScale = Vector3.one;
			target.transform.localRotation = Quaternion.identity;
			target.transform.localPosition = pos;
			return target.GetComponent<CharacterPoseParts>();
		}

		/// <summary>
		/// CharacterPoseInfo情報を使用して画像セットしながら情報更新する
		/// </summary>
		public void Show(CharacterPoseInfo info)
		{
			if (info == null)
			{
				this.Clear();
				return;
			}
			this.poseImage.sprite = info.PoseTex;
			this.poseImage.color = Color.white;
			// SetNativeSize sizes each image to its sprite before the offset is applied. PoseTex
			// must be non-null, because its rect is read below to size the root.
			this.poseImage.SetNativeSize();
			this.poseImage.transform.localPosition = info.PoseOffset;
			this.faceImage.sprite = info.FaceTex;
			this.faceImage.color = Color.white;
			this.faceImage.SetNativeSize();
			this.faceImage.transform.localPosition = info.FaceOffset;
			this.rectTransform.sizeDelta = this.poseImage.sprite.rect.size;
		}

		/// <summary>
		/// マテリアルのセット
		/// </summary>
		/// <param name="material"></param>
		public void SetMaterial(Material material)
		{
			this.faceImage.material = material;
			this.poseImage.material = material;
		}

		/// <summary>
		/// クリアも使われそうなので見つけやすくするためにメソッド化
		/// </summary>
		public void Clear()
		{
			// Images are made transparent and zero-sized rather than deactivated, so the objects
			// stay active but show nothing.
			this.colorGroup.EffectColor = Color.white;
			this.poseImage.sprite = null;
			this.poseImage.color = Color.clear;
			this.poseImage.transform.localPosition = Vector3.zero;
			this.poseImage.rectTransform.sizeDelta = Vector3.zero;
			this.faceImage.sprite = null;
			this.faceImage.color = Color.clear;
			this.faceImage.transform.localPosition = Vector3.zero;
			this.faceImage.rectTransform.sizeDelta = Vector3.zero;
			this.rectTransform.sizeDelta = Vector2.zero;
			this.faceImage.material = null;
			this.poseImage.material = null;
		}
	}
}
