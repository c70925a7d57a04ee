/*
 * Runs a turn-based quest battle screen. A nested preloader queues every asset the battle needs
 * and treats loading as finished once it has counted one completion callback per queued load. The
 * screen then takes the preloader's model during pre-activation, builds the character and HUD
 * parts, and starts the game on activation. Player input calls the model, and the model's
 * completion callbacks lead to chains of visual effects. The screen holds one effect chain at a
 * time; Update plays it under a forced lock, and the chain's completion callback picks the next
 * phase, ending with a return to quest select or the tutorial's next scene.
 */
#region

using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Exclusive;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

#endregion

namespace Product.View.Screen
{
    /// <summary>
    ///  クエスト画面クラス
    /// </summary>
    public class QuestScreen : BaseScreen
    {
        //===========================================================
        #region 型

        /// <summary>
        /// クエスト画面の事前読み込み
        /// </summary>
        public class QuestPreload : IPreload
        {
            //======================================
            #region メソッド

            public QuestPreload(BattleVO vo, QuestCategory category, int stageId)
            {
                // The model is built here from the battle data, category and stage so that Load
                // can ask it for asset paths; the screen later takes this same instance in
                // OnPreactive.
                this.Model = new QuestModel(vo, category, stageId);
            }

            public bool Done
            {
                // Loading is finished once every counted callback has fired; before Load runs both
                // counters are zero, so this already reads true.
                get { return (this.total == this.count); }
            }

            public QuestModel Model { get; private set; }

