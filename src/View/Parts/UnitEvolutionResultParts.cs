/*
 * Extends the strengthen result view for evolution. Initialize shows rarity marks up to the result
 * rarity, fills the status diffs, and sets the status area height to 210 when IsYokai and 280
 * otherwise.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	public class UnitEvolutionResultParts : UnitStrengthenResultParts
	{
        [SerializeField]
        private GameObject[] rarities;

        public void Initialize(UnitEvolutionResultInfo info)
        {
            for (int i = 0; i < rarities.Length; i++)
            {
                rarities[i].SetActive(i < info.ResultUnitInfo.Rarity);
            }
            SetDiffParams(info.StatusDiff);
            SetStatusAreaHeight(info.ResultUnitInfo.IsYokai ? 210 : 280);
        }
        
    }
}
