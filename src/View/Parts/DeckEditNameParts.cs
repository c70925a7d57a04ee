/*
 * Holds the deck name in an input field: Initialize writes the starting name, and DeckName reads
 * whatever text the field holds now, including user edits.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class DeckEditNameParts : MonoBehaviour
    {
        [SerializeField]
        private BasicInput inputField;

        public string DeckName
        {
            get
            {
                return inputField.text;
            }
        }

        public void Initialize(string deckName)
        {
            inputField.text = deckName;
        }
    }
}