            /// <summary>
            /// 読み込みを開始する
            /// </summary>
            public void Load()
            {
                //----------------
                // カウント初期化
                //----------------
                this.total = 9;
                // The starting total of 9 matches the nine fixed common loads queued at the end of
                // Load, which always run; each other batch adds its own length to total just
                // before its loads start.
                this.count = 0;

                //-------------------------------
                // 編成した生徒の読み込み処理
                //-------------------------------
                var tuple = this.Model.GetStudentAssetPathList();

                // Both arrays of the pair count toward the batch: 3 and 2 paths add 5 to total and
                // need 5 callbacks. The A array is loaded untyped and the B array as GameObject.
                if (0 < tuple.A.Length || 0 < tuple.B.Length)
                {
                    this.total += tuple.A.Length + tuple.B.Length;

                    ResourceManager.LoadAsync(tuple.A, ResourceCacheKey.Quest, (string _) => { this.count++; });
                    ResourceManager.LoadAsync<GameObject>(tuple.B, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                //-------------------------------
                // 使用する妖怪の読み込み処理
                //-------------------------------
                tuple = this.Model.GetAllYokaiAssetPath();

                // Same counting as the student batch, reusing the tuple variable for the yokai
                // paths.
                if (0 < tuple.A.Length || 0 < tuple.B.Length)
                {
                    this.total += tuple.A.Length + tuple.B.Length;

                    ResourceManager.LoadAsync(tuple.A, ResourceCacheKey.Quest, (string _) => { this.count++; });
                    ResourceManager.LoadAsync<GameObject>(tuple.B, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                //-------------------------------
                // 出現モブたちの読み込み処理
                //-------------------------------
                var paths = this.Model.GetAllEnemyAssetPaths();

                if (0 < paths.Length)
                {
                    // Enemy paths are one flat array, loaded untyped.
                    this.total += paths.Length;

                    ResourceManager.LoadAsync(paths, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                //-------------------------------
                // チュートリアルの読み込み処理
                //-------------------------------
                if (!this.Model.IsClearEasyTutorial(EasyTutorialType.BattleQuestStart))
                {
                    // Assets are fetched only for tutorials not yet cleared. There is no length
                    // check here, so an empty path list simply adds zero to total.
                    var start_paths = this.Model.GetTutorialAssetPaths(EasyTutorialType.BattleQuestStart);

                    this.total += start_paths.Length;
                    ResourceManager.LoadAsync(start_paths, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                if (!this.Model.IsClearEasyTutorial(EasyTutorialType.BattleQuestCommand))
                {
                    var command_paths = this.Model.GetTutorialAssetPaths(EasyTutorialType.BattleQuestCommand);

                    this.total += command_paths.Length;
                    ResourceManager.LoadAsync(command_paths, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                if (!this.Model.IsClearEasyTutorial(EasyTutorialType.BattleQuestResult))
                {
                    var result_paths = this.Model.GetTutorialAssetPaths(EasyTutorialType.BattleQuestResult);

                    this.total += result_paths.Length;
                    ResourceManager.LoadAsync(result_paths, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                //-------------------------------------
                // 生徒・妖怪たちのボイスの読み込み処理
                //-------------------------------------
                var voice_paths = this.Model.GetVoicePaths();

                if (0 < voice_paths.Length)
                {
                    // Voices are loaded as AudioClip, one callback each.
                    this.total += voice_paths.Length;

                    ResourceManager.LoadAsync<AudioClip>(voice_paths, ResourceCacheKey.Quest, (string _) => { this.count++; });
                }

                //-----------------
                // 共通Asset
                //-----------------
                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, path => this.count++);
                // These nine loads, counted from the line above, are the fixed nine in the initial
                // total, so adding or removing one here means changing that 9 as well. The two
                // sound bundles are cached under the Common key and the rest under Quest.
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync("ui_quest", ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync("mat_quest", ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync<Texture2D>(this.Model.BackgroundPath, ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync<GameObject>("anim_quest|Section", ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync<GameObject>("anim_rankup|Rankup", ResourceCacheKey.Quest, path => this.count++);
                ResourceManager.LoadAsync("quest_sound", ResourceCacheKey.Common, path => this.count++);
                ResourceManager.LoadAsync("ui_item", ResourceCacheKey.Quest, path => this.count++);
            }

            #endregion


            //======================================
            #region フィールド

            /// <summary>
            /// 全リソース
            /// </summary>
            private int total;

            /// <summary>
            /// 読み込んだリソースの数
            /// </summary>
            private int count;

            #endregion
        }

        #endregion


        //============================================================
        #region メソッド

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Parts取得
            this.charaParts = GetComponentInChildren<QuestCharacterParts>();

            // 画面用変数初期化
            this.exclusiveInfo = new ExclusiveInfo(this);
            // LockForce and Unlock further down toggle this lock around effect chains and model
            // requests.
            this.exclusiveInfo.LockTime = 0.0f;
            this.exclusiveInfo.TargetGroup = ExclusiveGroup._1;
        }

        /// <summary>
        /// Update
        /// </summary>
        private void Update()
        {
            // Nothing happens on frames with no pending effect chain.
            if (this.effect == null)
            {
                return;
            }

            // A newly assigned chain starts on its first frame here and takes the lock, so input
            // stays blocked while it plays.
            if (!this.effect.IsPlaying)
            {
                this.exclusiveInfo.LockForce();
                this.effect.Play();
            }

            this.effect.Update(Time.deltaTime);

            if (this.effect.IsDone)
            {
                // The field is cleared before Clear and Unlock run, so a chain assigned to the
                // field during them is kept and started on the next frame instead of being
                // dropped.
                var effect = this.effect;

                this.effect = null;
                effect.Clear();
                this.exclusiveInfo.Unlock();
            }
        }

        public override void OnPreactive()
        {
            base.OnPreactive();

            // Preload must be the QuestPreload that loaded this screen; the as-cast gives null for
            // any other type, and the Model access would then throw.
            this.model = (this.Preload as QuestPreload).Model;

            this.Initialize();
        }

        public override void OnActive()
        {
            base.OnActive();

            // This runs after Initialize, so the HUD and character parts already exist when the
            // opening chain is built.
            this.GameStart();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();

            // The effect is dropped before the visuals are torn down, so Update has no chain left
            // to drive against the cleared parts or the nulled HUD.
            this.ResetEffect();
            this.ResetVisual();
        }

        private void OnClickMenu()
        {
            var menu_info = this.model.MenuInfo;

            // The option content is given the model's save action, and the student content is
            // given Giveup, which starts the game-over chain.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new IPopup[]
                {
                    new QuestMenuOptionContent(menu_info, this.model.SaveMenuOption),
                    new QuestMenuStudentContent(menu_info, this.Giveup)
                });
        }

        private void OnClickAttack()
        {
            // The yokai selection is reset before the screen switches to attack mode; when the
            // transition ends, the command tutorial is started if it has not been cleared.
            this.model.InitializeSelectYokai();
            this.effect = new QuestEffects(() =>
            {
                TutorialStartIfNeed(EasyTutorialType.BattleQuestCommand);
            }, new AbsQuestEffect[]
                {
                    new ScreenToAttackMode(this.charaParts, this.hudParts, this.model),
                });
        }

        private void OnClickBack()
        {
            // This reverses OnClickAttack's transition, with no completion callback.
            this.effect = new QuestEffects(new AbsQuestEffect[]
                {
                    new ScreenToDefaultMode(this.charaParts, this.hudParts, this.model),
                });
        }

        private void OnLongTapStudent(StudentCardInfo student)
        {
            // Shows the long-tapped student's status and skill list in one closable popup.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton,
                new IPopup[]
                {
                    new QuestCardStatusContent(student),
                    new QuestSkillListContent(student),
                });
        }

        private void OnClickSkill(StudentCardInfo cardInfo, SkillInfo skill)
        {
            // The skill request runs under a forced lock with the attack button off; when the
            // model answers, Attack plays the returned results.
            Action action = () =>
                {
                    this.exclusiveInfo.LockForce();
                    this.hudParts.SetEnableAttackButton(false);
                    ScreenManager.ShowLoadingIndicator(true);
                    this.model.UseSkill(cardInfo, skill, () =>
                        {
                            ScreenManager.HideLoadingIndicator();
                            this.Attack();
                        });
                };

            // When confirmation is on, the detail popup is given the action and CanUse is not
            // checked here. When it is off, a skill that cannot be used shows the TP alert and the
            // action runs only otherwise.
            if (this.model.SkillConfirmEnable)
            {
                PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                    new IPopup[]
                    {
                        new QuestSkillDetailContent(skill, action),
                    });
            }
            else if (!skill.CanUse)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_ENOUGH_TP",
                    true, true);
            }
            else
            {
                action();
            }
        }

        private void OnClickEjectCard(YokaiCardInfo yokaiInfo)
        {
            // Attack readiness is captured before the selection so the change it causes can be
            // detected.
            var needPreAttack = this.model.IsAttackEnable;

            if (this.model.SelectYokai(yokaiInfo))
            {
                // The attack fires by itself only on a false-to-true change. If attack was already
                // enabled, or stays disabled after this pick, nothing is sent.
                var needCallAttack = !needPreAttack && this.model.IsAttackEnable;

                if (needCallAttack)
                {
                    // Locks right away so no further taps land while the selection animation plays
                    // and the attack request is sent; the attack button stays off until the next turn starts.
                    this.exclusiveInfo.LockForce();
                    this.hudParts.SetEnableAttackButton(false);
                }

                var student = this.model.GetTargetYokaiSelectedStudent(yokaiInfo);

                this.charaParts.SelectYokai(student, yokaiInfo);
                // The attack request waits for the HUD's selection animation callback, so the
                // result effects start after the card has visibly moved.
                this.hudParts.SelectYokai(student, yokaiInfo,
                    () =>
                    {
                        if (needCallAttack)
                        {
                            ScreenManager.ShowLoadingIndicator(false);
                            this.model.Attack(() =>
                            {
                                ScreenManager.HideLoadingIndicator();
                                this.Attack();
                            });
                        }
                    });
            }
            else
            {
                // When selection fails, a yokai already assigned to a student is unselected
                // instead, and both parts undo it only if the model agrees.
                var student = this.model.GetTargetYokaiSelectedStudent(yokaiInfo);

                if (student != null && this.model.TryUnselect(yokaiInfo))
                {
                    this.charaParts.UnselectYokai(student);
                    this.hudParts.UnselectYokai(student);
                }
            }
        }

        private void OnClickMiniChara(int index)
        {
            this.model.ChangeAttackTarget(index);
            // The view follows the model's AttackTargetIndex rather than the tapped index.
            this.charaParts.UpdateAttackTarget(this.model.AttackTargetIndex);
        }

        private void GameStart()
        {
            this.hudParts.UpdateStudents(this.model.MainStudents);
            this.hudParts.SetEnableAttackButton(true);
            // Unlike TurnStart, this enables the HUD before the chain and adds a GameStart
            // section. The WaveStart first-flag is true only on turn 0 of wave 1. The
            // attack-target marker is drawn after the start tutorial closes.
            this.effect = new QuestEffects(() =>
                {
                    this.TutorialStartIfNeed(EasyTutorialType.BattleQuestStart,
                        () => { this.charaParts.UpdateAttackTarget(this.model.AttackTargetIndex); });
                },
                new AbsQuestEffect[]
                {
                    new WaveStart(this.charaParts, this.hudParts, this.model,
                        (this.model.CurrentTurn == 0) && (this.model.CurrentWave == 1), false),
                    new SectionStart(QuestSectionType.GameStart, this.charaParts, this.hudParts, this.model),
                    new TurnStart(this.charaParts, this.hudParts, this.model)
                });
        }

        private void TurnStart(bool waveChange)
        {
            this.charaParts.UpdateStudents(this.model.MainStudents, false);
            this.charaParts.UpdateEnemies(this.model.CurrentWaveEnemy, false);
            this.charaParts.UpdateAttackTarget(this.model.AttackTargetIndex);
            // The character parts are updated with false, and the HUD update and attack button
            // wait until the wave and turn intros finish. waveChange is true only when called from
            // WaveEnd.
            this.effect = new QuestEffects(() =>
                {
                    this.hudParts.UpdateStudents(this.model.MainStudents);
                    this.hudParts.UpdateCrossPoint(this.model.CrossPoint);
                    this.hudParts.SetEnableAttackButton(true);
                },
                new AbsQuestEffect[]
                {
                    new WaveStart(this.charaParts, this.hudParts, this.model,
                        (this.model.CurrentTurn == 0) && (this.model.CurrentWave == 1), waveChange),
                    new TurnStart(this.charaParts, this.hudParts, this.model)
                });
        }

        /// <summary>
        /// Used after a skill result: it updates everything in place with true and re-enables
        /// attack without playing the turn intro.
        /// </summary>
        private void Refresh()
        {
            this.hudParts.UpdateStudents(this.model.MainStudents);
            this.hudParts.UpdateCrossPoint(this.model.CrossPoint);
            this.hudParts.SetEnableAttackButton(true);
            this.charaParts.UpdateStudents(this.model.MainStudents, true);
            this.charaParts.UpdateEnemies(this.model.CurrentWaveEnemy, true);
            this.charaParts.UpdateAttackTarget(this.model.AttackTargetIndex);
            this.hudParts.Refresh();
        }

        private void Attack()
        {
            var effects = new List<AbsQuestEffect>();
            var result_list = this.model.CurrentResults.ToList();
            // A leading AddCrossPoint result plays before AttackStart. For results [AddCrossPoint,
            // hit, WaveEnd] the chain becomes cross point, AttackStart, hit, wave end, AttackEnd;
            // results whose effect is null are skipped.
            var add_index = (result_list[0].ResultType == BattleCommandResultType.AddCrossPoint) ? 1 : 0;

            if (0 < add_index)
            {
                effects.Add(result_list[0].GetEffect(this.charaParts, this.hudParts, this.model));
            }

            effects.Add(new AttackStart(this.charaParts, this.hudParts, this.model));
            effects.AddRange(this.model.CurrentResults.Skip(add_index).Select(log =>
                {
                    return log.GetEffect(this.charaParts, this.hudParts, this.model);
                }).Where(c => null != c));
            effects.Add(new AttackEnd(this.charaParts, this.hudParts, this.model));

            var effect_callback = new Action(() => { this.TurnStart(false); });

            // Checked in priority order: BattleEnd beats Annihilated, which beats WaveEnd, which
            // beats StudentUseSkill. A result set with none of these goes on to the next turn.
            if (this.model.CurrentResults.Any(r => (r.ResultType == BattleCommandResultType.BattleEnd)))
            {
                effect_callback = this.GameClear;
            }
            else if (this.model.CurrentResults.Any(r => (r.ResultType == BattleCommandResultType.Annihilated)))
            {
                effect_callback = this.ComfirmContinue;
            }
            else if (this.model.CurrentResults.Any(r => (r.ResultType == BattleCommandResultType.WaveEnd)))
            {
                effect_callback = this.WaveEnd;
            }
            else if (this.model.CurrentResults.Any(r => (r.ResultType == BattleCommandResultType.StudentUseSkill)))
            {
                effect_callback = this.Refresh;
            }

            this.effect = new QuestEffects(effect_callback, effects.ToArray());
        }

        private void WaveEnd()
        {
            // The new wave's enemies replace the old ones, with the mini-chara tap handler
            // rebound, before the turn intro runs with the wave-change flag.
            this.charaParts.ReplaceAllEnemy(this.model.CurrentWaveEnemy, this.OnClickMiniChara);
            this.charaParts.UpdateAttackTarget(this.model.AttackTargetIndex);
            this.TurnStart(true);
        }

        private void GameClear()
        {
            // After the clear section plays, the result tutorial is shown if needed, and the
            // result panels follow when it closes or is skipped.
            this.effect = new QuestEffects(() =>
                {
                    this.TutorialStartIfNeed(
                        EasyTutorialType.BattleQuestResult,
                        this.ShowResult);
                },
                new AbsQuestEffect[]
                {
                    new SectionStart(QuestSectionType.GameClear, this.charaParts, this.hudParts, this.model),
                });
        }

        private void Giveup()
        {
            // Reached from the menu popup. After the game-over section, the give-up request is
            // sent and the scene changes once it returns.
            this.effect = new QuestEffects(
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);
                    this.model.Giveup(() =>
                    {
                        ScreenManager.HideLoadingIndicator();
                        this.MoveScene();
                    });
                },
                new AbsQuestEffect[]
                {
                    new SectionStart(QuestSectionType.GameOver, this.charaParts, this.hudParts, this.model),
                });
        }

        private void ComfirmContinue()
        {
            // Accepting sends the resurrection request, then plays the Resurrection effect and
            // starts a fresh turn. Declining goes to GameOver.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                new IPopup[]
                {
                    new QuestContinueContent(this.model.GetContinueInfo(),
                        () =>
                        {
                            ScreenManager.ShowLoadingIndicator(true);
                            this.model.Resurrection(() =>
                            {
                                ScreenManager.HideLoadingIndicator();
                                this.effect = new QuestEffects(() =>
                                {
                                    this.TurnStart(false);
                                }, new AbsQuestEffect[]
                                {
                                    new Resurrection(this.charaParts, this.hudParts, this.model),
                                });
                            });
                        },
                        () =>
                        {
                            this.GameOver();
                        })
                });
        }

        private void GameOver()
        {
            // Same sequence as Giveup, reached when a continue is declined.
            this.effect = new QuestEffects(
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);
                    this.model.Giveup(() =>
                    {
                        ScreenManager.HideLoadingIndicator();
                        this.MoveScene();
                    });
                },
                new AbsQuestEffect[]
                {
                    new SectionStart(QuestSectionType.GameOver, this.charaParts, this.hudParts, this.model),
                });
        }

        private void ShowResult()
        {
            // Both result panels are created before the student exit animation starts.
            var gainItemResultParts = QuestResultParts.Create<QuestResultGainItemParts>(this.model.GetQuestResultGainItemInfo());
            var expResultParts = QuestResultParts.Create<QuestResultExpParts>(this.model.GetQuestResultExpInfo());

            // The students leave first, then the experience panel and then the gained-item panel
            // are shown, and the scene changes after the last one.
            this.hudParts.MoveToScreenOutStudents(() => expResultParts.Show(() => gainItemResultParts.Show(this.MoveScene)));
        }

        private void MoveScene()
        {
            // Tutorial play goes to the tutorial's next scene; normal play returns to quest
            // select.
            if (this.model.IsInTutorial)
            {
                this.MoveNextSceneInTutorial();
            }
            else
            {
                // The title BGM is cached under the QuestSelect key, and the scene argument
                // carries the category and stage the quest was started from.
                SoundManager.PlayBgm("common_sound|bgm_common_title_001", ResourceCacheKey.QuestSelect);

                var args = Scene.QuestSelectScene.CreateParam(this.model.FromCategory, this.model.FromStageId);

                SceneManager.MoveScene(SceneName.QuestSelect, args, true);
            }
        }

        private void Initialize()
        {
            this.charaParts.SetStudents(this.model.MainStudents);
            // Enemies are set through ReplaceAllEnemy so each mini chara is bound to
            // OnClickMiniChara from the first wave onward.
            this.charaParts.ReplaceAllEnemy(this.model.CurrentWaveEnemy, this.OnClickMiniChara);

            // A new HUD is created on each activation and bound to the six input handlers;
            // ResetVisual discards it on deactivation.
            this.hudParts = QuestHudParts.Create(this.OnClickMenu, this.OnClickAttack, this.OnClickBack,
                this.OnLongTapStudent, this.OnClickSkill, this.OnClickEjectCard);

            this.hudParts.UpdateCrossPoint(this.model.CrossPoint);
            this.hudParts.UpdateWave(this.model.CurrentWaveText);
            this.hudParts.UpdateStudents(this.model.MainStudents);
            this.hudParts.UpdateNormalLuckCount(this.model.CurrentNormalLuckCountText);
            this.hudParts.UpdateAddtionalLuckCount(this.model.AdditionalLuckCountText);

            // The background and BGM are cached under this screen's CacheKey.
            ScreenManager.AddBackground(this.model.BackgroundPath, this.CacheKey);
            SoundManager.PlayBgm(this.model.BgmPath, this.CacheKey);
        }

        private void ResetVisual()
        {
            // The lock is released in case an effect or request was still holding it when the
            // screen went inactive.
            this.exclusiveInfo.Unlock();
            this.charaParts.Clear();
            this.hudParts.Clear();
            this.hudParts = null;
        }

        private void ResetEffect()
        {
            // Clears a chain that was cut off mid-play; with the field null, Update stops driving
            // it.
            if (this.effect != null)
            {
                this.effect.Clear();
                this.effect = null;
            }
        }

        /// <summary>
        /// 指定されたチュートリアルをプレイ済みならとスルー、違う場合は開始
        /// </summary>
        /// <param name="type">開始するチュートリアル</param>
        /// <param name="closeCallback">チュートリアルがスキップされるか閉じた際の処理</param>
        private void TutorialStartIfNeed(EasyTutorialType type, Action closeCallback = null)
        {
            // A cleared tutorial skips straight to the callback, so the caller's flow goes on
            // either way.
            if (this.model.IsClearEasyTutorial(type))
            {
                closeCallback.SafeInvoke();
                return;
            }

            // When the tutorial closes, its clear is recorded on the model behind a loading
            // indicator, and the callback runs only after the model answers.
            var parts = EasyTutorialParts.Create(this.model.GetEasyTutorial(type),
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);
                    this.model.EasyTutorialClear(type, () =>
                    {
                        ScreenManager.HideLoadingIndicator();
                        closeCallback.SafeInvoke();
                    });
                });

            // When Create returns null, no tutorial is shown and no close handler will fire, so
            // the callback is run here to keep the battle flow going.
            if (parts == null)
            {
                closeCallback.SafeInvoke();
            }
        }

        #endregion


        //============================================================
        #region フィールド

        private QuestModel model;

        // A child of the screen's prefab (Awake finds it there).
        [SerializeField]
        private QuestCharacterParts charaParts;

        /// <summary>
        /// This field is null between ResetVisual and the next Initialize.
        /// </summary>
        private QuestHudParts hudParts;

        /// <summary>
        /// This is the single pending or playing effect chain that Update drives; each phase method
        /// replaces it with the next chain.
        /// </summary>
        private QuestEffects effect;

        /// <summary>
        /// Created in Awake and held by effect chains, skill and attack requests, then released
        /// when a chain finishes or the screen deactivates.
        /// </summary>
        private ExclusiveInfo exclusiveInfo;

        #endregion
    }
}
