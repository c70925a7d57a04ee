/*
 * Builds SerifVoiceVO sequences for the home screen, for dormitory visits and for typed generic
 * voices. Each public method calls a private helper that writes a SQL clause and passes it to the
 * GetList of HomeVoiceMaster, DormitoryVoiceMaster or GenericVoiceMaster. It then wraps each
 * resulting row in a SerifVoiceVO. Home and dormitory queries also keep only rows whose optional
 * start and end times enclose Clock.Now(). Their single-pick variants shuffle the rows and return
 * every row that shares the chosen key.
 */
using Product.DM.Private;
using System.Collections.Generic;

namespace Product.DM
{
    public static class VoiceDM
    {
        /// <summary>
        /// ホーム画面のボイス情報を取得
        /// </summary>
        /// <returns>該当するボイスがない場合、null を返却する</returns>
        public static IEnumerable<SerifVoiceVO> GetHomeSerifVoices(int? character1Id, int? character2Id)
        {
            // The current time is read once here and used for both bounds of the time window.
            var voiceMasterList = GetHomeSerifVoiceMaster(character1Id, character2Id, Clock.Now());
            if (voiceMasterList == null || voiceMasterList.Count == 0)
            {
                return null;
            }
            return voiceMasterList.Select(m => new SerifVoiceVO(m));
        }

        /// <summary>
        /// ホーム画面のボイス情報を取得
        /// (1つのIDの内、ランダムに選択する)
        /// </summary>
        /// <returns>該当するボイスがない場合、null を返却する</returns>
        public static IEnumerable<SerifVoiceVO> GetHomeSerifVoice(int? character1Id, int? character2Id)
        {
            var voiceMasterList = GetHomeSerifVoiceMaster(character1Id, character2Id, Clock.Now());
            if (voiceMasterList == null || voiceMasterList.Count == 0)
            {
                return null;
            }
            // The first element of the shuffled list becomes the key record.
            var keyM = voiceMasterList.Shuffle().FirstOrDefault();
            // Every row equal to the key on both character ids and Id is returned, not only the
            // key row itself.
            return voiceMasterList
                .Where(m => m.Character1MId == keyM.Character1MId && m.Character2MId == keyM.Character2MId && m.Id == keyM.Id)
                .Select(m => new SerifVoiceVO(m));
        }

        private static List<HomeVoiceMaster> GetHomeSerifVoiceMaster(int? character1Id, int? character2Id, long now)
        {
            // With neither character given there is no clause to build, so null is returned, and
            // the callers pass that null on.
            if (character1Id == null && character2Id == null)
            {
                return null;
            }
            string condition = string.Empty;
            string where = "WHERE ";
            // With two characters the clause accepts the exact pair in either column order, and
            // each character with -1 in the other column; for ids 3 and 5 it matches (3,5), (5,3),
            // (3,-1), (-1,3), (5,-1) and (-1,5).
            if (character1Id != null && character2Id != null)
            {
                condition += "(";
                condition += "(character1_m_id = {0} AND character2_m_id = {1}) OR ";
                condition += "(character1_m_id = {1} AND character2_m_id = {0}) OR ";
                condition += "(character1_m_id = {0} AND character2_m_id = -1) OR ";
                condition += "(character1_m_id = -1 AND character2_m_id = {0}) OR ";
                condition += "(character1_m_id = {1} AND character2_m_id = -1) OR ";
                condition += "(character1_m_id = -1 AND character2_m_id = {1})";
                condition += ")";
                where += string.Format(condition, character1Id.Value, character2Id.Value);
            }
            else if (character1Id != null)
            {
                // With only the first character, just the pairings with -1 in the other column
                // match, for example (3,-1) and (-1,3) for id 3.
                condition += "(";
                condition += "(character1_m_id = {0} AND character2_m_id = -1) OR ";
                condition += "(character1_m_id = -1 AND character2_m_id = {0})";
                condition += ")";
                where += string.Format(condition, character1Id);
            }
            else if (character2Id != null)
            {
                // This is the same clause as the first-character branch, built from character2Id.
                condition += "(";
                condition += "(character1_m_id = {0} AND character2_m_id = -1) OR ";
                condition += "(character1_m_id = -1 AND character2_m_id = {0})";
                condition += ")";
                where += string.Format(condition, character2Id);
            }

            // The time window is appended after the character clause: a row matches when
            // start_date_at is NULL or at most now, and end_date_at is NULL or greater than now,
            // so with now = 1000 a start of 1000 is included and an end of 1000 is excluded.
            condition = "AND (";
            condition += "(start_date_at IS NULL OR start_date_at <= {0})";
            condition += "AND (end_date_at IS NULL OR {0} < end_date_at)";
            condition += ")";
            where += string.Format(condition, now);
            return HomeVoiceMaster.GetList(where);
        }

