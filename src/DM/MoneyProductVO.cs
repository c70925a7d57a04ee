/*
 * Wraps shop, notification and option data in read-only view objects for the UI. MoneyProductVO
 * reads most values live from its ShopMoneyProductMaster, but fixes Price, EndDateAt and Sale when
 * it is built, and reads the current user's data from DataStore. NotificationVO copies a
 * Notification and turns its markup line breaks into newlines. The option classes copy volume,
 * cut-in and text-speed settings from DataStore.Instance.OptionData when they are created, so a
 * later change to the settings is not seen by an instance that already exists.
 */
using System;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// Shop product for in-game money. Sale and the end date are fixed in the constructor, while
    /// term, limit and remaining counts are worked out again on each read.
    /// </summary>
    public class MoneyProductVO
    {
        private readonly ShopMoneyProductMaster master;

        public MoneyProductVO(ShopMoneyProductMaster master, string price)
        {
            this.master = master;
            Price = price;
            // Starts from the master end date. A beginner sale below replaces it with a date tied
            // to the user.
            EndDateAt = master.EndDateAt;
            if (master.ShopMoneySaleMId.HasValue)
            {
                Sale = new ShopMoneySaleVO(master.ShopMoneySaleMId.Value);
                switch (Sale.SaleType)
                {
                    case ShopSaleType.BeginnerSale:
                        // For a beginner sale, SaleParam must parse as a whole number of days, and
                        // the product then ends that many days after the user's status CreatedAt.
                        // For example, "7" gives 7 * 86400 = 604800 seconds added to CreatedAt. A
                        // missing or non-numeric param throws and stops construction.
                        int beginnerSaleEndDay;
                        if (!int.TryParse(Sale.SaleParam, out beginnerSaleEndDay))
                        {
                            throw new Exception("Required EndDay Param!!");
                        }

                        var endDayAsUnixTime = beginnerSaleEndDay * 24 * 60 * 60;
                        EndDateAt = DataStore.Instance.UserData.Status.CreatedAt + endDayAsUnixTime;
                        break;
                }
            }
        }

        public int Id
        {
            get { return master.Id; }
        }

        public string StoreProductId
        {
            get { return master.StoreProductId; }
        }

        public string Name
        {
            get { return master.Name; }
        }

        public int MoneyAmount
        {
            get { return master.PurchasedMoneyAmount + master.FreeMoneyAmount; }
        }

        public int PurchasedMoneyAmount
        {
            get { return master.PurchasedMoneyAmount; }
        }

        public int FreeMoneyAmount
        {
            get { return master.FreeMoneyAmount; }
        }

        public string Price { get; private set; }

        public int YenPrice
        {
            get { return master.YenPrice; }
        }

        /// <summary>
        /// True only inside the half-open range from StartDateAt to EndDateAt. The start is
        /// included and the end is excluded, and EndDateAt may be the per-user beginner-sale end.
        /// </summary>
        public bool IsWithinTerm
        {
            get
            {
                var now = Clock.Now();
                return master.StartDateAt <= now && now < EndDateAt;
            }
        }

        public bool IsLimitedProduct
        {
            get { return master.BuyLimit.HasValue; }
        }

        /// <summary>
        /// Unlimited products report int.MaxValue. Otherwise the count is BuyLimit minus the user's
        /// bought amount for this Id, or the full BuyLimit when there is no summary for it. For
        /// example, a limit of 3 with 1 bought gives 2.
        /// </summary>
        public int RemainBuyCount
        {
            get
            {
                if (!IsLimitedProduct)
                {
                    return int.MaxValue;
                }

                var buyAmountDictionary = DataStore.Instance.UserData.ShopMoneySummaries;
                return buyAmountDictionary != null && buyAmountDictionary.ContainsKey(Id)
                    ? master.BuyLimit.Value - buyAmountDictionary[Id].BoughtAmount
                    : master.BuyLimit.Value;
            }
        }

        /// <summary>
        /// Sold out once the remaining count reaches zero or lower. This is never true for
        /// unlimited products.
        /// </summary>
        public bool IsBuyLimit
        {
            get
            {
                if (!IsLimitedProduct)
                {
                    return false;
                }

                return RemainBuyCount <= 0;
            }
        }

        public long EndDateAt { get; private set; }

        public ShopMoneySaleVO Sale { get; private set; }

        public int Order
        {
            get { return master.Order; }
        }
    }

    /// <summary>
    /// Snapshot of a server notification for display.
    /// </summary>
    public class NotificationVO
    {
        public NotificationVO(Notification res)
        {
            Title = res.Title;
            Type = res.NotificationType;
            // Converts literal "<br>" markup into the platform newline so the text wraps in UI
            // labels.
            Description = res.Description.Replace(@"<br>", Environment.NewLine);
            BannerAssetPath = res.BannerAssetPath;
            TransitionType = res.BannerTransitionType;
            TransitionEndAt = res.BannerTransitionEndAt;
            StartAt = res.StartAt;
            EndAt = res.EndAt;
        }

        public string Title { get; private set; }
        public NotificationType Type { get; private set; }
        public string Description { get; private set; }
        public string BannerAssetPath { get; private set; }
        public BannerTransitionType TransitionType { get; private set; }
        public long TransitionEndAt { get; private set; }
        public long StartAt { get; private set; }
        public long EndAt { get; private set; }
    }

    /// <summary>
    /// Adds quest-only settings. The base constructor runs first, so the volumes are filled as
    /// well.
    /// </summary>
    public class QuestOptionVO : OptionVO
    {
        public QuestOptionVO()
        {
            CutinEnable = DataStore.Instance.OptionData.CutinEnable;
            SkillConfirmEnable = DataStore.Instance.OptionData.SkillConfirmEnable;
        }

        public bool CutinEnable { get; private set; }
        public bool SkillConfirmEnable { get; private set; }
    }

    public class StoryOptionVO : OptionVO
    {
        public StoryOptionVO()
        {
            TextSpeed = DataStore.Instance.OptionData.TextSpeed;
        }

        public int TextSpeed { get; private set; }
    }

    /// <summary>
    /// Copies the three volume settings at construction time. Reading a property again does not
    /// pick up later changes.
    /// </summary>
    public class OptionVO
    {
        public OptionVO()
        {
            BgmVolume = DataStore.Instance.OptionData.BgmVolume;
            SeVolume = DataStore.Instance.OptionData.SeVolume;
            VoiceVolume = DataStore.Instance.OptionData.VoiceVolume;
        }

        public float BgmVolume { get; private set; }
        public float SeVolume { get; private set; }
        public float VoiceVolume { get; private set; }
    }
}
