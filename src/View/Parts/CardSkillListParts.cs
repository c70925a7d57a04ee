/*
 * Maps a list of skills onto a fixed set of row components, pairing them by index.
 */
using System.Collections.Generic;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class CardSkillListParts : MonoBehaviour
    {
        [SerializeField]
        CardSkillInfoParts[] skillComponents;

        /// <summary>
        /// 子オブジェクトへのカードスキル情報の初期化
        /// </summary>
        public void Initialize(List<CardSkillInfo> infoList)
        {
            for (var i = 0; i < skillComponents.Length; i++)
            {
                var c = skillComponents[i];
                // Rows past the end of the list are hidden, and list entries beyond the row count
                // are not shown. Example: with 5 rows and 3 skills, rows 0 to 2 are filled and
                // rows 3 and 4 are hidden.
                var isInfo = i < infoList.Count;
                c.gameObject.SetActive(isInfo);
                if (!isInfo)
                {
                    continue;
                }
                c.Initialize(infoList[i]);
            }
        }
    }
}
