/*
 * Builds the present_box/history_list request from a page number and a limit, with authorization
 * required. The constructor and the two properties store the ints unchanged. No range check is
 * made, so zero or negative values are serialized as given.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentHistoryListRequest : ApiRequestData
    {
        /// <summary>
        /// page_no
        /// </summary>
        [SerializeField]
        private int page_no;
        /// <summary>
        /// limit
        /// </summary>
        [SerializeField]
        private int limit;
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentHistoryListRequest(int page_no, int limit)
        {
            // The arguments are page_no then limit, both int, so swapping them at a call site
            // still compiles.
            n = true;
            this.page_no = page_no;
            this.limit = limit;
        }
        /// <summary>
        /// リクエストする先のPath。
        /// </summary>
        public override string Path
        {
            get { return "present_box/history_list"; }
        }

        /// <summary>
        /// 通信する際にAuthorizationをつけるかどうか。
        /// </summary>
        public override bool IsRequireAuth
        {
            get { return true; }
        }
        /// <summary>
        /// page_no
        /// </summary>
        public int PageNo
        {
            get { return page_no;}
            set { this.page_no = value;}
        }
        /// <summary>
        /// limit
        /// </summary>
        public int Limit
        {
            // Limit is whatever count the caller picks; nothing here caps it.
            get { return limit;}
            set { this.limit = value;}
        }
    }
}
