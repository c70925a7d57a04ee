/*
 * Builds the present_box/receive request from an array of long present ids, with authorization
 * required. The array is stored by reference in both the constructor and ReceivePresentIds. There
 * is no check for null, empty or duplicate ids.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentReceiveRequest : ApiRequestData
    {
        /// <summary>
        /// receive_present_ids
        /// </summary>
        [SerializeField]
        private long[] receive_present_ids;
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentReceiveRequest(long[] receive_present_ids)
        {
            n = true;
            // The ids are longs, matching the type of PresentItem's id.
            this.receive_present_ids = receive_present_ids;
        }
        /// <summary>
        /// リクエストする先のPath。
        /// </summary>
        public override string Path
        {
            get { return "present_box/receive"; }
        }

        /// <summary>
        /// 通信する際にAuthorizationをつけるかどうか。
        /// </summary>
        public override bool IsRequireAuth
        {
            get { return true; }
        }
        /// <summary>
        /// receive_present_ids
        /// </summary>
        public long[] ReceivePresentIds
        {
            get { return receive_present_ids;}
            set { this.receive_present_ids = value;}
        }
    }
}
