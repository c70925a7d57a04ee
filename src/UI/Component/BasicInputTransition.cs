/*
 * Transition whose focus and deselect hooks both do nothing.
 */
using UnityEngine;

namespace Product.UI.Component {
public class BasicInputTransition : BaseInputTransition {

	public override void OnFocus() {}
	public override void OnDeselect() {}

}
}
