/*
 * Drives the guild settings screen, where role-dependent buttons forward the current GuildInfo to
 * callbacks and edits to name, moods, auto-approval and introduction go to a cloned working copy.
 * InitHandler stores the callbacks, and ResetView must run before the user acts so that info and
 * tmpSettingInfo are set. ResetView shows the buttons that match the player's role, then waits one
 * frame before enabling or graying the editable widgets by leader authority. Edits refresh the
 * widgets through UpdateView. Only the confirmed save hands the working copy to saveAction; the
 * original info.Setting is never written here.
 */
using System;
using System.Collections;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class GuildSettingsParts: MonoBehaviour
    {
        /// <summary>
        /// Maps each SettingButton flag to its button. Awake looks up the six single-flag keys, and
        /// ResetView walks every entry to decide visibility.
        /// </summary>
        [SerializeField] private SerializeButtons buttons;
        [SerializeField] private BasicInput guildName;
        [SerializeField] private BasicButton moodType1Button;
        [SerializeField] private BasicText moodType1;
        [SerializeField] private BasicButton moodType2Button;
        [SerializeField] private BasicText moodType2;
        [SerializeField] private BasicToggle autoApproval;
        [SerializeField] private BasicInput introduction;
        [SerializeField] private BasicButton saveButtonRoot;
        
        /// <summary>
        /// The GuildInfo from the latest ResetView, passed unchanged to every role-button callback.
        /// </summary>
        private GuildInfo info;
        /// <summary>
        /// Working copy cloned from info.Setting. Every edit lands here, and it leaves this class
        /// only through saveAction.
        /// </summary>
        private GuildSettingInfo tmpSettingInfo;
        
        /// <summary>
        /// These callbacks are filled by InitHandler and invoked from the click handlers.
        /// </summary>
        private Action<GuildInfo> applicantSubLeaderAction;
        private Action<GuildInfo> transferLeaderAction;
        private Action<GuildInfo> dissolveGuildAction;
        private Action<GuildInfo> checkApplyingAction;
        private Action<GuildInfo> checkGuildIdAction;
        private Action<GuildInfo> leaveGuildAction;
        private Action<GuildSettingInfo> saveAction;
        
        /// <summary>
        /// Closed, non-generic subclasses give the editor a concrete type to serialize the button
        /// table with.
        /// </summary>
        [Serializable]
        private class SerializeButtons : SerializableDictionary<SettingButton, BasicButton, Buttons>
        {
        }
        
        [Serializable]
        private class Buttons : KeyAndValue<SettingButton, BasicButton>
        {
            public Buttons(SettingButton key, BasicButton value) : base(key, value)
            {
            }
        }

        /// <summary>
        /// Single bits start at 1&lt;&lt;1 (2) and go up to 1&lt;&lt;6 (64). The composites are
        /// Leader = 2+4+8+16+32 = 62, SubLeader = 16+32+64 = 112 and Normal = 32+64 = 96, so
        /// LeaveGuild is in every set except Leader.
        /// </summary>
        [Flags]
        private enum SettingButton
        {
            AppointToSubLeader = 1 << 1,
            TransferLeader = 1 << 2,
            DissolveGuild = 1 << 3,
            CheckApplying = 1 << 4,
            CheckGuildId = 1 << 5,
            LeaveGuild = 1 << 6,
            Leader        = AppointToSubLeader | TransferLeader | DissolveGuild | CheckApplying | CheckGuildId,
            SubLeader     = CheckApplying | CheckGuildId | LeaveGuild,
            Normal        = CheckGuildId | LeaveGuild,
        }

        /// <summary>
        /// Listeners are attached once per component lifetime. Calling ResetView again only changes
        /// state and does not add more listeners.
        /// </summary>
        private void Awake()
        {
            // The editor wired each button to its OnClick handler, the inputs and the toggle to their events.
            var table = buttons.GetTable();
            table[SettingButton.AppointToSubLeader].ClickHandler.AddListener(OnClickApplicantSubLeader);
            table[SettingButton.TransferLeader].ClickHandler.AddListener(OnClickTransferLeader);
            table[SettingButton.DissolveGuild].ClickHandler.AddListener(OnClickDissolveGuild);
            table[SettingButton.CheckApplying].ClickHandler.AddListener(OnClickCheckApplying);
            table[SettingButton.CheckGuildId].ClickHandler.AddListener(OnClickCheckGuildId);
            table[SettingButton.LeaveGuild].ClickHandler.AddListener(OnClickLeaveGuild);
            guildName.onEndEdit.AddListener(OnEditEndName);
            moodType1Button.ClickHandler.AddListener(OnClickMoodType1);
            moodType2Button.ClickHandler.AddListener(OnClickMoodType2);
            autoApproval.onValueChanged.AddListener(OnChangeApproval);
            introduction.onEndEdit.AddListener(OnEditEndIntroduction);
            saveButtonRoot.ClickHandler.AddListener(OnClickSave);
        }

        public void OnClickApplicantSubLeader()
        {
            // Hands over the GuildInfo from the last ResetView, so the receiver sees the guild as
            // it was loaded, not the unsaved edits.
            applicantSubLeaderAction.SafeInvoke(info);
        }

        public void OnClickTransferLeader()
        {
            transferLeaderAction.SafeInvoke(info);
        }

        public void OnClickDissolveGuild()
        {
            dissolveGuildAction.SafeInvoke(info);
        }

        public void OnClickCheckApplying()
        {
            checkApplyingAction.SafeInvoke(info);
        }

        public void OnClickCheckGuildId()
        {
            checkGuildIdAction.SafeInvoke(info);
        }
        
        public void OnClickLeaveGuild()
        {
            leaveGuildAction.SafeInvoke(info);
        }

        /// <summary>
        /// rawText is ignored; the name is read back from the input field. No UpdateView runs
        /// because the field already shows the value.
        /// </summary>
        public void OnEditEndName(string rawText)
        {
            tmpSettingInfo.Name = guildName.text;
        }

        public void OnClickMoodType1()
        {
            // The other slot's mood is passed as the excluded value, so both slots cannot end up
            // with the same mood.
            ShowMoodTypeSelectPopup(tmpSettingInfo.MoodType1, tmpSettingInfo.MoodType2, v =>
                                                                       {
                                                                           tmpSettingInfo.MoodType1 = v;
                                                                           UpdateView();
                                                                       });
        }

        public void OnClickMoodType2()
        {
            ShowMoodTypeSelectPopup(tmpSettingInfo.MoodType2, tmpSettingInfo.MoodType1, v =>
                                                                       {
                                                                           tmpSettingInfo.MoodType2 = v;
                                                                           UpdateView();
                                                                       });
        }

        public void OnChangeApproval(bool approval)
        {
            // The toggle is the inverse of AutoApproval: on stores false and off stores true.
            // UpdateView writes !AutoApproval back, so the toggle and the field stay in step.
            tmpSettingInfo.AutoApproval = !approval;
            UpdateView();
        }

        public void OnEditEndIntroduction(string rawText)
        {
            tmpSettingInfo.Introduction = introduction.text;
            UpdateView();
        }

        public void OnClickSave()
        {
            // Asks for confirmation first. Cancel has no action, and OK sends the working copy
            // out.
            PopupBaseParts.CreateSimple(
                                        ScreenRoot.Popup,
                                        title: "UI_TITLE_EDIT_SETTING_CONFIRM",
                                        message: "UI_DES_EDIT_SETTING_CONFIRM",
                                        button1Type: PopupContentButton.Negative,
                                        button1Text: "UI_BUTTON_CANCEL",
                                        button1Sound: ButtonSoundType.Cancel,
                                        button1Action: null,
                                        button2Type: PopupContentButton.Positive,
                                        button2Text: "UI_BUTTON_OK",
                                        button2Sound: ButtonSoundType.Ok,
                                        button2Action: () =>
                                         {
                                             // The working copy object itself is passed. Edits
                                             // made after saving keep changing that same object
                                             // until ResetView clones a new one.
                                             saveAction.SafeInvoke(tmpSettingInfo);
                                         }
                                       );
        }
        
        /// <summary>
        /// Replaces all stored callbacks on each call. Clicks that happen before this call reach
        /// null fields.
        /// </summary>
        public void InitHandler(Action<GuildInfo> applicantSubLeaderAction,
                                Action<GuildInfo> transferLeaderAction,
                                Action<GuildInfo> dissolveGuildAction,
                                Action<GuildInfo> checkApplyingAction,
                                Action<GuildInfo> checkGuildIdAction,
                                Action<GuildInfo> leaveGuildAction,
                                Action<GuildSettingInfo> saveAction
                              )
        {
            this.applicantSubLeaderAction = applicantSubLeaderAction;
            this.transferLeaderAction = transferLeaderAction;
            this.dissolveGuildAction = dissolveGuildAction;
            this.checkApplyingAction = checkApplyingAction;
            this.checkApplyingAction = checkApplyingAction;
            this.checkGuildIdAction = checkGuildIdAction;
            this.leaveGuildAction = leaveGuildAction;
            this.saveAction = saveAction;
        }
        
        public void ResetView(GuildInfo info)
        {
            this.info = info;
            // Cloning keeps unsaved edits off info.Setting. Calling ResetView again throws away
            // any edits that were not saved.
            tmpSettingInfo = info.Setting.Clone();
            
            this.UpdateView();
            
            // ボタン表示切替
            SettingButton showButton = info.IsLeader ? SettingButton.Leader :
                                       info.IsSubLeader ? SettingButton.SubLeader : SettingButton.Normal;
            foreach (var pair in buttons.GetTable())
            {
                // A button shows only when all of its key bits are in the role set. For SubLeader
                // (112), TransferLeader (4) gives 112 & 4 = 0 and is hidden, while CheckApplying
                // (16) gives 16 and is shown.
                pair.Value.gameObject.SetActive((showButton & pair.Key) == pair.Key);
            }
            
            // 位置が決まるのを待ってハイライト制御の更新
            this.StartCoroutine(this.WaitEndOfFrameAndInit());
        }
        
        private IEnumerator WaitEndOfFrameAndInit()
        {
            yield return new WaitForEndOfFrame();
            this.InitView();
        }
        
        private void InitView()
        {
            // One flag decides, for all six widgets below, whether each is interactive and whether
            // it is grayed.
            var isHasLeaderAuthority = this.info.IsHasLeaderAuthority;
            
            // For each widget, gray is cleared first and the color group is rebuilt in that
            // ungrayed state. Only then are the authority-based enabled and gray values applied.
            guildName.IsGray = false;
            guildName.CachedGraphicColorGroup.RecreateGraphicInfo();
            guildName.IsEnabled = isHasLeaderAuthority;
            guildName.IsGray = !isHasLeaderAuthority;
            
            moodType1Button.IsGray = false;
            moodType1Button.CachedGraphicColorGroup.RecreateGraphicInfo();
            moodType1Button.IsEnabled = isHasLeaderAuthority;
            moodType1Button.IsGray = !isHasLeaderAuthority;
            
            moodType2Button.IsGray = false;
            moodType2Button.CachedGraphicColorGroup.RecreateGraphicInfo();
            moodType2Button.IsEnabled = isHasLeaderAuthority;
            moodType2Button.IsGray = !isHasLeaderAuthority;
            
            autoApproval.IsGray = false;
            autoApproval.CachedGraphicColorGroup.RecreateGraphicInfo();
            autoApproval.IsEnabled = isHasLeaderAuthority;
            autoApproval.IsGray = !isHasLeaderAuthority;
            // Reads the saved info.Setting rather than the working copy. It uses the same
            // inversion as UpdateView, so on means no auto-approval.
            autoApproval.ForceSetIsOn(!info.Setting.AutoApproval);
            
            introduction.IsGray = false;
            introduction.CachedGraphicColorGroup.RecreateGraphicInfo();
            introduction.IsEnabled = isHasLeaderAuthority;
            introduction.IsGray = !isHasLeaderAuthority;
            
            saveButtonRoot.IsGray = false;
            saveButtonRoot.CachedGraphicColorGroup.RecreateGraphicInfo();
            saveButtonRoot.IsEnabled = isHasLeaderAuthority;
            saveButtonRoot.IsGray = !isHasLeaderAuthority;
        }

        /// <summary>
        /// Copies the working copy into the widgets. Mood labels get dictionary keys from
        /// GetNameKey, not literal text.
        /// </summary>
        private void UpdateView()
        {
            guildName.text = tmpSettingInfo.Name;
            moodType1.DicKey = tmpSettingInfo.MoodType1.GetNameKey();
            moodType2.DicKey = tmpSettingInfo.MoodType2.GetNameKey();
            autoApproval.isOn = !tmpSettingInfo.AutoApproval;
            introduction.text = tmpSettingInfo.Introduction;
        }

        /// <summary>
        /// Opens the enum picker for GuildMoodType with current preselected. The chosen value goes
        /// to onDecide, and then the widgets are refreshed.
        /// </summary>
        private void ShowMoodTypeSelectPopup(GuildMoodType current, GuildMoodType otherSelected, Action<GuildMoodType> onDecide)
        {
            // None maps to null, so no value is excluded. For example, when the other slot is
            // None, every mood is offered.
            Enum excludedValue = otherSelected == GuildMoodType.None ? null : (Enum)otherSelected;

            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                new EnumSelectInfoContent(
                    "UI_TITLE_GROUP_MOOD",
                    typeof(GuildMoodType),
                    current,
                    excludedValue,
                    funcGetName: v => ((GuildMoodType)v).GetNameKey(),
                    onDecide: v =>
                                {
                                    onDecide.SafeInvoke((GuildMoodType) v);
                                    UpdateView();
                                }));
        }
    }
}
