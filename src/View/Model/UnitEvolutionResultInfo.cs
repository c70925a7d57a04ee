/*
 * Turns a student or yokai evolution result, real or dry run, into display data: cost, status
 * flags, the resulting unit, stat rows, skills gained and a random evolution voice. The public
 * constructors build the result unit from the VO and carry over the base card's party index. They
 * then chain into the private constructor for the shared fields, and finally fill the stat rows
 * and added skills by comparing base and result. The default constructor gives an Ok status with
 * nothing else filled.
 */
using Product.DM;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット進化_実行結果情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitEvolutionResultInfo : IUnitStrengthenResultInfo
    {
        /// <summary>
        /// Bit flags from the evolution VO; each boolean property tests one flag.
        /// </summary>
        private readonly EvolutionStatusType resultStatus;

        /// <summary>
        /// 実行結果情報クラスのデフォルトコンストラクタ
        /// </summary>
        public UnitEvolutionResultInfo()
        {
            // Only the status is set: Coin is 0, and ResultUnitInfo, StatusDiff, AddedSkills and
            // VoicePath stay null.
            resultStatus = EvolutionStatusType.Ok;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseCard">進化前に選択されているベースカード</param>
        /// <param name="vo">生徒カード進化価値オブジェクト</param>
        /// /// <param name="isDryrun">ドライランで作成されるかどうか</param>
        public UnitEvolutionResultInfo(UnitListInfo baseCard, EvolutionStudentResultVO vo, bool isDryrun)
            : this(baseCard, vo.Status, vo.Coin, new UnitListInfo(vo.ResultStudentCardVO, baseCard.Index.Value))
        {
            // Runs after the chained constructor because it needs ResultUnitInfo and the empty
            // lists created there.
            SetStatusDiff(baseCard, ResultUnitInfo, isDryrun);
            SetAddedSkills(baseCard, ResultUnitInfo);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseCard">進化前に選択されているベースカード</param>
        /// <param name="vo">妖怪カード進化価値オブジェクト</param>
        /// /// <param name="isDryrun">ドライランで作成されるかどうか</param>
        public UnitEvolutionResultInfo(UnitListInfo baseCard, EvolutionYokaiResultVO vo, bool isDryrun)
            : this(baseCard, vo.Status, vo.Coin, new UnitListInfo(vo.ResultYokaiCardVO, baseCard.Index.Value))
        {
            SetStatusDiff(baseCard, ResultUnitInfo, isDryrun);
            SetAddedSkills(baseCard, ResultUnitInfo);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseCard">進化前に選択されているベースカード</param>
        /// <param name="status">ステータス</param>
        /// <param name="coin">消費コイン</param>
        /// <param name="resultUnitInfo">進化結果ユニット情報</param>
        private UnitEvolutionResultInfo(UnitListInfo baseCard, EvolutionStatusType status, int coin, UnitListInfo resultUnitInfo)
        {
            resultStatus = status;
            Coin = coin;
            ResultUnitInfo = resultUnitInfo;
            // Status is a flag set, so the level message is built whenever NotEnoughLv is among
            // the flags, filled with the base rarity and that rarity's max level; otherwise it
            // stays null.
            if ((status & EvolutionStatusType.NotEnoughLv) != 0)
            {
                NotEnoughLvMessage = string.Format(Localizer.Localize("UI_DES_NOT_ENOUGH_AWAKENING_LEVEL_ERROR"),
                    baseCard.Rarity, CardDM.GetRareMaxLv(baseCard.Rarity));
            }
            // The lists start empty here; only the public constructors fill them.
            StatusDiff = new List<UnitStrengthenStatusDiffInfo>();
            AddedSkills = new List<CardSkillInfo>();
            // Picks one random evolution voice for the result character; if none is found, the
            // path is empty.
            var voice = VoiceDM.GetVoices(resultUnitInfo.CharacterMId, VoiceType.Evolution).Shuffle().FirstOrDefault();
            VoicePath = voice != null ? voice.AssetPath : string.Empty;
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
        /// 進化可能か
        /// </summary>
        public bool IsValidEvolution { get { return (resultStatus & EvolutionStatusType.Ok) != 0; } }
        /// <summary>
        /// コインが足りない
        /// </summary>
        public bool IsNotEnoughCoin { get { return (resultStatus & EvolutionStatusType.NotEnoughCoin) != 0; } }
        /// <summary>
        /// 最大強化可能回数に到達するか
        /// </summary>
        public bool IsBecomeMaxCount
        {
            // Fixed at true regardless of the status flags.
            get
            {
                // 進化は最大強化は確定
                return true;
            }
        }
        /// <summary>
        /// 最大強化可能回数か
        /// </summary>
        public bool IsMaxStrengthenCount { get { return (resultStatus & EvolutionStatusType.AlreadyEvolution) != 0; } }
        /// <summary>
        /// レアリティごとの最大レベルに達していないメッセージ
        /// </summary>
        public string NotEnoughLvMessage { get; private set; }
        /// <summary>
        /// 進化結果ユニット情報
        /// </summary>
        public UnitListInfo ResultUnitInfo { get; private set; }
        /// <summary>
        /// ステータス変化一覧
        /// </summary>
        public List<UnitStrengthenStatusDiffInfo> StatusDiff { get; private set; }
        /// <summary>
        /// 追加されるスキル一覧
        /// </summary>
        public List<CardSkillInfo> AddedSkills { get; private set; }
        /// <summary>
        /// ボイスのパス
        /// </summary>
        public string VoicePath { get; private set; }

        /// <summary>
        /// ステータス変化情報をセットする
        /// </summary>
        /// <param name="beforeUnitInfo">ベースカード情報</param>
        /// <param name="afterUnitInfo">結果カード情報</param>
        /// /// <param name="isDryrun">ドライランで作成されるかどうか</param>
        private void SetStatusDiff(UnitListInfo beforeUnitInfo, UnitListInfo afterUnitInfo, bool isDryrun)
        {
            // Dry-run rows show the base card's value beside the result's value; real rows show
            // the result's value beside the gain. Example with offense 100 before and 150 after: a
            // dry run gives (100, 150), a real run gives (150, 50).
            var base1 = isDryrun ? beforeUnitInfo : afterUnitInfo;
            // 妖怪には親密度が存在しない
            if (!beforeUnitInfo.IsYokai)
            {
                var intimacyValue = base1.Intimacy;
                var intimacyDiff = afterUnitInfo.Intimacy;
                if (!isDryrun)
                {
                    intimacyDiff -= beforeUnitInfo.Intimacy;
                }
                StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_TITLE_TRUST_UPPER_LIMIT"), intimacyValue, intimacyDiff));
            }

            // 最大レベル
            var maxLvDiff = afterUnitInfo.MaxLv;
            if (!isDryrun)
            {
                maxLvDiff -= beforeUnitInfo.MaxLv;
            }
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_TITLE_LEVEL_UPPER_LIMIT"), base1.MaxLv, maxLvDiff));

            // レベルは進化で１に強制
            var lvValue = afterUnitInfo.Lv;
            if (!isDryrun)
            {
                // In a real run the second value is the result level minus 1 rather than a
                // difference from the base level; a result at level 1 gives 0.
                lvValue--;
            }
            // Unlike the other rows, this one also passes false and whether the result level
            // exceeds 1 as extra arguments.
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_LEVEL"), base1.Lv, lvValue, false, afterUnitInfo.Lv > 1));

            // 攻撃力
            var offenseValue = afterUnitInfo.Offense;
            if (!isDryrun)
            {
                offenseValue -= beforeUnitInfo.Offense;
            }
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_ATTACK"), base1.Offense, offenseValue));

            // 防御力
            var defenceValue = afterUnitInfo.Defence;
            if (!isDryrun)
            {
                defenceValue -= beforeUnitInfo.Defence;
            }
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_DEFENSE"), base1.Defence, defenceValue));

            // 体力は妖怪にはない
            if (beforeUnitInfo.IsYokai)
            {
                // Yokai stop here with four rows: max level, level, offense and defence. Students
                // also get intimacy first and HP last, six rows in all.
                return;
            }

            // HP
            var hpValue = afterUnitInfo.Hp;
            if (!isDryrun)
            {
                hpValue -= beforeUnitInfo.Hp;
            }
            StatusDiff.Add(new UnitStrengthenStatusDiffInfo(Localizer.Localize("UI_PARAM_STATUS_HP"), base1.Hp, hpValue));
        }

        /// <summary>
        /// スキル増減情報をセットする
        /// </summary>
        /// <param name="beforeUnitInfo">ベースカード情報</param>
        /// <param name="afterUnitInfo">結果カード情報</param>
        private void SetAddedSkills(UnitListInfo beforeUnitInfo, UnitListInfo afterUnitInfo)
        {
            // A result skill counts as added unless the base has a skill with the same Id and the
            // same IsQuestSkill; a matching Id with a different IsQuestSkill still counts. The
            // added list follows the result's skill order.
            afterUnitInfo.Skills.ForEach(afterSkill =>
            {
                // 進化前にあったスキルなら追加対象に含めない
                if (beforeUnitInfo.Skills.Any(beforeSkill =>
                {
                    return beforeSkill.IsQuestSkill == afterSkill.IsQuestSkill &&
                        beforeSkill.Id == afterSkill.Id;
                }))
                {
                    return;
                }
                // 対象に含める
                AddedSkills.Add(afterSkill);
            });
        }
    }
}
