-- data/master.sql: the game's master data, as plain SQLite SQL.
--
-- The client (src/) reads its master data from an SQLCipher database through
-- Product.DM.Private.SqliteDB: every *Master class in src/DM/Private, plus Localizer
-- (m_dictionary), AppParameter (m_parameter), NgWordDM (m_ng_word) and SqliteDB.GetVersion
-- (m_version). The game server stand-in (stubs/GameServer) builds the database file from this
-- file at start, keyed with AppConst.SqlcipherKey, serves it as AppConfig.DbApiFileName
-- ("client_master.db") and answers MasterVersion with the m_version row.
--
-- Schema: one table for every table src/ queries, with the columns the code reads
-- (result["col"]), in the order of each class's constructor. INTEGER where the code unboxes
-- (long), TEXT where it casts (string); SqliteDB.ExecuteQuery hands INTEGER back as long, REAL as
-- double, TEXT as string, BLOB as byte[], NULL as null. A column is left NULL in the rows only
-- where its reader checks for null. The primary key of a table is the set of columns its
-- class's Get(...) looks a row up by. "index" and "order" are SQL keywords and are quoted.
--
-- Rows: a small consistent set for the way in (Opening -> Title -> account -> Loading -> Home):
-- the version, every parameter AppParameter reads, the interface texts of that path, the Android
-- asset bundles, the characters with their poses and voices, the starter cards, the home
-- background, levels, the tutorial story and quest the parameters point at, missions, a login
-- bonus, the gem shop. Ids referenced from one table exist in the other. Tables no step of the way
-- in reads are created empty.
--
-- Texts: a text column that the code passes to Localizer holds an m_dictionary key. Localizer
-- reads the "ja" column; this stand-in data holds English in both "ja" and "en". Where no
-- dictionary row exists (character profile fields) the column holds the text itself, which
-- Localizer returns unchanged.
--
-- Times: *_at / *_date_at columns are Unix seconds (UTC); the open windows used here run from
-- 2020-01-01 (1577836800) to 2038-01-01 (2145916800), whose time left the client counts in int seconds.
--
-- Asset bundles (m_asset_bundle): platform 2 is Platform.Android. A resource path
-- "bundle|asset" is loaded from the bundle named "bundle"; a path with no row falls back to
-- Resources. The client downloads AppConfig.StaticUrl + path and accepts the file only if the
-- SHA-1 (lower-case hex) of its bytes equals hash; the files are stand-in placeholders whose
-- content is the UTF-8 bytes of the bundle name, so hash = SHA-1(name), but for a bundle of data
-- assets or placeholder art, whose file is data/bundles/<name> (splitinfo: the card icon and
-- thumbnail bundles' split settings, one entry a card; anim_strengthen: the evolution effect's
-- placeholder prefab, the children the client looks up) and hash its SHA-1.

BEGIN TRANSACTION;

-- m_asset_bundle: read by AssetBundleMaster
CREATE TABLE m_asset_bundle (
    name TEXT,
    platform INTEGER,
    path TEXT,
    hash TEXT,
    is_encrypted INTEGER,
    PRIMARY KEY (name, platform)
);
INSERT INTO m_asset_bundle (name, platform, path, hash, is_encrypted) VALUES
    ('font', 2, 'android/font', '4642576d8432b870f7e95688217d211d2da42556', 0),
    ('common_sound', 2, 'android/common_sound', '13bd4a286a15c938dd3fa5eb1f8ce35752a30a52', 0),
    ('ui_common', 2, 'android/ui_common', '51a52f51e40e7986669e1dc15e6f150286886a10', 0),
    ('bg_opening', 2, 'android/bg_opening', 'ec731e234a99b1c98aa043b70e811fbe523d6c89', 0),
    ('ui_menu', 2, 'android/ui_menu', '83e1b694353b6493c008b4429a0ef4de17d3c749', 0),
    ('ui_title', 2, 'android/ui_title', '4df5e014bd3f38033eb4178782f4894a544c3cbd', 0),
    ('anim_loading', 2, 'android/anim_loading', '73ae2e1fffd538a7af31850e9e46a9c3b0f0205f', 0),
    ('anim_tap_effect', 2, 'android/anim_tap_effect', '77846d69582c8eb714195bb1838e1bad3364c458', 0),
    ('bg001', 2, 'android/bg001', 'af3cef429b7d41f7adc127a9f489d5f1fd96a99a', 0),
    ('anim_new', 2, 'android/anim_new', '74f46eb91ddde835f02539bd304eb907ceb2a94b', 0),
    ('banner', 2, 'android/banner', '37f93a070955b8890d976577e68f269920fbc73c', 0),
    ('splitinfo', 2, 'android/splitinfo', '95c56911c572fcd4a2591ac0d4e318a0f9354894', 0),
    ('anim_bonus', 2, 'android/anim_bonus', '895ad020fb48e769cdf98ab7482cdafc3ea87963', 0),
    ('anim_dormitory', 2, 'android/anim_dormitory', '4eb8384906a1114346d374dcbe228c638870fbcc', 0),
    ('anim_gacha', 2, 'android/anim_gacha', 'e6a4f5c4ad20e01e4fc287de1633a67e2892b271', 0),
    ('anim_quest', 2, 'android/anim_quest', '32fbbddaa41fcc9c6b788a473fe8ec52b9f0d0e4', 0),
    ('anim_rankup', 2, 'android/anim_rankup', '2bebf870c6288ac85eb86d6eb15074eb4534d5bc', 0),
    ('anim_story', 2, 'android/anim_story', '9f8d88bc6812d46ac2710e37cbfcc50f5320071f', 0),
    ('anim_strengthen', 2, 'android/anim_strengthen', 'd53cb871ca482fa1fee162c71ff8a69360ea5121', 0),
    ('bg_dormitory', 2, 'android/bg_dormitory', '4025ed1085027b053408215416559f0d1ac36c0b', 0),
    ('bg_gacha', 2, 'android/bg_gacha', 'a58ed69630241fa57f4d7f5687bb23829981e149', 0),
    ('dormitory_sound', 2, 'android/dormitory_sound', 'caca719c0dd66039e5a064cce02fedac3e6dd56e', 0),
    ('empty_frame_ll', 2, 'android/empty_frame_ll', '86de98440bfefc6650b1bfe11b2a936a9ea39afd', 0),
    ('gacha_sound', 2, 'android/gacha_sound', '50d71152957af1fa7b4ad6b6b1a0d54a8332310c', 0),
    ('mat_quest', 2, 'android/mat_quest', 'ef3a78dadb6342dfc437704bd488713b071a51f9', 0),
    ('mat_story', 2, 'android/mat_story', 'bcc5c21506984f8bc819c05bcb6a3a7c32a46075', 0),
    ('quest_sound', 2, 'android/quest_sound', '7a9b9f24b243bed766cd83851d703b58038b08bf', 0),
    ('story_aura', 2, 'android/story_aura', '82eb1e3b6d5d1495c2625ae706aa9f112ecd01e0', 0),
    ('story_aura_special1', 2, 'android/story_aura_special1', 'aa4f9b3df7d1e71de3370e6d9bb1cffbb1a4b7c8', 0),
    ('story_se', 2, 'android/story_se', '9b20ad000e867c59e6733aa89dc87a38812baf0c', 0),
    ('ui_dormitory', 2, 'android/ui_dormitory', 'c20261e411044b62d8c2ede63c80b17a86f44e57', 0),
    ('ui_dormitory_room', 2, 'android/ui_dormitory_room', '13168e494185117b6e31cad4d636ef622d447d10', 0),
    ('ui_gacha', 2, 'android/ui_gacha', '81ea68faceb1c0d2f10c9db0f885e0c4b958cd71', 0),
    ('ui_item', 2, 'android/ui_item', '0faf49f1239f28c08a3e157051db94e9570c368a', 0),
    ('ui_quest', 2, 'android/ui_quest', 'c0fe83afd119664a0db79a099977133abb14d5df', 0),
    ('ui_quest_select', 2, 'android/ui_quest_select', '833734d9bdf198a8ee28ed79eb6fb2585be6c699', 0),
    ('ui_shop', 2, 'android/ui_shop', 'e41eaff6e4565902df37d6264f4a340f11c98362', 0),
    ('ui_story', 2, 'android/ui_story', 'febe87c0be1134e38568aa7daa8d28940068062b', 0),
    ('ui_story_list', 2, 'android/ui_story_list', '5ff2c12287c39be8d819b6932a35a71f8e56e883', 0),
    ('ui_unit', 2, 'android/ui_unit', '95eec69407db3471cd057560fa7c272f744b4e45', 0),
    ('unit_sound', 2, 'android/unit_sound', 'a8d09042aceab3a4f0e6997e0292130043b9eec2', 0),
    ('card_icon', 2, 'android/card_icon', '46c0b078147c221b6e91ff3a2d49f2d70ba1a0b5', 0),
    ('card_thumb', 2, 'android/card_thumb', '46c918a0b2a05ec34441a3ea66e6dcff92dd39c0', 0),
    ('card_s_s', 2, 'android/card_s_s', 'a38692dcb50b1a772b426abf93c0b2a4294e8a82', 0),
    ('card_m_s', 2, 'android/card_m_s', '4292c419d7fece065aa17b2e425af14ee7e1608c', 0),
    ('card_strip', 2, 'android/card_strip', '81ccef3466b3328ab5cadf0f2dc849f80903456d', 0),
    ('card_no_frame', 2, 'android/card_no_frame', '0f5c393f5a6f155d15daf2b6518241a96cec6406', 0),
    ('chara_icon', 2, 'android/chara_icon', '968b1f8dbff21a147f995c24a87b79f915e935fb', 0),
    ('chara_part', 2, 'android/chara_part', '4d6137fb1b4f750d6248c3298b1541d4f7896c94', 0),
    ('stamps', 2, 'android/stamps', '34aefa8bee23c21f06ffe925f0d65e03a394b26e', 0),
    ('card_s_m10001', 2, 'android/card_s_m10001', 'f452c50edd237ebd66ad037c6decebdfbcb47c6b', 0),
    ('card_s_l10001', 2, 'android/card_s_l10001', 'd31bd052b9001d5d9f4ca84aec3e5154a9b400ee', 0),
    ('card_no_bg_s10001', 2, 'android/card_no_bg_s10001', '93aa6c18b6b5a42d2f500db26ae73d4795cf3931', 0),
    ('card_s_m10002', 2, 'android/card_s_m10002', 'c37c444dc473ea8c818b6f7b02140b7b305b6adb', 0),
    ('card_s_l10002', 2, 'android/card_s_l10002', 'bc0e0d19c9a23565636d499067824e6841d099db', 0),
    ('card_no_bg_s10002', 2, 'android/card_no_bg_s10002', '8d59344808b17312738b5ad660c139335800294d', 0),
    ('card_s_m10003', 2, 'android/card_s_m10003', 'a200fe74bdd9cc05eba0d12580c39b1e73230875', 0),
    ('card_s_l10003', 2, 'android/card_s_l10003', '1dc0694b14a376e370c884579200e797c2220cb0', 0),
    ('card_no_bg_s10003', 2, 'android/card_no_bg_s10003', '9874e4c99e62e5d8f04119f62c0b727eab8b3e6f', 0),
    ('card_m_m20001', 2, 'android/card_m_m20001', '1524821ecf0822910de7556db31b1df4aeeface6', 0),
    ('card_m_l20001', 2, 'android/card_m_l20001', '420ca4abfe8020ce3210a90b04d7746fec16bddf', 0),
    ('card_no_bg_m20001', 2, 'android/card_no_bg_m20001', '1acc45834e7b03aac150435d628c78120ee17d0b', 0),
    ('card_m_m20002', 2, 'android/card_m_m20002', '871b2dbf71e0d0d5a76392335d8a9358ede51ea1', 0),
    ('card_m_l20002', 2, 'android/card_m_l20002', '73313bd0d71f6f9f1d6ae5857490bbe998feb148', 0),
    ('card_no_bg_m20002', 2, 'android/card_no_bg_m20002', '15059243b407f22d3ec171247937d8a087e4673b', 0),
    ('card_m_m20003', 2, 'android/card_m_m20003', '59379ca044d51c180d5961d4f69210daf0016b46', 0),
    ('card_m_l20003', 2, 'android/card_m_l20003', '472d16d1b416ca6396229b5fe6d7137b09f7788d', 0),
    ('card_no_bg_m20003', 2, 'android/card_no_bg_m20003', '7b33435fbb77ecdf2eb0264033701616559d299d', 0),
    ('card_m_m20004', 2, 'android/card_m_m20004', '14f837ba69cad976cd6b6776300a0ba19eb95d9f', 0),
    ('card_m_l20004', 2, 'android/card_m_l20004', '36179863c4859556955cf122bd1c7a4b859090f8', 0),
    ('card_no_bg_m20004', 2, 'android/card_no_bg_m20004', 'd6d71e5164fe8b98060aa5b28909137ad4e28bb0', 0),
    ('card_m_m20005', 2, 'android/card_m_m20005', 'f1c605247e4c0750cf6c6c77c68f33c6eb325780', 0),
    ('card_m_l20005', 2, 'android/card_m_l20005', '589e87b267b0500abb9a96840a93217fa1e77564', 0),
    ('card_no_bg_m20005', 2, 'android/card_no_bg_m20005', '6ba9452d4b45a750f5b9ff9a714d7cd2a9ab4a1d', 0),
    ('chara_mini_00001', 2, 'android/chara_mini_00001', 'a0a2ad2bf27377ecb3037d30b1cc5976ce8970b7', 0),
    ('chara_mini_00002', 2, 'android/chara_mini_00002', '0f3f7703007bd97d0d84630487d5d6369704cada', 0),
    ('chara_mini_00003', 2, 'android/chara_mini_00003', 'b6a05f4c7dab5385181bdcf7d2cb8705c5f37e60', 0),
    ('chara_mini_00101', 2, 'android/chara_mini_00101', '84c3c98a614518fea8b20213066417609649c735', 0),
    ('chara_mini_00102', 2, 'android/chara_mini_00102', 'c5abd3417d62ed523f38b7fd24a943f857c77c62', 0),
    ('chara_mini_00103', 2, 'android/chara_mini_00103', 'acb9601ba5727d396f8be31e43653f086a9cba5d', 0),
    ('chara_pose_00001', 2, 'android/chara_pose_00001', 'fcb93532194bd23768392fd565cbdc6d9c3b3b41', 0),
    ('chara_pose_00002', 2, 'android/chara_pose_00002', '3588aeadab9f01fb8e7b9f4d7ef435a50f08fe81', 0),
    ('chara_pose_00003', 2, 'android/chara_pose_00003', '742afb858cc341934c17e7346e01e86cd3dd6432', 0),
    ('chara_pose_00101', 2, 'android/chara_pose_00101', '1880bdf12c9dcdfb76ac584f061aa1fcc75dcb57', 0),
    ('chara_pose_00102', 2, 'android/chara_pose_00102', '4ab26a072c908a8373c41ec8b619c273ff5502a8', 0),
    ('chara_pose_00103', 2, 'android/chara_pose_00103', '7fac30c86100de7a840eb6cbacde42d540fc0465', 0),
    ('voice_00001', 2, 'android/voice_00001', 'b1e10385ab390e2ee656b6134268216f1d92163b', 0),
    ('voice_00002', 2, 'android/voice_00002', '32970df26cdc94d6d78a55a9a74a2e865234e911', 0),
    ('bg_home', 2, 'android/bg_home', '068eb8f1ce27ed65f5e16823a0b250ae1752d0e9', 0),
    ('bg_quest', 2, 'android/bg_quest', '18fe33053150ce70da113ccf595f8dceb0ad4d10', 0),
    ('enemy_00001', 2, 'android/enemy_00001', '9c0bf29c4703c07ab0be4e3f45a4b23fecc54baa', 0),
    ('easy_tutorial', 2, 'android/easy_tutorial', 'c66b9ee330042ff82adae39becd4bfd1704ad538', 0),
    ('bg_login_bonus', 2, 'android/bg_login_bonus', '732985c5c41502fc2b1ba56c97c877531667b024', 0);

