/*
 * Turns a student or yokai strengthen result into display data: coin cost, status flags, the
 * resulting unit, an effect path for the success grade, stat rows and a level-up voice. The public
 * constructors build the result unit from the VO, keeping the base card's party index. They set
 * the shared fields through the private constructor and then compare base and result to fill the
 * stat rows. The default constructor builds a status with every flag except Ok and NotEnoughCoin,
 * with nothing else filled.
 */
using Product.DM;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット強化_実行結果情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitStrengthenResultInfo : IUnitStrengthenResultInfo
    {
        /// <summary>
        /// Flag set read by the boolean properties.
        /// </summary>
        private readonly StrengthenResultStatusType resultStatus;

        /// <summary>
        /// 実行結果情報クラスのデフォルトコンストラクタ
        /// </summary>
        public UnitStrengthenResultInfo()
        {
            // Enum.GetValues returns every defined value, and the loop ORs them all into
            // resultStatus.
            var allResultStatus = Enum.GetValues(typeof(StrengthenResultStatusType));
            foreach (StrengthenResultStatusType status in allResultStatus)
            {
                resultStatus |= status;
            }
            // Okとコインのみ対象外として追加
            resultStatus ^= StrengthenResultStatusType.Ok;
            // XOR flips bits, and the loop has just set Ok and NotEnoughCoin, so these two lines
            // clear them. A default instance therefore reports IsNotEnoughCoin as false, while the
            // other properties read the remaining flags.
            resultStatus ^= StrengthenResultStatusType.NotEnoughCoin;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseCard">強化前に選択されているベースカード</param>
        /// <param name="result">生徒カード強化価値オブジェクト</param>
        public UnitStrengthenResultInfo(UnitListInfo baseCard, StrengthenStudentResultVO result)
            : this(result.Status, result.Coin, result.SuccessType, new UnitListInfo(result.ResultStudentCardVO, baseCard.Index.Value))
        {
            // Needs ResultUnitInfo and the empty StatusDiff list from the chained constructor, so
            // it runs last.
            SetStatusDiff(baseCard, ResultUnitInfo);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseCard">強化前に選択されているベースカード</param>
        /// <param name="result">妖怪カード強化価値オブジェクト</param>
        public UnitStrengthenResultInfo(UnitListInfo baseCard, StrengthenYokaiResultVO result)
            : this(result.Status, result.Coin, result.SuccessType, new UnitListInfo(result.ResultYokaiCardVO, baseCard.Index.Value))
        {
            SetStatusDiff(baseCard, ResultUnitInfo);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="status">ステータス</param>
        /// <param name="coin">消費コイン</param>
        /// <param name="successType">カード強化成功状態</param>
        /// <param name="resultUnitInfo">強化結果ユニット情報</param>
        private UnitStrengthenResultInfo(StrengthenResultStatusType status, int coin, StrengthenResultSuccessType successType,
            UnitListInfo resultUnitInfo)
        {
            Coin = coin;
            resultStatus = status;
            // Only GreatSuccess and UltimateSuccess carry an effect path; any other success type
            // gets an empty string.
            switch (successType)
            {
                case StrengthenResultSuccessType.GreatSuccess:
                    StrengthenEffectPath = "anim_strengthen|GreatSuccessEffect";
                    break;
                case StrengthenResultSuccessType.UltimateSuccess:
                    StrengthenEffectPath = "anim_strengthen|UltimateSuccessEffect";
                    break;
                default:
                    StrengthenEffectPath = string.Empty;
                    break;
            }
            ResultUnitInfo = resultUnitInfo;
            // 個別に挿入
            StatusDiff = new List<UnitStrengthenStatusDiffInfo>();
        }

        /// <summary>
        /// 消費コインを取得
        /// </summary>
        public int Coin { get; private set; }
        /// <summary>
        /// 消費コインのテキストを取得
        /// </summary>
        public string CoinText { get { return string.Format(Localizer.Localize("UI_PARAM_PAY_COIN_FORMAT"), Coin); } }
        /// <summary>
        /// コインが足りない
        /// </summary>
        public bool IsNotEnoughCoin { get { return (resultStatus & StrengthenResultStatusType.NotEnoughCoin) != 0; } }
        /// <summary>
        /// 最大強化可能回数か
        /// </summary>
        public bool IsMaxStrengthenCount { get { return (resultStatus & StrengthenResultStatusType.AlreadyMaxLv) != 0; } }
        /// <summary>
        /// 最大可能回数に到達するか
        /// </summary>
        public bool IsBecomeMaxCount { get { return (resultStatus & StrengthenResultStatusType.BecomeMaxLv) != 0; } }
        /// <summary>
        /// レア度５が含まれているか
        /// </summary>
        public bool IsIncludeHighRare { get { return (resultStatus & StrengthenResultStatusType.IncludeHighRare) != 0; } }
        /// <summary>
        /// スキルレベル1以上が素材に含まれているか
        /// </summary>
        public bool IsIncludeSkillLv1Over { get { return (resultStatus & StrengthenResultStatusType.IncludeSkillLv1Over) != 0; } }
        /// <summary>
        /// 強化結果ユニット情報
        /// </summary>
        public UnitListInfo ResultUnitInfo { get; private set; }
        /// <summary>
        /// ステータス変化一覧
        /// </summary>
        public List<UnitStrengthenStatusDiffInfo> StatusDiff { get; private set; }
        /// <summary>
        /// カード強化成功時のエフェクトのパス
        /// </summary>
        public string StrengthenEffectPath { get; private set; }
        /// <summary>
        /// カード強化ボイスのパス
        /// </summary>
        public string VoicePath { get; private set; }

        /// <summary>
        /// ステータス変化情報をセットする
        /// </summary>
        /// <param name="beforeUnitInfo">ベースカード情報</param>
        /// <param name="afterUnitInfo">結果カード情報</param>
        private void SetStatusDiff(UnitListInfo beforeUnitInfo, UnitListInfo afterUnitInfo)
        {
            // A level rise takes precedence: the row shows the new level and the levels gained,
            // and no experience row is added.
            if (afterUnitInfo.Lv > beforeUnitInfo.Lv)
            {
                // レベルが上がった場合
                StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_LEVEL"),
                    afterUnitInfo.Lv, afterUnitInfo.Lv - beforeUnitInfo.Lv, false));
                // A random level-up voice is chosen only here. Without a level rise VoicePath
                // stays null, and if no voice is found it is empty.
                var voice = VoiceDM.GetVoices(afterUnitInfo.CharacterMId, VoiceType.StrengthenLevelUp).Shuffle().FirstOrDefault();
                VoicePath = voice != null ? voice.AssetPath : string.Empty;
            }
            else
            {
                // 経験値変化（レベルは上がっていない）
                var rate = Mathf.FloorToInt(afterUnitInfo.ExpRate * 100);
                // Experience is shown as a whole percent, floored. Example: ExpRate 0.25 before
                // and 0.75 after gives a rate of 75 and a gain of 50.
                var diff = Mathf.FloorToInt((afterUnitInfo.ExpRate - beforeUnitInfo.ExpRate) * 100);
                // The fourth argument is true for this row and false for the level row.
                StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_TITLE_EXPERIENCE"), rate, diff, true));
            }

            // 以下はレベルアップの有無に関わらず強化されるもの

            // 攻撃力
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_ATTACK"),
                afterUnitInfo.Offense, afterUnitInfo.Offense - beforeUnitInfo.Offense));

            // 防御力
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_DEFENSE"),
                afterUnitInfo.Defence, afterUnitInfo.Defence - beforeUnitInfo.Defence));

            // 体力は妖怪にはない
            if (beforeUnitInfo.IsYokai)
            {
                // Yokai get three rows here: level or experience, offense and defence. Students
                // get a fourth row for HP.
                return;
            }

            // HP
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_STATUS_HP"),
                afterUnitInfo.Hp, afterUnitInfo.Hp - beforeUnitInfo.Hp));


        }
    }
}