        /// <summary>
        /// 寮内に訪れた際のボイス情報を取得
        /// </summary>
        /// <returns>該当するボイスがない場合、null を返却する</returns>
        public static IEnumerable<SerifVoiceVO> GetEnterDormitorySerifVoices(int visitCharacterId, bool isAbsenceVisitCharacter, bool isAbsenceNonVisitCharacter)
        {
            var voiceMasterList = GetDormitorySerifVoiceMaster(visitCharacterId, isAbsenceVisitCharacter, isAbsenceNonVisitCharacter, Clock.Now());
            if (voiceMasterList == null || voiceMasterList.Count == 0)
            {
                return null;
            }
            return voiceMasterList.Select(m => new SerifVoiceVO(m));
        }

        /// <summary>
        /// 寮内に訪れた際のボイス情報を取得
        /// (1つのIDの内、ランダムに選択する)
        /// </summary>
        /// <returns>該当するボイスがない場合、null を返却する</returns>
        public static IEnumerable<SerifVoiceVO> GetEnterDormitorySerifVoice(int visitCharacterId, bool isAbsenceVisitCharacter, bool isAbsenceNonVisitCharacter)
        {
            var voiceMasterList = GetDormitorySerifVoiceMaster(visitCharacterId, isAbsenceVisitCharacter, isAbsenceNonVisitCharacter, Clock.Now());
            if (voiceMasterList == null || voiceMasterList.Count == 0)
            {
                return null;
            }
            // One Id is taken from the shuffled ids and every row with that Id is returned, and
            // the Where keeps the order_num order of the query.
            var id = voiceMasterList.Shuffle(m => m.Id).FirstOrDefault();
            return voiceMasterList
                .Where(m => m.Id == id)
                .Select(m => new SerifVoiceVO(m));
        }

        private static List<DormitoryVoiceMaster> GetDormitorySerifVoiceMaster(int visitCharacterId, bool isAbsenceVisitCharacter, bool isAbsenceNonVisitCharacter, long now)
        {
            // The two absence flags are written as 1 or 0 to compare with integer columns, the
            // same half-open time window as the home query applies, and ORDER BY order_num fixes
            // the order of the returned rows.
            string condition = string.Format(@"WHERE visit_character_m_id = {0} 
                    AND absence_visit_character = {1}
                    AND absence_non_visit_character = {2}
                    AND (
                        (start_date_at IS NULL OR start_date_at <= {3}) 
                        AND (end_date_at IS NULL OR {3} < end_date_at)
                    )
                    ORDER BY order_num ASC", visitCharacterId, isAbsenceVisitCharacter ? 1 : 0, isAbsenceNonVisitCharacter ? 1 : 0, now);
            return DormitoryVoiceMaster.GetList(condition);
        }


        public static IEnumerable<SerifVoiceVO> GetVoice(VoiceType voiceType)
        {
            // Passing null for the character makes the query filter on voice_type alone, across
            // all characters.
            return GetGenericVoiceMaster(null, voiceType).Select(m => new SerifVoiceVO(m));
        }

        public static IEnumerable<SerifVoiceVO> GetVoices(VoiceType voiceType)
        {
            return GetGenericVoiceMaster(null, voiceType).Select(m => new SerifVoiceVO(m));
        }

        public static IEnumerable<SerifVoiceVO> GetVoices(int characterId, VoiceType voiceType)
        {
            return GetGenericVoiceMaster(characterId, voiceType).Select(m => new SerifVoiceVO(m));
        }


        public static SerifVoiceVO GetVoice(int characterId, VoiceType voiceType)
        {
            // Rows for this character and type are mapped to SerifVoiceVO through Shuffle, and
            // only the first is returned, so at most one voice comes back.
            return GetGenericVoiceMaster(characterId, voiceType).Shuffle(m => new SerifVoiceVO(m)).FirstOrDefault();
        }

        private static List<GenericVoiceMaster> GetGenericVoiceMaster(int? characterId, VoiceType voiceType)
        {
            string condition = string.Empty;
            // A given character narrows the query to that character and type, and otherwise only
            // voice_type is matched; the enum is written as its integer value.
            if (characterId != null)
            {
                condition = string.Format("WHERE character_m_id = {0} AND voice_type = {1}", characterId.Value, (int) voiceType);
                return GenericVoiceMaster.GetList(condition);
            }
            condition = string.Format("WHERE voice_type = {0}", (int) voiceType);
            return GenericVoiceMaster.GetList(condition);
        }
    }
}
