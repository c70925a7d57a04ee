/*
 * Abstract focus and deselect hooks that BasicInput calls on selection changes.
 */
using UnityEngine;

namespace Product.UI.Component{
public abstract class BaseInputTransition : MonoBehaviour {
	public abstract void OnFocus();
	public abstract void OnDeselect();
}
}
