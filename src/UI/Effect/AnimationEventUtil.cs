/*
 * Turns a comma-separated animation event string into an event info object, choosing the type from
 * the first field. Only the se type is recognised, and anything else throws.
 */
using System;

namespace Product.UI.Effect
{
    /// <summary>
    /// Animationイベントのパラメータ解析を行うクラス
    /// </summary>
    public static class AnimationEventUtil
    {
        private const string SeEventType = "se";

        /// <summary>
        /// パラメータ解析
        /// </summary>
        /// <param name="param">アニメーションのパラメータ</param>
        /// <returns>解析したイベント情報</returns>
        public static IAnimationEventInfo ParseParameter(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                throw new Exception("AnimationParameter is Null !! Check your animations.");
            }

            // Example: "se,a/b" splits into ["se", "a/b"]. The whole array goes to SeEventInfo,
            // which reads the second field.
            var paramList = param.Split(',');

            switch (paramList[0])
            {
            case SeEventType:
                return new SeEventInfo(paramList);
            default:
                throw new Exception("Invalid EventType !! Check your animations. " +
                    "[Setting type::" + paramList[0] + "]");
            }
        }
    }
}
