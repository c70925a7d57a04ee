/*
 * Builds the present_box/present_list request, which has no fields of its own. It supplies only
 * the endpoint path and the authorization requirement, and the constructor only sets n.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentListRequest : ApiRequestData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentListRequest()
        {
            n = true;
        }
        /// <summary>
        /// リクエストする先のPath。
        /// </summary>
        public override string Path
        {
            get { return "present_box/present_list"; }
        }

        /// <summary>
        /// 通信する際にAuthorizationをつけるかどうか。
        /// </summary>
        public override bool IsRequireAuth
        {
            get { return true; }
        }
    }
}
