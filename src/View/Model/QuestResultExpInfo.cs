/*
 * Gathers what the result screen shows about experience, reading a BattleResultVO once in the
 * constructor. The before/after user status pair gives ranks, gauge ratios and rank-up rows. The
 * student and yokai change pairs become per-card infos: students keep their slot positions with
 * nulls, while yokais drop empty entries. Story unlock flags, max-intimacy texts and the voice
 * path are copied through. IsReleaseGroup is true only when the rank crosses the group opening
 * rank; for example, with an open rank of 10, going from 9 to 11 counts but going from 10 to 11
 * does not.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面・獲得EXPの情報
    /// ユーザーランクの変化、ボーナス、参加した生徒・妖怪のEXP、ランクアップ後に出す通知
    /// </summary>
    public class QuestResultExpInfo : IQuestResultInfo
    {
        /// <summary>
        /// ランクアップで変わったパラメータ一行分
        /// </summary>
        public class RankUpParameter
        {
            /// <summary>
            /// The display text is built once; for example, before 30 and after 35 give "30 → 35".
            /// </summary>
            public RankUpParameter(string name, int before, int after)
            {
                Name = name;
                ChangedValue = string.Format("{0} → {1}", before, after);
            }

            /// <summary>パラメータ名</summary>
            public string Name { get; private set; }

            /// <summary>変化（前 → 後）</summary>
            public string ChangedValue { get; private set; }
        }

        /// <summary>
        /// クリア時のリザルトから作る
        /// </summary>
        /// <param name="result">クエストクリア時のリザルト</param>
        /// <param name="rankUpVoicePath">ランクアップ時に流すボイス</param>
        public QuestResultExpInfo(BattleResultVO result, string rankUpVoicePath)
        {
            // A is the status before battle and B the status after, as used throughout this
            // constructor.
            var before = result.ChangedUserStatus.A;
            var after = result.ChangedUserStatus.B;

            BeforeRank = before.Lv;
            AfterRank = after.Lv;
            GainedExp = result.GainedExp.ToString();
            // UserStatusVO gives NextExp 0 at the maximum rank (no next rank row).
            IsBeforeMaxRank = before.NextExp <= 0;
            IsAfterMaxRank = after.NextExp <= 0;
            // For example, Exp 150 of NextExp 600 gives 0.25. At max rank the gauge is shown full
            // at 1 rather than dividing by a zero NextExp.
            BeforeExpRate = IsBeforeMaxRank ? 1f : (float)before.Exp / (float)before.NextExp;
            AfterExpRate = IsAfterMaxRank ? 1f : (float)after.Exp / (float)after.NextExp;
            // At max rank nothing is left to earn, so the value is 0. Otherwise, for example, 600
            // minus 150 leaves 450.
            ExpToNextRank = IsAfterMaxRank ? 0 : after.NextExp - after.Exp;

            // The list is always created, and stays empty when no bonus applies.
            BonusList = new List<string>();
            // Only rates above 100 add the guild bonus line; exactly 100 adds nothing. The rate
            // goes into the localized format as it is.
            if (100 < result.GuildBonusRate)
            {
                BonusList.Add(string.Format(Localizer.Localize("UI_TITLE_GUILD_BONUS_FORMAT"), result.GuildBonusRate));
            }

            // One entry per student deck slot; an empty slot stays null so later slots keep their
            // positions.
            Students = result.ChangedStudents
                .Select(c => c == null || c.A == null || c.B == null ? null : new QuestResultStudentInfo(c.A, c.B))
                .ToList();
            // Empty helper slots are left out: the yokai parts take only real cards.
            Yokais = result.ChangedYokais
                .Where(c => c != null && c.A != null && c.B != null)
                .Select(c => new QuestResultYokaiInfo(c.A, c.B))
                .ToList();

            // The list is always created. Rows are added only when the rank changed, and then only
            // for parameters whose value differs, with stamina before cost. Equal ranks leave it
            // empty even if the values differ.
            RankUpParameters = new List<RankUpParameter>();
            if (BeforeRank != AfterRank)
            {
                if (before.MaxStamina != after.MaxStamina)
                {
                    RankUpParameters.Add(new RankUpParameter(Localizer.Localize("UI_PARAM_STAMINA"), before.MaxStamina, after.MaxStamina));
                }
                if (before.Cost != after.Cost)
                {
                    RankUpParameters.Add(new RankUpParameter(Localizer.Localize("UI_PARAM_COST"), before.Cost, after.Cost));
                }
            }

            // These are copied as they are. OpenNewCharacterStoryTexts and
            // ExistMaxIntimacyStudentTexts may be null; IsExistMaxIntimacyStudent treats null and
            // empty the same way.
            OpenNewMainStory = result.OpenNewMainStory;
            OpenNewCharacterStory = result.OpenNewCharacterStory;
            OpenNewCharacterStoryTexts = result.OpenNewCharacterStoryTexts;
            ExistMaxIntimacyStudentTexts = result.ExistMaxIntimacyStudentTexts;
            // The group (guild) opens on reaching its rank in this battle.
            IsReleaseGroup = BeforeRank < GuildDM.OpenRank && GuildDM.OpenRank <= AfterRank;
            // The voice path comes from the caller and is only stored here.
            RankUpVoicePath = rankUpVoicePath;
        }

        /// <summary>戦闘前のランク</summary>
        public int BeforeRank { get; private set; }

        /// <summary>戦闘後のランク</summary>
        public int AfterRank { get; private set; }

        /// <summary>獲得EXPのテキスト</summary>
        public string GainedExp { get; private set; }

        /// <summary>戦闘前に最大ランクだったか</summary>
        public bool IsBeforeMaxRank { get; private set; }

        /// <summary>戦闘後に最大ランクか</summary>
        public bool IsAfterMaxRank { get; private set; }

        /// <summary>戦闘前のランク内での経験値の割合（0～1）</summary>
        public float BeforeExpRate { get; private set; }

        /// <summary>戦闘後のランク内での経験値の割合（0～1）</summary>
        public float AfterExpRate { get; private set; }

        /// <summary>戦闘後、次のランクまでに必要な経験値</summary>
        public int ExpToNextRank { get; private set; }

        /// <summary>ボーナスのテキスト一覧</summary>
        public List<string> BonusList { get; private set; }

        /// <summary>生徒（デッキの枠順、空き枠はnull）</summary>
        public List<QuestResultStudentInfo> Students { get; private set; }

        /// <summary>妖怪</summary>
        public List<QuestResultYokaiInfo> Yokais { get; private set; }

        /// <summary>ランクアップで変わったパラメータ</summary>
        public List<RankUpParameter> RankUpParameters { get; private set; }

        /// <summary>メインストーリーが開放されたか</summary>
        public bool OpenNewMainStory { get; private set; }

        /// <summary>キャラクターストーリーが開放されたか</summary>
        public bool OpenNewCharacterStory { get; private set; }

        /// <summary>開放したキャラクターストーリーのテキスト</summary>
        public string[] OpenNewCharacterStoryTexts { get; private set; }

        /// <summary>親愛度が最大になった生徒がいるか</summary>
        public bool IsExistMaxIntimacyStudent { get { return ExistMaxIntimacyStudentTexts != null && 0 < ExistMaxIntimacyStudentTexts.Length; } }

        /// <summary>親愛度が最大になった生徒のテキスト</summary>
        public string[] ExistMaxIntimacyStudentTexts { get; private set; }

        /// <summary>グループ（ギルド）が開放されたか</summary>
        public bool IsReleaseGroup { get; private set; }

        /// <summary>ランクアップボイスのアセットパス</summary>
        public string RankUpVoicePath { get; private set; }
    }
}
