/*
 * A transparent Graphic whose only job is to catch UI raycasts. Awake clears its colour and
 * applies raycastEnable, and IsRaycastEnable keeps that flag and raycastTarget matching.
 */
namespace Product.UI.Component
{
    using UnityEngine;
    using UnityEngine.UI;

    public class RaycastArea : MaskableGraphic
    {
        [SerializeField]
        private bool raycastEnable = true;

        public bool IsRaycastEnable
        {
            get
            {
                return this.raycastEnable;
            }

            set
            {
                if (this.raycastEnable == value) return;
                this.raycastEnable = value;
                this.raycastTarget = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            this.raycastTarget = this.raycastEnable;
            this.color = Color.clear;
        }
    }
}
