/*
 * Plays the opening splash as a queue of tweens run one at a time, after a terms-of-use popup if
 * the model still needs agreement. The field tween holds the running entry. Each completion
 * callback passes through OnEndTween, which ignores anything except that entry, destroys it and
 * starts the next one. A tap skips the running tween and any directly following entries flagged
 * true. An empty queue moves the app to the Title scene.
 */
using Product.View.Parts;
using System.Collections.Generic;
using Product.View.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using Product.UI.Exclusive;

namespace Product.View.Screen {
  public class OpeningScreen : BaseScreen,
                               IPointerClickHandler {
    [SerializeField] private UnityEngine.UI.Image whiteBg;
    [SerializeField] private UnityEngine.UI.RawImage logo;
    [SerializeField] private GameObject cautionRoot;
    [SerializeField] private ExclusiveInfo exclusiveInfo;

    private static readonly Color ClearWhite = new Color(1, 1, 1, 0);
    private static readonly Color ClearBlack = new Color(0, 0, 0, 0);
    private OpeningModel model;
    private AbstractGoTween tween;
    private Queue<Tuple<AbstractGoTween, bool>> tweens;

    #region from IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData) {
      if (exclusiveInfo == null || !exclusiveInfo.Lock()) return;
      // A null tween means nothing is playing. An empty queue means the final tween is running, so
      // taps no longer skip at that point.
      if (tween == null || tweens.Count == 0) return;
      OnEndTween(tween, isSkip: true);
    }

    #endregion

    public override void OnPreactive() {
      base.OnPreactive();
      model = new OpeningModel();
      ResetSplash();
    }

    public override void OnActive() {
      base.OnActive();
      if (model.IsNeedTermsOfUse) {
        PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, new TermsOfUseContent(AgreeTermsOfUse, ShowTermOfUse));
      } else {
        ShowSplash();
      }
    }

    public override void OnPredisactive() {
      base.OnPredisactive();
      // ウインドウ非アクティブで強制的に次画面に進めないように対策
      tween.SafeDestroy();
      // With tween null, later OnEndTween calls and taps return early, so the sequence stops
      // advancing.
      tween = null;
    }

    public override void OnDisactive() {
      base.OnDisactive();
      ResetSplash();
    }

    private void ShowTermOfUse() {
      Application.OpenURL(model.TermsOfUseUrl);
    }

    private void AgreeTermsOfUse() {
      model.AgreeTermsOfUse();
      ShowSplash();
    }

    private void ShowSplash() {
      var config = new GoTweenCollectionConfig();
      config.id = 1;
      // The bool in each entry marks it to be completed together with the tween before it when the
      // user taps.
      tweens = new Queue<Tuple<AbstractGoTween, bool>>();
      // 白background
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(whiteBg.FadeFromTo(0, 1, 1, onComplete: tw => {
        cautionRoot.SetActive(true);
        ScreenManager.AddBackground("bg_opening|caution_bg", CacheKey);
        OnEndTween(tw, isSkip: false);
      }), false));
      // ロゴanimation開始
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(logo.FadeFromTo(0, 1, 1, delayTime: 0.3f, onComplete: tw => {
        OnEndTween(tw, isSkip: false);
      }), true));
      // 3秒停止
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(CreateTweenForDelay(3), false));
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(logo.FadeFromTo(1, 0, 1, onComplete: tw => {
        OnEndTween(tw, isSkip: false);
      }), true));
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(whiteBg.FadeFromTo(1, 0, 1, delayTime: 0.3f, onComplete: tw => {
        // whiteBgは二度と使わないので明示的にclearする
        whiteBg.color = ClearBlack;
        OnEndTween(tw, isSkip: false);
      }), false));
      // 3秒停止
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(CreateTweenForDelay(3), true));
      // background 消え
      tweens.Enqueue(Tuple<AbstractGoTween, bool>.Get(whiteBg.FadeFromTo(0, 1, 1, delayTime: 0.3f, onComplete: tw => { OnEndTween(tw, isSkip: false); }), false));
      TryPlayNextTween();
    }

    private AbstractGoTween CreateTweenForDelay(float delayTime) {
      var config = new GoTweenConfig().setId(1);
      return new GoTween(this, delayTime, config, tw => { OnEndTween(tw, isSkip: false); });
    }

    private void ResetSplash() {
      whiteBg.color = ClearWhite;
      logo.color = ClearWhite;
      cautionRoot.SetActive(false);
    }

    private void OnEndTween(AbstractGoTween tw, bool isSkip) {
      if (tween == null || !tween.Equals(tw)) return;
      // Clearing tween before CompleteImmediate matters if completing fires this tween's
      // onComplete: the nested OnEndTween then returns at the check above instead of advancing the
      // sequence twice.
      tween = null;
      tw.CompleteImmediate();
      tw.SafeDestroy();
      // タップで次のanimationに遷移するためここで消す
      while (isSkip && (tweens.Count > 0 && tweens.Peek().B)) {
        dequeueTweenAndComplete();
      }
      void dequeueTweenAndComplete() {
        var removed = tweens.Dequeue();
        removed.A.CompleteImmediate();
      }
      TryPlayNextTween();
    }

    private void TryPlayNextTween() {
      if (tweens.Count > 0) {
        var parameter = tweens.Dequeue();
        // Tween is set before play so that the entry's completion callback passes the match check
        // in OnEndTween.
        tween = parameter.A;
        tween.play();
        Go.addTween(tween);
      } else {
        // すべてのAnimationが終わった場合
        SceneManager.MoveScene(SceneName.Title);
      }
    }
  }
}
