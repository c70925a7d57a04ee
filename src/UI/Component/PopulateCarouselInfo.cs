/*
 * Carousel entry tied to a CanvasGroup and its RectTransform, holding an index, a loop index and
 * local bounds.
 */
using UnityEngine;

namespace Product.UI.Component {
public class PopulateCarouselInfo : CarouselInfo {
	public PopulateCarouselInfo(int index, int loopIndex, CanvasGroup target) {
		Index = index;
		LoopIndex = loopIndex;
		Group = target;
		Target = target.GetComponent<RectTransform>();
		// Bounds are centred on the local position with the rect size, e.g. position (100, 0) and
		// size (200, 50) give extents (100, 25).
		Bounds = new Bounds(Target.localPosition, Target.rect.size);
	}

	public PopulateCarouselInfo(VerificationCarouselInfo info, CanvasGroup target) {
		Index = info.Index;
		LoopIndex = info.LoopIndex;
		Group = target;
		Target = target.GetComponent<RectTransform>();
		// Bounds are copied from the verification info rather than measured; UpdateBounds measures
		// them again from the transform.
		Bounds = info.Bounds;
	}

	public int Index { get; private set; }

	public int LoopIndex { get; private set; }

	public RectTransform Target { get; private set; }

	public CanvasGroup Group { get; private set; }

	public void UpdateIndex(int index) {
		Index = index;
	}

	public void UpdateBounds() {
		Bounds = new Bounds(Target.localPosition, Target.rect.size);
	}

}
}
