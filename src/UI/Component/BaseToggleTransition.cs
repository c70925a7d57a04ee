/*
 * Base for toggle visuals that routes a toggle's bool to the subclass's On or Off, with at most
 * one per GameObject.
 */
using UnityEngine;

namespace Product.UI.Component
{
    [DisallowMultipleComponent]
    public abstract class BaseToggleTransition : MonoBehaviour
    {
        public virtual void OnValueChange(bool isOn)
        {
            if (isOn)
                On();
            else
                Off();
        }

        protected abstract void On();
        protected abstract void Off();
    }
}
