/*
 * Loads and saves the player's favorite stamps as a single PlayerPrefs string. The constructor
 * parses the saved string, drops malformed entries and rewrites the cleaned value when any were
 * dropped. UpdateFavoriteStamp replaces the list and saves it in the same format, so the two
 * conversion helpers must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM.Private
{
	/// <summary>
	/// スタンプ関連データ
	/// </summary>
	public class StampData
	{
		private static readonly char[] FavariteStampSeparator = new char[1] { ',' };
		private static readonly char[] FavariteStampInfoSeparator = new char[1] { '-' };
		/// <summary>
		/// Static fields initialize in textual order, so the separators must stay above this line;
		/// the result is "{0}-{1},".
		/// </summary>
		private static readonly string FavoriteStampFormat = "{0}" + FavariteStampInfoSeparator[0] + "{1}" + FavariteStampSeparator[0];
		
		/// <summary>
		/// お気に入りスタンプ情報
		/// </summary>
		public IEnumerable<Tuple<StampType, int>> FavoriteStamps { get; private set; }

		public StampData()
		{
			string saveStr = PlayerPrefs.GetString(PlayerPrefsKeys.FavoriteStamps, string.Empty);
			FavoriteStamps = GetFavoriteStamp(saveStr);
		}
		
		/// <summary>
		/// お気に入りスタンプ情報を更新する
		/// </summary>
		public void UpdateFavoriteStamp(IEnumerable<Tuple<StampType, int>> stamps)
		{
			FavoriteStamps = stamps;
			
			// PlayerPrefsの手持ちスタンプ情報を更新
			PlayerPrefs.SetString(PlayerPrefsKeys.FavoriteStamps, GetFavoriteStampSaveStr(stamps));
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// お気に入りスタンプをPlayerPrefsに保存する形式の文字列に変換
		/// </summary>
		private static string GetFavoriteStampSaveStr(IEnumerable<Tuple<StampType, int>> stamps)
		{
			string str = string.Empty;
			
			foreach (Tuple<StampType, int> stamp in stamps)
			{
				// Each stamp adds its type as a number, a dash, its id and a trailing comma: type
				// value 2 with id 15 and type value 3 with id 4 give "2-15,3-4,".
				str += string.Format(FavoriteStampFormat, (int)stamp.A, stamp.B);
			}
			
			return str;
		}
		
		/// <summary>
		/// PlayerPrefsに保存された文字列をお気に入りスタンプ情報に変換する
		/// </summary>
		private static List<Tuple<StampType, int>> GetFavoriteStamp(string saveStr)
		{
			var favoriteStamps = new List<Tuple<StampType, int>>();

			if (string.IsNullOrEmpty(saveStr)) return favoriteStamps;
			
			// スタンプ情報は以下のフォーマット
			//
			// {スタンプ1の種別ID}-{スタンプ1のID},{スタンプ2の種別ID}-{スタンプ2のID},
			
			string[] stampInfos = saveStr.Split(FavariteStampSeparator, StringSplitOptions.RemoveEmptyEntries);
			string[] stampInfo = null;
			
			var stampTypeType = typeof(StampType);
			var needResave = false;
			
			bool skipFlag;
			var stampType = StampType.None;
			int stampId = 0;
			
			// RemoveEmptyEntries in the split above drops the empty piece after the trailing
			// comma.
			for (int i = 0; i < stampInfos.Length; ++i)
			{
				skipFlag = string.IsNullOrEmpty(stampInfos[i]);
				
				if (skipFlag)
				{
					needResave = true;
					continue;
				}
				
				stampInfo = stampInfos[i].Split(FavariteStampInfoSeparator);
				
				// An entry needs exactly one '-' with text on both sides, so "2-" and "2-15-1" are
				// both skipped.
				skipFlag = stampInfo.Length != 2 || stampInfo.Any(string.IsNullOrEmpty);
				
				if (skipFlag)
				{
					needResave = true;
					continue;
				}
				
				// Enum.Parse accepts either an enum name or a number.
				stampType = (StampType)Enum.Parse(stampTypeType, stampInfo[0]);
				
				// Numbers outside the enum, StampType.None and ids that are not integers are
				// dropped.
				skipFlag = !Enum.IsDefined(stampTypeType, stampType) || stampType == StampType.None || !int.TryParse(stampInfo[1], out stampId);
				
				if (skipFlag)
				{
					needResave = true;
					continue;
				}
				
				favoriteStamps.Add(Tuple<StampType, int>.Get(stampType, stampId));
			}
			
			// Rewriting only when something was dropped leaves a clean saved value untouched.
			if (needResave)
			{
				PlayerPrefs.SetString(PlayerPrefsKeys.FavoriteStamps, GetFavoriteStampSaveStr(favoriteStamps));
				PlayerPrefs.Save();
			}
			
			return favoriteStamps;
		}
	}
}
