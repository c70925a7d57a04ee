/*
 * Backs the deck list screen. It holds one DeckQuestInfo per deck from DeckDM and a bindable index
 * for the deck shown, which starts at the main deck. Each deck action (copy main, clear,
 * recommend, set main, rename) goes through DeckDM, and in DeckDM's completion callback it
 * rebuilds DeckInfos before calling the caller's callback, so the view reads fresh data. Asset
 * bundle paths are gathered once in the constructor from the decks loaded then.
 */
using System.Linq;
using Product.DM;
using System;

namespace Product.View.Model
{
    public class DeckTopModel : InformationModel
    {
        public string[] AllCardAssetBundlePath { get; private set; }
        public BindableObject<int> SelectedDeckIndex { get; private set; }
        public DeckQuestInfo[] DeckInfos { get; private set; }
        /// <summary>
        /// Indexes DeckInfos directly. After UpdateDeckInfo replaces the array, this returns the
        /// new instance at the same index.
        /// </summary>
        public DeckQuestInfo SelectedDeckInfo { get { return DeckInfos[SelectedDeckIndex.Value]; } }

        public string SelectedDeckCost
        {
            get
            {
                return string.Format(Localizer.Localize("UI_PARAM_COST_STATUS"), 
                    SelectedDeckInfo == null ? 0 : SelectedDeckInfo.Cost, UserDM.MaxCost);
            }
        }
        public string SelectedDeckName
        {
            get
            {
                if(SelectedDeckInfo == null)
                {
                    return string.Empty;
                }
                return SelectedDeckInfo.Name;
            }
        }
        public string RecommandDescription { get { return string.Format(Localizer.Localize("UI_DES_RECOMMENDED_UNIT"), SelectedDeckName); } }
        public string CopyMainDescription { get { return string.Format(Localizer.Localize("UI_DES_MAIN_COPY"), SelectedDeckName); } }
        public string ClearUnitDescription { get { return string.Format(Localizer.Localize("UI_DES_UNIT_CLEAR"), SelectedDeckName); } }

        protected override InformationType InformationType
        {
            get
            {
                return InformationType.Deck;
            }
        }


        public DeckTopModel()
        {
            // UpdateDeckInfo must run first, because GetCardAssetBundlePath iterates DeckInfos.
            UpdateDeckInfo();
            AllCardAssetBundlePath = GetCardAssetBundlePath();
            SelectedDeckIndex = new BindableObject<int>(DeckDM.MainDeckIndex);
        }

        public void CopyMain(Action callback)
        {
            // Copies the main deck's contents into the selected deck.
            DeckDM.Copy(DeckDM.MainDeckIndex, SelectedDeckIndex.Value, () => 
            {
                UpdateDeckInfo();
                callback.SafeInvoke();
            });
        }

        public void ClearDeck(Action callback)
        {
            DeckDM.Delete(SelectedDeckIndex.Value, () => 
            {
                UpdateDeckInfo();
                callback.SafeInvoke();
            });
        }

        public void RecommandEdit(Action callback)
        {
            DeckDM.Recommend(SelectedDeckIndex.Value, () =>
                {
                    UpdateDeckInfo();
                    callback.SafeInvoke();
                });
        }

        public void SelectMain(Action callback)
        {
            DeckDM.UpdateMainDeck(SelectedDeckIndex.Value, () => 
            {
                UpdateDeckInfo();
                callback.SafeInvoke();
            });
        }

        public void ChangeName(string name, Action onSuccessCallback, Action onEmptyErrorCallback, Action<NgWordErrorInfo> onNgWordErrorCallback)
        {
            // Success refreshes DeckInfos. Empty-name errors pass straight through, and NG-word
            // errors are wrapped with the deck-name input type.
            DeckDM.UpdateName(SelectedDeckIndex.Value, name,
                () => 
                {
                    UpdateDeckInfo();
                    onSuccessCallback.SafeInvoke();
                },
                onEmptyErrorCallback,
                () => onNgWordErrorCallback.Invoke(new NgWordErrorInfo(UserInputType.DeckName)));
        }

        public void UpdateDeckInfo()
        {
            // Replaces the whole array rather than updating entries, so earlier DeckQuestInfo
            // references no longer match the current data.
            DeckInfos = DeckDM.Decks.Select(vo => new DeckQuestInfo(vo)).ToArray();
        }

        private string[] GetCardAssetBundlePath()
        {
            // Null slots and slots with an empty AssetPath are skipped, and the HashSet removes
            // bundle paths shared by several decks.
            var bundlePaths = new System.Collections.Generic.HashSet<string>();
            foreach (DeckQuestInfo deckInfo in DeckInfos)
            {
                deckInfo.Students.ForEach(s => 
                {
                    if(s == null || string.IsNullOrEmpty(s.AssetPath))
                    {
                        return;
                    }
                    bundlePaths.Add(ResourceManager.GetBundlePath(s.StripCardPath));
                });
                deckInfo.Yokais.ForEach(y =>
                {
                    if (y == null || string.IsNullOrEmpty(y.AssetPath))
                    {
                        return;
                    }
                    bundlePaths.Add(ResourceManager.GetBundlePath(y.AssetPath));
                });
            }

            return bundlePaths.ToArray();
        }
    }
}
