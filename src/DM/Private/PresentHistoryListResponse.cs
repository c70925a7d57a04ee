/*
 * Holds the present_box/history_list reply as one array of PresentItem records.
 * PresentListResponse and PresentReceiveResponse use the same record type.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentHistoryListResponse : ApiResponseData
    {
        [SerializeField]
        PresentItem[] histories;
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentHistoryListResponse(PresentItem[] histories)
        {
            n = true;
            this.histories = histories;
        }
        /// <summary>
        /// histories
        /// </summary>
        public PresentItem[] Histories
        {
            get {
                // Sets to null, in place, every entry that is null or reports ThisIsNotNull false.
                // The field must not be null for Length to be read.
                for (var i = 0; i < histories.Length; i++)
                {
                    if(histories[i] == null || ! histories[i].ThisIsNotNull)
                        histories[i] = null;
                }
                return histories;
            }
            set { this.histories = value;}
        }
    }
}
