/*
 * Sizes the error panel to the window height and shows one prebuilt text per message, hiding the
 * spare texts. Messages beyond the number of texts are not shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
	public class UnitEvolutionErrorParts : MonoBehaviour
	{
		[SerializeField]
        private BasicText[] errorMessages;

        public void Initialize(float windowHeight, List<string> messges)
        {
            var rt = transform as RectTransform;
            var size = rt.sizeDelta;
            size.y = windowHeight;
            rt.sizeDelta = size;

            var count = messges.Count;
            for (int i = 0; i < errorMessages.Length; i++)
            {
                var isActive = i < count;
                var text = errorMessages[i];
                text.gameObject.SetActive(isActive);
                if (!isActive) continue;

                text.text = messges[i];
            }
        }
    }
}
