//
// UnitEvolutionParts.cs
// Assembly-CSharp
//
// 必要な情報を受け取り、進化（入れ替え進化・同種進化）を実行します。
//

using System;

using UnityEngine;

using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// モデルを受け取り、進化（入れ替え進化・同種進化）を実行します。
    /// </summary>
    public class UnitEvolutionParts : MonoBehaviour, IUnitStrengthenMainContentParts
    {
        /// <summary>
        /// 巨人機強化のモデル
        /// </summary>
        private UnitStrengthenModel model;

        /// <summary>
        /// 進化完了時に呼ばれるコールバック
        /// </summary>
        private Action onCompleteEvolution;

        /// <summary>
        /// 初期化します。
        /// </summary>
        /// <param name="model">進化を実行するモデル</param>
        /// <param name="onCompleteEvolution">進化が完了した時に呼ばれるコールバック</param>
        public void Initialize(UnitStrengthenModel model, Action onCompleteEvolution)
        {
            // Initialize must run before OnClickEvolution, because the click handler and both
            // completion steps read this model and callback.
            this.model = model;
            this.onCompleteEvolution = onCompleteEvolution;
        }

        /// <summary>
        /// 進化ボタンをタッチしたとき
        /// </summary>
        public void OnClickEvolution()
        {
            // A dry run works out the evolution outcome before the user confirms, so the popup can
            // show it; the real evolution runs only after confirmation.
            var effect = this.model.ExecuteEvolutionDryrun(null) as UnitEvolutionResultInfo;

            // If the dry run reports the evolution as not valid, NoComeOnYouButton is added next
            // to the close button; a valid evolution gets only the close flag.
            PopupBaseParts.Create(
                ScreenRoot.Popup,
                effect.IsValidEvolution ? CommonPopupAttr.ShowCloseButton : CommonPopupAttr.ShowCloseButton | CommonPopupAttr.NoComeOnYouButton,
                new UnitEvolutionConfirmContent(
                    this.model.SelectedBaseCard,
                    effect,
                    () =>
                    {
                        // The loading indicator stays visible until OnCompleteEvolution hides it,
                        // once the model hands back the result.
                        ScreenManager.ShowLoadingIndicator(true);
                        this.model.ExecuteEvolution(this.OnCompleteEvolution);
                    }));
        }

        /// <summary>
        /// 表示させる
        /// </summary>
        /// <param name="isActive">bool値</param>
        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// 進化が完了した際に呼ばれるコールバック
        /// </summary>
        /// <param name="result"></param>
        private void OnCompleteEvolution(IUnitStrengthenResultInfo result)
        {
            ScreenManager.HideLoadingIndicator();
            // The effect part goes on the effect root and is tied to the current screen's cache
            // key.
            UnitEvolutionEffectParts effect = ScreenManager.AddParts<UnitEvolutionEffectParts>(ScreenRoot.Effect, "Parts/Unit/UnitEvolutionEffectParts", ScreenManager.CurrentScreen.CacheKey);
            // The animation gets before and after art and rarity: the base card's from the model
            // and the result unit's from the evolution result, plus its IsYokai flag and voice
            // path.
            effect.Play(
                this.model.SelectedBaseCard.LargeAssetPath,
                result.ResultUnitInfo.LargeAssetPath,
                this.model.SelectedBaseCard.Rarity,
                result.ResultUnitInfo.Rarity,
                result.ResultUnitInfo.IsYokai,
                result.VoicePath,
                () =>
                {
                    // The effect destroys itself in its own finish callback, before the result
                    // popup opens.
                    effect.Destroy();
                    this.OnCompleteEvolutionEffect(result);
                });
        }

        /// <summary>
        /// 進化演出が終了した時に呼ばれる
        /// </summary>
        /// <param name="result"></param>
        private void OnCompleteEvolutionEffect(IUnitStrengthenResultInfo result)
        {
            // The selected base card is cleared only after the effect, because the Play call above
            // reads its asset path and rarity.
            this.model.SelectBaseCard(null);

            // The result is cast so the popups can read evolution-specific fields such as
            // AddedSkills.
            var evolutionResult = result as UnitEvolutionResultInfo;

            PopupBaseParts.Create(
                ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton,
                new UnitEvolutionResultContent(
                    evolutionResult,
                    () =>
                    {
                        // With no added skills, the flow ends here with the caller's callback.
                        // Otherwise a second popup lists the new skills and takes the callback
                        // instead, so either path hands it on once.
                        if (evolutionResult.AddedSkills.Count == 0)
                        {
                            this.onCompleteEvolution.SafeInvoke();
                            return;
                        }

                        PopupBaseParts.Create(
                            ScreenRoot.Popup,
                            CommonPopupAttr.ShowCloseButton,
                            new UnitEvolutionSkillResultContent(
                                evolutionResult,
                                this.onCompleteEvolution));
                    }));
        }
    }
}
