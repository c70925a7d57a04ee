/*
 * Turns text keys into display strings. It prefers the dictionary master table in the SQLite
 * database and falls back to a small built-in table while that database is not open. The built-in
 * table covers the titles, descriptions and buttons of the maintenance, download, update, session,
 * connection and fatal-error dialogs. Both paths turn "<br>" markers into newlines.
 */
using UnityEngine;
using Product.DM.Private;
using System.Collections.Generic;

namespace Product.DM
{
    public class Localizer
    {
        public static string UrlIdentifer
        {
            get
            {
                // Only a Japanese system language gives "ja"; every other language maps to "en".
                return Application.systemLanguage == SystemLanguage.Japanese ? "ja" : "en";
            }
        }

        enum Language
        {
            Ja,
            En
        }

        /// <summary>
        /// Fallback table with entries under Language.Ja only, which is the one Localize reads.
        /// </summary>
        static Dictionary<Language, Dictionary<string, string>> inAppDictionary =
            new Dictionary<Language, Dictionary<string, string>>()
            {
                {
                    Language.Ja, new Dictionary<string, string>()
                    {
                        { "UI_TITLE_MAINTENANCE", "メンテナンス" },

                        { "UI_TITLE_FILE_BROKEN", "ダウンロードエラー" },
                        { "UI_DES_FILE_BROKEN", "一部ダウンロードに失敗しました。<br>タイトル画面に戻ります。" },

                        { "UI_TITLE_DOWNLOAD_CAPACITY_OVER_ERROR", "空き容量不足" },
                        { "UI_DES_DOWNLOAD_CAPACITY_OVER_ERROR", "空き容量が足りないため<br>ダウンロードができません。<br>一度アプリを終了し、<br>空き容量をご確認の上<br>再度お試しください。" },

                        { "UI_TITLE_FORCE_UPDATE", "バージョン更新" },
                        { "UI_DES_FORCE_UPDATE", "新しいアプリバージョンがあります。<br>アプリのアップデートを行ってください。" },

                        { "UI_TITLE_MASTER_VERSION", "データ更新" },
                        { "UI_DES_MASTER_VERSION", "新しいデータがあります。<br>タイトル画面に戻ります。" },

                        { "UI_TITLE_SESSION_EXPIRED", "セッション切れ" },
                        { "UI_DES_SESSION_EXPIRED", "セッションが切れました。<br>タイトル画面に戻ります。" },

                        { "UI_TITLE_CONNECTION", "通信エラー" },
                        { "UI_DES_CONNECTION", "通信に失敗しました。<br>タイトル画面に戻ります。" },

                        { "UI_TITLE_TIMEOUT", "タイムアウト" },
                        { "UI_DES_TIMEOUT", "サーバーとの接続がタイムアウトしました。<br>タイトル画面に戻ります。" },

                        { "UI_TITLE_FATAL", "システムエラー" },
                        { "UI_DES_FATAL", "予期せぬエラーが発生しました。<br>タイトル画面に戻ります。" },

                        { "UI_BUTTON_OK", "OK" },
                        { "UI_BUTTON_GO_TO_STORE", "ストアに行く" },
                        { "UI_BUTTON_BACK2TITLE", "タイトルへ戻る" },

                    }
                },
            };

        public static string Localize(string key)
        {
            // A null or empty key returns an empty string without touching the database.
            if (string.IsNullOrEmpty(key)) {
                return string.Empty;
            }

            if (SqliteDB.IsOpen()) {
                // The key is escaped with EscapeForQuery before the lookup. Only the Ja column is
                // read. A key with no row is returned unchanged, so the caller sees the raw key
                // rather than a blank.
                var dictionaryMaster = DictionaryMaster.Get(key.EscapeForQuery());
                return dictionaryMaster != null ? dictionaryMaster.Ja.Replace ("<br>", "\n") : key;
            } else {
                // With the database closed, a listed key such as "UI_TITLE_TIMEOUT" returns its
                // built-in text with "<br>" replaced, while an unlisted key comes back as is.
                if (inAppDictionary [Language.Ja].ContainsKey (key)) {
                    return inAppDictionary[Language.Ja][key].Replace("<br>", "\n");
                }

                return key;
            }
        }
    }
}
