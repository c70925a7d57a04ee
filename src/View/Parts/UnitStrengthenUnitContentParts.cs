/*
 * Unit (card feed) strengthen tab: supplies the strengthening title, dry run, execute call and
 * result popup to the shared card-feed content. Its add-card check refuses a new card when the
 * cards selected before it would already reach the max strengthen count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class UnitStrengthenUnitContentParts : UnitStrengthenCardFeedsContentBaseParts
    {
        protected override string ConfirmTitleKey
        {
            get { return "UI_TITLE_STRENGTHENING_CONFIRM"; }
        }

        protected override IUnitStrengthenResultInfo ExecuteDryrun(UnitListInfo baseCard, List<UnitListInfo> feedCards)
        {
            return Model.ExecuteUnitStrengthenDryrun(baseCard, feedCards);
        }

        protected override void Execute(Action<IUnitStrengthenResultInfo> callback)
        {
            Model.ExecuteUnitStrengthen(callback);
        }

        protected override bool ValidateAddedSelectCard(List<UnitListInfo> selectedCards)
        {
            // A single selected card is accepted without a dry run.
            if (selectedCards.Count < 2)
            {
                return true;
            }

            // The dry run covers every selected card except the last, the one just added; with 3
            // selected, only the first 2 are checked, and if they already reach the max count the
            // new card is refused with an alert.
            bool isBecomeMaxCount = Model.ExecuteUnitStrengthenDryrun(null, selectedCards.GetRange(0, selectedCards.Count - 1)).IsBecomeMaxCount;
            if (isBecomeMaxCount)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_SELECT_BASE_LEVEL_MAX_ERROR");
                return false;
            }
            return true;
        }

        protected override PopupContentBase GetStrengthenResultContent(IUnitStrengthenResultInfo resultInfo)
        {
            return new UnitStrengthenResultContent(resultInfo as UnitStrengthenResultInfo);
        }
    }
}
