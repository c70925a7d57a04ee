/*
 * Limit-break tab: supplies the limit-break title, dry run, execute call and result popup to the
 * shared card-feed content. Its add-card check refuses any card once the base is at its max
 * strengthen count. From the second selected card on, it runs a dry run over the whole selection
 * and refuses the card with an alert when the dry run would reach the max count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class UnitStrengthenLimitBreakContentParts : UnitStrengthenCardFeedsContentBaseParts
    {
        protected override string ConfirmTitleKey
        {
            get { return "UI_TITLE_LIMIT_BREAK_CONFIRM"; }
        }

        protected override IUnitStrengthenResultInfo ExecuteDryrun(UnitListInfo baseCard, List<UnitListInfo> feedCards)
        {
            return Model.ExecuteLimitBreakDryrun(baseCard, feedCards);
        }

        protected override void Execute(Action<IUnitStrengthenResultInfo> callback)
        {
            Model.ExecuteLimitBreak(callback);
        }

        protected override bool ValidateAddedSelectCard(List<UnitListInfo> selectedCards)
        {
            // No card can be added while the base card is already at its max strengthen count.
            if (Model.IsBaseCardMaxStrengthenCount)
            {
                return false;
            }
            // A single selected card is accepted without a dry run.
            if (selectedCards.Count < 2)
            {
                return true;
            }

            // The dry run takes a null base card and the full list, newest card included; the unit
            // tab, by contrast, leaves the newest card out.
            bool isBecomeMaxCount = Model.ExecuteLimitBreakDryrun(null, selectedCards).IsBecomeMaxCount;
            if (isBecomeMaxCount)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, Model.MaxStrengthenCountErrorText);
                return false;
            }
            return true;
        }

        protected override PopupContentBase GetStrengthenResultContent(IUnitStrengthenResultInfo resultInfo)
        {
            return new UnitLimitBreakResultContent(resultInfo as UnitLimitBreakResultInfo);
        }
    }
}
