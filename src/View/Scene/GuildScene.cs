/*
 * Shows header and footer, asks GuildBaseModel for the player's guild, then adds the guild top
 * screen for a member or the not-joined top screen otherwise; IsReady is set only after both the
 * lookup and the screen add complete.
 */
using System.Collections.Generic;
using Product.View.Screen;
using Product.View.Model;

namespace Product.View.Scene
{
    /// <summary>
    /// ギルドシーン
    /// </summary>
    public class GuildScene : BaseScene
    {
        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            ScreenManager.ShowHeader();
            ScreenManager.ShowFooter();

            // IsReady stays false across this asynchronous lookup, so the scene manager keeps
            // waiting.
            GuildBaseModel.GetMyGuild((guild) =>
            {
                //所属しているならギルドトップ画面へ
                if (guild != null && guild.IsMember)
                {
                    var model = new GuildModel(GuildViewMode.Info, guild);
                    var param = new GuildTopScreen.ar(model);
                    ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/Guild/GuildTopScreen", ResourceCacheKey.Guild, () =>
                    {
                        this.IsReady = true;
                    });
                }
                //未所属ならギルド加入トップ画面へ
                else
                {
                    // The "mode" key must hold a boxed GuildNotJoinViewMode; Create is used when
                    // data is null or lacks the key.
                    var mode = GuildNotJoinViewMode.Create;
                    if (data != null && data.ContainsKey("mode"))
                    {
                        mode = (GuildNotJoinViewMode)data["mode"];
                    }

                    //検索のみのモードではシーン遷移しない
                    if (mode == GuildNotJoinViewMode.OnlySearch)
                    {
                        // Thrown inside the lookup callback, so no screen is added and IsReady
                        // stays false.
                        throw new System.Exception("only search not use move scene");
                    }

                    var model = new GuildNotJoinModel(mode, guild);
                    var param = new GuildNotJoinTopScreen.Preload(model);
                    ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/Guild/GuildNotJoinTopScreen", ResourceCacheKey.Guild, () =>
                    {
                        this.IsReady = true;
                    });
                }
            });
        }

        public override void OnActive()
        {
        }

        public override void OnUnregister()
        {
        }
    }
}