-- m_background: read by BackgroundMaster
CREATE TABLE m_background (
    id INTEGER,
    character_m_id INTEGER,
    name TEXT,
    thumbnail_asset_path TEXT,
    asset_path TEXT,
    require_care_lv INTEGER,
    require_story_index INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_background (id, character_m_id, name, thumbnail_asset_path, asset_path, require_care_lv, require_story_index) VALUES
    (1, NULL, 'BACKGROUND_NAME_1', 'bg_home|thumb_00001', 'bg_home|bg_00001', NULL, NULL),
    (2, 1, 'BACKGROUND_NAME_2', 'bg_home|thumb_00002', 'bg_home|bg_00002', 2, NULL);

-- m_background_event: read by BackgroundEventMaster
CREATE TABLE m_background_event (
    id INTEGER,
    name TEXT,
    thumbnail_asset_path TEXT,
    asset_path TEXT,
    event_kind INTEGER,
    event_id INTEGER,
    require_variable1 TEXT,
    require_variable2 TEXT,
    require_variable3 TEXT,
    PRIMARY KEY (id)
);

-- m_character: read by CharacterMaster
CREATE TABLE m_character (
    id INTEGER,
    name TEXT,
    kana TEXT,
    character_type INTEGER,
    cv TEXT,
    theme TEXT,
    height TEXT,
    talent TEXT,
    description TEXT,
    room_no TEXT,
    belong_type INTEGER,
    grade TEXT,
    birthday TEXT,
    yokai_type TEXT,
    favorite TEXT,
    routine TEXT,
    is_jump INTEGER,
    detail_scale INTEGER,
    dormitory_absence_text TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_character (id, name, kana, character_type, cv, theme, height, talent, description, room_no, belong_type, grade, birthday, yokai_type, favorite, routine, is_jump, detail_scale, dormitory_absence_text) VALUES
    (1, 'CHARACTER_NAME_1', 'Student A', 1, '-', '-', '-', '-', '-', '101', 102, '-', '-', NULL, '-', '-', 0, 100, 'Not in the room right now.'),
    (2, 'CHARACTER_NAME_2', 'Student B', 1, '-', '-', '-', '-', '-', '101', 102, '-', '-', NULL, '-', '-', 0, 100, 'Not in the room right now.'),
    (3, 'CHARACTER_NAME_3', 'Student C', 1, '-', '-', '-', '-', '-', '102', 102, '-', '-', NULL, '-', '-', 0, 100, 'Not in the room right now.'),
    (101, 'CHARACTER_NAME_101', 'Yokai A', 2, '-', '-', '-', '-', '-', '-', 0, NULL, '-', '-', '-', '-', 0, 100, 'Not in the room right now.'),
    (102, 'CHARACTER_NAME_102', 'Yokai B', 2, '-', '-', '-', '-', '-', '-', 0, NULL, '-', '-', '-', '-', 0, 100, 'Not in the room right now.'),
    (103, 'CHARACTER_NAME_103', 'Yokai C', 2, '-', '-', '-', '-', '-', '-', 0, NULL, '-', '-', '-', '-', 0, 100, 'Not in the room right now.');

-- m_character_pose: read by CharacterPoseMaster
CREATE TABLE m_character_pose (
    character_m_id INTEGER,
    pose_type INTEGER,
    pose_asset_path TEXT,
    pose_center_x INTEGER,
    pose_center_y INTEGER,
    face_asset_path TEXT,
    face_center_x INTEGER,
    face_center_y INTEGER,
    PRIMARY KEY (character_m_id, pose_type)
);
INSERT INTO m_character_pose (character_m_id, pose_type, pose_asset_path, pose_center_x, pose_center_y, face_asset_path, face_center_x, face_center_y) VALUES
    (1, 101, 'chara_pose_00001|pose_101', 0, -100, 'chara_pose_00001|face_101', 0, 250),
    (1, 102, 'chara_pose_00001|pose_102', 0, -100, 'chara_pose_00001|face_102', 0, 250),
    (2, 101, 'chara_pose_00002|pose_101', 0, -100, 'chara_pose_00002|face_101', 0, 250),
    (2, 102, 'chara_pose_00002|pose_102', 0, -100, 'chara_pose_00002|face_102', 0, 250),
    (3, 101, 'chara_pose_00003|pose_101', 0, -100, 'chara_pose_00003|face_101', 0, 250),
    (3, 102, 'chara_pose_00003|pose_102', 0, -100, 'chara_pose_00003|face_102', 0, 250),
    (101, 101, 'chara_pose_00101|pose_101', 0, -100, 'chara_pose_00101|face_101', 0, 250),
    (101, 102, 'chara_pose_00101|pose_102', 0, -100, 'chara_pose_00101|face_102', 0, 250),
    (102, 101, 'chara_pose_00102|pose_101', 0, -100, 'chara_pose_00102|face_101', 0, 250),
    (102, 102, 'chara_pose_00102|pose_102', 0, -100, 'chara_pose_00102|face_102', 0, 250),
    (103, 101, 'chara_pose_00103|pose_101', 0, -100, 'chara_pose_00103|face_101', 0, 250),
    (103, 102, 'chara_pose_00103|pose_102', 0, -100, 'chara_pose_00103|face_102', 0, 250);

-- m_dictionary: read by DictionaryMaster
CREATE TABLE m_dictionary (
    dic_key TEXT,
    ja TEXT,
    en TEXT,
    PRIMARY KEY (dic_key)
);
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_MAINTENANCE', 'Maintenance', 'Maintenance'),
    ('UI_TITLE_FILE_BROKEN', 'Download error', 'Download error'),
    ('UI_DES_FILE_BROKEN', 'Some files could not be downloaded.<br>Returning to the title screen.', 'Some files could not be downloaded.<br>Returning to the title screen.'),
    ('UI_TITLE_DOWNLOAD_CAPACITY_OVER_ERROR', 'Not enough storage', 'Not enough storage'),
    ('UI_DES_DOWNLOAD_CAPACITY_OVER_ERROR', 'There is not enough free space to download.<br>Close the app, free up space<br>and try again.', 'There is not enough free space to download.<br>Close the app, free up space<br>and try again.'),
    ('UI_TITLE_FORCE_UPDATE', 'Update required', 'Update required'),
    ('UI_DES_FORCE_UPDATE', 'A new version of the app is available.<br>Please update the app.', 'A new version of the app is available.<br>Please update the app.'),
    ('UI_TITLE_MASTER_VERSION', 'Data update', 'Data update'),
    ('UI_DES_MASTER_VERSION', 'New data is available.<br>Returning to the title screen.', 'New data is available.<br>Returning to the title screen.'),
    ('UI_TITLE_SESSION_EXPIRED', 'Session expired', 'Session expired'),
    ('UI_DES_SESSION_EXPIRED', 'Your session has expired.<br>Returning to the title screen.', 'Your session has expired.<br>Returning to the title screen.'),
    ('UI_TITLE_CONNECTION', 'Connection error', 'Connection error'),
    ('UI_DES_CONNECTION', 'Could not reach the server.<br>Returning to the title screen.', 'Could not reach the server.<br>Returning to the title screen.'),
    ('UI_TITLE_TIMEOUT', 'Timeout', 'Timeout'),
    ('UI_DES_TIMEOUT', 'The server did not answer in time.<br>Returning to the title screen.', 'The server did not answer in time.<br>Returning to the title screen.'),
    ('UI_TITLE_FATAL', 'System error', 'System error'),
    ('UI_DES_FATAL', 'An unexpected error occurred.<br>Returning to the title screen.', 'An unexpected error occurred.<br>Returning to the title screen.'),
    ('UI_BUTTON_OK', 'OK', 'OK'),
    ('UI_BUTTON_GO_TO_STORE', 'Go to store', 'Go to store'),
    ('UI_BUTTON_BACK2TITLE', 'Back to title', 'Back to title'),
    ('UI_BUTTON_TERMS_OF_USE_NO', 'Decline', 'Decline'),
    ('UI_BUTTON_TERMS_OF_USE_YES', 'Agree', 'Agree'),
    ('UI_DES_TERMS_OF_USE_ERROR', 'You need to agree to the terms of use to play.', 'You need to agree to the terms of use to play.'),
    ('UI_TITLE_VERSION_CODE', 'Ver. {0}', 'Ver. {0}'),
    ('UI_BUTTON_CANCEL', 'Cancel', 'Cancel'),
    ('UI_TITLE_FIRST_DOWNLOADING', 'Download', 'Download'),
    ('UI_DES_FIRST_DOWNLOADING', 'Game data will now be downloaded.<br>Start the download?', 'Game data will now be downloaded.<br>Start the download?'),
    ('UI_TITLE_CACHECLEAR', 'Clear cache', 'Clear cache'),
    ('UI_DES_CACHECLEAR', 'Delete the downloaded data<br>and restart?', 'Delete the downloaded data<br>and restart?'),
    ('UI_TITLE_MISSION', 'Missions', 'Missions'),
    ('UI_DES_UNREAD_CLEAR_MISSION', 'You have cleared missions.<br>Collect the rewards in the mission list.', 'You have cleared missions.<br>Collect the rewards in the mission list.'),
    ('UI_BUTTON_GO_TO_MISSION', 'Go to missions', 'Go to missions'),
    ('UI_DES_TIME_OVER_NOT_JUMP', 'This has already ended.', 'This has already ended.'),
    ('UI_DES_NOTHING_CHALLENGE', 'No challenge quests are open now.', 'No challenge quests are open now.'),
    ('UI_DES_NOTHING_EVENT', 'No event is running now.', 'No event is running now.'),
    ('UI_DES_GUILD_OPEN_CONDITION', 'Guilds open at player level {0}.', 'Guilds open at player level {0}.'),
    ('UI_TITLE_MENU', 'Menu', 'Menu'),
    ('UI_TITLE_SETTINGS', 'Settings', 'Settings'),
    ('UI_DES_BACK2TITLE', 'Return to the title screen?', 'Return to the title screen?'),
    ('UI_PARAM_STAMINA', 'Stamina', 'Stamina'),
    ('DEFAULT_UNIT_NAME', 'Unit {0}', 'Unit {0}'),
    ('UI_TITLE_LAST_LOGINED_AT_OVER_MONTH', 'Over a month ago', 'Over a month ago'),
    ('UI_TITLE_LAST_LOGINED_AT_OVER_DAY_FORMAT', '{0} days ago', '{0} days ago'),
    ('UI_TITLE_LAST_LOGINED_AT_OVER_HOUR_FORMAT', '{0} hours ago', '{0} hours ago'),
    ('UI_TITLE_LAST_LOGINED_AT_FORMAT', '{0} minutes ago', '{0} minutes ago'),
    ('UI_PARAM_PURCHASE_DEADLINE_DAY_FORMAT', '{0} days left', '{0} days left'),
    ('UI_PARAM_PURCHASE_DEADLINE_HOUR_FORMAT', '{0} hours left', '{0} hours left'),
    ('UI_PARAM_PURCHASE_DEADLINE_MINUTE_FORMAT', '{0} minutes left', '{0} minutes left'),
    ('ITEM_NAME_1', 'Gems', 'Gems'),
    ('ITEM_DESC_1', 'Used for gacha and in the shop.', 'Used for gacha and in the shop.'),
    ('ITEM_NAME_2', 'Coins', 'Coins'),
    ('ITEM_DESC_2', 'Used to strengthen cards.', 'Used to strengthen cards.'),
    ('ITEM_NAME_3', 'Stamina Drink', 'Stamina Drink'),
    ('ITEM_DESC_3', 'Restores stamina.', 'Restores stamina.'),
    ('ITEM_NAME_4', 'Gacha Points', 'Gacha Points'),
    ('ITEM_DESC_4', 'Exchanged at the point gacha.', 'Exchanged at the point gacha.'),
    ('ITEM_NAME_5', 'Student Training Book', 'Student Training Book'),
    ('ITEM_DESC_5', 'Gives experience to a student card.', 'Gives experience to a student card.'),
    ('ITEM_NAME_6', 'Yokai Training Scroll', 'Yokai Training Scroll'),
    ('ITEM_DESC_6', 'Gives experience to a yokai card.', 'Gives experience to a yokai card.'),
    ('ITEM_NAME_7', 'Student Evolution Badge', 'Student Evolution Badge'),
    ('ITEM_DESC_7', 'Needed to evolve a student card.', 'Needed to evolve a student card.'),
    ('ITEM_NAME_8', 'Yokai Evolution Orb', 'Yokai Evolution Orb'),
    ('ITEM_DESC_8', 'Needed to evolve a yokai card.', 'Needed to evolve a yokai card.'),
    ('ITEM_NAME_9', 'Challenge Ticket', 'Challenge Ticket'),
    ('ITEM_DESC_9', 'Needed to enter a challenge quest.', 'Needed to enter a challenge quest.'),
    ('ITEM_NAME_10', 'Student Care Reset Ticket', 'Student Care Reset Ticket'),
    ('ITEM_DESC_10', 'Resets the care cooldown of a student.', 'Resets the care cooldown of a student.'),
    ('ITEM_NAME_11', 'Yokai Care Reset Ticket', 'Yokai Care Reset Ticket'),
    ('ITEM_DESC_11', 'Resets the care cooldown of a yokai.', 'Resets the care cooldown of a yokai.'),
    ('ITEM_NAME_12', 'Enishi Points', 'Enishi Points'),
    ('ITEM_DESC_12', 'Exchanged at the Enishi gacha.', 'Exchanged at the Enishi gacha.'),
    ('ITEM_NAME_13', 'Guild Battle Points', 'Guild Battle Points'),
    ('ITEM_DESC_13', 'Earned in guild battles.', 'Earned in guild battles.'),
    ('CHARACTER_NAME_1', 'Student A', 'Student A'),
    ('CHARACTER_NAME_2', 'Student B', 'Student B'),
    ('CHARACTER_NAME_3', 'Student C', 'Student C'),
    ('CHARACTER_NAME_101', 'Yokai A', 'Yokai A'),
    ('CHARACTER_NAME_102', 'Yokai B', 'Yokai B'),
    ('CHARACTER_NAME_103', 'Yokai C', 'Yokai C'),
    ('SERIF_TITLE_1', 'Welcome back.', 'Welcome back.'),
    ('SERIF_TITLE_2', 'Ready when you are.', 'Ready when you are.'),
    ('SERIF_HOME_LEFT_1', 'Still there?', 'Still there?'),
    ('SERIF_HOME_LEFT_2', 'Taking a break?', 'Taking a break?'),
    ('SERIF_HOME_1_1', 'Let''s do our best today.', 'Let''s do our best today.'),
    ('SERIF_HOME_1_2', 'Shall we get going?', 'Shall we get going?'),
    ('SERIF_HOME_2_1', 'Hey, over here.', 'Hey, over here.'),
    ('SERIF_HOME_2_2', 'Good to see you.', 'Good to see you.'),
    ('SERIF_HOME_1_2_1', 'Together again.', 'Together again.'),
    ('SERIF_HOME_1_2_2', 'Looks like it.', 'Looks like it.'),
    ('BACKGROUND_NAME_1', 'Background 1', 'Background 1'),
    ('BACKGROUND_NAME_2', 'Background 2', 'Background 2'),
    ('SKILL_NAME_1', 'Strike', 'Strike'),
    ('SKILL_DESC_1', 'Deals damage to one enemy.', 'Deals damage to one enemy.'),
    ('SKILL_NAME_2', 'First Aid', 'First Aid'),
    ('SKILL_DESC_2', 'Restores HP of one ally.', 'Restores HP of one ally.'),
    ('SKILL_NAME_3', 'Yokai Claw', 'Yokai Claw'),
    ('SKILL_DESC_3', 'Deals damage to one enemy.', 'Deals damage to one enemy.'),
    ('CARD_NAME_10001', 'Student A', 'Student A'),
    ('CARD_NAME_10002', 'Student B', 'Student B'),
    ('CARD_NAME_10003', 'Student C', 'Student C'),
    ('CARD_NAME_20001', 'Yokai A', 'Yokai A'),
    ('CARD_NAME_20002', 'Yokai B', 'Yokai B'),
    ('CARD_NAME_20003', 'Yokai C', 'Yokai C'),
    ('CARD_NAME_20004', 'Yokai A (Young)', 'Yokai A (Young)'),
    ('CARD_NAME_20005', 'Yokai B (Young)', 'Yokai B (Young)'),
    ('STORY_CHAPTER_NAME_1', 'Chapter 1', 'Chapter 1'),
    ('STORY_CHAPTER_TITLE_1', 'Prologue', 'Prologue'),
    ('STORY_EPISODE_NAME_1_1', 'Episode 1', 'Episode 1'),
    ('STORY_EPISODE_TITLE_1_1', 'Tutorial 1', 'Tutorial 1'),
    ('STORY_EPISODE_NAME_1_2', 'Episode 2', 'Episode 2'),
    ('STORY_EPISODE_TITLE_1_2', 'Tutorial 2', 'Tutorial 2'),
    ('STORY_EPISODE_NAME_1_3', 'Episode 3', 'Episode 3'),
    ('STORY_EPISODE_TITLE_1_3', 'Tutorial 3', 'Tutorial 3'),
    ('STAGE_NAME_1', 'Stage 1', 'Stage 1'),
    ('STAGE_DESC_1', 'Tutorial stage.', 'Tutorial stage.'),
    ('ENEMY_ACT_NAME_1', 'Attack', 'Attack'),
    ('ENEMY_NAME_1', 'Enemy A', 'Enemy A'),
    ('QUEST_NAME_1', 'Tutorial Quest', 'Tutorial Quest'),
    ('EASY_TUTORIAL_TITLE_901', 'Home', 'Home'),
    ('EASY_TUTORIAL_TEXT_901_1', 'Tap a character to hear them talk.', 'Tap a character to hear them talk.'),
    ('EASY_TUTORIAL_TEXT_901_2', 'Use the buttons at the bottom to move between screens.', 'Use the buttons at the bottom to move between screens.'),
    ('EASY_TUTORIAL_TITLE_301', 'Gacha', 'Gacha'),
    ('EASY_TUTORIAL_TEXT_301_1', 'Spend gems or tickets to get new cards.', 'Spend gems or tickets to get new cards.'),
    ('EASY_TUTORIAL_TEXT_301_2', 'The rates are shown in the gacha details.', 'The rates are shown in the gacha details.'),
    ('HELP_TITLE_1', 'Stamina', 'Stamina'),
    ('HELP_DESC_1', 'Quests use stamina. It recovers over time.', 'Quests use stamina. It recovers over time.'),
    ('HELP_TITLE_2', 'Cards', 'Cards'),
    ('HELP_DESC_2', 'Students and yokai are cards. Put them in a unit to play quests.', 'Students and yokai are cards. Put them in a unit to play quests.'),
    ('FAQ_TITLE_1', 'Moving to a new device', 'Moving to a new device'),
    ('FAQ_DESC_1', 'Use Data Transfer on the title screen.', 'Use Data Transfer on the title screen.'),
    ('FAQ_TITLE_2', 'A purchase did not arrive', 'A purchase did not arrive'),
    ('FAQ_DESC_2', 'Contact support from the title screen.', 'Contact support from the title screen.'),
    ('MISSION_DESC_1', 'Reach player level 2.', 'Reach player level 2.'),
    ('MISSION_DESC_2', 'Reach player level 5.', 'Reach player level 5.'),
    ('MISSION_DESC_3', 'Win 3 quests today.', 'Win 3 quests today.'),
    ('LOGIN_BONUS_NAME_1', 'Login Bonus', 'Login Bonus'),
    ('LOGIN_BONUS_DESC_1', 'Log in each day to receive a reward.', 'Log in each day to receive a reward.'),
    ('SHOP_MONEY_PRODUCT_NAME_1', '100 Gems', '100 Gems'),
    ('SHOP_MONEY_PRODUCT_NAME_2', '500 Gems', '500 Gems');

-- m_dormitory_care_fever: read by DormitoryCareFeverMaster
CREATE TABLE m_dormitory_care_fever (
    id INTEGER,
    start_time_at TEXT,
    end_time_at TEXT,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (id)
);

-- m_dormitory_care_type: read by DormitoryCareTypeMaster
CREATE TABLE m_dormitory_care_type (
    id INTEGER,
    character_type INTEGER,
    name TEXT,
    voice_type INTEGER,
    se_asset_path TEXT,
    PRIMARY KEY (id)
);

-- m_dormitory_point_campaign: read by DormitoryPointCampaignMaster
CREATE TABLE m_dormitory_point_campaign (
    id INTEGER,
    campaign_type INTEGER,
    point_rate INTEGER,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (id)
);

-- m_dormitory_room: read by DormitoryRoomMaster
CREATE TABLE m_dormitory_room (
    room_no INTEGER,
    character1_m_id INTEGER,
    character2_m_id INTEGER,
    list_background_asset_path TEXT,
    background_asset_path TEXT,
    PRIMARY KEY (room_no)
);
INSERT INTO m_dormitory_room (room_no, character1_m_id, character2_m_id, list_background_asset_path, background_asset_path) VALUES
    (101, 1, 2, 'bg_dormitory|room_list_101', 'ui_dormitory_room|room_101'),
    (102, 3, NULL, 'bg_dormitory|room_list_102', 'ui_dormitory_room|room_102');

-- m_dormitory_voice: read by DormitoryVoiceMaster
CREATE TABLE m_dormitory_voice (
    visit_character_m_id INTEGER,
    absence_visit_character INTEGER,
    absence_non_visit_character INTEGER,
    id INTEGER,
    order_num INTEGER,
    talk_character_m_id INTEGER,
    serif TEXT,
    character_pose_type INTEGER,
    voice_asset_path TEXT,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (visit_character_m_id, absence_visit_character, absence_non_visit_character, id, order_num)
);

-- m_easy_tutorial: read by EasyTutorialMaster
CREATE TABLE m_easy_tutorial (
    easy_tutorial_type INTEGER,
    title TEXT,
    page_index INTEGER,
    asset_path TEXT,
    text TEXT,
    PRIMARY KEY (easy_tutorial_type, page_index)
);
INSERT INTO m_easy_tutorial (easy_tutorial_type, title, page_index, asset_path, text) VALUES
    (901, 'EASY_TUTORIAL_TITLE_901', 1, 'easy_tutorial|901_1', 'EASY_TUTORIAL_TEXT_901_1'),
    (901, 'EASY_TUTORIAL_TITLE_901', 2, 'easy_tutorial|901_2', 'EASY_TUTORIAL_TEXT_901_2'),
    (301, 'EASY_TUTORIAL_TITLE_301', 1, 'easy_tutorial|301_1', 'EASY_TUTORIAL_TEXT_301_1'),
    (301, 'EASY_TUTORIAL_TITLE_301', 2, 'easy_tutorial|301_2', 'EASY_TUTORIAL_TEXT_301_2');

-- m_enemy: read by EnemyMaster
CREATE TABLE m_enemy (
    id INTEGER,
    name TEXT,
    hp INTEGER,
    offense INTEGER,
    defence INTEGER,
    avoidance INTEGER,
    death_resistance INTEGER,
    asset_path TEXT,
    exp INTEGER,
    coin INTEGER,
    ap INTEGER,
    act1_m_id INTEGER,
    act1_rate INTEGER,
    act1_requirement_type INTEGER,
    act1_requirement_type_variable TEXT,
    act2_m_id INTEGER,
    act2_rate INTEGER,
    act2_requirement_type INTEGER,
    act2_requirement_type_variable TEXT,
    act3_m_id INTEGER,
    act3_rate INTEGER,
    act3_requirement_type INTEGER,
    act3_requirement_type_variable TEXT,
    act4_m_id INTEGER,
    act4_rate INTEGER,
    act4_requirement_type INTEGER,
    act4_requirement_type_variable TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_enemy (id, name, hp, offense, defence, avoidance, death_resistance, asset_path, exp, coin, ap, act1_m_id, act1_rate, act1_requirement_type, act1_requirement_type_variable, act2_m_id, act2_rate, act2_requirement_type, act2_requirement_type_variable, act3_m_id, act3_rate, act3_requirement_type, act3_requirement_type_variable, act4_m_id, act4_rate, act4_requirement_type, act4_requirement_type_variable) VALUES
    (1, 'ENEMY_NAME_1', 300, 60, 20, 0, 0, 'enemy_00001|enemy', 10, 100, 0, 1, 100, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL);

-- m_enemy_act: read by EnemyActMaster
CREATE TABLE m_enemy_act (
    id INTEGER,
    name TEXT,
    category INTEGER,
    scope INTEGER,
    effect_value INTEGER,
    effect_turn INTEGER,
    effect_asset_path TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_enemy_act (id, name, category, scope, effect_value, effect_turn, effect_asset_path) VALUES
    (1, 'ENEMY_ACT_NAME_1', 1, 1, 100, 0, 'anim_quest|Attack');

-- m_enemy_set: read by EnemySetMaster
CREATE TABLE m_enemy_set (
    id INTEGER,
    pattern INTEGER,
    rate INTEGER,
    wave1_enemy1_m_id INTEGER,
    wave1_enemy2_m_id INTEGER,
    wave1_enemy3_m_id INTEGER,
    wave2_enemy1_m_id INTEGER,
    wave2_enemy2_m_id INTEGER,
    wave2_enemy3_m_id INTEGER,
    wave3_enemy1_m_id INTEGER,
    wave3_enemy2_m_id INTEGER,
    wave3_enemy3_m_id INTEGER,
    PRIMARY KEY (id, pattern)
);
INSERT INTO m_enemy_set (id, pattern, rate, wave1_enemy1_m_id, wave1_enemy2_m_id, wave1_enemy3_m_id, wave2_enemy1_m_id, wave2_enemy2_m_id, wave2_enemy3_m_id, wave3_enemy1_m_id, wave3_enemy2_m_id, wave3_enemy3_m_id) VALUES
    (1, 1, 100, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);

-- m_enemy_set_reward: read by EnemySetRewardMaster
CREATE TABLE m_enemy_set_reward (
    enemy_set_id INTEGER,
    enemy_set_pattern INTEGER,
    "index" INTEGER,
    is_additional INTEGER,
    drop_item_m_id INTEGER,
    drop_amount INTEGER,
    drop_rate INTEGER,
    drop_bonus_rate INTEGER,
    PRIMARY KEY (enemy_set_id, enemy_set_pattern, "index")
);
INSERT INTO m_enemy_set_reward (enemy_set_id, enemy_set_pattern, "index", is_additional, drop_item_m_id, drop_amount, drop_rate, drop_bonus_rate) VALUES
    (1, 1, 1, 0, 5, 1, 100, 0);

-- m_event_tutorial: read by EventTutorialMaster
CREATE TABLE m_event_tutorial (
    event_kind INTEGER,
    event_id INTEGER,
    title TEXT,
    page_index INTEGER,
    asset_path TEXT,
    text TEXT,
    PRIMARY KEY (event_kind, event_id, page_index)
);

-- m_evolution_required_item: read by EvolutionRequiredItemMaster
CREATE TABLE m_evolution_required_item (
    character_type INTEGER,
    rare INTEGER,
    item_m_id INTEGER,
    amount INTEGER,
    PRIMARY KEY (character_type, rare, item_m_id)
);
INSERT INTO m_evolution_required_item (character_type, rare, item_m_id, amount) VALUES
    (1, 3, 7, 5),
    (1, 4, 7, 10),
    (2, 1, 8, 3),
    (2, 2, 8, 5);

-- m_faq: read by FaqMaster
CREATE TABLE m_faq (
    id INTEGER,
    title TEXT,
    description TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_faq (id, title, description) VALUES
    (1, 'FAQ_TITLE_1', 'FAQ_DESC_1'),
    (2, 'FAQ_TITLE_2', 'FAQ_DESC_2');

-- m_gacha: read by GachaMaster
CREATE TABLE m_gacha (
    id INTEGER,
    order_num INTEGER,
    name TEXT,
    description TEXT,
    asset_path TEXT,
    resource_type INTEGER,
    resource_amount INTEGER,
    additional_count INTEGER,
    open_date_start_at INTEGER,
    open_date_end_at INTEGER,
    PRIMARY KEY (id)
);

-- m_gacha_campaign: read by GachaCampaignMaster
CREATE TABLE m_gacha_campaign (
    id INTEGER,
    start_at INTEGER,
    end_at INTEGER,
    variable INTEGER,
    PRIMARY KEY (id)
);

-- m_gacha_emission: read by GachaEmissionMaster
CREATE TABLE m_gacha_emission (
    gacha_m_id INTEGER,
    item_m_id INTEGER,
    weight INTEGER,
    contains_confirm INTEGER,
    order_num INTEGER,
    is_new INTEGER,
    PRIMARY KEY (gacha_m_id, item_m_id)
);

-- m_generic_voice: read by GenericVoiceMaster
CREATE TABLE m_generic_voice (
    character_m_id INTEGER,
    voice_type INTEGER,
    id INTEGER,
    serif TEXT,
    character_pose_type INTEGER,
    voice_asset_path TEXT,
    PRIMARY KEY (character_m_id, voice_type, id)
);
INSERT INTO m_generic_voice (character_m_id, voice_type, id, serif, character_pose_type, voice_asset_path) VALUES
    (1, 1, 1, 'SERIF_TITLE_1', 101, 'voice_00001|title_001'),
    (2, 1, 1, 'SERIF_TITLE_2', 101, 'voice_00002|title_001'),
    (1, 2, 1, 'SERIF_HOME_LEFT_1', 101, 'voice_00001|home_left_001'),
    (2, 2, 1, 'SERIF_HOME_LEFT_2', 101, 'voice_00002|home_left_001');

-- m_guild_login_bonus: read by GuildLoginBonusMaster
CREATE TABLE m_guild_login_bonus (
    id INTEGER,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (id)
);

-- m_guild_login_bonus_item: read by GuildLoginBonusItemMaster
CREATE TABLE m_guild_login_bonus_item (
    guild_login_bonus_m_id INTEGER,
    login_member_count INTEGER,
    item_m_id INTEGER,
    leader_amount INTEGER,
    sub_leader_amount INTEGER,
    amount INTEGER,
    PRIMARY KEY (guild_login_bonus_m_id, login_member_count, item_m_id)
);

-- m_help: read by HelpMaster
CREATE TABLE m_help (
    id INTEGER,
    title TEXT,
    description TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_help (id, title, description) VALUES
    (1, 'HELP_TITLE_1', 'HELP_DESC_1'),
    (2, 'HELP_TITLE_2', 'HELP_DESC_2');

-- m_home_voice: read by HomeVoiceMaster
CREATE TABLE m_home_voice (
    character1_m_id INTEGER,
    character2_m_id INTEGER,
    id INTEGER,
    order_num INTEGER,
    talk_character_m_id INTEGER,
    serif TEXT,
    character_pose_type INTEGER,
    voice_asset_path TEXT,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (character1_m_id, character2_m_id, id, order_num)
);
INSERT INTO m_home_voice (character1_m_id, character2_m_id, id, order_num, talk_character_m_id, serif, character_pose_type, voice_asset_path, start_date_at, end_date_at) VALUES
    (1, -1, 1, 1, 1, 'SERIF_HOME_1_1', 101, 'voice_00001|home_001_1', NULL, NULL),
    (1, -1, 2, 1, 1, 'SERIF_HOME_1_2', 102, 'voice_00001|home_002_1', NULL, NULL),
    (2, -1, 1, 1, 2, 'SERIF_HOME_2_1', 101, 'voice_00002|home_001_1', NULL, NULL),
    (2, -1, 2, 1, 2, 'SERIF_HOME_2_2', 102, 'voice_00002|home_002_1', NULL, NULL),
    (1, 2, 3, 1, 1, 'SERIF_HOME_1_2_1', 101, 'voice_00001|home_003_1', NULL, NULL),
    (1, 2, 3, 2, 2, 'SERIF_HOME_1_2_2', 102, 'voice_00002|home_003_2', NULL, NULL);

-- m_information: read by InformationMaster
CREATE TABLE m_information (
    information_type INTEGER,
    title TEXT,
    description TEXT,
    PRIMARY KEY (information_type)
);

-- m_item: read by ItemMaster
CREATE TABLE m_item (
    id INTEGER,
    item_type INTEGER,
    amount_limit INTEGER,
    target_value INTEGER,
    effect_value INTEGER,
    name TEXT,
    description TEXT,
    thumbnail_asset_path TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (1, 21, 999999, NULL, 0, 'ITEM_NAME_1', 'ITEM_DESC_1', 'ui_item|item_00001'),
    (2, 22, 99999999, NULL, 0, 'ITEM_NAME_2', 'ITEM_DESC_2', 'ui_item|item_00002'),
    (3, 17, 999, NULL, 50, 'ITEM_NAME_3', 'ITEM_DESC_3', 'ui_item|item_00003'),
    (4, 18, 9999, NULL, 0, 'ITEM_NAME_4', 'ITEM_DESC_4', 'ui_item|item_00004'),
    (5, 1, 999, NULL, 500, 'ITEM_NAME_5', 'ITEM_DESC_5', 'ui_item|item_00005'),
    (6, 7, 999, NULL, 500, 'ITEM_NAME_6', 'ITEM_DESC_6', 'ui_item|item_00006'),
    (7, 2, 999, NULL, 0, 'ITEM_NAME_7', 'ITEM_DESC_7', 'ui_item|item_00007'),
    (8, 8, 999, NULL, 0, 'ITEM_NAME_8', 'ITEM_DESC_8', 'ui_item|item_00008'),
    (9, 15, 99, NULL, 0, 'ITEM_NAME_9', 'ITEM_DESC_9', 'ui_item|item_00009'),
    (10, 23, 99, NULL, 0, 'ITEM_NAME_10', 'ITEM_DESC_10', 'ui_item|item_00010'),
    (11, 26, 99, NULL, 0, 'ITEM_NAME_11', 'ITEM_DESC_11', 'ui_item|item_00011'),
    (12, 24, 999999, NULL, 0, 'ITEM_NAME_12', 'ITEM_DESC_12', 'ui_item|item_00012'),
    (13, 25, 999999, NULL, 0, 'ITEM_NAME_13', 'ITEM_DESC_13', 'ui_item|item_00013');

-- m_item_history_reason_message: read by ItemHistoryReasonMessageMaster
CREATE TABLE m_item_history_reason_message (
    id INTEGER,
    message TEXT,
    PRIMARY KEY (id)
);

-- m_login_bonus: read by LoginBonusMaster
CREATE TABLE m_login_bonus (
    id INTEGER,
    name TEXT,
    is_loop INTEGER,
    priority INTEGER,
    description TEXT,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_login_bonus (id, name, is_loop, priority, description, start_at, end_at) VALUES
    (1, 'LOGIN_BONUS_NAME_1', 1, 1, 'LOGIN_BONUS_DESC_1', 1577836800, 2145916800);

-- m_login_bonus_background: read by LoginBonusBackgroundMaster
CREATE TABLE m_login_bonus_background (
    login_bonus_m_id INTEGER,
    day INTEGER,
    background_asset_path TEXT,
    PRIMARY KEY (login_bonus_m_id, day)
);
INSERT INTO m_login_bonus_background (login_bonus_m_id, day, background_asset_path) VALUES
    (1, 1, 'bg_login_bonus|day_1'),
    (1, 2, 'bg_login_bonus|day_2'),
    (1, 3, 'bg_login_bonus|day_3'),
    (1, 4, 'bg_login_bonus|day_4'),
    (1, 5, 'bg_login_bonus|day_5'),
    (1, 6, 'bg_login_bonus|day_6'),
    (1, 7, 'bg_login_bonus|day_7');

-- m_login_bonus_item: read by LoginBonusItemMaster
CREATE TABLE m_login_bonus_item (
    login_bonus_m_id INTEGER,
    day INTEGER,
    item_m_id INTEGER,
    amount INTEGER,
    custom_thumbnail_asset_path TEXT,
    PRIMARY KEY (login_bonus_m_id, day)
);
INSERT INTO m_login_bonus_item (login_bonus_m_id, day, item_m_id, amount, custom_thumbnail_asset_path) VALUES
    (1, 1, 2, 1000, NULL),
    (1, 2, 1, 10, NULL),
    (1, 3, 3, 1, NULL),
    (1, 4, 2, 2000, NULL),
    (1, 5, 1, 20, NULL),
    (1, 6, 5, 1, NULL),
    (1, 7, 1, 50, NULL);

-- m_mission: read by MissionMaster
CREATE TABLE m_mission (
    id INTEGER,
    mission_category_type INTEGER,
    order_index INTEGER,
    description TEXT,
    asset_path TEXT,
    view_require_mission_m_id INTEGER,
    mission_type INTEGER,
    mission_variable1 INTEGER,
    mission_variable2 INTEGER,
    mission_variable3 INTEGER,
    require_count INTEGER,
    reward_item1_m_id INTEGER,
    reward_item1_amount INTEGER,
    reward_item2_m_id INTEGER,
    reward_item2_amount INTEGER,
    reward_item3_m_id INTEGER,
    reward_item3_amount INTEGER,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_mission (id, mission_category_type, order_index, description, asset_path, view_require_mission_m_id, mission_type, mission_variable1, mission_variable2, mission_variable3, require_count, reward_item1_m_id, reward_item1_amount, reward_item2_m_id, reward_item2_amount, reward_item3_m_id, reward_item3_amount, start_at, end_at) VALUES
    (1, 2, 1, 'MISSION_DESC_1', 'ui_common|mission_icon', NULL, 801, 0, 0, 0, 2, 1, 10, 4, 100, 71, 1, 1577836800, 2145916800),
    (2, 2, 2, 'MISSION_DESC_2', 'ui_common|mission_icon', NULL, 801, 0, 0, 0, 5, 2, 1000, 10, 1, 11, 1, 1577836800, 2145916800),
    (3, 3, 3, 'MISSION_DESC_3', 'ui_common|mission_icon', NULL, 502, 0, 0, 0, 3, 2, 500, 12, 100, NULL, NULL, 1577836800, 2145916800);

-- m_ng_word: read by NgWordMaster
CREATE TABLE m_ng_word (
    word TEXT,
    PRIMARY KEY (word)
);
INSERT INTO m_ng_word (word) VALUES
    ('ngword'),
    ('badword');

-- m_parameter: read by ParameterMaster
CREATE TABLE m_parameter (
    param_key TEXT,
    param TEXT,
    param_type INTEGER,
    PRIMARY KEY (param_key)
);
INSERT INTO m_parameter (param_key, param, param_type) VALUES
    ('STAMINA_REPAIR_TIME', '180', 1),
    ('FIRST_USER_NAME', 'Player', 0),
    ('FIRST_STORY_FIRST_NAME', 'Sam', 0),
    ('FIRST_STORY_LAST_NAME', 'Lee', 0),
    ('FIRST_HOME_CHARACTER_M_ID1', '1', 1),
    ('FIRST_HOME_CHARACTER_M_ID2', '2', 1),
    ('FIRST_BACKGROUND_M_ID', '1', 1),
    ('FIRST_GAIN_STUDENT_CARD_M_ID1', '10001', 1),
    ('FIRST_GAIN_STUDENT_CARD_M_ID2', '10002', 1),
    ('FIRST_GAIN_STUDENT_CARD_M_ID3', '10003', 1),
    ('FIRST_GAIN_YOKAI_CARD_M_ID1', '20001', 1),
    ('FIRST_GAIN_YOKAI_CARD_M_ID2', '20002', 1),
    ('FIRST_GAIN_YOKAI_CARD_M_ID3', '20003', 1),
    ('FIRST_GAIN_YOKAI_CARD_M_ID4', '20004', 1),
    ('FIRST_GAIN_YOKAI_CARD_M_ID5', '20005', 1),
    ('MAX_LIMIT_BREAK_COUNT', '4', 1),
    ('LV_PER_LIMIT_BREAK', '5', 1),
    ('STUDENT_NUM_IN_DECK', '3', 1),
    ('YOKAI_NUM_IN_DECK', '5', 1),
    ('BATTLE_STUDENT_OFFENSE_WEIGHT', '1', 1),
    ('BATTLE_STUDENT_DEFENCE_WEIGHT', '1', 1),
    ('BATTLE_REPAIR_SP_SELECT_SKILL', '1', 1),
    ('BATTLE_REPAIR_SP_ALL_SELECT_SKILL', '1', 1),
    ('BATTLE_REPAIR_SP_SELECT_POWER', '1', 1),
    ('BATTLE_REPAIR_SP_SELECT_LUCK', '2', 1),
    ('BATTLE_INITIAL_SP_RARE_3', '1', 1),
    ('BATTLE_INITIAL_SP_RARE_4', '2', 1),
    ('BATTLE_INITIAL_SP_RARE_5', '3', 1),
    ('BATTLE_FLUCTUATE_DAMAGE_MIN', '90', 1),
    ('BATTLE_FLUCTUATE_DAMAGE_MAX', '110', 1),
    ('BATTLE_MIN_DAMAGE_RATE', '10', 1),
    ('BATTLE_INTIMACY_EFFECT_RATE', '100', 1),
    ('BATTLE_MAX_SP', '5', 1),
    ('MAX_SKILL_LV', '10', 1),
    ('BATTLE_CRITICAL_POWER', '150', 1),
    ('BATTLE_CRITICAL_RATE', '5', 1),
    ('BATTLE_MAX_ADDITIONAL_DROP_AMOUNT', '3', 1),
    ('BATTLE_MAX_ADDITIONAL_LOTTERY_COUNT', '3', 1),
    ('MAX_INTIMACY', '100', 1),
    ('BATTLE_LUCK_UP_RATE_PER', '10', 1),
    ('BATTLE_MAX_LUCK_UP_COUNT', '3', 1),
    ('BATTLE_ATTACK_TYPE_RATE', '120', 1),
    ('BATTLE_RESURRECTION_COST', '5', 1),
    ('MAIN_STUDENT_NUM', '3', 1),
    ('APP_TZ_OFFSET', '9', 1),
    ('TUTORIAL_QUEST_M_ID', '1', 1),
    ('TUTORIAL_STORY_CHAPTER_M_ID', '1', 1),
    ('TUTORIAL_STORY1_M_INDEX', '1', 1),
    ('TUTORIAL_STORY2_M_INDEX', '2', 1),
    ('TUTORIAL_STORY3_M_INDEX', '3', 1),
    ('MAX_PRESENT_RECEIVABLE_DAY', '30', 1),
    ('DORMITORY_CARE_COOL_DOWN_TIME', '3600', 1),
    ('DORMITORY_CARE_POINT1', '10', 1),
    ('DORMITORY_CARE_POINT2', '20', 1),
    ('DORMITORY_CARE_POINT3', '30', 1),
    ('DORMITORY_NEXT_CARE_INTERVAL', '3600', 1),
    ('DORMITORY_FEVER_CARE_POINT', '50', 1),
    ('DORMITORY_MAX_PAT_SEC', '500', 1),
    ('DORMITORY_PAT_POINT', '5', 1),
    ('DORMITORY_PAT_COUNT', '3', 1),
    ('DORMITORY_PAT_RESET_HOUR', '4', 1),
    ('DORMITORY_PAT_MODE_RETURN_SEC', '10', 1),
    ('DECK_AMOUNT', '5', 1),
    ('DEFAULT_CARD_LIMIT', '100', 1),
    ('ADD_CARD_LIMIT', '10', 1),
    ('MAX_CARD_LIMIT', '300', 1),
    ('CROSS_POINT_LIMIT', '5', 1),
    ('BATTLE_ADDITIONAL_INTIMACY', '1', 1),
    ('MAX_STRENGTHEN_FEED_CARD_COUNT', '10', 1),
    ('MAX_SELL_CARD_COUNT', '20', 1),
    ('MAX_STRENGTHEN_FEED_ITEM_COUNT', '10', 1),
    ('STUDENT_HIGH_RARE_FOR_STRENGTHEN', '4', 1),
    ('YOKAI_HIGH_RARE_FOR_STRENGTHEN', '4', 1),
    ('STUDENT_HIGH_RARE_FOR_SELL', '4', 1),
    ('YOKAI_HIGH_RARE_FOR_SELL', '4', 1),
    ('STUDENT_SELL_BASE_RARITY3', '300', 1),
    ('STUDENT_SELL_BASE_RARITY4', '500', 1),
    ('STUDENT_SELL_BASE_RARITY5', '1000', 1),
    ('YOKAI_SELL_BASE_RARITY1', '50', 1),
    ('YOKAI_SELL_BASE_RARITY2', '100', 1),
    ('YOKAI_SELL_BASE_RARITY3', '200', 1),
    ('YOKAI_SELL_BASE_RARITY4', '400', 1),
    ('YOKAI_SELL_BASE_RARITY5', '800', 1),
    ('SELL_BASE_COST', '10', 1),
    ('SELL_BASE_LEVEL', '10', 1),
    ('SELL_RATIO_LEVEL', '10', 1),
    ('EVOLUTION_STUDENT_COST_RARITY1', '1000', 1),
    ('EVOLUTION_STUDENT_COST_RARITY2', '2000', 1),
    ('EVOLUTION_STUDENT_COST_RARITY3', '5000', 1),
    ('EVOLUTION_STUDENT_COST_RARITY4', '10000', 1),
    ('EVOLUTION_YOKAI_COST_RARITY1', '500', 1),
    ('EVOLUTION_YOKAI_COST_RARITY2', '1000', 1),
    ('EVOLUTION_YOKAI_COST_RARITY3', '3000', 1),
    ('EVOLUTION_YOKAI_COST_RARITY4', '8000', 1),
    ('MAX_AP', '100', 1),
    ('ENEMY_TARGETING_RATE_1', '50', 1),
    ('ENEMY_TARGETING_RATE_2', '30', 1),
    ('ENEMY_TARGETING_RATE_3', '20', 1),
    ('TERMS_PRIVACY_URL', 'http://127.0.0.1/app/static/html/en/privacy.html', 0),
    ('TERMS_TRADE_URL', 'http://127.0.0.1/app/static/html/en/law_trade.html', 0),
    ('TERMS_RAMDOM_ITEM_URL', 'http://127.0.0.1/app/static/html/en/random_item.html', 0),
    ('REPAIR_STAMINA_MONEY_CONSUME_AMOUNT', '5', 1),
    ('REPAIR_STAMINA_ITEM_CONSUME_AMOUNT', '1', 1),
    ('ADD_CARD_LIMIT_CONSUME_AMOUNT', '10', 1),
    ('STRENGTHEN_STUDENT_COIN_RARE1', '100', 1),
    ('STRENGTHEN_STUDENT_COIN_RARE2', '200', 1),
    ('STRENGTHEN_STUDENT_COIN_RARE3', '300', 1),
    ('STRENGTHEN_STUDENT_COIN_RARE4', '400', 1),
    ('STRENGTHEN_STUDENT_COIN_RARE5', '500', 1),
    ('STRENGTHEN_STUDENT_COIN_COST_RATE', '10', 1),
    ('STRENGTHEN_STUDENT_COIN_LV_RATE', '10', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_RARE1', '500', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_RARE2', '1000', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_RARE3', '1500', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_RARE4', '2000', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_RARE5', '2500', 1),
    ('STRENGTHEN_STUDENT_SKILL_COIN_COST_RATE', '10', 1),
    ('STRENGTHEN_STUDENT_EXP_RARE1', '100', 1),
    ('STRENGTHEN_STUDENT_EXP_RARE2', '200', 1),
    ('STRENGTHEN_STUDENT_EXP_RARE3', '400', 1),
    ('STRENGTHEN_STUDENT_EXP_RARE4', '800', 1),
    ('STRENGTHEN_STUDENT_EXP_RARE5', '1600', 1),
    ('LIMIT_BREAK_STUDENT_COST_RARE1', '1000', 1),
    ('LIMIT_BREAK_STUDENT_COST_RARE2', '2000', 1),
    ('LIMIT_BREAK_STUDENT_COST_RARE3', '3000', 1),
    ('LIMIT_BREAK_STUDENT_COST_RARE4', '4000', 1),
    ('LIMIT_BREAK_STUDENT_COST_RARE5', '5000', 1),
    ('STRENGTHEN_YOKAI_COIN_RARE1', '100', 1),
    ('STRENGTHEN_YOKAI_COIN_RARE2', '200', 1),
    ('STRENGTHEN_YOKAI_COIN_RARE3', '300', 1),
    ('STRENGTHEN_YOKAI_COIN_RARE4', '400', 1),
    ('STRENGTHEN_YOKAI_COIN_RARE5', '500', 1),
    ('STRENGTHEN_YOKAI_COIN_COST_RATE', '10', 1),
    ('STRENGTHEN_YOKAI_COIN_LV_RATE', '10', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_RARE1', '500', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_RARE2', '1000', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_RARE3', '1500', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_RARE4', '2000', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_RARE5', '2500', 1),
    ('STRENGTHEN_YOKAI_SKILL_COIN_COST_RATE', '10', 1),
    ('STRENGTHEN_YOKAI_EXP_RARE1', '100', 1),
    ('STRENGTHEN_YOKAI_EXP_RARE2', '200', 1),
    ('STRENGTHEN_YOKAI_EXP_RARE3', '400', 1),
    ('STRENGTHEN_YOKAI_EXP_RARE4', '800', 1),
    ('STRENGTHEN_YOKAI_EXP_RARE5', '1600', 1),
    ('LIMIT_BREAK_YOKAI_COST_RARE1', '1000', 1),
    ('LIMIT_BREAK_YOKAI_COST_RARE2', '2000', 1),
    ('LIMIT_BREAK_YOKAI_COST_RARE3', '3000', 1),
    ('LIMIT_BREAK_YOKAI_COST_RARE4', '4000', 1),
    ('LIMIT_BREAK_YOKAI_COST_RARE5', '5000', 1),
    ('GACHA_HISTORY_LIMIT', '50', 1),
    ('RARE3_INTIMACY_POINT', '1', 1),
    ('RARE4_INTIMACY_POINT', '2', 1),
    ('RARE5_INTIMACY_POINT', '3', 1),
    ('MISSION_RESET_HOUR', '4', 1),
    ('GREET_LIST_LIMIT', '50', 1),
    ('GUILD_OPEN_RANK', '2', 1),
    ('GUILD_BONUS_TIME', '3600', 1),
    ('GUILD_BONUS_AT_ONE', '5', 1),
    ('GUILD_BONUS_MAX_RATE', '30', 1),
    ('GUILD_CHAT_POLLING_INTERVAL', '5', 1),
    ('GUILD_CHAT_MAX_COUNT', '50', 1),
    ('GUILD_SEARCH_LIMIT', '20', 1),
    ('GUILD_MAX_MEMBER', '30', 1),
    ('GUILD_MAX_APPLICANT_NUM', '10', 1),
    ('GUILD_MAX_BLOCK_NUM', '50', 1),
    ('GUILD_AUTO_LEAVE_DAY', '30', 1),
    ('GUILD_AUTO_DISSOLVE_DAY', '60', 1),
    ('LOBI_URL', 'http://127.0.0.1/app/static/html/en/community.html', 0),
    ('QUEST_DANGER_PER', '30', 1),
    ('HOME_LEFT_PERIOD', '30', 1),
    ('DORMITORY_LEFT_PERIOD', '30', 1),
    ('GIFT_ON_AMOUNT', '10', 1),
    ('GIFT_OFF_AMOUNT', '1', 1),
    ('PRESENT_BOX_UPDATE_INTERVAL', '300', 1),
    ('FOOTER_CHAT_POLLING_INTERVAL', '30', 1),
    ('STORY_AUTO_MODE_INTERVAL', '3', 1),
    ('FAVORITE_STAMP_MAX_COUNT', '10', 1);

-- m_pat_voice: read by PatVoiceMaster
CREATE TABLE m_pat_voice (
    character_m_id INTEGER,
    point_type INTEGER,
    id INTEGER,
    serif TEXT,
    voice_asset_path TEXT,
    character_pose_type INTEGER,
    star_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (character_m_id, point_type, id)
);

-- m_quest: read by QuestMaster
CREATE TABLE m_quest (
    id INTEGER,
    order_index INTEGER,
    name TEXT,
    category INTEGER,
    event_id INTEGER,
    require_level INTEGER,
    require_quest_m_id INTEGER,
    stage_m_id INTEGER,
    difficulty INTEGER,
    recommend_rank INTEGER,
    consume_item_m_id INTEGER,
    consume_resource_amount INTEGER,
    intimacy INTEGER,
    first_clear_reward_item_m_id INTEGER,
    first_clear_reward_item_amount INTEGER,
    enemy_set_m_id INTEGER,
    daytime_background_asset_path TEXT,
    night_background_asset_path TEXT,
    daytime_bgm_asset_path TEXT,
    night_bgm_asset_path TEXT,
    open_date_start_at INTEGER,
    open_date_end_at INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_quest (id, order_index, name, category, event_id, require_level, require_quest_m_id, stage_m_id, difficulty, recommend_rank, consume_item_m_id, consume_resource_amount, intimacy, first_clear_reward_item_m_id, first_clear_reward_item_amount, enemy_set_m_id, daytime_background_asset_path, night_background_asset_path, daytime_bgm_asset_path, night_bgm_asset_path, open_date_start_at, open_date_end_at) VALUES
    (1, 1, 'QUEST_NAME_1', 9, NULL, NULL, NULL, 1, 1, 1, NULL, 0, 0, NULL, 0, 1, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800);

-- m_quest_bonus: read by QuestBonusMaster
CREATE TABLE m_quest_bonus (
    quest_m_id INTEGER,
    "index" INTEGER,
    start_at TEXT,
    end_at TEXT,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (quest_m_id, "index")
);

-- m_quest_event_item_collect: read by QuestEventItemCollectMaster
CREATE TABLE m_quest_event_item_collect (
    event_id INTEGER,
    name TEXT,
    event_asset_path TEXT,
    item_m_id INTEGER,
    loop_reward_require_item_amount INTEGER,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (event_id)
);

-- m_quest_event_item_collect_reward_item: read by QuestEventItemCollectRewardItemMaster
CREATE TABLE m_quest_event_item_collect_reward_item (
    event_id INTEGER,
    require_event_item_amount INTEGER,
    name TEXT,
    item_m_id INTEGER,
    item_amount INTEGER,
    PRIMARY KEY (event_id, require_event_item_amount)
);

-- m_quest_event_item_collect_reward_loop: read by QuestEventItemCollectRewardLoopMaster
CREATE TABLE m_quest_event_item_collect_reward_loop (
    event_id INTEGER,
    "index" INTEGER,
    name TEXT,
    item_m_id INTEGER,
    item_amount INTEGER,
    PRIMARY KEY (event_id, "index")
);

-- m_quest_event_item_collect_slayer: read by QuestEventItemCollectSlayerMaster
CREATE TABLE m_quest_event_item_collect_slayer (
    event_id INTEGER,
    character_type INTEGER,
    card_m_id INTEGER,
    order_index INTEGER,
    rate INTEGER,
    PRIMARY KEY (event_id, character_type, card_m_id)
);

-- m_quest_open_time: read by QuestOpenTimeMaster
CREATE TABLE m_quest_open_time (
    quest_m_id INTEGER,
    "index" INTEGER,
    start_at TEXT,
    end_at TEXT,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (quest_m_id, "index")
);

-- m_quest_skill: read by QuestSkillMaster
CREATE TABLE m_quest_skill (
    id INTEGER,
    name TEXT,
    description TEXT,
    sp INTEGER,
    asset_path TEXT,
    effect_turn INTEGER,
    effect1_type INTEGER,
    effect1_scope INTEGER,
    effect1_target INTEGER,
    effect1_value_min INTEGER,
    effect1_value_max INTEGER,
    effect1_asset_path TEXT,
    effect2_type INTEGER,
    effect2_scope INTEGER,
    effect2_target INTEGER,
    effect2_value_min INTEGER,
    effect2_value_max INTEGER,
    effect2_asset_path TEXT,
    effect3_type INTEGER,
    effect3_scope INTEGER,
    effect3_target INTEGER,
    effect3_value_min INTEGER,
    effect3_value_max INTEGER,
    effect3_asset_path TEXT,
    effect4_type INTEGER,
    effect4_scope INTEGER,
    effect4_target INTEGER,
    effect4_value_min INTEGER,
    effect4_value_max INTEGER,
    effect4_asset_path TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_quest_skill (id, name, description, sp, asset_path, effect_turn, effect1_type, effect1_scope, effect1_target, effect1_value_min, effect1_value_max, effect1_asset_path, effect2_type, effect2_scope, effect2_target, effect2_value_min, effect2_value_max, effect2_asset_path, effect3_type, effect3_scope, effect3_target, effect3_value_min, effect3_value_max, effect3_asset_path, effect4_type, effect4_scope, effect4_target, effect4_value_min, effect4_value_max, effect4_asset_path) VALUES
    (1, 'SKILL_NAME_1', 'SKILL_DESC_1', 2, 'ui_quest|skill_00001', 0, 1, 1, 2, 100, 120, 'anim_quest|Attack', 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL),
    (2, 'SKILL_NAME_2', 'SKILL_DESC_2', 2, 'ui_quest|skill_00002', 0, 2, 1, 1, 100, 120, 'anim_quest|Attack', 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL),
    (3, 'SKILL_NAME_3', 'SKILL_DESC_3', 2, 'ui_quest|skill_00003', 0, 1, 1, 2, 100, 120, 'anim_quest|Attack', 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL, 0, 0, 0, NULL, NULL, NULL);

-- m_rare: read by RareMaster
CREATE TABLE m_rare (
    rare INTEGER,
    max_lv INTEGER,
    PRIMARY KEY (rare)
);
INSERT INTO m_rare (rare, max_lv) VALUES
    (1, 20),
    (2, 30),
    (3, 40),
    (4, 50),
    (5, 60);

-- m_reward_voice: read by RewardVoiceMaster
CREATE TABLE m_reward_voice (
    character_m_id INTEGER,
    id INTEGER,
    name TEXT,
    serif TEXT,
    character_pose_type INTEGER,
    voice_asset_path TEXT,
    require_care_lv INTEGER,
    require_story_index INTEGER,
    PRIMARY KEY (character_m_id, id)
);

-- m_reward_voice_event: read by RewardVoiceEventMaster
CREATE TABLE m_reward_voice_event (
    character_m_id INTEGER,
    id INTEGER,
    name TEXT,
    serif TEXT,
    character_pose_type INTEGER,
    voice_asset_path TEXT,
    event_kind INTEGER,
    event_id INTEGER,
    require_variable1 TEXT,
    require_variable2 TEXT,
    require_variable3 TEXT,
    PRIMARY KEY (character_m_id, id)
);

-- m_shop_item_product: read by ShopItemProductMaster
CREATE TABLE m_shop_item_product (
    id INTEGER,
    name TEXT,
    description TEXT,
    custom_thumbnail_asset_path TEXT,
    resource_type INTEGER,
    consume_amount INTEGER,
    item_m_id INTEGER,
    sell_amount INTEGER,
    "order" INTEGER,
    buy_limit INTEGER,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (id)
);

-- m_shop_money_product: read by ShopMoneyProductMaster
CREATE TABLE m_shop_money_product (
    id INTEGER,
    name TEXT,
    purchased_money_amount INTEGER,
    free_money_amount INTEGER,
    store_product_id TEXT,
    yen_price INTEGER,
    tier INTEGER,
    alternate_tier INTEGER,
    "order" INTEGER,
    buy_limit INTEGER,
    shop_money_sale_m_id INTEGER,
    start_date_at INTEGER,
    end_date_at INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_shop_money_product (id, name, purchased_money_amount, free_money_amount, store_product_id, yen_price, tier, alternate_tier, "order", buy_limit, shop_money_sale_m_id, start_date_at, end_date_at) VALUES
    (1, 'SHOP_MONEY_PRODUCT_NAME_1', 100, 0, 'com.example.game.gem100', 120, NULL, NULL, 1, NULL, NULL, 1577836800, 2145916800),
    (2, 'SHOP_MONEY_PRODUCT_NAME_2', 500, 0, 'com.example.game.gem500', 610, NULL, NULL, 2, NULL, NULL, 1577836800, 2145916800);

-- m_shop_money_sale: read by ShopMoneySaleMaster
CREATE TABLE m_shop_money_sale (
    id INTEGER,
    sale_type INTEGER,
    home_badge TEXT,
    shop_list_badge TEXT,
    sale_param TEXT,
    PRIMARY KEY (id)
);

-- m_shop_purchase_limit: read by ShopPurchaseLimitMaster
CREATE TABLE m_shop_purchase_limit (
    age INTEGER,
    purchase_limit INTEGER,
    PRIMARY KEY (age)
);
INSERT INTO m_shop_purchase_limit (age, purchase_limit) VALUES
    (15, 5000),
    (19, 10000),
    (99, 1000000);

-- m_stage: read by StageMaster
CREATE TABLE m_stage (
    id INTEGER,
    name TEXT,
    description TEXT,
    asset_path TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_stage (id, name, description, asset_path) VALUES
    (1, 'STAGE_NAME_1', 'STAGE_DESC_1', 'bg_quest|stage_00001');

-- m_stamp: read by StampMaster
CREATE TABLE m_stamp (
    id INTEGER,
    order_index INTEGER,
    name TEXT,
    character_m_id1 INTEGER,
    character_m_id2 INTEGER,
    character_m_id3 INTEGER,
    character_m_id4 INTEGER,
    character_m_id5 INTEGER,
    PRIMARY KEY (id)
);

-- m_stamp_event: read by StampEventMaster
CREATE TABLE m_stamp_event (
    id INTEGER,
    order_index INTEGER,
    name TEXT,
    require_description TEXT,
    character_m_id1 INTEGER,
    character_m_id2 INTEGER,
    character_m_id3 INTEGER,
    character_m_id4 INTEGER,
    character_m_id5 INTEGER,
    event_kind INTEGER,
    event_id INTEGER,
    require_variable1 TEXT,
    require_variable2 TEXT,
    require_variable3 TEXT,
    PRIMARY KEY (id)
);

-- m_story_character_action: read by StoryCharacterActionMaster
CREATE TABLE m_story_character_action (
    id INTEGER,
    turn INTEGER,
    number INTEGER,
    action_type INTEGER,
    param1 TEXT,
    param2 TEXT,
    param3 TEXT,
    param4 TEXT,
    param5 TEXT,
    param6 TEXT,
    PRIMARY KEY (id, turn, number)
);

-- m_story_character_episode: read by StoryCharacterEpisodeMaster
CREATE TABLE m_story_character_episode (
    character_m_id INTEGER,
    story_index INTEGER,
    name TEXT,
    title TEXT,
    require_intimacy_point INTEGER,
    require_care_lv INTEGER,
    reward_item_m_id INTEGER,
    reward_item_amount INTEGER,
    PRIMARY KEY (character_m_id, story_index)
);

-- m_story_character_sequence: read by StoryCharacterSequenceMaster
CREATE TABLE m_story_character_sequence (
    character_m_id INTEGER,
    story_index INTEGER,
    sequence_index INTEGER,
    skippable INTEGER,
    jump_index INTEGER,
    action_m_id INTEGER,
    PRIMARY KEY (character_m_id, story_index, sequence_index)
);

-- m_story_event_action: read by StoryEventActionMaster
CREATE TABLE m_story_event_action (
    id INTEGER,
    turn INTEGER,
    number INTEGER,
    action_type INTEGER,
    param1 TEXT,
    param2 TEXT,
    param3 TEXT,
    param4 TEXT,
    param5 TEXT,
    param6 TEXT,
    PRIMARY KEY (id, turn, number)
);

-- m_story_event_chapter: read by StoryEventChapterMaster
CREATE TABLE m_story_event_chapter (
    event_kind INTEGER,
    event_id INTEGER,
    name TEXT,
    sort_id INTEGER,
    event_asset_path TEXT,
    start_at INTEGER,
    PRIMARY KEY (event_kind, event_id)
);

-- m_story_event_episode: read by StoryEventEpisodeMaster
CREATE TABLE m_story_event_episode (
    event_kind INTEGER,
    event_id INTEGER,
    story_index INTEGER,
    name TEXT,
    title TEXT,
    require_variable1 TEXT,
    require_variable2 TEXT,
    require_variable3 TEXT,
    reward_item_m_id INTEGER,
    reward_item_amount INTEGER,
    PRIMARY KEY (event_kind, event_id, story_index)
);

-- m_story_event_sequence: read by StoryEventSequenceMaster
CREATE TABLE m_story_event_sequence (
    event_kind INTEGER,
    event_id INTEGER,
    story_index INTEGER,
    sequence_index INTEGER,
    skippable INTEGER,
    jump_index INTEGER,
    action_m_id INTEGER,
    PRIMARY KEY (event_kind, event_id, story_index, sequence_index)
);

-- m_story_letter_action: read by StoryLetterActionMaster
CREATE TABLE m_story_letter_action (
    id INTEGER,
    turn INTEGER,
    number INTEGER,
    action_type INTEGER,
    param1 TEXT,
    param2 TEXT,
    param3 TEXT,
    param4 TEXT,
    param5 TEXT,
    param6 TEXT,
    PRIMARY KEY (id, turn, number)
);

-- m_story_letter_episode: read by StoryLetterEpisodeMaster
CREATE TABLE m_story_letter_episode (
    character_m_id INTEGER,
    story_index INTEGER,
    title TEXT,
    require_care_lv INTEGER,
    require_item_m_id INTEGER,
    require_item_ammount INTEGER,
    reward_item_m_id INTEGER,
    reward_item_amount INTEGER,
    PRIMARY KEY (character_m_id, story_index)
);

-- m_story_letter_sequence: read by StoryLetterSequenceMaster
CREATE TABLE m_story_letter_sequence (
    character_m_id INTEGER,
    story_index INTEGER,
    sequence_index INTEGER,
    skippable INTEGER,
    jump_index INTEGER,
    action_m_id INTEGER,
    PRIMARY KEY (character_m_id, story_index, sequence_index)
);

-- m_story_main_action: read by StoryMainActionMaster
CREATE TABLE m_story_main_action (
    id INTEGER,
    turn INTEGER,
    number INTEGER,
    action_type INTEGER,
    param1 TEXT,
    param2 TEXT,
    param3 TEXT,
    param4 TEXT,
    param5 TEXT,
    param6 TEXT,
    PRIMARY KEY (id, turn, number)
);

-- m_story_main_chapter: read by StoryMainChapterMaster
CREATE TABLE m_story_main_chapter (
    id INTEGER,
    name TEXT,
    title TEXT,
    asset_path TEXT,
    PRIMARY KEY (id)
);
INSERT INTO m_story_main_chapter (id, name, title, asset_path) VALUES
    (1, 'STORY_CHAPTER_NAME_1', 'STORY_CHAPTER_TITLE_1', 'ui_story_list|chapter_00001');

-- m_story_main_episode: read by StoryMainEpisodeMaster
CREATE TABLE m_story_main_episode (
    story_chapter_m_id INTEGER,
    story_index INTEGER,
    name TEXT,
    title TEXT,
    require_user_lv INTEGER,
    unlock_character_m_id_list TEXT,
    reward_item_m_id INTEGER,
    reward_item_amount INTEGER,
    PRIMARY KEY (story_chapter_m_id, story_index)
);
INSERT INTO m_story_main_episode (story_chapter_m_id, story_index, name, title, require_user_lv, unlock_character_m_id_list, reward_item_m_id, reward_item_amount) VALUES
    (1, 1, 'STORY_EPISODE_NAME_1_1', 'STORY_EPISODE_TITLE_1_1', 1, '1,2,3', 1, 10),
    (1, 2, 'STORY_EPISODE_NAME_1_2', 'STORY_EPISODE_TITLE_1_2', 1, NULL, 2, 1000),
    (1, 3, 'STORY_EPISODE_NAME_1_3', 'STORY_EPISODE_TITLE_1_3', 1, NULL, 1, 10);

-- m_story_main_sequence: read by StoryMainSequenceMaster
CREATE TABLE m_story_main_sequence (
    story_chapter_m_id INTEGER,
    story_index INTEGER,
    sequence_index INTEGER,
    skippable INTEGER,
    jump_index INTEGER,
    action_m_id INTEGER,
    PRIMARY KEY (story_chapter_m_id, story_index, sequence_index)
);

-- m_strengthen_success_parameter: read by StrengthenSuccessParameterMaster
CREATE TABLE m_strengthen_success_parameter (
    id INTEGER,
    success_type INTEGER,
    weight INTEGER,
    rate INTEGER,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (id)
);

-- m_student_card: read by StudentCardMaster
CREATE TABLE m_student_card (
    id INTEGER,
    character_m_id INTEGER,
    name TEXT,
    rare INTEGER,
    cost INTEGER,
    hp_min INTEGER,
    hp_max INTEGER,
    offense_min INTEGER,
    offense_max INTEGER,
    defence_min INTEGER,
    defence_max INTEGER,
    avoidance_min INTEGER,
    avoidance_max INTEGER,
    death_resistance_min INTEGER,
    death_resistance_max INTEGER,
    quest_skill1_m_id INTEGER,
    quest_skill2_m_id INTEGER,
    quest_skill3_m_id INTEGER,
    gvg_skill_m_id INTEGER,
    student_card_m_id_after_evolution INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_student_card (id, character_m_id, name, rare, cost, hp_min, hp_max, offense_min, offense_max, defence_min, defence_max, avoidance_min, avoidance_max, death_resistance_min, death_resistance_max, quest_skill1_m_id, quest_skill2_m_id, quest_skill3_m_id, gvg_skill_m_id, student_card_m_id_after_evolution) VALUES
    (10001, 1, 'CARD_NAME_10001', 3, 10, 300, 900, 100, 300, 80, 240, 5, 15, 5, 15, 1, NULL, NULL, NULL, 10011),
    (10002, 2, 'CARD_NAME_10002', 3, 10, 300, 900, 100, 300, 80, 240, 5, 15, 5, 15, 2, NULL, NULL, NULL, 10012),
    (10003, 3, 'CARD_NAME_10003', 3, 10, 300, 900, 100, 300, 80, 240, 5, 15, 5, 15, 1, NULL, NULL, NULL, 10013);

-- m_student_card_lv: read by StudentCardLvMaster
CREATE TABLE m_student_card_lv (
    lv INTEGER,
    exp INTEGER,
    PRIMARY KEY (lv)
);
INSERT INTO m_student_card_lv (lv, exp) VALUES
    (1, 0),
    (2, 40),
    (3, 120),
    (4, 240),
    (5, 400),
    (6, 600),
    (7, 840),
    (8, 1120),
    (9, 1440),
    (10, 1800),
    (11, 2200),
    (12, 2640),
    (13, 3120),
    (14, 3640),
    (15, 4200),
    (16, 4800),
    (17, 5440),
    (18, 6120),
    (19, 6840),
    (20, 7600),
    (21, 8400),
    (22, 9240),
    (23, 10120),
    (24, 11040),
    (25, 12000),
    (26, 13000),
    (27, 14040),
    (28, 15120),
    (29, 16240),
    (30, 17400),
    (31, 18600),
    (32, 19840),
    (33, 21120),
    (34, 22440),
    (35, 23800),
    (36, 25200),
    (37, 26640),
    (38, 28120),
    (39, 29640),
    (40, 31200),
    (41, 32800),
    (42, 34440),
    (43, 36120),
    (44, 37840),
    (45, 39600),
    (46, 41400),
    (47, 43240),
    (48, 45120),
    (49, 47040),
    (50, 49000),
    (51, 51000),
    (52, 53040),
    (53, 55120),
    (54, 57240),
    (55, 59400),
    (56, 61600),
    (57, 63840),
    (58, 66120),
    (59, 68440),
    (60, 70800),
    (61, 73200),
    (62, 75640),
    (63, 78120),
    (64, 80640),
    (65, 83200),
    (66, 85800),
    (67, 88440),
    (68, 91120),
    (69, 93840),
    (70, 96600),
    (71, 99400),
    (72, 102240),
    (73, 105120),
    (74, 108040),
    (75, 111000),
    (76, 114000),
    (77, 117040),
    (78, 120120),
    (79, 123240),
    (80, 126400);

-- m_student_care_lv: read by StudentCareLvMaster
CREATE TABLE m_student_care_lv (
    lv INTEGER,
    point INTEGER,
    item_m_id INTEGER,
    item_amount INTEGER,
    PRIMARY KEY (lv)
);
INSERT INTO m_student_care_lv (lv, point, item_m_id, item_amount) VALUES
    (1, 0, NULL, NULL),
    (2, 50, NULL, NULL),
    (3, 150, NULL, NULL),
    (4, 300, NULL, NULL),
    (5, 500, 1, 10),
    (6, 750, NULL, NULL),
    (7, 1050, NULL, NULL),
    (8, 1400, NULL, NULL),
    (9, 1800, NULL, NULL),
    (10, 2250, 1, 30);

-- m_support_easy_tutorial: read by SupportEasyTutorialMaster
CREATE TABLE m_support_easy_tutorial (
    easy_tutorial_type INTEGER,
    title TEXT,
    order_num INTEGER,
    PRIMARY KEY (easy_tutorial_type)
);
INSERT INTO m_support_easy_tutorial (easy_tutorial_type, title, order_num) VALUES
    (901, 'EASY_TUTORIAL_TITLE_901', 1),
    (301, 'EASY_TUTORIAL_TITLE_301', 2);

-- m_tutorial_clear_reward: read by TutorialClearRewardMaster
CREATE TABLE m_tutorial_clear_reward (
    id INTEGER,
    reason_message TEXT,
    start_at INTEGER,
    end_at INTEGER,
    PRIMARY KEY (id)
);

-- m_tutorial_clear_reward_item: read by TutorialClearRewardItemMaster
CREATE TABLE m_tutorial_clear_reward_item (
    tutorial_clear_reward_m_id INTEGER,
    item_m_id INTEGER,
    amount INTEGER,
    PRIMARY KEY (tutorial_clear_reward_m_id, item_m_id)
);

-- m_user_level: read by UserLevelMaster
CREATE TABLE m_user_level (
    level INTEGER,
    exp INTEGER,
    stamina INTEGER,
    cost INTEGER,
    item_m_id INTEGER,
    item_amount INTEGER,
    PRIMARY KEY (level)
);
INSERT INTO m_user_level (level, exp, stamina, cost, item_m_id, item_amount) VALUES
    (1, 0, 21, 60, 1, 5),
    (2, 100, 22, 62, 1, 5),
    (3, 300, 23, 64, 1, 5),
    (4, 600, 24, 66, 1, 5),
    (5, 1000, 25, 68, 1, 5),
    (6, 1500, 26, 70, 1, 5),
    (7, 2100, 27, 72, 1, 5),
    (8, 2800, 28, 74, 1, 5),
    (9, 3600, 29, 76, 1, 5),
    (10, 4500, 30, 78, 1, 5),
    (11, 5500, 31, 80, 1, 5),
    (12, 6600, 32, 82, 1, 5),
    (13, 7800, 33, 84, 1, 5),
    (14, 9100, 34, 86, 1, 5),
    (15, 10500, 35, 88, 1, 5),
    (16, 12000, 36, 90, 1, 5),
    (17, 13600, 37, 92, 1, 5),
    (18, 15300, 38, 94, 1, 5),
    (19, 17100, 39, 96, 1, 5),
    (20, 19000, 40, 98, 1, 5),
    (21, 21000, 41, 100, 1, 5),
    (22, 23100, 42, 102, 1, 5),
    (23, 25300, 43, 104, 1, 5),
    (24, 27600, 44, 106, 1, 5),
    (25, 30000, 45, 108, 1, 5),
    (26, 32500, 46, 110, 1, 5),
    (27, 35100, 47, 112, 1, 5),
    (28, 37800, 48, 114, 1, 5),
    (29, 40600, 49, 116, 1, 5),
    (30, 43500, 50, 118, 1, 5);

-- m_version: read by VersionMaster
CREATE TABLE m_version (
    version INTEGER,
    PRIMARY KEY (version)
);
INSERT INTO m_version (version) VALUES
    (1);

-- m_yokai_card: read by YokaiCardMaster
CREATE TABLE m_yokai_card (
    id INTEGER,
    character_m_id INTEGER,
    name TEXT,
    rare INTEGER,
    cost INTEGER,
    hp_min INTEGER,
    hp_max INTEGER,
    offense_min INTEGER,
    offense_max INTEGER,
    defence_min INTEGER,
    defence_max INTEGER,
    avoidance_min INTEGER,
    avoidance_max INTEGER,
    death_resistance_min INTEGER,
    death_resistance_max INTEGER,
    quest_skill1_m_id INTEGER,
    gvg_skill1_m_id INTEGER,
    gvg_skill2_m_id INTEGER,
    gvg_skill3_m_id INTEGER,
    gvg_skill4_m_id INTEGER,
    yokai_card_m_id_after_evolution INTEGER,
    PRIMARY KEY (id)
);
INSERT INTO m_yokai_card (id, character_m_id, name, rare, cost, hp_min, hp_max, offense_min, offense_max, defence_min, defence_max, avoidance_min, avoidance_max, death_resistance_min, death_resistance_max, quest_skill1_m_id, gvg_skill1_m_id, gvg_skill2_m_id, gvg_skill3_m_id, gvg_skill4_m_id, yokai_card_m_id_after_evolution) VALUES
    (20001, 101, 'CARD_NAME_20001', 2, 6, 200, 600, 100, 300, 80, 240, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, 20011),
    (20002, 102, 'CARD_NAME_20002', 2, 6, 200, 600, 100, 300, 80, 240, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, 20012),
    (20003, 103, 'CARD_NAME_20003', 2, 6, 200, 600, 100, 300, 80, 240, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, 20013),
    (20004, 101, 'CARD_NAME_20004', 1, 3, 100, 300, 50, 150, 40, 120, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, 20014),
    (20005, 102, 'CARD_NAME_20005', 1, 3, 100, 300, 50, 150, 40, 120, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, 20015);

-- m_yokai_card_lv: read by YokaiCardLvMaster
CREATE TABLE m_yokai_card_lv (
    lv INTEGER,
    exp INTEGER,
    PRIMARY KEY (lv)
);
INSERT INTO m_yokai_card_lv (lv, exp) VALUES
    (1, 0),
    (2, 40),
    (3, 120),
    (4, 240),
    (5, 400),
    (6, 600),
    (7, 840),
    (8, 1120),
    (9, 1440),
    (10, 1800),
    (11, 2200),
    (12, 2640),
    (13, 3120),
    (14, 3640),
    (15, 4200),
    (16, 4800),
    (17, 5440),
    (18, 6120),
    (19, 6840),
    (20, 7600),
    (21, 8400),
    (22, 9240),
    (23, 10120),
    (24, 11040),
    (25, 12000),
    (26, 13000),
    (27, 14040),
    (28, 15120),
    (29, 16240),
    (30, 17400),
    (31, 18600),
    (32, 19840),
    (33, 21120),
    (34, 22440),
    (35, 23800),
    (36, 25200),
    (37, 26640),
    (38, 28120),
    (39, 29640),
    (40, 31200),
    (41, 32800),
    (42, 34440),
    (43, 36120),
    (44, 37840),
    (45, 39600),
    (46, 41400),
    (47, 43240),
    (48, 45120),
    (49, 47040),
    (50, 49000),
    (51, 51000),
    (52, 53040),
    (53, 55120),
    (54, 57240),
    (55, 59400),
    (56, 61600),
    (57, 63840),
    (58, 66120),
    (59, 68440),
    (60, 70800),
    (61, 73200),
    (62, 75640),
    (63, 78120),
    (64, 80640),
    (65, 83200),
    (66, 85800),
    (67, 88440),
    (68, 91120),
    (69, 93840),
    (70, 96600),
    (71, 99400),
    (72, 102240),
    (73, 105120),
    (74, 108040),
    (75, 111000),
    (76, 114000),
    (77, 117040),
    (78, 120120),
    (79, 123240),
    (80, 126400);

-- m_yokai_care_lv: read by YokaiCareLvMaster
CREATE TABLE m_yokai_care_lv (
    lv INTEGER,
    point INTEGER,
    item_m_id INTEGER,
    item_amount INTEGER,
    PRIMARY KEY (lv)
);
INSERT INTO m_yokai_care_lv (lv, point, item_m_id, item_amount) VALUES
    (1, 0, NULL, NULL),
    (2, 50, NULL, NULL),
    (3, 150, NULL, NULL),
    (4, 300, NULL, NULL),
    (5, 500, 1, 10),
    (6, 750, NULL, NULL),
    (7, 1050, NULL, NULL),
    (8, 1400, NULL, NULL),
    (9, 1800, NULL, NULL),
    (10, 2250, 1, 30);

COMMIT;
-- story: main chapter 2, character stories and letters, the sequences and actions of every episode
-- (tutorial stories 1-3 of chapter 1 included). Sequence jump_index 0 names no sequence: the story ends there.
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('STORY_CHAPTER_NAME_2', 'Chapter 2', 'Chapter 2'),
    ('STORY_CHAPTER_TITLE_2', 'The Old School Building', 'The Old School Building'),
    ('STORY_EPISODE_NAME_2_1', 'Episode 1', 'Episode 1'),
    ('STORY_EPISODE_TITLE_2_1', 'A Voice in the Hall', 'A Voice in the Hall'),
    ('STORY_EPISODE_NAME_2_2', 'Episode 2', 'Episode 2'),
    ('STORY_EPISODE_TITLE_2_2', 'Behind the Door', 'Behind the Door'),
    ('STORY_CHARA_EPISODE_NAME_1_1', 'Story 1', 'Story 1'),
    ('STORY_CHARA_EPISODE_TITLE_1_1', 'After School', 'After School'),
    ('STORY_CHARA_EPISODE_NAME_1_2', 'Story 2', 'Story 2'),
    ('STORY_CHARA_EPISODE_TITLE_1_2', 'A Promise', 'A Promise'),
    ('STORY_CHARA_EPISODE_NAME_101_1', 'Story 1', 'Story 1'),
    ('STORY_CHARA_EPISODE_TITLE_101_1', 'Fox Fire', 'Fox Fire'),
    ('STORY_LETTER_TITLE_1_1', 'A Letter of Thanks', 'A Letter of Thanks'),
    ('STORY_LETTER_TITLE_1_2', 'A Secret Letter', 'A Secret Letter'),
    ('STORY_SERIF_T1_1', 'Welcome to the academy, <first_name>.', 'Welcome to the academy, <first_name>.'),
    ('STORY_SERIF_T2_1', 'Yokai live here beside us.', 'Yokai live here beside us.'),
    ('STORY_SERIF_T3_1', 'Now you know how to fight. Good luck!', 'Now you know how to fight. Good luck!'),
    ('STORY_SERIF_2_1_1', 'Did you hear that? Someone is in the old building.', 'Did you hear that? Someone is in the old building.'),
    ('STORY_SERIF_2_1_2', 'Wait for me! I am coming too!', 'Wait for me! I am coming too!'),
    ('STORY_SERIF_2_1_3', 'Which way should we go?', 'Which way should we go?'),
    ('STORY_BRANCH_2_1_A', 'Go upstairs', 'Go upstairs'),
    ('STORY_BRANCH_2_1_B', 'Go down to the cellar', 'Go down to the cellar'),
    ('STORY_SERIF_2_1_4', 'The stairs creak... but the voice is above us.', 'The stairs creak... but the voice is above us.'),
    ('STORY_SERIF_2_1_5', 'It is so dark down here! Something flashed!', 'It is so dark down here! Something flashed!'),
    ('STORY_SERIF_2_1_6', 'Look, an old key. Let us come back tomorrow.', 'Look, an old key. Let us come back tomorrow.'),
    ('STORY_SERIF_2_2_1', 'The door opens with the old key.', 'The door opens with the old key.'),
    ('STORY_SERIF_C1_1_1', 'Do you have a moment after class?', 'Do you have a moment after class?'),
    ('STORY_SERIF_C1_1_2', 'Then walk me home. I want to show you something.', 'Then walk me home. I want to show you something.'),
    ('STORY_BRANCH_C1_1_A', 'Of course', 'Of course'),
    ('STORY_BRANCH_C1_1_B', 'Maybe later', 'Maybe later'),
    ('STORY_SERIF_C1_1_3', 'Oh... then another day.', 'Oh... then another day.'),
    ('STORY_SERIF_C1_2_1', 'You kept your promise.', 'You kept your promise.'),
    ('STORY_SERIF_C101_1_1', 'Hmph. A human who can see me?', 'Hmph. A human who can see me?'),
    ('STORY_LETTER_TEXT_1_1', 'Dear <first_name>,<br>thank you for helping me today.', 'Dear <first_name>,<br>thank you for helping me today.'),
    ('STORY_SERIF_L1_1_1', 'A letter was left on your desk.', 'A letter was left on your desk.'),
    ('STORY_LETTER_TEXT_1_2', 'Meet me at the old building at night.', 'Meet me at the old building at night.');

INSERT INTO m_story_main_chapter (id, name, title, asset_path) VALUES
    (2, 'STORY_CHAPTER_NAME_2', 'STORY_CHAPTER_TITLE_2', 'ui_story_list|chapter_00002');

INSERT INTO m_story_main_episode (story_chapter_m_id, story_index, name, title, require_user_lv, unlock_character_m_id_list, reward_item_m_id, reward_item_amount) VALUES
    (2, 1, 'STORY_EPISODE_NAME_2_1', 'STORY_EPISODE_TITLE_2_1', 1, '101', 1, 20),
    (2, 2, 'STORY_EPISODE_NAME_2_2', 'STORY_EPISODE_TITLE_2_2', 5, NULL, 2, 2000);

INSERT INTO m_story_main_sequence (story_chapter_m_id, story_index, sequence_index, skippable, jump_index, action_m_id) VALUES
    (1, 1, 1, 1, 0, 1011),
    (1, 2, 1, 1, 0, 1021),
    (1, 3, 1, 1, 0, 1031),
    (2, 1, 1, 1, 2, 2011),
    (2, 1, 2, 1, 3, 2012),
    (2, 1, 3, 0, 0, 2013),
    (2, 1, 4, 1, 6, 2014),
    (2, 1, 5, 1, 6, 2015),
    (2, 1, 6, 1, 0, 2016),
    (2, 2, 1, 1, 0, 2021);

INSERT INTO m_story_main_action (id, turn, number, action_type, param1, param2, param3, param4, param5, param6) VALUES
    (1011, 1, 1, 3, 'bg_home|bg_00001', '1', NULL, NULL, NULL, NULL),
    (1011, 2, 1, 101, '1', '101', '4', '1', NULL, NULL),
    (1011, 3, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_T1_1', NULL, '0', NULL, NULL),
    (1021, 1, 1, 3, 'bg_home|bg_00001', '0', NULL, NULL, NULL, NULL),
    (1021, 2, 1, 203, '101', '101', '4', '1', NULL, NULL),
    (1021, 3, 1, 4, 'CHARACTER_NAME_101', 'STORY_SERIF_T2_1', NULL, '0', NULL, NULL),
    (1031, 1, 1, 3, 'bg_quest|bg_00001', '0', NULL, NULL, NULL, NULL),
    (1031, 2, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_T3_1', NULL, '0', NULL, NULL),
    (2011, 1, 1, 3, 'bg_quest|bg_00001', '1', NULL, NULL, NULL, NULL),
    (2011, 1, 2, 0, 'common_sound|bgm_common_title_001', NULL, NULL, NULL, NULL, NULL),
    (2011, 2, 1, 101, '1', '101', '4', '1', NULL, NULL),
    (2011, 3, 1, 5, '1', NULL, NULL, NULL, NULL, NULL),
    (2011, 3, 2, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_2_1_1', 'voice_00001|voice_001', '0', NULL, NULL),
    (2012, 1, 1, 103, '2', '101', '7', '1', '5', NULL),
    (2012, 1, 2, 2, 'story_se|se_story_001', NULL, NULL, NULL, NULL, NULL),
    (2012, 2, 1, 105, '1', '3', NULL, NULL, NULL, NULL),
    (2012, 3, 1, 202, '2', '2', '40', '0.15', NULL, NULL),
    (2012, 3, 2, 402, '1', '0.5', NULL, NULL, NULL, NULL),
    (2012, 3, 3, 5, '2', NULL, NULL, NULL, NULL, NULL),
    (2012, 3, 4, 4, 'CHARACTER_NAME_2', 'STORY_SERIF_2_1_2', NULL, '3', NULL, NULL),
    (2013, 1, 1, 201, '1', '2', NULL, NULL, NULL, NULL),
    (2013, 2, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_2_1_3', NULL, '0', NULL, NULL),
    (2013, 3, 1, 6, 'STORY_BRANCH_2_1_A', '4', 'STORY_BRANCH_2_1_B', '5', NULL, NULL),
    (2014, 1, 1, 205, '1', '102', NULL, NULL, NULL, NULL),
    (2014, 1, 2, 106, '3', '101', '1', '2', '4', NULL),
    (2014, 2, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_2_1_4', NULL, '0', NULL, NULL),
    (2015, 1, 1, 401, '2', '2', NULL, NULL, NULL, NULL),
    (2015, 2, 1, 402, '2', '0.5', NULL, NULL, NULL, NULL),
    (2015, 2, 2, 4, 'CHARACTER_NAME_2', 'STORY_SERIF_2_1_5', NULL, '0', NULL, NULL),
    (2016, 1, 1, 3, 'bg_quest|bg_00002', '2', NULL, NULL, NULL, NULL),
    (2016, 2, 1, 301, 'ui_story|item_00001', NULL, NULL, NULL, NULL, NULL),
    (2016, 2, 2, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_2_1_6', NULL, '0', NULL, NULL),
    (2016, 3, 1, 302, 'ui_story|item_00001', NULL, NULL, NULL, NULL, NULL),
    (2016, 3, 2, 102, '1', NULL, NULL, NULL, NULL, NULL),
    (2016, 3, 3, 104, '2', '7', NULL, NULL, NULL, NULL),
    (2016, 3, 4, 107, '3', '1', NULL, NULL, NULL, NULL),
    (2016, 3, 5, 1, NULL, NULL, NULL, NULL, NULL, NULL),
    (2021, 1, 1, 3, 'bg_quest|bg_00002', '0', NULL, NULL, NULL, NULL),
    (2021, 2, 1, 109, '102', '101', '1', '1', '4', NULL),
    (2021, 3, 1, 4, '', 'STORY_SERIF_2_2_1', NULL, '0', NULL, NULL),
    (2021, 4, 1, 108, '102', '7', NULL, NULL, NULL, NULL),
    (2021, 4, 2, 204, '101', NULL, NULL, NULL, NULL, NULL);

INSERT INTO m_story_character_episode (character_m_id, story_index, name, title, require_intimacy_point, require_care_lv, reward_item_m_id, reward_item_amount) VALUES
    (1, 1, 'STORY_CHARA_EPISODE_NAME_1_1', 'STORY_CHARA_EPISODE_TITLE_1_1', 0, 0, 1, 5),
    (1, 2, 'STORY_CHARA_EPISODE_NAME_1_2', 'STORY_CHARA_EPISODE_TITLE_1_2', 1000, 0, 32, 1),
    (101, 1, 'STORY_CHARA_EPISODE_NAME_101_1', 'STORY_CHARA_EPISODE_TITLE_101_1', 0, 0, 33, 1);

INSERT INTO m_story_character_sequence (character_m_id, story_index, sequence_index, skippable, jump_index, action_m_id) VALUES
    (1, 1, 1, 1, 2, 1011),
    (1, 1, 2, 0, 0, 1012),
    (1, 1, 3, 1, 0, 1013),
    (1, 1, 4, 1, 0, 1014),
    (1, 2, 1, 1, 0, 1021),
    (101, 1, 1, 1, 0, 101011);

INSERT INTO m_story_character_action (id, turn, number, action_type, param1, param2, param3, param4, param5, param6) VALUES
    (1011, 1, 1, 3, 'bg_home|bg_00002', '0', NULL, NULL, NULL, NULL),
    (1011, 2, 1, 101, '1', '102', '4', '2', NULL, NULL),
    (1011, 3, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_C1_1_1', 'voice_00001|voice_002', '0', NULL, NULL),
    (1012, 1, 1, 6, 'STORY_BRANCH_C1_1_A', '3', 'STORY_BRANCH_C1_1_B', '4', NULL, NULL),
    (1013, 1, 1, 205, '1', '101', NULL, NULL, NULL, NULL),
    (1013, 2, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_C1_1_2', NULL, '0', NULL, NULL),
    (1014, 1, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_C1_1_3', NULL, '0', NULL, NULL),
    (1021, 1, 1, 3, 'bg_home|bg_00001', '0', NULL, NULL, NULL, NULL),
    (1021, 2, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_C1_2_1', NULL, '0', NULL, NULL),
    (101011, 1, 1, 3, 'bg_quest|bg_00001', '1', NULL, NULL, NULL, NULL),
    (101011, 2, 1, 203, '101', '101', '4', '1', NULL, NULL),
    (101011, 3, 1, 4, 'CHARACTER_NAME_101', 'STORY_SERIF_C101_1_1', NULL, '0', NULL, NULL);

INSERT INTO m_story_letter_episode (character_m_id, story_index, title, require_care_lv, require_item_m_id, require_item_ammount, reward_item_m_id, reward_item_amount) VALUES
    (1, 1, 'STORY_LETTER_TITLE_1_1', 1, NULL, NULL, 1, 5),
    (1, 2, 'STORY_LETTER_TITLE_1_2', 2, 9, 1, 1, 10);

INSERT INTO m_story_letter_sequence (character_m_id, story_index, sequence_index, skippable, jump_index, action_m_id) VALUES
    (1, 1, 1, 1, 2, 1011),
    (1, 1, 2, 1, 3, 1012),
    (1, 1, 3, 1, 0, 1013),
    (1, 2, 1, 1, 0, 1021);

INSERT INTO m_story_letter_action (id, turn, number, action_type, param1, param2, param3, param4, param5, param6) VALUES
    (1011, 1, 1, 3, 'bg_home|bg_00001', '0', NULL, NULL, NULL, NULL),
    (1011, 2, 1, 4, '', 'STORY_SERIF_L1_1_1', NULL, '0', NULL, NULL),
    (1012, 1, 1, 501, 'STORY_LETTER_TEXT_1_1', 'ui_story|sign_00001', '1', NULL, NULL, NULL),
    (1013, 1, 1, 502, NULL, NULL, NULL, NULL, NULL, NULL),
    (1013, 2, 1, 4, '', 'STORY_SERIF_L1_1_1', NULL, '0', NULL, NULL),
    (1021, 1, 1, 3, 'bg_home|bg_00001', '0', NULL, NULL, NULL, NULL),
    (1021, 2, 1, 501, 'STORY_LETTER_TEXT_1_2', 'ui_story|sign_00001', '0', NULL, NULL, NULL);

-- quest: stages, quests of each category (strengthen, challenge, item collect event), enemies and
-- their acts, enemy sets with their drops, the open item collect event with its rewards, slayers
-- and tutorial, and the texts of these.
INSERT INTO m_stage (id, name, description, asset_path) VALUES
    (11, 'STAGE_NAME_11', 'STAGE_DESC_11', 'bg_quest|stage_00011'),
    (12, 'STAGE_NAME_12', 'STAGE_DESC_12', 'bg_quest|stage_00012'),
    (21, 'STAGE_NAME_21', 'STAGE_DESC_21', 'bg_quest|stage_00021'),
    (22, 'STAGE_NAME_22', 'STAGE_DESC_22', 'bg_quest|stage_00022'),
    (31, 'STAGE_NAME_31', 'STAGE_DESC_31', 'bg_quest|stage_00031'),
    (32, 'STAGE_NAME_32', 'STAGE_DESC_32', 'bg_quest|stage_00032');

INSERT INTO m_quest (id, order_index, name, category, event_id, require_level, require_quest_m_id, stage_m_id, difficulty, recommend_rank, consume_item_m_id, consume_resource_amount, intimacy, first_clear_reward_item_m_id, first_clear_reward_item_amount, enemy_set_m_id, daytime_background_asset_path, night_background_asset_path, daytime_bgm_asset_path, night_bgm_asset_path, open_date_start_at, open_date_end_at) VALUES
    (101, 1, 'QUEST_NAME_101', 1, NULL, NULL, NULL, 11, 1, 1, NULL, 5, 1, 1, 10, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (102, 2, 'QUEST_NAME_102', 1, NULL, NULL, NULL, 11, 3, 1, NULL, 5, 1, NULL, 0, 102, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (103, 3, 'QUEST_NAME_103', 1, NULL, NULL, 101, 11, 5, 3, NULL, 8, 2, 1, 10, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (111, 1, 'QUEST_NAME_111', 1, NULL, NULL, NULL, 12, 1, 1, NULL, 5, 1, NULL, 0, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (112, 2, 'QUEST_NAME_112', 1, NULL, 5, NULL, 12, 3, 5, NULL, 10, 2, NULL, 0, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (201, 1, 'QUEST_NAME_201', 2, NULL, NULL, NULL, 21, 3, 1, 9, 1, 2, NULL, 0, 102, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (202, 2, 'QUEST_NAME_202', 2, NULL, NULL, NULL, 21, 5, 3, 9, 1, 2, NULL, 0, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (211, 1, 'QUEST_NAME_211', 2, NULL, NULL, NULL, 22, 3, 1, 9, 1, 2, NULL, 0, 101, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (301, 1, 'QUEST_NAME_301', 4, 1, NULL, NULL, 31, 1, 1, NULL, 5, 1, NULL, 0, 301, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (302, 2, 'QUEST_NAME_302', 4, 1, NULL, NULL, 31, 3, 1, NULL, 8, 1, NULL, 0, 301, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800),
    (311, 1, 'QUEST_NAME_311', 4, 1, NULL, NULL, 32, 5, 1, NULL, 10, 1, NULL, 0, 301, 'bg_quest|day_00001', 'bg_quest|night_00001', 'quest_sound|bgm_quest_001', 'quest_sound|bgm_quest_001', 1577836800, 2145916800);

INSERT INTO m_enemy (id, name, hp, offense, defence, avoidance, death_resistance, asset_path, exp, coin, ap, act1_m_id, act1_rate, act1_requirement_type, act1_requirement_type_variable, act2_m_id, act2_rate, act2_requirement_type, act2_requirement_type_variable, act3_m_id, act3_rate, act3_requirement_type, act3_requirement_type_variable, act4_m_id, act4_rate, act4_requirement_type, act4_requirement_type_variable) VALUES
    (11, 'ENEMY_NAME_11', 200, 50, 20, 0, 0, 'enemy_00001|enemy', 40, 50, 1, 2, 30, 1, '50', 1, 100, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL),
    (12, 'ENEMY_NAME_12', 250, 60, 30, 0, 0, 'enemy_00001|enemy', 50, 60, 1, 3, 30, 0, NULL, 1, 100, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL),
    (13, 'ENEMY_NAME_13', 400, 70, 40, 0, 0, 'enemy_00001|enemy', 80, 100, 2, 4, 20, 0, NULL, 5, 100, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL),
    (14, 'ENEMY_NAME_14', 999999, 9999, 9999, 0, 0, 'enemy_00001|enemy', 500, 500, 5, 5, 100, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL, NULL, NULL, 0, NULL);

INSERT INTO m_enemy_act (id, name, category, scope, effect_value, effect_turn, effect_asset_path) VALUES
    (2, 'ENEMY_ACT_NAME_2', 2, 1, 50, 0, 'anim_quest|Repair'),
    (3, 'ENEMY_ACT_NAME_3', 3, 1, 120, 2, 'anim_quest|Buff'),
    (4, 'ENEMY_ACT_NAME_4', 4, 2, 80, 2, 'anim_quest|Debuff'),
    (5, 'ENEMY_ACT_NAME_5', 1, 2, 100, 0, 'anim_quest|Attack');

INSERT INTO m_enemy_set (id, pattern, rate, wave1_enemy1_m_id, wave1_enemy2_m_id, wave1_enemy3_m_id, wave2_enemy1_m_id, wave2_enemy2_m_id, wave2_enemy3_m_id, wave3_enemy1_m_id, wave3_enemy2_m_id, wave3_enemy3_m_id) VALUES
    (101, 1, 60, 11, 12, NULL, 13, NULL, NULL, NULL, NULL, NULL),
    (101, 2, 40, 12, 11, NULL, 13, NULL, NULL, NULL, NULL, NULL),
    (102, 1, 100, 14, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
    (301, 1, 100, 11, 12, NULL, NULL, NULL, NULL, NULL, NULL, NULL);

INSERT INTO m_enemy_set_reward (enemy_set_id, enemy_set_pattern, "index", is_additional, drop_item_m_id, drop_amount, drop_rate, drop_bonus_rate) VALUES
    (101, 1, 1, 0, 5, 2, 100, 0),
    (101, 1, 2, 0, 6, 1, 100, 0),
    (101, 1, 3, 1, 7, 1, 100, 0),
    (101, 1, 4, 0, 41, 1, 50, 0),
    (101, 1, 5, 1, 8, 1, 100, 0),
    (101, 2, 1, 0, 5, 2, 100, 0),
    (101, 2, 2, 0, 6, 1, 100, 0),
    (101, 2, 3, 1, 7, 1, 100, 0),
    (101, 2, 4, 0, 42, 1, 50, 0),
    (101, 2, 5, 1, 8, 1, 100, 0),
    (102, 1, 1, 0, 8, 1, 100, 0),
    (102, 1, 2, 1, 7, 1, 50, 0),
    (301, 1, 1, 0, 14, 10, 100, 0),
    (301, 1, 2, 0, 5, 1, 100, 0),
    (301, 1, 3, 1, 14, 5, 100, 0),
    (301, 1, 4, 0, 31, 1, 50, 0);

INSERT INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (14, 13, 999999, NULL, 0, 'ITEM_NAME_14', 'ITEM_DESC_14', 'ui_item|item_00014');

INSERT INTO m_quest_event_item_collect (event_id, name, event_asset_path, item_m_id, loop_reward_require_item_amount, start_at, end_at) VALUES
    (1, 'EVENT_NAME_1', 'bg_quest|event_00001', 14, 20, 1577836800, 2145916800);

INSERT INTO m_quest_event_item_collect_reward_item (event_id, require_event_item_amount, name, item_m_id, item_amount) VALUES
    (1, 10, 'EVENT_REWARD_NAME_1_10', 2, 1000),
    (1, 30, 'EVENT_REWARD_NAME_1_30', 5, 3),
    (1, 60, 'EVENT_REWARD_NAME_1_60', 1, 10);

INSERT INTO m_quest_event_item_collect_reward_loop (event_id, "index", name, item_m_id, item_amount) VALUES
    (1, 0, 'EVENT_LOOP_REWARD_NAME_1_1', 2, 500),
    (1, 1, 'EVENT_LOOP_REWARD_NAME_1_2', 6, 1);

INSERT INTO m_quest_event_item_collect_slayer (event_id, character_type, card_m_id, order_index, rate) VALUES
    (1, 1, 10001, 1, 150),
    (1, 1, 10002, 2, 120),
    (1, 2, 20001, 3, 130);

INSERT INTO m_event_tutorial (event_kind, event_id, title, page_index, asset_path, text) VALUES
    (1, 1, 'EVENT_TUTORIAL_TITLE_1', 1, 'easy_tutorial|event_1_1', 'EVENT_TUTORIAL_TEXT_1_1'),
    (1, 1, 'EVENT_TUTORIAL_TITLE_1', 2, 'easy_tutorial|event_1_2', 'EVENT_TUTORIAL_TEXT_1_2');

INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('STAGE_NAME_11', 'Forest Path', 'Forest Path'),
    ('STAGE_NAME_12', 'Old Shrine', 'Old Shrine'),
    ('STAGE_NAME_21', 'Trial Gate', 'Trial Gate'),
    ('STAGE_NAME_22', 'Trial Tower', 'Trial Tower'),
    ('STAGE_NAME_31', 'Festival Street', 'Festival Street'),
    ('STAGE_NAME_32', 'Festival Square', 'Festival Square'),
    ('QUEST_NAME_101', 'Forest Path 1', 'Forest Path 1'),
    ('QUEST_NAME_102', 'Forest Path Boss', 'Forest Path Boss'),
    ('QUEST_NAME_103', 'Forest Path 2', 'Forest Path 2'),
    ('QUEST_NAME_111', 'Old Shrine 1', 'Old Shrine 1'),
    ('QUEST_NAME_112', 'Old Shrine 2', 'Old Shrine 2'),
    ('QUEST_NAME_201', 'Trial Gate 1', 'Trial Gate 1'),
    ('QUEST_NAME_202', 'Trial Gate 2', 'Trial Gate 2'),
    ('QUEST_NAME_211', 'Trial Tower 1', 'Trial Tower 1'),
    ('QUEST_NAME_301', 'Festival Street 1', 'Festival Street 1'),
    ('QUEST_NAME_302', 'Festival Street 2', 'Festival Street 2'),
    ('QUEST_NAME_311', 'Festival Square 1', 'Festival Square 1'),
    ('ENEMY_NAME_11', 'Wisp', 'Wisp'),
    ('ENEMY_NAME_12', 'Imp', 'Imp'),
    ('ENEMY_NAME_13', 'Ogre', 'Ogre'),
    ('ENEMY_NAME_14', 'Great Dragon', 'Great Dragon'),
    ('ITEM_NAME_14', 'Festival Lantern', 'Festival Lantern'),
    ('EVENT_NAME_1', 'Lantern Festival', 'Lantern Festival');
-- gacha: two open gachas of each tab (money, bookmark ticket, gacha point) and one closed money gacha,
-- their emissions over the student and yokai cards (as card items), the tickets of the ticket gachas.
INSERT INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (901, 19, 1, 10001, 0, 'CARD_NAME_10001', 'ITEM_DESC_CARD', 'ui_item|item_00901'),
    (902, 19, 1, 10002, 0, 'CARD_NAME_10002', 'ITEM_DESC_CARD', 'ui_item|item_00902'),
    (903, 19, 1, 10003, 0, 'CARD_NAME_10003', 'ITEM_DESC_CARD', 'ui_item|item_00903'),
    (911, 20, 1, 20001, 0, 'CARD_NAME_20001', 'ITEM_DESC_CARD', 'ui_item|item_00911'),
    (912, 20, 1, 20002, 0, 'CARD_NAME_20002', 'ITEM_DESC_CARD', 'ui_item|item_00912'),
    (913, 20, 1, 20003, 0, 'CARD_NAME_20003', 'ITEM_DESC_CARD', 'ui_item|item_00913'),
    (914, 20, 1, 20004, 0, 'CARD_NAME_20004', 'ITEM_DESC_CARD', 'ui_item|item_00914'),
    (915, 20, 1, 20005, 0, 'CARD_NAME_20005', 'ITEM_DESC_CARD', 'ui_item|item_00915'),
    (921, 16, 999, 11, 0, 'ITEM_NAME_921', 'ITEM_DESC_921', 'ui_item|item_00921'),
    (922, 16, 999, 12, 0, 'ITEM_NAME_922', 'ITEM_DESC_922', 'ui_item|item_00922');

INSERT INTO m_gacha (id, order_num, name, description, asset_path, resource_type, resource_amount, additional_count, open_date_start_at, open_date_end_at) VALUES
    (1, 1, 'GACHA_NAME_1', 'GACHA_DESC_1', 'bg_gacha|banner_001', 1, 30, 0, 1577836800, 2145916800),
    (2, 2, 'GACHA_NAME_2', 'GACHA_DESC_2', 'bg_gacha|banner_002', 1, 50, 1, 1577836800, 2145916800),
    (3, 3, 'GACHA_NAME_3', 'GACHA_DESC_3', 'bg_gacha|banner_003', 1, 30, 0, 1577836800, 1580515200),
    (11, 11, 'GACHA_NAME_11', 'GACHA_DESC_11', 'bg_gacha|banner_011', 3, 1, 0, 1577836800, 2145916800),
    (12, 12, 'GACHA_NAME_12', 'GACHA_DESC_12', 'bg_gacha|banner_012', 4, 1, 0, 1577836800, 2145916800),
    (21, 21, 'GACHA_NAME_21', 'GACHA_DESC_21', 'bg_gacha|banner_021', 2, 100, 0, 1577836800, 2145916800),
    (22, 22, 'GACHA_NAME_22', 'GACHA_DESC_22', 'bg_gacha|banner_022', 2, 200, 0, 1577836800, 2145916800);

INSERT INTO m_gacha_emission (gacha_m_id, item_m_id, weight, contains_confirm, order_num, is_new) VALUES
    (1, 901, 5, 0, 1, 1),
    (1, 902, 5, 0, 2, 0),
    (1, 911, 20, 0, 3, 0),
    (1, 912, 20, 0, 4, 0),
    (1, 914, 50, 0, 5, 0),
    (2, 901, 10, 0, 1, 0),
    (2, 902, 10, 0, 2, 0),
    (2, 903, 10, 0, 3, 1),
    (2, 913, 70, 0, 4, 0),
    (3, 903, 50, 0, 1, 0),
    (3, 915, 50, 0, 2, 0),
    (11, 911, 20, 0, 1, 0),
    (11, 912, 20, 0, 2, 0),
    (11, 913, 20, 0, 3, 0),
    (11, 914, 20, 0, 4, 0),
    (11, 915, 20, 0, 5, 0),
    (12, 901, 15, 0, 1, 0),
    (12, 903, 15, 0, 2, 0),
    (12, 912, 35, 0, 3, 0),
    (12, 913, 35, 0, 4, 0),
    (21, 902, 10, 0, 1, 0),
    (21, 903, 10, 0, 2, 0),
    (21, 914, 40, 0, 3, 0),
    (21, 915, 40, 0, 4, 0),
    (22, 901, 30, 0, 1, 0),
    (22, 902, 30, 0, 2, 0),
    (22, 911, 40, 0, 3, 0);

INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('ITEM_DESC_CARD', 'A card drawn from the gacha.', 'A card drawn from the gacha.'),
    ('ITEM_NAME_921', 'Copper Bookmark', 'Copper Bookmark'),
    ('ITEM_DESC_921', 'Draws the Copper Bookmark gacha.', 'Draws the Copper Bookmark gacha.'),
    ('ITEM_NAME_922', 'Silver Bookmark', 'Silver Bookmark'),
    ('ITEM_DESC_922', 'Draws the Silver Bookmark gacha.', 'Draws the Silver Bookmark gacha.'),
    ('GACHA_NAME_1', 'Starry Gacha', 'Starry Gacha'),
    ('GACHA_DESC_1', 'Students and yokai of every rarity.', 'Students and yokai of every rarity.'),
    ('GACHA_NAME_2', 'Moonlit Gacha', 'Moonlit Gacha'),
    ('GACHA_DESC_2', 'Student C appears more often.', 'Student C appears more often.'),
    ('GACHA_NAME_3', 'New Year Gacha', 'New Year Gacha'),
    ('GACHA_DESC_3', 'The New Year lineup (ended).', 'The New Year lineup (ended).'),
    ('GACHA_NAME_11', 'Copper Bookmark Gacha', 'Copper Bookmark Gacha'),
    ('GACHA_DESC_11', 'Yokai only, each as likely.', 'Yokai only, each as likely.'),
    ('GACHA_NAME_12', 'Silver Bookmark Gacha', 'Silver Bookmark Gacha'),
    ('GACHA_DESC_12', 'Students and yokai.', 'Students and yokai.'),
    ('GACHA_NAME_21', 'Point Gacha', 'Point Gacha'),
    ('GACHA_DESC_21', 'Drawn with gacha points.', 'Drawn with gacha points.'),
    ('GACHA_NAME_22', 'Premium Point Gacha', 'Premium Point Gacha'),
    ('GACHA_DESC_22', 'More students, for more points.', 'More students, for more points.'),
    ('UI_TITLE_GACHA_EXECUTE_CONFIRM', 'Draw', 'Draw'),
    ('UI_DES_GACHA_EXECUTE_CONFIRM_FORMAT', 'Use {0}{1} to draw {2}?', 'Use {0}{1} to draw {2}?'),
    ('UI_PARAM_GACHA_COUNT_FORMAT', '{0}x', '{0}x'),
    ('UI_PARAM_GACHA_ADDITIONAL_COUNT_FORMAT', '+{0} bonus', '+{0} bonus'),
    ('UI_PARAM_GACHA_RATE_FORMAT', '{0:0.00}%', '{0:0.00}%'),
    ('UI_TITLE_GACHA_ABOUT', 'About the gacha', 'About the gacha'),
    ('UI_DES_GACHA_ABOUT', 'Each draw gives one card, picked by the rates shown.', 'Each draw gives one card, picked by the rates shown.'),
    ('UI_DES_GACHA_NOT_OPEN_ERROR', 'This gacha is not open.', 'This gacha is not open.');

INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_NAME_RESOURCE_MONEY', 'Gems', 'Gems'),
    ('UI_NAME_RESOURCE_GACHA_POINT', 'Gacha Points', 'Gacha Points'),
    ('UI_NAME_RESOURCE_COPPER_BOOKMARK', 'Copper Bookmark', 'Copper Bookmark'),
    ('UI_NAME_RESOURCE_SILVER_BOOKMARK', 'Silver Bookmark', 'Silver Bookmark'),
    ('UI_PARAM_RESOURCE_AMOUNT_MONEY_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_GACHA_POINT_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_COPPER_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_SILVER_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_DES_NOT_ENOUGH_RESOURCE_ERROR_FORMAT', 'Not enough {0}.', 'Not enough {0}.');

-- home: item amounts (login bonus, present box, rewards)
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_PARAM_ITEM_QUANTITY', 'x{0}', 'x{0}');

-- dormitory: rooms (three floors of three; the new ones vacant), care fever at 12:00-13:00 (app time)
INSERT INTO m_dormitory_room (room_no, character1_m_id, character2_m_id, list_background_asset_path, background_asset_path) VALUES
    (103, NULL, NULL, 'bg_dormitory|room_list_103', 'ui_dormitory_room|room_103'),
    (201, NULL, NULL, 'bg_dormitory|room_list_201', 'ui_dormitory_room|room_201'),
    (202, NULL, NULL, 'bg_dormitory|room_list_202', 'ui_dormitory_room|room_202'),
    (203, NULL, NULL, 'bg_dormitory|room_list_203', 'ui_dormitory_room|room_203'),
    (301, NULL, NULL, 'bg_dormitory|room_list_301', 'ui_dormitory_room|room_301'),
    (302, NULL, NULL, 'bg_dormitory|room_list_302', 'ui_dormitory_room|room_302'),
    (303, NULL, NULL, 'bg_dormitory|room_list_303', 'ui_dormitory_room|room_303');
INSERT INTO m_dormitory_care_fever (id, start_time_at, end_time_at, start_date_at, end_date_at) VALUES
    (1, '1200', '1300', 0, 2145916800);
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_PARAM_ROOM_NUMBER_FORMAT', '{0}号室', 'Room {0}'),
    ('UI_TITLE_VACANT_ROOM', '空室', 'Vacant');

-- shop: item shop products (gems, gacha/enishi points, guild points) and the shop's texts
INSERT INTO m_shop_item_product (id, name, description, custom_thumbnail_asset_path, resource_type, consume_amount, item_m_id, sell_amount, "order", buy_limit, start_date_at, end_date_at) VALUES
    (1, 'SHOP_ITEM_PRODUCT_NAME_1', 'SHOP_ITEM_PRODUCT_DESC_1', NULL, 1, 10, 3, 1, 1, NULL, 1577836800, 2145916800),
    (2, 'SHOP_ITEM_PRODUCT_NAME_2', 'SHOP_ITEM_PRODUCT_DESC_2', NULL, 1, 30, 5, 5, 2, 3, 1577836800, 2145916800),
    (3, 'SHOP_ITEM_PRODUCT_NAME_3', 'SHOP_ITEM_PRODUCT_DESC_3', NULL, 6, 100, 3, 1, 1, NULL, 1577836800, 2145916800),
    (4, 'SHOP_ITEM_PRODUCT_NAME_4', 'SHOP_ITEM_PRODUCT_DESC_4', NULL, 6, 50, 9, 1, 2, 5, 1577836800, 2145916800),
    (5, 'SHOP_ITEM_PRODUCT_NAME_5', 'SHOP_ITEM_PRODUCT_DESC_5', NULL, 8, 200, 6, 1, 1, NULL, 1577836800, 2145916800),
    (6, 'SHOP_ITEM_PRODUCT_NAME_6', 'SHOP_ITEM_PRODUCT_DESC_6', NULL, 8, 300, 10, 1, 2, 1, 1577836800, 2145916800);
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('SHOP_ITEM_PRODUCT_NAME_1', 'Stamina Drink', 'Stamina Drink'),
    ('SHOP_ITEM_PRODUCT_DESC_1', 'One Stamina Drink.', 'One Stamina Drink.'),
    ('SHOP_ITEM_PRODUCT_NAME_2', 'Training Set', 'Training Set'),
    ('SHOP_ITEM_PRODUCT_DESC_2', 'Five student training materials. Up to 3 times.', 'Five student training materials. Up to 3 times.'),
    ('SHOP_ITEM_PRODUCT_NAME_3', 'Stamina Drink (points)', 'Stamina Drink (points)'),
    ('SHOP_ITEM_PRODUCT_DESC_3', 'One Stamina Drink for points.', 'One Stamina Drink for points.'),
    ('SHOP_ITEM_PRODUCT_NAME_4', 'Challenge Ticket', 'Challenge Ticket'),
    ('SHOP_ITEM_PRODUCT_DESC_4', 'One challenge ticket. Up to 5 times.', 'One challenge ticket. Up to 5 times.'),
    ('SHOP_ITEM_PRODUCT_NAME_5', 'Yokai Training Material', 'Yokai Training Material'),
    ('SHOP_ITEM_PRODUCT_DESC_5', 'One yokai training material.', 'One yokai training material.'),
    ('SHOP_ITEM_PRODUCT_NAME_6', 'Care Reset Ticket', 'Care Reset Ticket'),
    ('SHOP_ITEM_PRODUCT_DESC_6', 'One care reset ticket. Once only.', 'One care reset ticket. Once only.'),
    ('UI_NAME_RESOURCE_ENISHI_POINT', 'Enishi Points', 'Enishi Points'),
    ('UI_NAME_RESOURCE_GVG_POINT', 'Guild Points', 'Guild Points'),
    ('UI_PARAM_RESOURCE_AMOUNT_ENISHI_POINT_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_GVG_POINT_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_TOTAL_AMOUNT_MONEY_FORMAT', '{0} Gems', '{0} Gems'),
    ('UI_PARAM_BUY_MONEY_BONUS_FORMAT', '+{0} free', '+{0} free'),
    ('UI_PARAM_REMAIN_BUY_COUNT_FORMAT', '{0} left', '{0} left'),
    ('UI_TITLE_AGE_VERIFICATION', 'Age verification', 'Age verification'),
    ('UI_PARAM_AGE_RANGE_FORMAT', 'Age {0} to {1}', 'Age {0} to {1}'),
    ('UI_PARAM_AGE_OVER_FORMAT', 'Age {0} and over', 'Age {0} and over'),
    ('UI_PARAM_MAX_PURCHASE_BY_MONTH_FORMAT', 'Up to {0} yen a month', 'Up to {0} yen a month'),
    ('UI_PARAM_NO_PURCHASE_LIMIT', 'No monthly limit', 'No monthly limit'),
    ('UI_DES_BUY_SUCCESS', 'Purchase complete.', 'Purchase complete.'),
    ('UI_DES_STORE_CONNECTION_ERROR', 'The purchase failed. Nothing was charged.', 'The purchase failed. Nothing was charged.'),
    ('UI_DES_APP_SETTINGS_OFF', 'Purchases are turned off in the settings.', 'Purchases are turned off in the settings.'),
    ('UI_DES_SHOP_BUYING_ERROR', 'This product cannot be bought now.', 'This product cannot be bought now.'),
    ('UI_DES_SALES_PERIOD_OVER', 'The sales period is over.', 'The sales period is over.'),
    ('UI_DES_NOT_BUY_POSSESSION_LIMIT_OVER', 'You would hold more gems than allowed.', 'You would hold more gems than allowed.'),
    ('UI_DES_MONTH_BUY_LIMIT', 'This passes your monthly purchase limit.', 'This passes your monthly purchase limit.'),
    ('UI_TITLE_BUY_ITEM', 'Buy item', 'Buy item'),
    ('UI_DES_BUY_ITEM_CONFIRM_FORMAT', 'Buy {0}?', 'Buy {0}?'),
    ('UI_DES_BUY_ITEM_FORMAT', '{0}:{1}', '{0}:{1}'),
    ('UI_DES_BUY_ITEM_SUCCESS_FORMAT', 'You bought {0}.', 'You bought {0}.'),
    ('UI_TITLE_BUY_ITEM_MONEY_NOT_ENOUGH', 'Not enough gems', 'Not enough gems'),
    ('UI_DES_BUY_ITEM_MONEY_NOT_ENOUGH', 'You do not have enough gems. Buy gems?', 'You do not have enough gems. Buy gems?'),
    ('UI_TITLE_BUY_ITEM_ENISHI_NOT_ENOUGH', 'Not enough points', 'Not enough points'),
    ('UI_DES_BUY_ITEM_ENISHI_NOT_ENOUGH', 'You do not have enough Enishi Points.', 'You do not have enough Enishi Points.'),
    ('UI_TITLE_BUY_ITEM_GVG_POINT_NOT_ENOUGH', 'Not enough guild points', 'Not enough guild points'),
    ('UI_DES_BUY_ITEM_GVG_POINT_NOT_ENOUGH', 'You do not have enough Guild Points.', 'You do not have enough Guild Points.'),
    ('UI_TITLE_SHOP_STAMINA', 'Refill stamina', 'Refill stamina'),
    ('UI_DES_RECOVER_USE_MONEY', 'Refill stamina with gems.', 'Refill stamina with gems.'),
    ('UI_DES_RECOVER_USE_ITEM', 'Refill stamina with an item.', 'Refill stamina with an item.'),
    ('UI_BUTTON_RECOVER_USE_MONEY_FORMAT', 'Use {0} gems', 'Use {0} gems'),
    ('UI_BUTTON_RECOVER_USE_ITEM_SELECT_FORMAT', 'Use {0}', 'Use {0}'),
    ('UI_DES_RECOVER_USE_ITEM_CONFIRM_FORMAT', 'Use {0} to refill stamina?', 'Use {0} to refill stamina?'),
    ('UI_DES_RECOVER_STAMINA_SUCCESS', 'Stamina refilled.', 'Stamina refilled.'),
    ('UI_DES_STAMINA_FULL_ERROR', 'Your stamina is already full.', 'Your stamina is already full.'),
    ('UI_TITLE_SHOP_EXPANSION', 'Expand card limit', 'Expand card limit'),
    ('UI_BUTTON_EXPANSION', 'Expand', 'Expand'),
    ('UI_PARAM_EXPANSION', 'Card limit', 'Card limit'),
    ('UI_TITLE_STUDENT_CARD', 'Student cards', 'Student cards'),
    ('UI_TITLE_MONSTER_CARD', 'Yokai cards', 'Yokai cards'),
    ('UI_DES_EXPANSION_CONFIRM_FORMAT', 'Add {1} to the {0} limit?', 'Add {1} to the {0} limit?'),
    ('UI_DES_EXPANSION_SUCCESS_FORMAT', 'The {0} limit was expanded.', 'The {0} limit was expanded.'),
    ('UI_DES_EXPANSION_MAX', ' (max)', ' (max)'),
    ('UI_DES_EXPANSION_LIMIT_OVER_ERROR', 'The card limit is already at its maximum.', 'The card limit is already at its maximum.');

-- guild: texts of the guild screens and popups
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_CONFIRM_CREATE_GROUP', 'Create a guild', 'Create a guild'),
    ('UI_DES_CONFIRM_CREATE_GROUP', 'Create the guild with these settings?', 'Create the guild with these settings?'),
    ('UI_TITLE_CREATE_GROUP_FORMAT', 'Guild {0} created.', 'Guild {0} created.'),
    ('UI_DES_ALREADY_JOIN_GROUP_ERROR', 'You already belong to a guild.', 'You already belong to a guild.'),
    ('UI_TITLE_GROUP_MOOD', 'Mood', 'Mood'),
    ('UI_NAME_GROUP_MOOD_NONE', 'Any', 'Any'),
    ('UI_NAME_GROUP_MOOD_HIGH_LOGIN', 'Logs in often', 'Logs in often'),
    ('UI_NAME_GROUP_MOOD_LOW_LOGIN', 'Logs in now and then', 'Logs in now and then'),
    ('UI_NAME_GROUP_MOOD_CHATTY', 'Chatty', 'Chatty'),
    ('UI_NAME_GROUP_MOOD_QUIET', 'Quiet', 'Quiet'),
    ('UI_NAME_GROUP_MOOD_LIVELY_NIGHT', 'Lively at night', 'Lively at night'),
    ('UI_NAME_GROUP_MOOD_LIVELY_DAYTIME', 'Lively by day', 'Lively by day'),
    ('UI_NAME_GROUP_MOOD_EARNEST', 'Earnest', 'Earnest'),
    ('UI_NAME_GROUP_MOOD_RELAX', 'Relaxed', 'Relaxed'),
    ('UI_NAME_GROUP_MOOD_FRIENDLY', 'Friendly', 'Friendly'),
    ('UI_TITLE_GROUP_SORT', 'Sort', 'Sort'),
    ('UI_NAME_GROUP_SORT_NEWLY', 'Newest', 'Newest'),
    ('UI_NAME_GROUP_SORT_OLDLY', 'Oldest', 'Oldest'),
    ('UI_NAME_GROUP_SORT_RANK_AVG_ASC', 'Level, low first', 'Level, low first'),
    ('UI_NAME_GROUP_SORT_RANK_AVG_DESC', 'Level, high first', 'Level, high first'),
    ('UI_NAME_GROUP_SORT_MEMBER_COUNT_ASC', 'Members, few first', 'Members, few first'),
    ('UI_NAME_GROUP_SORT_MEMBER_COUNT_DESC', 'Members, many first', 'Members, many first'),
    ('UI_TITLE_GROUP_ID', 'Guild ID', 'Guild ID'),
    ('UI_TITLE_LEADER', 'Leader', 'Leader'),
    ('UI_TITLE_SUB_LEADER', 'Sub-leader', 'Sub-leader'),
    ('UI_BUTTON_GROUP_INFO', 'Guild info', 'Guild info'),
    ('UI_BUTTON_GROUP_JOIN', 'Join', 'Join'),
    ('UI_BUTTON_APPLYING', 'Apply', 'Apply'),
    ('UI_BUTTON_CANCEL_APPLYING', 'Cancel application', 'Cancel application'),
    ('UI_DES_GROUP_NOT_FOUND', 'The guild was not found.', 'The guild was not found.'),
    ('UI_DES_GROUP_NOT_FOUND_WITH_ID', 'No guild has this ID.', 'No guild has this ID.'),
    ('UI_DES_GROUP_NOT_FOUND_WITH_RECOMMEND', 'No guild found.', 'No guild found.'),
    ('UI_TITLE_CONFIRM_JOIN_GROUP', 'Join the guild', 'Join the guild'),
    ('UI_DES_CONFIRM_JOIN_GROUP_FORMAT', 'Join {0}?', 'Join {0}?'),
    ('UI_DES_COMPLETE_JOIN_GROUP_FORMAT', 'You joined {0}.', 'You joined {0}.'),
    ('UI_TITLE_CONFIRM_APPLY_GROUP', 'Apply to the guild', 'Apply to the guild'),
    ('UI_DES_CONFIRM_APPLY_GROUP_FORMAT', 'Apply to {0}?', 'Apply to {0}?'),
    ('UI_DES_COMPLETE_APPLY_GROUP_FORMAT', 'You applied to {0}.', 'You applied to {0}.'),
    ('UI_TITLE_CONFIRM_CANCEL_APPLYING', 'Cancel the application', 'Cancel the application'),
    ('UI_DES_CONFIRM_CANCEL_APPLYING_FORMAT', 'Cancel your application to {0}?', 'Cancel your application to {0}?'),
    ('UI_TITLE_SUCCESS_CANCEL_APPLYING_FORMAT', 'Your application to {0} was cancelled.', 'Your application to {0} was cancelled.'),
    ('UI_DES_ALREADY_APPLYING_ERROR', 'You have already applied to a guild.', 'You have already applied to a guild.'),
    ('UI_DES_APPLYING_ALREDY_PROCESSED_ERROR', 'The application was already processed.', 'The application was already processed.'),
    ('UI_DES_APPLYING_ALREDY_DELETED_ERROR', 'The application was withdrawn.', 'The application was withdrawn.'),
    ('UI_DES_GROUP_SETTINGS_CHANGE_ERROR_FORMAT', 'The settings of {0} have changed.', 'The settings of {0} have changed.'),
    ('UI_DES_GROUP_MAX_MEMBER_COUNT_ERROR', 'The guild is full.', 'The guild is full.'),
    ('UI_DES_GROUP_MAX_MEMBER_COUNT_ERROR_FORMAT', '{0} is full.', '{0} is full.'),
    ('UI_DES_GROUP_MAX_APPLYING_COUNT_ERROR', 'The guild has too many applications.', 'The guild has too many applications.'),
    ('UI_DES_NOT_MEMBER_ERROR', 'You are not a member of this guild.', 'You are not a member of this guild.'),
    ('UI_DES_NOT_EXIST_MEMBER_ERROR', 'This member has left the guild.', 'This member has left the guild.'),
    ('UI_DES_USER_NOT_BELONG_GROUP_ERROR', 'This player belongs to no guild.', 'This player belongs to no guild.'),
    ('UI_DES_LEADER_ERROR', 'The leader cannot leave the guild.', 'The leader cannot leave the guild.'),
    ('UI_TITLE_GREET', 'Greet', 'Greet'),
    ('UI_BUTTON_GREET', 'Greet', 'Greet'),
    ('UI_DES_GREET', 'Send a greeting.', 'Send a greeting.'),
    ('UI_TITLE_GREET_PLACEHOLDER', 'Write a greeting', 'Write a greeting'),
    ('UI_TITLE_GREET_COMPLETE', 'Greeting sent.', 'Greeting sent.'),
    ('UI_TITLE_DELETE_GREET_CONFIRM', 'Delete the greeting', 'Delete the greeting'),
    ('UI_DES_DELETE_GREET_CONFIRM', 'Delete this greeting?', 'Delete this greeting?'),
    ('UI_TITLE_DELETE_GREET_COMPLETE', 'Greeting deleted.', 'Greeting deleted.'),
    ('UI_TITLE_BLOCK_LIST', 'Block list', 'Block list'),
    ('UI_TITLE_ADD_BLOCK_LIST_CONFIRM', 'Block', 'Block'),
    ('UI_DES_ADD_BLOCK_LIST_CONFIRM', 'Block this player?', 'Block this player?'),
    ('UI_DES_ADD_BLOCK_LIST_ATTENTION', 'You will no longer see their chat or greetings.', 'You will no longer see their chat or greetings.'),
    ('UI_TITLE_ADD_BLOCK_LIST_COMPLETE', 'Player blocked.', 'Player blocked.'),
    ('UI_TITLE_REMOVE_BLOCK_LIST_CONFIRM', 'Unblock', 'Unblock'),
    ('UI_DES_REMOVE_BLOCK_LIST_CONFIRM', 'Unblock this player?', 'Unblock this player?'),
    ('UI_DES_REMOVE_BLOCK_LIST_ATTENTION', 'Their chat and greetings will show again.', 'Their chat and greetings will show again.'),
    ('UI_TITLE_REMOVE_BLOCK_LIST_COMPLETE', 'Player unblocked.', 'Player unblocked.'),
    ('UI_DES_ALREADY_MAX_BLOCK_USER_ERROR', 'The block list is full.', 'The block list is full.'),
    ('UI_TITLE_APPOINT_TO_SUBLEADER', 'Sub-leader', 'Sub-leader'),
    ('UI_DES_APPOINT_TO_SUBLEADER', 'Appoint as sub-leader', 'Appoint as sub-leader'),
    ('UI_TITLE_CONFIRM_APPOINT_TO_SUBLEADER', 'Appoint the sub-leader', 'Appoint the sub-leader'),
    ('UI_DES_CONFIRM_APPOINT_TO_SUBLEADER', 'Appoint this member as sub-leader?', 'Appoint this member as sub-leader?'),
    ('UI_DES_CONFIRM_APPOINT_TO_SUBLEADER_ATTENTION', 'The present sub-leader becomes a member.', 'The present sub-leader becomes a member.'),
    ('UI_DES_COMPLETE_APPOINT_TO_SUBLEADER', 'The sub-leader was appointed.', 'The sub-leader was appointed.'),
    ('UI_TITLE_TRANSFER_LEADER', 'Leader', 'Leader'),
    ('UI_DES_TRANSFER_LEADER', 'Hand over the leadership', 'Hand over the leadership'),
    ('UI_TITLE_CONFIRM_TRANSFER_LEADER', 'Hand over the leadership', 'Hand over the leadership'),
    ('UI_DES_CONFIRM_TRANSFER_LEADER', 'Make this member the leader?', 'Make this member the leader?'),
    ('UI_DES_CONFIRM_TRANSFER_LEADER_ATTENTION', 'You become a member.', 'You become a member.'),
    ('UI_DES_COMPLETE_TRANSFER_LEADER', 'The leadership was handed over.', 'The leadership was handed over.');

-- dormitory: voices (room, care, gift, pat, reward), care types, gifts
INSERT INTO m_generic_voice (character_m_id, voice_type, id, serif, character_pose_type, voice_asset_path) VALUES
    (1, 800, 1, 'SERIF_DORMITORY_CARE_INIT_1', 101, 'voice_00001|dormitory_care_init_001'),
    (1, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_1', 101, 'voice_00001|dormitory_gift_init_001'),
    (1, 802, 1, 'SERIF_DORMITORY_INFO_INIT_1', 101, 'voice_00001|dormitory_info_init_001'),
    (1, 803, 1, 'SERIF_DORMITORY_LEFT_1', 101, 'voice_00001|dormitory_left_001'),
    (1, 910, 1, 'SERIF_DORMITORY_CARE_1_1', 101, 'voice_00001|dormitory_care_1_001'),
    (1, 911, 1, 'SERIF_DORMITORY_CARE_2_1', 101, 'voice_00001|dormitory_care_2_001'),
    (1, 912, 1, 'SERIF_DORMITORY_CARE_3_1', 101, 'voice_00001|dormitory_care_3_001'),
    (1, 920, 1, 'SERIF_DORMITORY_GIFT_1', 101, 'voice_00001|dormitory_gift_001'),
    (1, 921, 1, 'SERIF_DORMITORY_ENTER_1', 101, 'voice_00001|dormitory_enter_001'),
    (2, 800, 1, 'SERIF_DORMITORY_CARE_INIT_2', 101, 'voice_00002|dormitory_care_init_001'),
    (2, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_2', 101, 'voice_00002|dormitory_gift_init_001'),
    (2, 802, 1, 'SERIF_DORMITORY_INFO_INIT_2', 101, 'voice_00002|dormitory_info_init_001'),
    (2, 803, 1, 'SERIF_DORMITORY_LEFT_2', 101, 'voice_00002|dormitory_left_001'),
    (2, 910, 1, 'SERIF_DORMITORY_CARE_1_2', 101, 'voice_00002|dormitory_care_1_001'),
    (2, 911, 1, 'SERIF_DORMITORY_CARE_2_2', 101, 'voice_00002|dormitory_care_2_001'),
    (2, 912, 1, 'SERIF_DORMITORY_CARE_3_2', 101, 'voice_00002|dormitory_care_3_001'),
    (2, 920, 1, 'SERIF_DORMITORY_GIFT_2', 101, 'voice_00002|dormitory_gift_001'),
    (2, 921, 1, 'SERIF_DORMITORY_ENTER_2', 101, 'voice_00002|dormitory_enter_001'),
    (3, 800, 1, 'SERIF_DORMITORY_CARE_INIT_3', 101, 'voice_00003|dormitory_care_init_001'),
    (3, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_3', 101, 'voice_00003|dormitory_gift_init_001'),
    (3, 802, 1, 'SERIF_DORMITORY_INFO_INIT_3', 101, 'voice_00003|dormitory_info_init_001'),
    (3, 803, 1, 'SERIF_DORMITORY_LEFT_3', 101, 'voice_00003|dormitory_left_001'),
    (3, 910, 1, 'SERIF_DORMITORY_CARE_1_3', 101, 'voice_00003|dormitory_care_1_001'),
    (3, 911, 1, 'SERIF_DORMITORY_CARE_2_3', 101, 'voice_00003|dormitory_care_2_001'),
    (3, 912, 1, 'SERIF_DORMITORY_CARE_3_3', 101, 'voice_00003|dormitory_care_3_001'),
    (3, 920, 1, 'SERIF_DORMITORY_GIFT_3', 101, 'voice_00003|dormitory_gift_001'),
    (3, 921, 1, 'SERIF_DORMITORY_ENTER_3', 101, 'voice_00003|dormitory_enter_001'),
    (101, 800, 1, 'SERIF_DORMITORY_CARE_INIT_101', 101, 'voice_00101|dormitory_care_init_001'),
    (101, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_101', 101, 'voice_00101|dormitory_gift_init_001'),
    (101, 802, 1, 'SERIF_DORMITORY_INFO_INIT_101', 101, 'voice_00101|dormitory_info_init_001'),
    (101, 803, 1, 'SERIF_DORMITORY_LEFT_101', 101, 'voice_00101|dormitory_left_001'),
    (101, 910, 1, 'SERIF_DORMITORY_CARE_1_101', 101, 'voice_00101|dormitory_care_1_001'),
    (101, 911, 1, 'SERIF_DORMITORY_CARE_2_101', 101, 'voice_00101|dormitory_care_2_001'),
    (101, 912, 1, 'SERIF_DORMITORY_CARE_3_101', 101, 'voice_00101|dormitory_care_3_001'),
    (101, 920, 1, 'SERIF_DORMITORY_GIFT_101', 101, 'voice_00101|dormitory_gift_001'),
    (101, 921, 1, 'SERIF_DORMITORY_ENTER_101', 101, 'voice_00101|dormitory_enter_001'),
    (102, 800, 1, 'SERIF_DORMITORY_CARE_INIT_102', 101, 'voice_00102|dormitory_care_init_001'),
    (102, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_102', 101, 'voice_00102|dormitory_gift_init_001'),
    (102, 802, 1, 'SERIF_DORMITORY_INFO_INIT_102', 101, 'voice_00102|dormitory_info_init_001'),
    (102, 803, 1, 'SERIF_DORMITORY_LEFT_102', 101, 'voice_00102|dormitory_left_001'),
    (102, 910, 1, 'SERIF_DORMITORY_CARE_1_102', 101, 'voice_00102|dormitory_care_1_001'),
    (102, 911, 1, 'SERIF_DORMITORY_CARE_2_102', 101, 'voice_00102|dormitory_care_2_001'),
    (102, 912, 1, 'SERIF_DORMITORY_CARE_3_102', 101, 'voice_00102|dormitory_care_3_001'),
    (102, 920, 1, 'SERIF_DORMITORY_GIFT_102', 101, 'voice_00102|dormitory_gift_001'),
    (102, 921, 1, 'SERIF_DORMITORY_ENTER_102', 101, 'voice_00102|dormitory_enter_001'),
    (103, 800, 1, 'SERIF_DORMITORY_CARE_INIT_103', 101, 'voice_00103|dormitory_care_init_001'),
    (103, 801, 1, 'SERIF_DORMITORY_GIFT_INIT_103', 101, 'voice_00103|dormitory_gift_init_001'),
    (103, 802, 1, 'SERIF_DORMITORY_INFO_INIT_103', 101, 'voice_00103|dormitory_info_init_001'),
    (103, 803, 1, 'SERIF_DORMITORY_LEFT_103', 101, 'voice_00103|dormitory_left_001'),
    (103, 910, 1, 'SERIF_DORMITORY_CARE_1_103', 101, 'voice_00103|dormitory_care_1_001'),
    (103, 911, 1, 'SERIF_DORMITORY_CARE_2_103', 101, 'voice_00103|dormitory_care_2_001'),
    (103, 912, 1, 'SERIF_DORMITORY_CARE_3_103', 101, 'voice_00103|dormitory_care_3_001'),
    (103, 920, 1, 'SERIF_DORMITORY_GIFT_103', 101, 'voice_00103|dormitory_gift_001'),
    (103, 921, 1, 'SERIF_DORMITORY_ENTER_103', 101, 'voice_00103|dormitory_enter_001');
INSERT INTO m_pat_voice (character_m_id, point_type, id, serif, voice_asset_path, character_pose_type, star_at, end_at) VALUES
    (1, 1, 1, 'SERIF_PAT_FIRST_1', 'voice_00001|pat_first_001', 102, 0, 2145916800),
    (1, 2, 1, 'SERIF_PAT_MIDDLE_1', 'voice_00001|pat_middle_001', 102, 0, 2145916800),
    (1, 3, 1, 'SERIF_PAT_LAST_1', 'voice_00001|pat_last_001', 102, 0, 2145916800),
    (2, 1, 1, 'SERIF_PAT_FIRST_2', 'voice_00002|pat_first_001', 102, 0, 2145916800),
    (2, 2, 1, 'SERIF_PAT_MIDDLE_2', 'voice_00002|pat_middle_001', 102, 0, 2145916800),
    (2, 3, 1, 'SERIF_PAT_LAST_2', 'voice_00002|pat_last_001', 102, 0, 2145916800),
    (3, 1, 1, 'SERIF_PAT_FIRST_3', 'voice_00003|pat_first_001', 102, 0, 2145916800),
    (3, 2, 1, 'SERIF_PAT_MIDDLE_3', 'voice_00003|pat_middle_001', 102, 0, 2145916800),
    (3, 3, 1, 'SERIF_PAT_LAST_3', 'voice_00003|pat_last_001', 102, 0, 2145916800),
    (101, 1, 1, 'SERIF_PAT_FIRST_101', 'voice_00101|pat_first_001', 102, 0, 2145916800),
    (101, 2, 1, 'SERIF_PAT_MIDDLE_101', 'voice_00101|pat_middle_001', 102, 0, 2145916800),
    (101, 3, 1, 'SERIF_PAT_LAST_101', 'voice_00101|pat_last_001', 102, 0, 2145916800),
    (102, 1, 1, 'SERIF_PAT_FIRST_102', 'voice_00102|pat_first_001', 102, 0, 2145916800),
    (102, 2, 1, 'SERIF_PAT_MIDDLE_102', 'voice_00102|pat_middle_001', 102, 0, 2145916800),
    (102, 3, 1, 'SERIF_PAT_LAST_102', 'voice_00102|pat_last_001', 102, 0, 2145916800),
    (103, 1, 1, 'SERIF_PAT_FIRST_103', 'voice_00103|pat_first_001', 102, 0, 2145916800),
    (103, 2, 1, 'SERIF_PAT_MIDDLE_103', 'voice_00103|pat_middle_001', 102, 0, 2145916800),
    (103, 3, 1, 'SERIF_PAT_LAST_103', 'voice_00103|pat_last_001', 102, 0, 2145916800);
INSERT INTO m_reward_voice (character_m_id, id, name, serif, character_pose_type, voice_asset_path, require_care_lv, require_story_index) VALUES
    (1, 1, 'REWARD_VOICE_NAME_1_1', 'SERIF_REWARD_1_1', 101, 'voice_00001|reward_001', 1, NULL),
    (1, 2, 'REWARD_VOICE_NAME_1_2', 'SERIF_REWARD_1_2', 105, 'voice_00001|reward_002', 2, NULL),
    (2, 1, 'REWARD_VOICE_NAME_2_1', 'SERIF_REWARD_2_1', 101, 'voice_00002|reward_001', 1, NULL),
    (2, 2, 'REWARD_VOICE_NAME_2_2', 'SERIF_REWARD_2_2', 105, 'voice_00002|reward_002', 2, NULL),
    (3, 1, 'REWARD_VOICE_NAME_3_1', 'SERIF_REWARD_3_1', 101, 'voice_00003|reward_001', 1, NULL),
    (3, 2, 'REWARD_VOICE_NAME_3_2', 'SERIF_REWARD_3_2', 105, 'voice_00003|reward_002', 2, NULL),
    (101, 1, 'REWARD_VOICE_NAME_101_1', 'SERIF_REWARD_101_1', 101, 'voice_00101|reward_001', 1, NULL),
    (101, 2, 'REWARD_VOICE_NAME_101_2', 'SERIF_REWARD_101_2', 105, 'voice_00101|reward_002', 2, NULL),
    (102, 1, 'REWARD_VOICE_NAME_102_1', 'SERIF_REWARD_102_1', 101, 'voice_00102|reward_001', 1, NULL),
    (102, 2, 'REWARD_VOICE_NAME_102_2', 'SERIF_REWARD_102_2', 105, 'voice_00102|reward_002', 2, NULL),
    (103, 1, 'REWARD_VOICE_NAME_103_1', 'SERIF_REWARD_103_1', 101, 'voice_00103|reward_001', 1, NULL),
    (103, 2, 'REWARD_VOICE_NAME_103_2', 'SERIF_REWARD_103_2', 105, 'voice_00103|reward_002', 2, NULL);
INSERT INTO m_dormitory_care_type (id, character_type, name, voice_type, se_asset_path) VALUES
    (1, 1, 'DORMITORY_CARE_NAME_1', 910, 'se_dormitory|care_001'),
    (2, 1, 'DORMITORY_CARE_NAME_2', 911, 'se_dormitory|care_002'),
    (3, 1, 'DORMITORY_CARE_NAME_3', 912, 'se_dormitory|care_003'),
    (4, 2, 'DORMITORY_CARE_NAME_4', 910, 'se_dormitory|care_004'),
    (5, 2, 'DORMITORY_CARE_NAME_5', 911, 'se_dormitory|care_005'),
    (6, 2, 'DORMITORY_CARE_NAME_6', 912, 'se_dormitory|care_006');
INSERT INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (31, 13, 999, NULL, 30, 'ITEM_NAME_31', 'ITEM_DESC_31', 'ui_item|item_00031'),
    (32, 14, 999, 1, 60, 'ITEM_NAME_32', 'ITEM_DESC_32', 'ui_item|item_00032'),
    (33, 14, 999, 101, 60, 'ITEM_NAME_33', 'ITEM_DESC_33', 'ui_item|item_00033');
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('ITEM_NAME_31', 'Cookie', 'Cookie'),
    ('ITEM_NAME_32', 'Hairpin', 'Hairpin'),
    ('ITEM_NAME_33', 'Bell', 'Bell'),
    ('ITEM_DESC_31', 'A gift anyone likes.', 'A gift anyone likes.'),
    ('ITEM_DESC_32', 'A gift for Student A.', 'A gift for Student A.'),
    ('ITEM_DESC_33', 'A gift for Yokai A.', 'A gift for Yokai A.'),
    ('DORMITORY_CARE_NAME_1', 'Talk', 'Talk'),
    ('DORMITORY_CARE_NAME_2', 'Study', 'Study'),
    ('DORMITORY_CARE_NAME_3', 'Play', 'Play'),
    ('DORMITORY_CARE_NAME_4', 'Feed', 'Feed'),
    ('DORMITORY_CARE_NAME_5', 'Brush', 'Brush'),
    ('DORMITORY_CARE_NAME_6', 'Walk', 'Walk'),
    ('REWARD_VOICE_NAME_1_1', 'Greeting 1', 'Greeting 1'),
    ('REWARD_VOICE_NAME_1_2', 'Thanks 1', 'Thanks 1'),
    ('SERIF_DORMITORY_CARE_INIT_1', 'Care init line of 1.', 'Care init line of 1.'),
    ('SERIF_DORMITORY_GIFT_INIT_1', 'Gift init line of 1.', 'Gift init line of 1.'),
    ('SERIF_DORMITORY_INFO_INIT_1', 'Info init line of 1.', 'Info init line of 1.'),
    ('SERIF_DORMITORY_LEFT_1', 'Left line of 1.', 'Left line of 1.'),
    ('SERIF_DORMITORY_CARE_1_1', 'Care 1 line of 1.', 'Care 1 line of 1.'),
    ('SERIF_DORMITORY_CARE_2_1', 'Care 2 line of 1.', 'Care 2 line of 1.'),
    ('SERIF_DORMITORY_CARE_3_1', 'Care 3 line of 1.', 'Care 3 line of 1.'),
    ('SERIF_DORMITORY_GIFT_1', 'Gift line of 1.', 'Gift line of 1.'),
    ('SERIF_DORMITORY_ENTER_1', 'Enter line of 1.', 'Enter line of 1.'),
    ('SERIF_PAT_FIRST_1', 'Pat first line of 1.', 'Pat first line of 1.'),
    ('SERIF_PAT_MIDDLE_1', 'Pat middle line of 1.', 'Pat middle line of 1.'),
    ('SERIF_PAT_LAST_1', 'Pat last line of 1.', 'Pat last line of 1.'),
    ('SERIF_REWARD_1_1', 'Reward voice 1 of 1.', 'Reward voice 1 of 1.'),
    ('SERIF_REWARD_1_2', 'Reward voice 2 of 1.', 'Reward voice 2 of 1.'),
    ('REWARD_VOICE_NAME_2_1', 'Greeting 2', 'Greeting 2'),
    ('REWARD_VOICE_NAME_2_2', 'Thanks 2', 'Thanks 2'),
    ('SERIF_DORMITORY_CARE_INIT_2', 'Care init line of 2.', 'Care init line of 2.'),
    ('SERIF_DORMITORY_GIFT_INIT_2', 'Gift init line of 2.', 'Gift init line of 2.'),
    ('SERIF_DORMITORY_INFO_INIT_2', 'Info init line of 2.', 'Info init line of 2.'),
    ('SERIF_DORMITORY_LEFT_2', 'Left line of 2.', 'Left line of 2.'),
    ('SERIF_DORMITORY_CARE_1_2', 'Care 1 line of 2.', 'Care 1 line of 2.'),
    ('SERIF_DORMITORY_CARE_2_2', 'Care 2 line of 2.', 'Care 2 line of 2.'),
    ('SERIF_DORMITORY_CARE_3_2', 'Care 3 line of 2.', 'Care 3 line of 2.'),
    ('SERIF_DORMITORY_GIFT_2', 'Gift line of 2.', 'Gift line of 2.'),
    ('SERIF_DORMITORY_ENTER_2', 'Enter line of 2.', 'Enter line of 2.'),
    ('SERIF_PAT_FIRST_2', 'Pat first line of 2.', 'Pat first line of 2.'),
    ('SERIF_PAT_MIDDLE_2', 'Pat middle line of 2.', 'Pat middle line of 2.'),
    ('SERIF_PAT_LAST_2', 'Pat last line of 2.', 'Pat last line of 2.'),
    ('SERIF_REWARD_2_1', 'Reward voice 1 of 2.', 'Reward voice 1 of 2.'),
    ('SERIF_REWARD_2_2', 'Reward voice 2 of 2.', 'Reward voice 2 of 2.'),
    ('REWARD_VOICE_NAME_3_1', 'Greeting 3', 'Greeting 3'),
    ('REWARD_VOICE_NAME_3_2', 'Thanks 3', 'Thanks 3'),
    ('SERIF_DORMITORY_CARE_INIT_3', 'Care init line of 3.', 'Care init line of 3.'),
    ('SERIF_DORMITORY_GIFT_INIT_3', 'Gift init line of 3.', 'Gift init line of 3.'),
    ('SERIF_DORMITORY_INFO_INIT_3', 'Info init line of 3.', 'Info init line of 3.'),
    ('SERIF_DORMITORY_LEFT_3', 'Left line of 3.', 'Left line of 3.'),
    ('SERIF_DORMITORY_CARE_1_3', 'Care 1 line of 3.', 'Care 1 line of 3.'),
    ('SERIF_DORMITORY_CARE_2_3', 'Care 2 line of 3.', 'Care 2 line of 3.'),
    ('SERIF_DORMITORY_CARE_3_3', 'Care 3 line of 3.', 'Care 3 line of 3.'),
    ('SERIF_DORMITORY_GIFT_3', 'Gift line of 3.', 'Gift line of 3.'),
    ('SERIF_DORMITORY_ENTER_3', 'Enter line of 3.', 'Enter line of 3.'),
    ('SERIF_PAT_FIRST_3', 'Pat first line of 3.', 'Pat first line of 3.'),
    ('SERIF_PAT_MIDDLE_3', 'Pat middle line of 3.', 'Pat middle line of 3.'),
    ('SERIF_PAT_LAST_3', 'Pat last line of 3.', 'Pat last line of 3.'),
    ('SERIF_REWARD_3_1', 'Reward voice 1 of 3.', 'Reward voice 1 of 3.'),
    ('SERIF_REWARD_3_2', 'Reward voice 2 of 3.', 'Reward voice 2 of 3.'),
    ('REWARD_VOICE_NAME_101_1', 'Greeting 101', 'Greeting 101'),
    ('REWARD_VOICE_NAME_101_2', 'Thanks 101', 'Thanks 101'),
    ('SERIF_DORMITORY_CARE_INIT_101', 'Care init line of 101.', 'Care init line of 101.'),
    ('SERIF_DORMITORY_GIFT_INIT_101', 'Gift init line of 101.', 'Gift init line of 101.'),
    ('SERIF_DORMITORY_INFO_INIT_101', 'Info init line of 101.', 'Info init line of 101.'),
    ('SERIF_DORMITORY_LEFT_101', 'Left line of 101.', 'Left line of 101.'),
    ('SERIF_DORMITORY_CARE_1_101', 'Care 1 line of 101.', 'Care 1 line of 101.'),
    ('SERIF_DORMITORY_CARE_2_101', 'Care 2 line of 101.', 'Care 2 line of 101.'),
    ('SERIF_DORMITORY_CARE_3_101', 'Care 3 line of 101.', 'Care 3 line of 101.'),
    ('SERIF_DORMITORY_GIFT_101', 'Gift line of 101.', 'Gift line of 101.'),
    ('SERIF_DORMITORY_ENTER_101', 'Enter line of 101.', 'Enter line of 101.'),
    ('SERIF_PAT_FIRST_101', 'Pat first line of 101.', 'Pat first line of 101.'),
    ('SERIF_PAT_MIDDLE_101', 'Pat middle line of 101.', 'Pat middle line of 101.'),
    ('SERIF_PAT_LAST_101', 'Pat last line of 101.', 'Pat last line of 101.'),
    ('SERIF_REWARD_101_1', 'Reward voice 1 of 101.', 'Reward voice 1 of 101.'),
    ('SERIF_REWARD_101_2', 'Reward voice 2 of 101.', 'Reward voice 2 of 101.'),
    ('REWARD_VOICE_NAME_102_1', 'Greeting 102', 'Greeting 102'),
    ('REWARD_VOICE_NAME_102_2', 'Thanks 102', 'Thanks 102'),
    ('SERIF_DORMITORY_CARE_INIT_102', 'Care init line of 102.', 'Care init line of 102.'),
    ('SERIF_DORMITORY_GIFT_INIT_102', 'Gift init line of 102.', 'Gift init line of 102.'),
    ('SERIF_DORMITORY_INFO_INIT_102', 'Info init line of 102.', 'Info init line of 102.'),
    ('SERIF_DORMITORY_LEFT_102', 'Left line of 102.', 'Left line of 102.'),
    ('SERIF_DORMITORY_CARE_1_102', 'Care 1 line of 102.', 'Care 1 line of 102.'),
    ('SERIF_DORMITORY_CARE_2_102', 'Care 2 line of 102.', 'Care 2 line of 102.'),
    ('SERIF_DORMITORY_CARE_3_102', 'Care 3 line of 102.', 'Care 3 line of 102.'),
    ('SERIF_DORMITORY_GIFT_102', 'Gift line of 102.', 'Gift line of 102.'),
    ('SERIF_DORMITORY_ENTER_102', 'Enter line of 102.', 'Enter line of 102.'),
    ('SERIF_PAT_FIRST_102', 'Pat first line of 102.', 'Pat first line of 102.'),
    ('SERIF_PAT_MIDDLE_102', 'Pat middle line of 102.', 'Pat middle line of 102.'),
    ('SERIF_PAT_LAST_102', 'Pat last line of 102.', 'Pat last line of 102.'),
    ('SERIF_REWARD_102_1', 'Reward voice 1 of 102.', 'Reward voice 1 of 102.'),
    ('SERIF_REWARD_102_2', 'Reward voice 2 of 102.', 'Reward voice 2 of 102.'),
    ('REWARD_VOICE_NAME_103_1', 'Greeting 103', 'Greeting 103'),
    ('REWARD_VOICE_NAME_103_2', 'Thanks 103', 'Thanks 103'),
    ('SERIF_DORMITORY_CARE_INIT_103', 'Care init line of 103.', 'Care init line of 103.'),
    ('SERIF_DORMITORY_GIFT_INIT_103', 'Gift init line of 103.', 'Gift init line of 103.'),
    ('SERIF_DORMITORY_INFO_INIT_103', 'Info init line of 103.', 'Info init line of 103.'),
    ('SERIF_DORMITORY_LEFT_103', 'Left line of 103.', 'Left line of 103.'),
    ('SERIF_DORMITORY_CARE_1_103', 'Care 1 line of 103.', 'Care 1 line of 103.'),
    ('SERIF_DORMITORY_CARE_2_103', 'Care 2 line of 103.', 'Care 2 line of 103.'),
    ('SERIF_DORMITORY_CARE_3_103', 'Care 3 line of 103.', 'Care 3 line of 103.'),
    ('SERIF_DORMITORY_GIFT_103', 'Gift line of 103.', 'Gift line of 103.'),
    ('SERIF_DORMITORY_ENTER_103', 'Enter line of 103.', 'Enter line of 103.'),
    ('SERIF_PAT_FIRST_103', 'Pat first line of 103.', 'Pat first line of 103.'),
    ('SERIF_PAT_MIDDLE_103', 'Pat middle line of 103.', 'Pat middle line of 103.'),
    ('SERIF_PAT_LAST_103', 'Pat last line of 103.', 'Pat last line of 103.'),
    ('SERIF_REWARD_103_1', 'Reward voice 1 of 103.', 'Reward voice 1 of 103.'),
    ('SERIF_REWARD_103_2', 'Reward voice 2 of 103.', 'Reward voice 2 of 103.'),
    ('UI_PARAM_CARE_LV_FORMAT', 'Lv.{0}', 'Lv.{0}');
-- unit: the texts of the unit list and sell screens
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_UNIT_LIST', 'Units', 'Units'),
    ('UI_TITLE_UNIT_SELL', 'Sell units', 'Sell units'),
    ('UI_TITLE_UNIT_COUNT_FORMAT', 'Units {0}', 'Units {0}'),
    ('UI_TITLE_UNIT_SELL_COUNT_FORMAT', 'Selected {0}/{1}', 'Selected {0}/{1}'),
    ('UI_TITLE_UNIT_SELL_AMOUNT_FORMAT', 'Sale price {0} coins', 'Sale price {0} coins'),
    ('UI_BUTTON_UNIT_SELL', 'Sell', 'Sell'),
    ('UI_DES_UNIT_SELL_CONFIRM', 'Sell the chosen units?', 'Sell the chosen units?'),
    ('UI_DES_UNIT_SELL_CONFIRM_OVER_REALITY', 'Rare units are among the chosen.<br>Sell them?', 'Rare units are among the chosen.<br>Sell them?'),
    ('UI_DES_UNIT_SELL_CAUTION', 'Sold units do not come back.', 'Sold units do not come back.'),
    ('UI_TITLE_UNIT_SELL_COMPLETE', 'The units were sold.', 'The units were sold.');
-- story: the texts of the story screens (OR IGNORE: other areas may add the shared reward formats too)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_STORY_CLEAR', 'Story Clear', 'Story Clear'),
    ('UI_TITLE_LETTER_CLEAR', 'Letter Read', 'Letter Read'),
    ('UI_TITLE_LETTER_CLEAR_STAGING', 'Letter Read', 'Letter Read'),
    ('UI_TITLE_STORY_SKIP', 'Skip', 'Skip'),
    ('UI_DES_STORY_SKIP', 'Skip to the next choice or to the end?', 'Skip to the next choice or to the end?'),
    ('UI_DES_NOT_STORY_SKIP', 'This scene cannot be skipped.', 'This scene cannot be skipped.'),
    ('UI_DES_NOTHING_EVENT_STORY', 'There are no event stories now.', 'There are no event stories now.'),
    ('UI_TITLE_OPEN_CONDITION', 'Locked', 'Locked'),
    ('UI_DES_OPEN_CONDITION', 'Opens when:', 'Opens when:'),
    ('UI_PARAM_USER_LV_OPEN_CONDITION', 'Player level {0}', 'Player level {0}'),
    ('UI_PARAM_CARE_LV_OPEN_CONDITION', 'Care level {0}', 'Care level {0}'),
    ('UI_PARAM_INTIMACY_OPEN_CONDITION', 'Intimacy {0}', 'Intimacy {0}'),
    ('UI_PARAM_ITEM_OPEN_CONDITION', '{0} x{1}', '{0} x{1}'),
    ('UI_REWARD_CHARACTER_FORMAT', 'New character: {0}', 'New character: {0}'),
    ('UI_REWARD_BACKGROUND_FORMAT', 'New background: {0}', 'New background: {0}'),
    ('UI_REWARD_VOICE_FORMAT', 'New voice: {0}', 'New voice: {0}');

-- guild: the input checks' texts (empty fields, NG words and the fields that hold them)
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_DES_INPUT_CONTAINS_EMPTY', 'Fill in every field.', 'Fill in every field.'),
    ('UI_DES_INPUT_CONTAINS_NG', 'Words that cannot be used in: {0}', 'Words that cannot be used in: {0}'),
    ('UI_NAME_INPUT_GUILD_NAME', 'guild name', 'guild name'),
    ('UI_NAME_INPUT_GUILD_INTRODUCTION', 'introduction', 'introduction'),
    ('UI_NAME_INPUT_GUILD_BBS', 'board', 'board'),
    ('UI_NAME_INPUT_GREET', 'greeting', 'greeting'),
    ('UI_NAME_INPUT_GUILD_CHAT', 'chat', 'chat');

-- dormitory: bundles of the dormitory voices of student 3 and the yokai, and the care sounds
INSERT INTO m_asset_bundle (name, platform, path, hash, is_encrypted) VALUES
    ('voice_00003', 2, 'android/voice_00003', '8e86cb4205a2cc27f61a63e71edada05624f9e44', 0),
    ('voice_00101', 2, 'android/voice_00101', 'e90de92d7a7df76b8336be25b0ef7ccb8c48bbef', 0),
    ('voice_00102', 2, 'android/voice_00102', '36f45f55054ec7fa25fcd7a6f1fc70baa764b26a', 0),
    ('voice_00103', 2, 'android/voice_00103', 'a76f9c1a30a2a59e3a7eeab29e81c79b1f21e2a2', 0),
    ('se_dormitory', 2, 'android/se_dormitory', '5c6638dcb437743353b32486c7b433bbecc7597c', 0);

-- quest: the help texts of quest select, deck select and the battle menu (m_information).
INSERT INTO m_information (information_type, title, description) VALUES
    (4, 'INFORMATION_TITLE_4', 'INFORMATION_DESC_4'),
    (5, 'INFORMATION_TITLE_5', 'INFORMATION_DESC_5'),
    (6, 'INFORMATION_TITLE_6', 'INFORMATION_DESC_6'),
    (7, 'INFORMATION_TITLE_7', 'INFORMATION_DESC_7'),
    (8, 'INFORMATION_TITLE_8', 'INFORMATION_DESC_8');

-- shop: the stamina shortage prompt at a quest's start, which leads to the refill
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_STAMINA_NOT_ENOUGH', 'Not enough stamina', 'Not enough stamina'),
    ('UI_DES_STAMINA_NOT_ENOUGH', 'You do not have enough stamina. Refill it?', 'You do not have enough stamina. Refill it?');

-- dormitory: texts of the care menu, care tickets and the care level-up reward
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_CARE_LVUP_REWARD', 'Care level up', 'Care level up'),
    ('UI_DES_CARE_LVUP_REWARD', 'Care level {0}!', 'Care level {0}!'),
    ('UI_PARAM_CARETICKET_FORMAT', 'Tickets: {0}', 'Tickets: {0}'),
    ('UI_TITLE_USE_CARETICKET', 'Care ticket', 'Care ticket'),
    ('UI_DES_USE_CARETICKET', 'Use a care ticket to care again now?', 'Use a care ticket to care again now?'),
    ('UI_DES_CARETICKET_NOT_USE', 'You can already care.', 'You can already care.');

-- quest: texts of the battle's continue offer.
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_BUTTON_CONTINUE_NO', 'Give up', 'Give up'),
    ('UI_BUTTON_CONTINUE_YES', 'Continue', 'Continue');
-- story: the event stories of the item collect event 1 (m_quest_event_item_collect); episode 2 opens at 10 event items.
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('STORY_EVENT_EPISODE_NAME_1_1_1', 'Event Story 1', 'Event Story 1'),
    ('STORY_EVENT_EPISODE_TITLE_1_1_1', 'The Festival Begins', 'The Festival Begins'),
    ('STORY_EVENT_EPISODE_NAME_1_1_2', 'Event Story 2', 'Event Story 2'),
    ('STORY_EVENT_EPISODE_TITLE_1_1_2', 'Lanterns at Night', 'Lanterns at Night'),
    ('STORY_SERIF_E1_1_1', 'The school festival starts today!', 'The school festival starts today!'),
    ('STORY_SERIF_E1_2_1', 'The lanterns are lit. Thank you for collecting them.', 'The lanterns are lit. Thank you for collecting them.');

INSERT INTO m_story_event_chapter (event_kind, event_id, name, sort_id, event_asset_path, start_at) VALUES
    (1, 1, 'EVENT_NAME_1', 1, 'bg_quest|event_00001', 1577836800);

INSERT INTO m_story_event_episode (event_kind, event_id, story_index, name, title, require_variable1, require_variable2, require_variable3, reward_item_m_id, reward_item_amount) VALUES
    (1, 1, 1, 'STORY_EVENT_EPISODE_NAME_1_1_1', 'STORY_EVENT_EPISODE_TITLE_1_1_1', '0', NULL, NULL, 1, 5),
    (1, 1, 2, 'STORY_EVENT_EPISODE_NAME_1_1_2', 'STORY_EVENT_EPISODE_TITLE_1_1_2', '10', NULL, NULL, 1, 10);

INSERT INTO m_story_event_sequence (event_kind, event_id, story_index, sequence_index, skippable, jump_index, action_m_id) VALUES
    (1, 1, 1, 1, 1, 0, 1011),
    (1, 1, 2, 1, 1, 0, 1021);

INSERT INTO m_story_event_action (id, turn, number, action_type, param1, param2, param3, param4, param5, param6) VALUES
    (1011, 1, 1, 3, 'bg_quest|event_00001', '0', NULL, NULL, NULL, NULL),
    (1011, 2, 1, 101, '3', '101', '4', '1', NULL, NULL),
    (1011, 3, 1, 4, 'CHARACTER_NAME_3', 'STORY_SERIF_E1_1_1', NULL, '0', NULL, NULL),
    (1021, 1, 1, 3, 'bg_quest|event_00001', '2', NULL, NULL, NULL, NULL),
    (1021, 2, 1, 4, 'CHARACTER_NAME_3', 'STORY_SERIF_E1_2_1', NULL, '0', NULL, NULL);

-- home: notice types, present box texts
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_NOTIFICATION_IMPORTANT', 'Important', 'Important'),
    ('UI_TITLE_NOTIFICATION_EVENT', 'Event', 'Event'),
    ('UI_TITLE_NOTIFICATION_UPDATE', 'Update', 'Update'),
    ('UI_TITLE_RECEIVE_RESULT', 'Received', 'Received'),
    ('UI_DES_PRESENT_LIMIT', 'Presents are kept for 30 days.', 'Presents are kept for 30 days.'),
    ('UI_DES_RECEIVE_LIMIT', 'The latest received presents are shown.', 'The latest received presents are shown.'),
    ('UI_DES_POSSESSION_LIMIT_OVER', 'You cannot hold any more of these items.', 'You cannot hold any more of these items.'),
    ('UI_DES_POSSESSION_SOME_LIMIT_OVER', 'Some items could not be received: you cannot hold any more of them.', 'Some items could not be received: you cannot hold any more of them.'),
    ('UI_CATEGORY_PRESENT_LIST', 'Presents', 'Presents'),
    ('UI_CATEGORY_RECEIVE_LIST', 'History', 'History');

-- tutorial: the tutorial clear reward (given into the present box by account/end_tutorial)
INSERT INTO m_tutorial_clear_reward (id, reason_message, start_at, end_at) VALUES
    (1, 'TUTORIAL_CLEAR_REWARD_REASON_1', 1577836800, 2145916800),
    (2, 'TUTORIAL_CLEAR_REWARD_REASON_2', 1577836800, 1577923200);
INSERT INTO m_tutorial_clear_reward_item (tutorial_clear_reward_m_id, item_m_id, amount) VALUES
    (1, 1, 50),
    (1, 5, 3),
    (2, 1, 999);
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('TUTORIAL_CLEAR_REWARD_REASON_1', 'Tutorial clear reward', 'Tutorial clear reward'),
    ('TUTORIAL_CLEAR_REWARD_REASON_2', 'Launch campaign tutorial reward', 'Launch campaign tutorial reward');
-- story: a second event chapter, the guild battle (GvG point) event 2 (event ids are unique across kinds: the
-- story list finds a chapter by its id), whose episode 2 opens at 100 guild battle points (item 13); the guild
-- battle 3, which starts in 2100, is not listed yet; the texts of the event lock conditions.
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('EVENT_NAME_GVG_2', 'Guild Battle', 'Guild Battle'),
    ('EVENT_NAME_GVG_3', 'Guild Battle 2', 'Guild Battle 2'),
    ('STORY_EVENT_EPISODE_NAME_100_2_1', 'Battle Story 1', 'Battle Story 1'),
    ('STORY_EVENT_EPISODE_TITLE_100_2_1', 'Rival Guilds', 'Rival Guilds'),
    ('STORY_EVENT_EPISODE_NAME_100_2_2', 'Battle Story 2', 'Battle Story 2'),
    ('STORY_EVENT_EPISODE_TITLE_100_2_2', 'The Victory Feast', 'The Victory Feast'),
    ('STORY_EVENT_EPISODE_NAME_100_3_1', 'Battle Story 1', 'Battle Story 1'),
    ('STORY_EVENT_EPISODE_TITLE_100_3_1', 'A New Season', 'A New Season'),
    ('STORY_SERIF_E100_2_1_1', 'The other guilds are strong this year.', 'The other guilds are strong this year.'),
    ('STORY_SERIF_E100_2_1_2', 'Then we fight together!', 'Then we fight together!'),
    ('STORY_SERIF_E100_2_2_1', 'We won! Let us celebrate.', 'We won! Let us celebrate.');

INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_PARAM_ITEM_COLLECTION_OPEN_CONDITION', '{0}: {1} x{2}', '{0}: {1} x{2}'),
    ('UI_PARAM_GVG_POINT_OPEN_CONDITION', '{0} x{1}', '{0} x{1}');

INSERT INTO m_story_event_chapter (event_kind, event_id, name, sort_id, event_asset_path, start_at) VALUES
    (100, 2, 'EVENT_NAME_GVG_2', 2, 'bg_quest|event_00002', 1577836800),
    (100, 3, 'EVENT_NAME_GVG_3', 3, 'bg_quest|event_00003', 4102444800);

INSERT INTO m_story_event_episode (event_kind, event_id, story_index, name, title, require_variable1, require_variable2, require_variable3, reward_item_m_id, reward_item_amount) VALUES
    (100, 2, 1, 'STORY_EVENT_EPISODE_NAME_100_2_1', 'STORY_EVENT_EPISODE_TITLE_100_2_1', '13', '0', NULL, 1, 15),
    (100, 2, 2, 'STORY_EVENT_EPISODE_NAME_100_2_2', 'STORY_EVENT_EPISODE_TITLE_100_2_2', '13', '100', NULL, 1, 20),
    (100, 3, 1, 'STORY_EVENT_EPISODE_NAME_100_3_1', 'STORY_EVENT_EPISODE_TITLE_100_3_1', '13', '0', NULL, 1, 15);

INSERT INTO m_story_event_sequence (event_kind, event_id, story_index, sequence_index, skippable, jump_index, action_m_id) VALUES
    (100, 2, 1, 1, 1, 2, 100011),
    (100, 2, 1, 2, 1, 0, 100012),
    (100, 2, 2, 1, 1, 0, 100021),
    (100, 3, 1, 1, 1, 0, 100011);

INSERT INTO m_story_event_action (id, turn, number, action_type, param1, param2, param3, param4, param5, param6) VALUES
    (100011, 1, 1, 3, 'bg_quest|event_00002', '0', NULL, NULL, NULL, NULL),
    (100011, 2, 1, 101, '2', '101', '4', '1', NULL, NULL),
    (100011, 3, 1, 4, 'CHARACTER_NAME_2', 'STORY_SERIF_E100_2_1_1', NULL, '0', NULL, NULL),
    (100012, 1, 1, 4, 'CHARACTER_NAME_1', 'STORY_SERIF_E100_2_1_2', NULL, '0', NULL, NULL),
    (100021, 1, 1, 3, 'bg_quest|event_00002', '2', NULL, NULL, NULL, NULL),
    (100021, 2, 1, 4, 'CHARACTER_NAME_2', 'STORY_SERIF_E100_2_2_1', NULL, '0', NULL, NULL);

-- tutorial: the battle menu's give-up confirmation (its button is disabled in the tutorial quest)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_GIVEUP', 'Give Up', 'Give Up'),
    ('UI_DES_GIVEUP', 'Give up this quest?', 'Give up this quest?');

-- quest: texts of the stages, difficulties and the item collect event (tutorial, reward list, slayers)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('STAGE_DESC_11', 'A quiet path through the woods.', 'A quiet path through the woods.'),
    ('STAGE_DESC_12', 'An old shrine deep in the hills.', 'An old shrine deep in the hills.'),
    ('STAGE_DESC_21', 'A gate only the strong pass.', 'A gate only the strong pass.'),
    ('STAGE_DESC_22', 'A tower of hard trials.', 'A tower of hard trials.'),
    ('STAGE_DESC_31', 'The festival street, full of lanterns.', 'The festival street, full of lanterns.'),
    ('STAGE_DESC_32', 'The square where the festival ends.', 'The square where the festival ends.'),
    ('UI_NAME_DIFFICULTY_EASY', 'Easy', 'Easy'),
    ('UI_NAME_DIFFICULTY_NORMAL', 'Normal', 'Normal'),
    ('UI_NAME_DIFFICULTY_HARD', 'Hard', 'Hard'),
    ('EVENT_TUTORIAL_TITLE_1', 'Lantern Festival', 'Lantern Festival'),
    ('EVENT_TUTORIAL_TEXT_1_1', 'Collect Festival Lanterns in the event quests.', 'Collect Festival Lanterns in the event quests.'),
    ('EVENT_TUTORIAL_TEXT_1_2', 'Slayer cards in your deck bring more lanterns.', 'Slayer cards in your deck bring more lanterns.'),
    ('UI_TITLE_EVENT_REWARD_STORY_LIST_FORMAT', 'Story: {0}', 'Story: {0}'),
    ('UI_PARAM_SLAYER_RATE_FORMAT', 'Lanterns {0}%', 'Lanterns {0}%'),
    ('UI_PARAM_SLAYER_BONUS_FORMAT', 'Slayer +{0}', 'Slayer +{0}'),
    ('UI_TITLE_GUILD_BONUS_FORMAT', 'Guild bonus {0}%', 'Guild bonus {0}%'),
    ('UI_TITLE_CARD_STATUS_DETAIL', 'Status', 'Status'),
    ('UI_TITLE_CARD_TALENT_DETAIL', 'Skills', 'Skills'),
    ('UI_PARAM_LEVEL', 'Lv.', 'Lv.'),
    ('UI_PARAM_NEXT_EXP_FORMAT', 'Next {0}', 'Next {0}'),
    ('UI_DES_RANK_MAX', 'Max rank', 'Max rank'),
    ('UI_TITLE_EVENT_RESULT', 'Event rewards', 'Event rewards'),
    ('UI_TITLE_FIRST_QUEST_CLEAR', 'First clear', 'First clear'),
    ('UI_DES_FIRST_QUEST_CLEAR', 'The first clear reward was sent.', 'The first clear reward was sent.');

-- home: missions of the Normal and Character categories (none cleared by a new account: level 4, the point gacha, two character stories)
INSERT INTO m_mission (id, mission_category_type, order_index, description, asset_path, view_require_mission_m_id, mission_type, mission_variable1, mission_variable2, mission_variable3, require_count, reward_item1_m_id, reward_item1_amount, reward_item2_m_id, reward_item2_amount, reward_item3_m_id, reward_item3_amount, start_at, end_at) VALUES
    (4, 1, 4, 'MISSION_DESC_4', 'ui_common|mission_icon', NULL, 801, 0, 0, 0, 4, 2, 300, 921, 1, 922, 1, 1577836800, 2145916800),
    (5, 1, 5, 'MISSION_DESC_5', 'ui_common|mission_icon', NULL, 402, 0, 0, 0, 1, 1, 5, 72, 1, NULL, NULL, 1577836800, 2145916800),
    (6, 4, 6, 'MISSION_DESC_6', 'ui_common|mission_icon', NULL, 103, 2, 1, 0, 1, 2, 200, NULL, NULL, NULL, NULL, 1577836800, 2145916800),
    (7, 4, 7, 'MISSION_DESC_7', 'ui_common|mission_icon', NULL, 103, 1, 1, 0, 1, 1, 5, NULL, NULL, NULL, NULL, 1577836800, 2145916800);
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('MISSION_DESC_4', 'Reach player level 4.', 'Reach player level 4.'),
    ('MISSION_DESC_5', 'Draw the point gacha once.', 'Draw the point gacha once.'),
    ('MISSION_DESC_6', 'Read Student B''s first story.', 'Read Student B''s first story.'),
    ('MISSION_DESC_7', 'Read Student A''s first story.', 'Read Student A''s first story.');
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_DES_MISSION_BEGINNER', 'Beginner missions: clear them all for a bonus.', 'Beginner missions: clear them all for a bonus.'),
    ('UI_DES_MISSION_DAILY', 'Daily missions start over at 4:00 every day.', 'Daily missions start over at 4:00 every day.'),
    ('UI_DES_MISSION_NORMAL', 'Missions of the whole game.', 'Missions of the whole game.'),
    ('UI_DES_MISSION_CHARA', 'Missions of each character.', 'Missions of each character.'),
    ('UI_TITLE_MISSION_DETAIL', 'Mission', 'Mission'),
    ('UI_BUTTON_CHALLENGE', 'Go', 'Go'),
    ('UI_DES_MISSION_DAILY_UPDATE_ERROR', 'The missions have been updated.', 'The missions have been updated.');

-- unit: the texts of the strengthen, limit break and evolution screens (OR IGNORE: the unit names and status labels are shared)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_STUDENT', 'Student', 'Student'),
    ('UI_TITLE_MONSTER', 'Yokai', 'Yokai'),
    ('UI_DES_STRENGTHENING', 'Choose a base unit and what to feed it.', 'Choose a base unit and what to feed it.'),
    ('UI_DES_AWAKENING', 'Choose a unit at its max level to evolve.', 'Choose a unit at its max level to evolve.'),
    ('UI_PARAM_PAY_COIN_FORMAT', 'Cost {0} coins', 'Cost {0} coins'),
    ('UI_PARAM_COST', 'Cost', 'Cost'),
    ('UI_PARAM_ATTACK', 'Attack', 'Attack'),
    ('UI_PARAM_DEFENSE', 'Defence', 'Defence'),
    ('UI_PARAM_STATUS_HP', 'HP', 'HP'),
    ('UI_PARAM_TRUST', 'Trust', 'Trust'),
    ('UI_PARAM_LIMIT_BREAK_COUNT', 'Limit break', 'Limit break'),
    ('UI_PARAM_LIMIT_BREAK_COUNT_FORMAT', '{0} times', '{0} times'),
    ('UI_PARAM_MAX', 'MAX', 'MAX'),
    ('UI_TITLE_EXPERIENCE', 'Experience', 'Experience'),
    ('UI_TITLE_LIMIT_BREAK', 'Limit break', 'Limit break'),
    ('UI_TITLE_STRENGTHENING_CONFIRM', 'Strengthen', 'Strengthen'),
    ('UI_TITLE_STRENGTHENING_RESULT', 'Strengthened', 'Strengthened'),
    ('UI_TITLE_LIMIT_BREAK_CONFIRM', 'Break the limit', 'Break the limit'),
    ('UI_TITLE_LIMIT_BREAK_RESULT', 'Limit broken', 'Limit broken'),
    ('UI_TITLE_AWAKENING_CONFIRM', 'Evolve', 'Evolve'),
    ('UI_TITLE_AWAKENING_RESULT', 'Evolved', 'Evolved'),
    ('UI_TITLE_AWAKENING_REQUIRED_ITEM', 'Required items', 'Required items'),
    ('UI_TITLE_LEVEL_UPPER_LIMIT', 'Max level', 'Max level'),
    ('UI_TITLE_TRUST_UPPER_LIMIT', 'Max trust', 'Max trust'),
    ('UI_BUTTON_TO_AWAKENING', 'To evolution', 'To evolution'),
    ('UI_DES_STRENGTHENING_CONFIRM', 'Strengthen the unit?', 'Strengthen the unit?'),
    ('UI_DES_STRENGTHENING_ATTENTION_FORMAT', 'The fed {0} units are gone for good.', 'The fed {0} units are gone for good.'),
    ('UI_DES_STRENGTHENING_OVER_REALITY', 'Units of rarity {0} or higher ({1}) are among the feeds.', 'Units of rarity {0} or higher ({1}) are among the feeds.'),
    ('UI_DES_LEVEL_UPPER_LIMIT', 'The unit reaches its max level; the experience past it is lost.', 'The unit reaches its max level; the experience past it is lost.'),
    ('UI_DES_SKILL_LV1_NOT_ONLY_CONFIRM', 'Some fed {0} units have raised skills.', 'Some fed {0} units have raised skills.'),
    ('UI_DES_LIMIT_BREAK_CONFIRM', 'Break the unit''s limit?', 'Break the unit''s limit?'),
    ('UI_DES_LIMIT_BREAK_UPPER_LIMIT', 'The unit reaches its last limit break.', 'The unit reaches its last limit break.'),
    ('UI_DES_AWAKENING_CONFIRM', 'Evolve the unit?', 'Evolve the unit?'),
    ('UI_DES_AWAKENING_NOT_ENOUGH_CONDITIONS', 'The unit can''t evolve yet.', 'The unit can''t evolve yet.'),
    ('UI_DES_AWAKENING_IN_DECK', 'The unit is in a deck.', 'The unit is in a deck.'),
    ('UI_DES_AWAKENING_TRUST_MAX_CAUTION', 'Trust is not at its max yet. Evolve anyway?', 'Trust is not at its max yet. Evolve anyway?'),
    ('UI_DES_NOT_ENOUGH_AWAKENING_LEVEL_ERROR', 'A rarity {0} unit evolves at level {1}.', 'A rarity {0} unit evolves at level {1}.'),
    ('UI_DES_ALREADY_AWAKENING_ERROR', 'The unit has evolved already.', 'The unit has evolved already.'),
    ('UI_DES_BASE_NOTHING_ERROR', 'Choose a base unit first.', 'Choose a base unit first.'),
    ('UI_DES_BASE_LEVEL_MAX_ERROR', 'The base {0} is at its max level.', 'The base {0} is at its max level.'),
    ('UI_DES_SELECT_BASE_LEVEL_MAX_ERROR', 'The chosen feeds already bring the base to its max level.', 'The chosen feeds already bring the base to its max level.'),
    ('UI_DES_SELECT_LIMIT_OVER_ERROR', 'Up to {0} units can be fed at once.', 'Up to {0} units can be fed at once.'),
    ('UI_DES_LIMIT_BREAK_MAX_ERROR', 'The unit''s limit can''t be broken further.', 'The unit''s limit can''t be broken further.'),
    ('UI_DES_SKILL_LEVEL_ALL_MAX_ERROR', 'Every skill is at its max level.', 'Every skill is at its max level.'),
    ('UI_DES_NOTHING_HAPPENS', 'Nothing would change.', 'Nothing would change.'),
    ('UI_DES_STRENGTHENING_NOT_ENOUGH_COIN_ERROR', 'Not enough coins to strengthen.', 'Not enough coins to strengthen.'),
    ('UI_DES_LIMIT_BREAK_NOT_ENOUGH_COIN_ERROR', 'Not enough coins to break the limit.', 'Not enough coins to break the limit.'),
    ('UI_DES_AWAKENING_NOT_ENOUGH_COIN_ERROR', 'Not enough coins to evolve.', 'Not enough coins to evolve.'),
    ('UI_BUTTON_USE_ITEM_AMOUNT', 'Use {0}', 'Use {0}'),
    ('UI_NAME_CHARACTER_TYPE_STUDENT', 'student', 'student'),
    ('UI_NAME_CHARACTER_TYPE_YOKAI', 'yokai', 'yokai');

-- guild: texts of the member list, the member pages, the leader's tools and leaving
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_BUTTON_APPOINT', 'Appoint', 'Appoint'),
    ('UI_BUTTON_DETAIL', 'Details', 'Details'),
    ('UI_BUTTON_KICK', 'Remove', 'Remove'),
    ('UI_BUTTON_TRANSFER', 'Hand over', 'Hand over'),
    ('UI_DES_ALREADY_PROCESSED_ERROR', 'This was already done.', 'This was already done.'),
    ('UI_DES_COMPLETE_APPROVE', '{0} joined the guild.', '{0} joined the guild.'),
    ('UI_DES_COMPLETE_REJECT', 'The application of {0} was declined.', 'The application of {0} was declined.'),
    ('UI_DES_CONDITIONAL_SEARCH', 'Search by conditions', 'Search by conditions'),
    ('UI_DES_CONFIRM_APPROVE', 'Let this player join?', 'Let this player join?'),
    ('UI_DES_CONFIRM_REJECT', 'Decline this application?', 'Decline this application?'),
    ('UI_DES_DISSOLVE_ATTENTION', 'The guild and its chat are deleted.', 'The guild and its chat are deleted.'),
    ('UI_DES_DISSOLVE_CONFIRM', 'Dissolve the guild?', 'Dissolve the guild?'),
    ('UI_DES_DISSOLVE_ERROR', 'A guild with members cannot be dissolved.', 'A guild with members cannot be dissolved.'),
    ('UI_DES_EDIT_BBS', 'Write a note for the members.', 'Write a note for the members.'),
    ('UI_DES_EDIT_SETTING_CONFIRM', 'Save these settings?', 'Save these settings?'),
    ('UI_DES_ID_SEARCH', 'Search by guild ID', 'Search by guild ID'),
    ('UI_DES_KICK_ATTENTION', 'They can apply again later.', 'They can apply again later.'),
    ('UI_DES_KICK_CONFIRM', 'Remove this member from the guild?', 'Remove this member from the guild?'),
    ('UI_DES_LEAVE_ATTENTION', 'You can join another guild afterwards.', 'You can join another guild afterwards.'),
    ('UI_DES_LEAVE_CONFIRM', 'Leave the guild?', 'Leave the guild?'),
    ('UI_DES_NOT_EXIST_APPLICANTS_ERROR', 'No one has applied.', 'No one has applied.'),
    ('UI_DES_NOT_EXIST_APPOINT_TARGET_ERROR', 'No member can be appointed.', 'No member can be appointed.'),
    ('UI_DES_NOT_EXIST_TRANSFER_TARGET_ERROR', 'No member can take over.', 'No member can take over.'),
    ('UI_DES_PERMISSION_ERROR', 'Only the leader can do this.', 'Only the leader can do this.'),
    ('UI_DES_RECOMMEND_SEARCH', 'Recommended guild', 'Recommended guild'),
    ('UI_TITLE_CONFIRM_APPROVE', 'Approve', 'Approve'),
    ('UI_TITLE_CONFIRM_REJECT', 'Decline', 'Decline'),
    ('UI_TITLE_DISSOLVE_COMPLETE', '{0} was dissolved.', '{0} was dissolved.'),
    ('UI_TITLE_DISSOLVE_CONFIRM', 'Dissolve', 'Dissolve'),
    ('UI_TITLE_EDIT_BBS', 'Board', 'Board'),
    ('UI_TITLE_EDIT_BBS_PLACEHOLDER', 'Write on the board', 'Write on the board'),
    ('UI_TITLE_EDIT_SETTING_COMPLETE', 'Saved.', 'Saved.'),
    ('UI_TITLE_EDIT_SETTING_CONFIRM', 'Guild settings', 'Guild settings'),
    ('UI_TITLE_FAVORITE_CHARACTER', 'Favourite', 'Favourite'),
    ('UI_TITLE_KICK_COMPLETE', '{0} was removed.', '{0} was removed.'),
    ('UI_TITLE_KICK_CONFIRM', 'Remove', 'Remove'),
    ('UI_TITLE_LEAVE_COMPLETE', 'You left {0}.', 'You left {0}.'),
    ('UI_TITLE_LEAVE_CONFIRM', 'Leave', 'Leave'),
    ('UI_TITLE_NONE_SELECT', 'None', 'None');

-- unit: skill books, one quest skill level an item, of students and of yokai (the item strengthen list's second kind)
INSERT INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (41, 3, 999, NULL, 1, 'ITEM_NAME_41', 'ITEM_DESC_41', 'ui_item|item_00041'),
    (42, 9, 999, NULL, 1, 'ITEM_NAME_42', 'ITEM_DESC_42', 'ui_item|item_00042');
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('ITEM_NAME_41', 'Student Skill Book', 'Student Skill Book'),
    ('ITEM_DESC_41', 'Raises a quest skill of a student card by one level.', 'Raises a quest skill of a student card by one level.'),
    ('ITEM_NAME_42', 'Yokai Skill Book', 'Yokai Skill Book'),
    ('ITEM_DESC_42', 'Raises the quest skill of a yokai card by one level.', 'Raises the quest skill of a yokai card by one level.');

-- gacha: the alert of a draw refused while a card list is full
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_DES_CARD_OVER_LIMIT_ERROR', 'Your units are at their limit. Sell or strengthen some before drawing.', 'Your units are at their limit. Sell or strengthen some before drawing.');

-- dormitory: the info menu's buttons, the profile's labels and the characters' stamps
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_BUTTON_PROFILE', 'Profile', 'Profile'),
    ('UI_BUTTON_ALBUM', 'Album', 'Album'),
    ('UI_BUTTON_VOICE', 'Voices', 'Voices'),
    ('UI_BUTTON_STAMP', 'Stamps', 'Stamps'),
    ('UI_BUTTON_STORY', 'Story', 'Story'),
    ('UI_TITLE_CHARACTER_VOICE', 'CV: ', 'CV: '),
    ('UI_TITLE_THEME', 'Theme', 'Theme'),
    ('UI_TITLE_HEIGHT', 'Height', 'Height'),
    ('UI_TITLE_SPECIAL_SKILL', 'Talent', 'Talent'),
    ('UI_TITLE_AFFILIATION', 'Class', 'Class'),
    ('UI_TITLE_BIRTHDAY', 'Birthday', 'Birthday'),
    ('UI_TITLE_ROOM_NUMBER', 'Room', 'Room'),
    ('UI_TITLE_MONSTER_CATEGORY', 'Kind', 'Kind'),
    ('UI_TITLE_MONSTER_FAVORITE', 'Favorite', 'Favorite'),
    ('UI_TITLE_MONSTER_ROUTINE', 'Routine', 'Routine'),
    ('STAMP_NAME_1', 'Hello', 'Hello'),
    ('STAMP_NAME_2', 'Thanks', 'Thanks'),
    ('STAMP_NAME_3', 'Boo', 'Boo');
INSERT OR IGNORE INTO m_stamp (id, order_index, name, character_m_id1, character_m_id2, character_m_id3, character_m_id4, character_m_id5) VALUES
    (1, 1, 'STAMP_NAME_1', 1, 2, NULL, NULL, NULL),
    (2, 2, 'STAMP_NAME_2', 1, NULL, NULL, NULL, NULL),
    (3, 3, 'STAMP_NAME_3', 101, 102, NULL, NULL, NULL);

-- dormitory: the confirmation before a gift at the top care level
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_DES_CARE_LVUP_MAX_CONFIRM', 'The care level is at its top. Give the gift anyway?', 'The care level is at its top. Give the gift anyway?');

-- home: the help texts of the mission list and the profile (m_information)
INSERT OR IGNORE INTO m_information (information_type, title, description) VALUES
    (1, 'INFORMATION_TITLE_1', 'INFORMATION_DESC_1'),
    (12, 'INFORMATION_TITLE_12', 'INFORMATION_DESC_12');
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('INFORMATION_TITLE_1', 'Profile', 'Profile'),
    ('INFORMATION_DESC_1', 'Set your name, comment, icon card, favourite, home characters and background. Other players see them.', 'Set your name, comment, icon card, favourite, home characters and background. Other players see them.'),
    ('INFORMATION_TITLE_12', 'Missions', 'Missions'),
    ('INFORMATION_DESC_12', 'Clear missions to earn rewards. Daily missions start over every day at 4:00.', 'Clear missions to earn rewards. Daily missions start over every day at 4:00.');

-- unit: the evolved cards (every card that is not one evolves: students rare 3 -> 4, yokai rare 2 -> 3 and 1 -> 2,
-- with the items m_evolution_required_item names by kind and rarity)
INSERT INTO m_student_card (id, character_m_id, name, rare, cost, hp_min, hp_max, offense_min, offense_max, defence_min, defence_max, avoidance_min, avoidance_max, death_resistance_min, death_resistance_max, quest_skill1_m_id, quest_skill2_m_id, quest_skill3_m_id, gvg_skill_m_id, student_card_m_id_after_evolution) VALUES
    (10011, 1, 'CARD_NAME_10011', 4, 12, 400, 1200, 150, 450, 120, 360, 5, 15, 5, 15, 1, NULL, NULL, NULL, NULL),
    (10012, 2, 'CARD_NAME_10012', 4, 12, 400, 1200, 150, 450, 120, 360, 5, 15, 5, 15, 2, NULL, NULL, NULL, NULL),
    (10013, 3, 'CARD_NAME_10013', 4, 12, 400, 1200, 150, 450, 120, 360, 5, 15, 5, 15, 1, NULL, NULL, NULL, NULL);
INSERT INTO m_yokai_card (id, character_m_id, name, rare, cost, hp_min, hp_max, offense_min, offense_max, defence_min, defence_max, avoidance_min, avoidance_max, death_resistance_min, death_resistance_max, quest_skill1_m_id, gvg_skill1_m_id, gvg_skill2_m_id, gvg_skill3_m_id, gvg_skill4_m_id, yokai_card_m_id_after_evolution) VALUES
    (20011, 101, 'CARD_NAME_20011', 3, 8, 300, 900, 150, 450, 120, 360, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, NULL),
    (20012, 102, 'CARD_NAME_20012', 3, 8, 300, 900, 150, 450, 120, 360, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, NULL),
    (20013, 103, 'CARD_NAME_20013', 3, 8, 300, 900, 150, 450, 120, 360, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, NULL),
    (20014, 101, 'CARD_NAME_20014', 2, 5, 200, 600, 100, 300, 80, 240, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, NULL),
    (20015, 102, 'CARD_NAME_20015', 2, 5, 200, 600, 100, 300, 80, 240, 5, 10, 5, 10, 3, NULL, NULL, NULL, NULL, NULL);
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('CARD_NAME_10011', 'Student A (Awakened)', 'Student A (Awakened)'),
    ('CARD_NAME_10012', 'Student B (Awakened)', 'Student B (Awakened)'),
    ('CARD_NAME_10013', 'Student C (Awakened)', 'Student C (Awakened)'),
    ('CARD_NAME_20011', 'Yokai A (Awakened)', 'Yokai A (Awakened)'),
    ('CARD_NAME_20012', 'Yokai B (Awakened)', 'Yokai B (Awakened)'),
    ('CARD_NAME_20013', 'Yokai C (Awakened)', 'Yokai C (Awakened)'),
    ('CARD_NAME_20014', 'Yokai A (Grown)', 'Yokai A (Grown)'),
    ('CARD_NAME_20015', 'Yokai B (Grown)', 'Yokai B (Grown)');

-- unit: the art bundles of the evolved cards
INSERT OR IGNORE INTO m_asset_bundle (name, platform, path, hash, is_encrypted) VALUES
    ('card_s_m10011', 2, 'android/card_s_m10011', 'a616f29d9151c19231faf7d193f346e07c9d8a8e', 0),
    ('card_s_l10011', 2, 'android/card_s_l10011', 'cf550571a11c2109591b6fea7741d29db7db9e03', 0),
    ('card_no_bg_s10011', 2, 'android/card_no_bg_s10011', '82aa0d0c1bb82672f7d10fe27982a5ddbfd92c54', 0),
    ('card_s_m10012', 2, 'android/card_s_m10012', '31e55e23c497a37812f1d43131142d6b3dae5a39', 0),
    ('card_s_l10012', 2, 'android/card_s_l10012', 'c4f8f219e76e777278d49f5e39a134ac1a64a738', 0),
    ('card_no_bg_s10012', 2, 'android/card_no_bg_s10012', 'e43879fbc4c69cb4fd959400270cdb69aa7f323c', 0),
    ('card_s_m10013', 2, 'android/card_s_m10013', 'dae3a99a93b2c03d6e27cc98c2ff11abb5c737fb', 0),
    ('card_s_l10013', 2, 'android/card_s_l10013', '9227570d2843d0730eabbf44f1a01e8d49583621', 0),
    ('card_no_bg_s10013', 2, 'android/card_no_bg_s10013', 'a5a594036f9cd7b1f646dc78f55274b07704683f', 0),
    ('card_m_m20011', 2, 'android/card_m_m20011', 'cbe4a60e51ebcd5c30cfebcb270c251089b74461', 0),
    ('card_m_l20011', 2, 'android/card_m_l20011', '0bd4c96566fcbff0d4bb42847f82aeee200869e3', 0),
    ('card_no_bg_m20011', 2, 'android/card_no_bg_m20011', 'ff990787b01362f647b2e06af99422a96f91f219', 0),
    ('card_m_m20012', 2, 'android/card_m_m20012', '34bd13e4e1dcb6955650160deb66cf106d9161bc', 0),
    ('card_m_l20012', 2, 'android/card_m_l20012', '85d97da765eebfa7e801985c594992e3d9085050', 0),
    ('card_no_bg_m20012', 2, 'android/card_no_bg_m20012', '3162c1192940ffa29e40cc513211b937aa023a50', 0),
    ('card_m_m20013', 2, 'android/card_m_m20013', '9ec52862ac62c223a88bb43297e1d94155d7c15b', 0),
    ('card_m_l20013', 2, 'android/card_m_l20013', '5bea4280b7cd58b4dc5a73f6db504b91ee0d717d', 0),
    ('card_no_bg_m20013', 2, 'android/card_no_bg_m20013', 'b7cceb3fd960171a54b2fb81abb0956d0305051a', 0),
    ('card_m_m20014', 2, 'android/card_m_m20014', '149fda21f0a39ad14ab07ef7b247608f1017d118', 0),
    ('card_m_l20014', 2, 'android/card_m_l20014', '7e7beb78269cf58a5dd923e10b90adbc427ac76c', 0),
    ('card_no_bg_m20014', 2, 'android/card_no_bg_m20014', 'da769893f2a19c7d7ad582901971f752bccf7f63', 0),
    ('card_m_m20015', 2, 'android/card_m_m20015', '94c66e704004fbfb65b7590609e4bbdc0b5f5b3c', 0),
    ('card_m_l20015', 2, 'android/card_m_l20015', 'fa242726369c749dbab610dade3bcc3a97148dc1', 0),
    ('card_no_bg_m20015', 2, 'android/card_no_bg_m20015', 'b1598fe88fe7650a92b67dec86c25d0dfefd5856', 0);

-- unit: the texts of the deck screen's copy, clear and recommend confirmations
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_MAIN_COPY', 'Copy the main unit', 'Copy the main unit'),
    ('UI_DES_MAIN_COPY', 'Copy the main unit''s members into {0}?', 'Copy the main unit''s members into {0}?'),
    ('UI_TITLE_UNIT_CLEAR', 'Clear the unit', 'Clear the unit'),
    ('UI_DES_UNIT_CLEAR', 'Take every member out of {0}?', 'Take every member out of {0}?'),
    ('UI_TITLE_RECOMMENDED_UNIT', 'Recommended unit', 'Recommended unit'),
    ('UI_DES_RECOMMENDED_UNIT', 'Fill {0} with the strongest members?', 'Fill {0} with the strongest members?');

-- home: texts of the profile screen (input names in the NG word alert, the save notice, the pickers)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_NAME_INPUT_USER_NAME_AFTER_AT', 'Name', 'Name'),
    ('UI_NAME_INPUT_MESSAGE', 'Comment', 'Comment'),
    ('UI_NAME_INPUT_LAST_NAME', 'Last name', 'Last name'),
    ('UI_NAME_INPUT_FIRST_NAME', 'First name', 'First name'),
    ('UI_DES_SETTINGS_SAVE', 'Your settings were saved.', 'Your settings were saved.'),
    ('UI_TITLE_HOME_CHARACTER_SETTINGS', 'Home character', 'Home character'),
    ('UI_TITLE_HOME_BACKGROUND_SETTINGS', 'Home background', 'Home background'),
    ('UI_TITLE_ICON_SETTINGS', 'Icon', 'Icon'),
    ('UI_BUTTON_GO_ALBUM', 'Album', 'Album');

-- home: a second background open to every player (the profile's home background picker lists two)
INSERT OR IGNORE INTO m_background (id, character_m_id, name, thumbnail_asset_path, asset_path, require_care_lv, require_story_index) VALUES
    (5, NULL, 'BACKGROUND_NAME_5', 'bg_home|thumb_00005', 'bg_home|bg_00005', NULL, NULL);
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('BACKGROUND_NAME_5', 'Background 5', 'Background 5');

-- home: profile tags (sticker tags, m_item type 27), shown in the profile's tag list
INSERT OR IGNORE INTO m_item (id, item_type, amount_limit, target_value, effect_value, name, description, thumbnail_asset_path) VALUES
    (71, 27, 1, 1, 0, 'ITEM_NAME_71', 'ITEM_DESC_71', 'ui_item|item_00071'),
    (72, 27, 1, 2, 0, 'ITEM_NAME_72', 'ITEM_DESC_72', 'ui_item|item_00072');
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('ITEM_NAME_71', 'Early Bird', 'Early Bird'),
    ('ITEM_DESC_71', 'A tag for players who joined early.', 'A tag for players who joined early.'),
    ('ITEM_NAME_72', 'Collector', 'Collector'),
    ('ITEM_DESC_72', 'A tag for card collectors.', 'A tag for card collectors.'),
    ('UI_TITLE_NO_TAG_PLACEHOLDER', 'No tag', 'No tag'),
    ('UI_BUTTON_NOT_GET_TAG', 'Not yet earned', 'Not yet earned');

-- tutorial: the easy tutorial pages of the battle, dormitory, strengthen and guild screens (one page each)
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('EASY_TUTORIAL_TITLE_101', 'Quest start', 'Quest start'),
    ('EASY_TUTORIAL_TEXT_101_1', 'Choose a deck and start the quest.', 'Choose a deck and start the quest.'),
    ('EASY_TUTORIAL_TITLE_102', 'Battle', 'Battle'),
    ('EASY_TUTORIAL_TEXT_102_1', 'Send out yokai cards and attack the enemies.', 'Send out yokai cards and attack the enemies.'),
    ('EASY_TUTORIAL_TITLE_103', 'Battle result', 'Battle result'),
    ('EASY_TUTORIAL_TEXT_103_1', 'Experience and drops are shown here.', 'Experience and drops are shown here.'),
    ('EASY_TUTORIAL_TITLE_201', 'Dormitory', 'Dormitory'),
    ('EASY_TUTORIAL_TEXT_201_1', 'Visit the students and yokai in their rooms.', 'Visit the students and yokai in their rooms.'),
    ('EASY_TUTORIAL_TITLE_202', 'Student dorm', 'Student dorm'),
    ('EASY_TUTORIAL_TEXT_202_1', 'Each room holds a student.', 'Each room holds a student.'),
    ('EASY_TUTORIAL_TITLE_203', 'Student room', 'Student room'),
    ('EASY_TUTORIAL_TEXT_203_1', 'Tap the student to talk.', 'Tap the student to talk.'),
    ('EASY_TUTORIAL_TITLE_204', 'Care', 'Care'),
    ('EASY_TUTORIAL_TEXT_204_1', 'Care raises the care level.', 'Care raises the care level.'),
    ('EASY_TUTORIAL_TITLE_205', 'Info', 'Info'),
    ('EASY_TUTORIAL_TEXT_205_1', 'See the profile, voices and stamps.', 'See the profile, voices and stamps.'),
    ('EASY_TUTORIAL_TITLE_206', 'Gifts', 'Gifts'),
    ('EASY_TUTORIAL_TEXT_206_1', 'Drag a gift onto the student.', 'Drag a gift onto the student.'),
    ('EASY_TUTORIAL_TITLE_207', 'Yokai dorm', 'Yokai dorm'),
    ('EASY_TUTORIAL_TEXT_207_1', 'Each room holds a yokai.', 'Each room holds a yokai.'),
    ('EASY_TUTORIAL_TITLE_401', 'Strengthen', 'Strengthen'),
    ('EASY_TUTORIAL_TEXT_401_1', 'Feed cards or items to raise a card.', 'Feed cards or items to raise a card.'),
    ('EASY_TUTORIAL_TITLE_501', 'Guild', 'Guild'),
    ('EASY_TUTORIAL_TEXT_501_1', 'Find a guild or create one.', 'Find a guild or create one.'),
    ('EASY_TUTORIAL_TITLE_502', 'Guild', 'Guild'),
    ('EASY_TUTORIAL_TEXT_502_1', 'Chat and greet your guild.', 'Chat and greet your guild.');
INSERT INTO m_easy_tutorial (easy_tutorial_type, title, page_index, asset_path, text) VALUES
    (101, 'EASY_TUTORIAL_TITLE_101', 1, 'easy_tutorial|101_1', 'EASY_TUTORIAL_TEXT_101_1'),
    (102, 'EASY_TUTORIAL_TITLE_102', 1, 'easy_tutorial|102_1', 'EASY_TUTORIAL_TEXT_102_1'),
    (103, 'EASY_TUTORIAL_TITLE_103', 1, 'easy_tutorial|103_1', 'EASY_TUTORIAL_TEXT_103_1'),
    (201, 'EASY_TUTORIAL_TITLE_201', 1, 'easy_tutorial|201_1', 'EASY_TUTORIAL_TEXT_201_1'),
    (202, 'EASY_TUTORIAL_TITLE_202', 1, 'easy_tutorial|202_1', 'EASY_TUTORIAL_TEXT_202_1'),
    (203, 'EASY_TUTORIAL_TITLE_203', 1, 'easy_tutorial|203_1', 'EASY_TUTORIAL_TEXT_203_1'),
    (204, 'EASY_TUTORIAL_TITLE_204', 1, 'easy_tutorial|204_1', 'EASY_TUTORIAL_TEXT_204_1'),
    (205, 'EASY_TUTORIAL_TITLE_205', 1, 'easy_tutorial|205_1', 'EASY_TUTORIAL_TEXT_205_1'),
    (206, 'EASY_TUTORIAL_TITLE_206', 1, 'easy_tutorial|206_1', 'EASY_TUTORIAL_TEXT_206_1'),
    (207, 'EASY_TUTORIAL_TITLE_207', 1, 'easy_tutorial|207_1', 'EASY_TUTORIAL_TEXT_207_1'),
    (401, 'EASY_TUTORIAL_TITLE_401', 1, 'easy_tutorial|401_1', 'EASY_TUTORIAL_TEXT_401_1'),
    (501, 'EASY_TUTORIAL_TITLE_501', 1, 'easy_tutorial|501_1', 'EASY_TUTORIAL_TEXT_501_1'),
    (502, 'EASY_TUTORIAL_TITLE_502', 1, 'easy_tutorial|502_1', 'EASY_TUTORIAL_TEXT_502_1');

-- quest: texts of deck select, the battle HUD and menu, the result popups and the continue offer; enemy acts,
-- event rewards and the help texts of the quest screens (m_information); every difficulty's name
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_CAUTION_RANK_OVER_CONFIRM', 'Caution', 'Caution'),
    ('UI_DES_CAUTION_RANK_OVER_CONFIRM', 'Your player level is below the recommended level.<br>Start the quest anyway?', 'Your player level is below the recommended level.<br>Start the quest anyway?'),
    ('UI_DES_TIME_OVER', 'This quest has ended.', 'This quest has ended.'),
    ('UI_DES_CONSUME_ITEM_NOT_ENOUGH', 'You do not have the item this quest needs.', 'You do not have the item this quest needs.'),
    ('UI_DES_STAMINA_LIMIT_OVER', 'This quest needs more stamina than your maximum.', 'This quest needs more stamina than your maximum.'),
    ('UI_PARAM_COST_STATUS', 'Cost {0}/{1}', 'Cost {0}/{1}'),
    ('UI_PARAM_REMAIN_DAY_HOUR_FORMAT', '{0} days {1} hours left', '{0} days {1} hours left'),
    ('UI_PARAM_REMAIN_TIME_FORMAT', '{0} left', '{0} left'),
    ('UI_PARAM_WAVE_FORMAT', 'Wave {0}/{1}', 'Wave {0}/{1}'),
    ('UI_PARAM_LUCK_COUNT', 'Luck x{0}', 'Luck x{0}'),
    ('UI_PARAM_ADDITIONAL_DROP_COUNT', 'Extra drops x{0}', 'Extra drops x{0}'),
    ('UI_DES_ATTACK_TYPE_POWER', 'Attack up', 'Attack up'),
    ('UI_DES_ATTACK_TYPE_SKILL', 'SP up', 'SP up'),
    ('UI_DES_ATTACK_TYPE_LUCK', 'Luck up', 'Luck up'),
    ('UI_DES_CHOICE_ALL_ATTACK', 'All Power: attack every enemy!', 'All Power: attack every enemy!'),
    ('UI_DES_CHOICE_ALL_SKILL', 'All Skill: SP for every student!', 'All Skill: SP for every student!'),
    ('UI_DES_CHOICE_ALL_LUCK', 'All Luck: a chance of an extra drop!', 'All Luck: a chance of an extra drop!'),
    ('UI_BUTTON_USE', 'Use', 'Use'),
    ('UI_DES_NOT_ENOUGH_TP', 'Not enough SP to use this skill.', 'Not enough SP to use this skill.'),
    ('UI_TITLE_CONTINUE', 'Continue?', 'Continue?'),
    ('UI_DES_EXTRA_DROP_FORMAT', 'Extra drops won: {0}', 'Extra drops won: {0}'),
    ('UI_TITLE_RANK_UP', 'Level up!', 'Level up!'),
    ('UI_DES_OPEN_MAIN', 'A new main story episode is open.', 'A new main story episode is open.'),
    ('UI_DES_GROUP_RELEASE', 'Guilds are now open.', 'Guilds are now open.'),
    ('UI_TITLE_OPEN_CHARA', 'New story', 'New story'),
    ('UI_DES_OPEN_CHARA_FORMAT', 'A new character story is open:<br>{0}', 'A new character story is open:<br>{0}'),
    ('UI_TITLE_TRUST_MAX_NOTICE', 'Max trust', 'Max trust'),
    ('UI_DES_TRUST_MAX_NOTICE_FORMAT', '{0} reached max trust.<br>{1} gains {2} intimacy.', '{0} reached max trust.<br>{1} gains {2} intimacy.'),
    ('UI_PARAM_TRUST_FORMAT', 'Trust +{0}', 'Trust +{0}'),
    ('UI_NAME_EVENT_REWORD_VOICE', '{0} voice: {1}', '{0} voice: {1}'),
    ('UI_NAME_DIFFICULTY_HIGH_EASY', 'High Easy', 'High Easy'),
    ('UI_NAME_DIFFICULTY_HIGH_NORMAL', 'High Normal', 'High Normal'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_1', 'High Hard 1', 'High Hard 1'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_2', 'High Hard 2', 'High Hard 2'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_3', 'High Hard 3', 'High Hard 3'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_4', 'High Hard 4', 'High Hard 4'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_5', 'High Hard 5', 'High Hard 5'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_6', 'High Hard 6', 'High Hard 6'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_7', 'High Hard 7', 'High Hard 7'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_8', 'High Hard 8', 'High Hard 8'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_9', 'High Hard 9', 'High Hard 9'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_10', 'High Hard 10', 'High Hard 10'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_11', 'High Hard 11', 'High Hard 11'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_12', 'High Hard 12', 'High Hard 12'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_13', 'High Hard 13', 'High Hard 13'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_14', 'High Hard 14', 'High Hard 14'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_15', 'High Hard 15', 'High Hard 15'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_16', 'High Hard 16', 'High Hard 16'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_17', 'High Hard 17', 'High Hard 17'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_18', 'High Hard 18', 'High Hard 18'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_19', 'High Hard 19', 'High Hard 19'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_20', 'High Hard 20', 'High Hard 20'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_21', 'High Hard 21', 'High Hard 21'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_22', 'High Hard 22', 'High Hard 22'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_23', 'High Hard 23', 'High Hard 23'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_24', 'High Hard 24', 'High Hard 24'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_25', 'High Hard 25', 'High Hard 25'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_26', 'High Hard 26', 'High Hard 26'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_27', 'High Hard 27', 'High Hard 27'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_28', 'High Hard 28', 'High Hard 28'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_29', 'High Hard 29', 'High Hard 29'),
    ('UI_NAME_DIFFICULTY_HIGH_HARD_30', 'High Hard 30', 'High Hard 30'),
    ('ENEMY_ACT_NAME_2', 'Heal', 'Heal'),
    ('ENEMY_ACT_NAME_3', 'Power Up', 'Power Up'),
    ('ENEMY_ACT_NAME_4', 'Weaken', 'Weaken'),
    ('ENEMY_ACT_NAME_5', 'Sweep', 'Sweep'),
    ('ITEM_DESC_14', 'Collected in the Lantern Festival quests.', 'Collected in the Lantern Festival quests.'),
    ('EVENT_REWARD_NAME_1_10', '1000 Coins', '1000 Coins'),
    ('EVENT_REWARD_NAME_1_30', '3 Student Training Books', '3 Student Training Books'),
    ('EVENT_REWARD_NAME_1_60', '10 Gems', '10 Gems'),
    ('EVENT_LOOP_REWARD_NAME_1_1', '500 Coins', '500 Coins'),
    ('EVENT_LOOP_REWARD_NAME_1_2', 'Yokai Training Scroll', 'Yokai Training Scroll'),
    ('INFORMATION_TITLE_4', 'Quests', 'Quests'),
    ('INFORMATION_DESC_4', 'Pick a stage and a quest. Quests use stamina and give experience, coins and items.', 'Pick a stage and a quest. Quests use stamina and give experience, coins and items.'),
    ('INFORMATION_TITLE_5', 'Challenge quests', 'Challenge quests'),
    ('INFORMATION_DESC_5', 'Each challenge quest takes a Challenge Ticket.', 'Each challenge quest takes a Challenge Ticket.'),
    ('INFORMATION_TITLE_6', 'Event quests', 'Event quests'),
    ('INFORMATION_DESC_6', 'Collect the event item in the event quests to earn the event rewards.', 'Collect the event item in the event quests to earn the event rewards.'),
    ('INFORMATION_TITLE_7', 'Unit select', 'Unit select'),
    ('INFORMATION_DESC_7', 'Choose the unit to take into the quest.', 'Choose the unit to take into the quest.'),
    ('INFORMATION_TITLE_8', 'Battle', 'Battle'),
    ('INFORMATION_DESC_8', 'Each turn, choose three yokai cards to attack. Three of one kind give a bonus.', 'Each turn, choose three yokai cards to attack. Three of one kind give a bonus.');

-- unit: texts of the deck screens and the card lists
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_BUTTON_MAIN_UNIT', 'Make main', 'Make main'),
    ('UI_BUTTON_ALREADY_MAIN_UNIT', 'Main unit', 'Main unit'),
    ('UI_TITLE_UNIT_NAME_EDIT', 'Unit name', 'Unit name'),
    ('UI_DES_UNIT_NAME_NOTHING', 'Enter a unit name.', 'Enter a unit name.'),
    ('UI_TITLE_UNIT_EDIT_DISCARD_CONFIRM', 'Discard changes', 'Discard changes'),
    ('UI_DES_UNIT_EDIT_DISCARD_CONFIRM', 'Leave without saving the changes?', 'Leave without saving the changes?'),
    ('UI_BUTTON_CONFIRM', 'Confirm', 'Confirm'),
    ('UI_BUTTON_RESET', 'Reset', 'Reset'),
    ('UI_TITLE_UNIT_OVER_MAX_SELECT_COUNT', 'Up to {0} can be chosen.', 'Up to {0} can be chosen.'),
    ('UI_TITLE_FILTER_AND_SORT', 'Filter and sort', 'Filter and sort'),
    ('UI_NAME_CHARACTER_TYPE_OTHER', 'other', 'other');

-- home: texts of the tutorial's name popup, the profile, tags, stamps, the dormitory's level-up rewards, help and
-- support, and the data transfer
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_TITLE_INPUT_NAME', 'Enter your name', 'Enter your name'),
    ('UI_NAME_INPUT_USER_NAME', 'Player name', 'Player name'),
    ('UI_NAME_INPUT_DECK_NAME', 'Unit name', 'Unit name'),
    ('UI_TITLE_PROFILE', 'Profile', 'Profile'),
    ('UI_NAME_BELONG_NONE', '-', '-'),
    ('UI_NAME_BELONG_JUNIOR_HIGH_SCHOOL', 'Junior High School', 'Junior High School'),
    ('UI_NAME_BELONG_HIGH_SCHOOL', 'High School', 'High School'),
    ('UI_NAME_BELONG_COLLEGE', 'College', 'College'),
    ('UI_NAME_BELONG_TEACHER', 'Teacher', 'Teacher'),
    ('UI_TITLE_TAG', 'Tag', 'Tag'),
    ('UI_REWARD_TAG_MISSION_DETAIL_FORMAT', 'Tag: {0}', 'Tag: {0}'),
    ('UI_REWARD_TAG_PRESENT_BOX_FORMAT', 'Tag: {0}', 'Tag: {0}'),
    ('UI_DES_STAMP_FAVORITE_LIMIT_FORMAT', 'Up to {0} stamps can be favorites.', 'Up to {0} stamps can be favorites.'),
    ('UI_REWARD_YOKAI_CHARACTER_STORY_FORMAT', 'New story: {0} {1}', 'New story: {0} {1}'),
    ('UI_REWARD_LETTER_STORY_FORMAT', 'New letter: {0}', 'New letter: {0}'),
    ('UI_TITLE_HELP', 'Help', 'Help'),
    ('UI_TITLE_FAQ', 'FAQ', 'FAQ'),
    ('UI_TITLE_CONTACT', 'Contact', 'Contact'),
    ('UI_DES_CONTACT_ATTENTION', 'Write your player ID and what happened. A reply may take a few days.', 'Write your player ID and what happened. A reply may take a few days.'),
    ('UI_TITLE_DATA_TRANSFER', 'Data transfer', 'Data transfer'),
    ('UI_TITLE_CODE_ISSUE', 'Transfer code', 'Transfer code'),
    ('UI_DES_DATA_TRANSFER_PROCEDURE_AND_CAUTION', 'Issue a code here, then enter your player ID and the code on the new device.<br>The data then leaves this device.', 'Issue a code here, then enter your player ID and the code on the new device.<br>The data then leaves this device.'),
    ('UI_DES_INCORRECT_USER_ID_OR_CODE_INPUT_ERROR', 'The player ID or the code is wrong.', 'The player ID or the code is wrong.'),
    ('UI_DES_ALREADY_USER_ID_INPUT_ERROR', 'This is the player ID of this device.', 'This is the player ID of this device.'),
    ('UI_DES_TRANSFER_SUCSESS', 'The data was transferred.<br>The game will restart.', 'The data was transferred.<br>The game will restart.');

-- shop: the names, amounts and holding labels of every resource, and the gem history
INSERT INTO m_dictionary (dic_key, ja, en) VALUES
    ('UI_NAME_RESOURCE_GOLD_BOOKMARK', 'Gold Bookmark', 'Gold Bookmark'),
    ('UI_NAME_RESOURCE_RAINBOW_BOOKMARK', 'Rainbow Bookmark', 'Rainbow Bookmark'),
    ('UI_NAME_RESOURCE_EVENT_1_BOOKMARK', 'Event Bookmark 1', 'Event Bookmark 1'),
    ('UI_NAME_RESOURCE_EVENT_2_BOOKMARK', 'Event Bookmark 2', 'Event Bookmark 2'),
    ('UI_NAME_RESOURCE_EVENT_3_BOOKMARK', 'Event Bookmark 3', 'Event Bookmark 3'),
    ('UI_PARAM_RESOURCE_AMOUNT_GOLD_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_RAINBOW_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_EVENT_1_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_EVENT_2_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_PARAM_RESOURCE_AMOUNT_EVENT_3_BOOKMARK_FORMAT', ' {0}', ' {0}'),
    ('UI_TITLE_RESOURCE_AMOUNT_MONEY', 'Gems held', 'Gems held'),
    ('UI_TITLE_RESOURCE_AMOUNT_GACHA_POINT', 'Gacha Points held', 'Gacha Points held'),
    ('UI_TITLE_RESOURCE_AMOUNT_COPPER_BOOKMARK', 'Copper Bookmarks held', 'Copper Bookmarks held'),
    ('UI_TITLE_RESOURCE_AMOUNT_SILVER_BOOKMARK', 'Silver Bookmarks held', 'Silver Bookmarks held'),
    ('UI_TITLE_RESOURCE_AMOUNT_GOLD_BOOKMARK', 'Gold Bookmarks held', 'Gold Bookmarks held'),
    ('UI_TITLE_RESOURCE_AMOUNT_ENISHI_POINT', 'Enishi Points held', 'Enishi Points held'),
    ('UI_TITLE_RESOURCE_AMOUNT_RAINBOW_BOOKMARK', 'Rainbow Bookmarks held', 'Rainbow Bookmarks held'),
    ('UI_TITLE_RESOURCE_AMOUNT_GVG_POINT', 'Guild Points held', 'Guild Points held'),
    ('UI_TITLE_RESOURCE_AMOUNT_EVENT_1_BOOKMARK', 'Event Bookmarks 1 held', 'Event Bookmarks 1 held'),
    ('UI_TITLE_RESOURCE_AMOUNT_EVENT_2_BOOKMARK', 'Event Bookmarks 2 held', 'Event Bookmarks 2 held'),
    ('UI_TITLE_RESOURCE_AMOUNT_EVENT_3_BOOKMARK', 'Event Bookmarks 3 held', 'Event Bookmarks 3 held'),
    ('UI_TITLE_GET_MONEY_DATE', 'Got on {0}', 'Got on {0}'),
    ('UI_TITLE_USE_MONEY_DATE', 'Used on {0}', 'Used on {0}'),
    ('UI_TITLE_GET_MONEY_NUMBER', '+{0}', '+{0}'),
    ('UI_TITLE_GET_MONEY_NUMBER_PAID_AND_FREE', '+{0} (free {1})', '+{0} (free {1})'),
    ('UI_TITLE_USE_MONEY_NUMBER', '-{0}', '-{0}'),
    ('UI_TITLE_GET_MONEY_CATEGORY', 'Got: {0}', 'Got: {0}'),
    ('UI_TITLE_USE_MONEY_CATEGORY', 'Used: {0}', 'Used: {0}'),
    ('UI_DES_GET_HISTORY_PAID', 'Paid gems', 'Paid gems'),
    ('UI_DES_GET_HISTORY_FREE', 'Free gems', 'Free gems'),
    ('UI_DES_GET_HISTORY_PAID_AND_FREE', 'Paid and free gems', 'Paid and free gems'),
    ('UI_DES_USE_HISTORY_CONTINUE', 'Quest continue', 'Quest continue'),
    ('UI_DES_USE_HISTORY_GACHA', '{0} x{1}', '{0} x{1}'),
    ('UI_DES_USE_HISTORY_STAMINA', 'Stamina refill', 'Stamina refill'),
    ('UI_DES_USE_HISTORY_EXPANSION_STUDENT', 'Student card limit', 'Student card limit'),
    ('UI_DES_USE_HISTORY_EXPANSION_MONSTER', 'Yokai card limit', 'Yokai card limit');

-- guild and dormitory: the help texts of the guild's top screen and the dormitory room (m_information)
INSERT OR IGNORE INTO m_information (information_type, title, description) VALUES
    (3, 'INFORMATION_TITLE_3', 'INFORMATION_DESC_3'),
    (9, 'INFORMATION_TITLE_9', 'INFORMATION_DESC_9');
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('INFORMATION_TITLE_3', 'Dormitory room', 'Dormitory room'),
    ('INFORMATION_DESC_3', 'Care for the resident, give gifts and pat them to raise the care level. Each level brings new voices and rewards.', 'Care for the resident, give gifts and pat them to raise the care level. Each level brings new voices and rewards.'),
    ('INFORMATION_TITLE_9', 'Guild', 'Guild'),
    ('INFORMATION_DESC_9', 'Chat and greet your guild members. The leader and sub-leader take in applicants and change the settings.', 'Chat and greet your guild members. The leader and sub-leader take in applicants and change the settings.');

-- home and shop (issue 19, menu/support/gacha buttons): the support mails of the inquiry kinds (body: {0} device, {1} OS,
-- {2} player ID, {3} app version, {4} the receipt note of the charge and data recovery mails), the gacha's help text
-- (m_information), and a card sold for Enishi points (its thumbnail's long tap shows the card)
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('MAIL_SUPPORT_ADDRESS', 'support@example.com', 'support@example.com'),
    ('MAIL_ANDROID_RECEIPT', 'Attach the receipt mail of the store, please.', 'Attach the receipt mail of the store, please.'),
    ('MAIL_SUBJECT_BUG_REPORT', 'Bug report', 'Bug report'),
    ('MAIL_BODY_BUG_REPORT', 'What happened:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}', 'What happened:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}'),
    ('MAIL_SUBJECT_OPINIONS_AND_REQUESTS', 'Opinions and requests', 'Opinions and requests'),
    ('MAIL_BODY_OPINIONS_AND_REQUESTS', 'Your opinion:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}', 'Your opinion:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}'),
    ('MAIL_SUBJECT_CHARGE_ERROR', 'Purchase problem', 'Purchase problem'),
    ('MAIL_BODY_CHARGE_ERROR', 'What you bought and when:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}<br>{4}', 'What you bought and when:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}<br>{4}'),
    ('MAIL_SUBJECT_DATA_RECOVERY', 'Data recovery', 'Data recovery'),
    ('MAIL_BODY_DATA_RECOVERY', 'Your player name and level:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}<br>{4}', 'Your player name and level:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}<br>{4}'),
    ('MAIL_SUBJECT_OTHER_CONTACT', 'Other inquiry', 'Other inquiry'),
    ('MAIL_BODY_OTHER_CONTACT', 'Your inquiry:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}', 'Your inquiry:<br><br>Device: {0}<br>OS: {1}<br>Player ID: {2}<br>Version: {3}'),
    ('INFORMATION_TITLE_2', 'Gacha', 'Gacha'),
    ('INFORMATION_DESC_2', 'Pick a gacha and draw with gems, points or bookmarks.', 'Pick a gacha and draw with gems, points or bookmarks.'),
    ('SHOP_ITEM_PRODUCT_NAME_7', 'Student A card', 'Student A card'),
    ('SHOP_ITEM_PRODUCT_DESC_7', 'One Student A card. Once only.', 'One Student A card. Once only.');
INSERT OR IGNORE INTO m_information (information_type, title, description) VALUES
    (2, 'INFORMATION_TITLE_2', 'INFORMATION_DESC_2');
INSERT INTO m_shop_item_product (id, name, description, custom_thumbnail_asset_path, resource_type, consume_amount, item_m_id, sell_amount, "order", buy_limit, start_date_at, end_date_at) VALUES
    (7, 'SHOP_ITEM_PRODUCT_NAME_7', 'SHOP_ITEM_PRODUCT_DESC_7', NULL, 6, 500, 901, 1, 3, 1, 1577836800, 2145916800);

-- quest and unit: the help texts of deck edit and the album (m_information)
INSERT OR IGNORE INTO m_information (information_type, title, description) VALUES
    (10, 'INFORMATION_TITLE_10', 'INFORMATION_DESC_10'),
    (11, 'INFORMATION_TITLE_11', 'INFORMATION_DESC_11');
INSERT OR IGNORE INTO m_dictionary (dic_key, ja, en) VALUES
    ('INFORMATION_TITLE_10', 'Units', 'Units'),
    ('INFORMATION_DESC_10', 'Edit, copy, clear or name your units, or let the game fill one for you. The main unit is shown to other players.', 'Edit, copy, clear or name your units, or let the game fill one for you. The main unit is shown to other players.'),
    ('INFORMATION_TITLE_11', 'Album', 'Album'),
    ('INFORMATION_DESC_11', 'The cards of this character you got. Choose one as your icon.', 'The cards of this character you got. Choose one as your icon.');
