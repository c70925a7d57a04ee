/*
 * Lists the stat increases from a rank-up: each ParamComponent row, in order, shows one entry of
 * RankUpParameters with its name and changed value. Rows past the parameter count are hidden, and
 * parameters past the number of rows are not shown.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// クエスト結果画面・ステータス増加部分
    /// </summary>
    public class QuestResultStatusParts : MonoBehaviour
	{
        [SerializeField]
		private ParamComponent[] paramComponents = null;

        public void Initialize(QuestResultExpInfo expInfo)
        {
            var upCount = expInfo.RankUpParameters.Count;
            for (var i = 0; i < paramComponents.Length; i++)
            {
                var component = paramComponents[i];
                var exist = (i < upCount);
                component.Root.SetActive(exist);
                if (!exist)
                {
                    continue;
                }

                // Reached only when i is below the parameter count, so this index is in range.
                var paramInfo = expInfo.RankUpParameters[i];
                component.Title.text = paramInfo.Name;
                component.ChangedValue.text = paramInfo.ChangedValue;
            }
        }

        /// <summary>
        /// Serializable so that each row's root and two labels can be assigned per row on the
        /// component.
        /// </summary>
        [Serializable]
        public struct ParamComponent
        {
            public GameObject Root;
            public BasicText Title;
            public BasicText ChangedValue;
        }
    }
}
