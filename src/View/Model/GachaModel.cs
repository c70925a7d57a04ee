/*
 * Exposes gacha data to a view. It keeps the selected category as a bindable value and forwards
 * draws, rate lookups and history requests to GachaDM. Each returned value object is wrapped in a
 * view-side Info type before it is handed to a callback. Listing open gachas goes through the
 * current Category, which is mapped to a GachaDM.GachaType first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
	public class GachaModel : InformationModel
	{
		public GachaModel(GachaCategory firstCategory)
		{
			Category = new BindableObject<GachaCategory>(firstCategory);
		}

		public BindableObject<GachaCategory> Category { get; private set; }
		public string EnishiPointText { get { return UserDM.EnishiPoint.ToString(); } }
		public string TradeLawUrl { get { return TermsDM.Get(TermsType.Trade).Url; } }
		public bool	OverStudentCardLimit { get { return CardDM.OverStudentCardLimit; } }
		public bool OverYokaiCardLimit { get { return CardDM.OverYokaiCardLimit; } }

		protected override InformationType InformationType { get { return InformationType.Gacha; } }

		public GachaInfo[] GetOpenGacha()
		{
			return GetOpenGacha(ConvertToGachaType(Category.Value));
		}

		/// <summary>
		/// isOneTime picks a single draw, and false sends a ten-draw request instead; both paths
		/// wrap the result in GachaExecuteInfo and pass the two error callbacks through unchanged.
		/// </summary>
		public void ExecuteOne(GachaInfo gacha, bool isOneTime, Action<GachaExecuteInfo> callback, Action onErrorGachaNotOpen, Action onErrorNotEnoughResource)
		{
			if (isOneTime)
			{
				GachaDM.ExecuteOne(gacha.Id, (GachaExecuteVO res) =>{ callback.SafeInvoke(new GachaExecuteInfo(res)); }, onErrorGachaNotOpen, onErrorNotEnoughResource);
			}
			else
			{
				GachaDM.ExecuteTen(gacha.Id, (GachaExecuteVO res) =>{ callback.SafeInvoke(new GachaExecuteInfo(res)); }, onErrorGachaNotOpen, onErrorNotEnoughResource);
			}
		}

		public GachaRateInfo[] GetEmissionRates(int gachaId)
		{
			IList<GachaRateInfo> codlist = new List<GachaRateInfo>();
			// Display numbers are 1-based because of the pre-increment: three rates come back
			// numbered 1, 2 and 3, in the order GachaDM returns them.
			int rateShowNo = 0;
			foreach (var o in GachaDM.GetEmissionRates(gachaId))
			{
			 	codlist.Add(new GachaRateInfo(++rateShowNo, o));
			}
			return codlist.ToArray();
		}

		public void GetHistory(Action<GachaHistoryInfo[]> callback)
		{
			GachaDM.GetHistory((GachaHistoryVO[] res) => {
				callback.SafeInvoke(res.Select(h => new GachaHistoryInfo(h)).ToArray());
			});
		}

		public string[] GetResourcePaths()
		{
			// A set, so an icon or asset path shared by several open gachas is listed once.
			var paths = new HashSet<string>();

			// Walks every GachaType, not only the selected category, so the result covers all
			// categories.
			foreach (GachaDM.GachaType gachaType in Enum.GetValues(typeof(GachaDM.GachaType)))
			{
				var gachaList = GachaDM.GetOpenGacha(gachaType);
				for (var i = 0; i < gachaList.Length; i++)
				{
					paths.Add(gachaList[i].ResourceType.ToIconPath());
					paths.Add(gachaList[i].AssetPath);
				}
			}
			return paths.ToArray();
		}

		private static GachaInfo[] GetOpenGacha(GachaDM.GachaType gachaType)
		{
			return GachaDM.GetOpenGacha(gachaType).Select(g => new GachaInfo(g)).ToArray();
		}

		private static GachaDM.GachaType ConvertToGachaType(GachaCategory category)
		{
			switch (category)
			{
			case GachaCategory.Money:		return GachaDM.GachaType.Money;
			case GachaCategory.Bookmark:	return GachaDM.GachaType.Bookmark;
			case GachaCategory.Point:		return GachaDM.GachaType.Point;
			}
			// Any category without a case above ends here, so a new GachaCategory value needs a
			// matching case to avoid this exception.
			throw new NotImplementedException(string.Format("not implements {0}", category));
		}
	}
}
