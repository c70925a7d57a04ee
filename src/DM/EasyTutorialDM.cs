/*
 * Reads tutorial pages from the master table by tutorial type and tracks completion through
 * progress data in the shared DataStore. Clear asks the server to end a tutorial and stores the
 * returned progress, so IsClear reports that tutorial as done afterwards.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM {
  // EasyTutorial 値オブジェクトで扱う
  public static class EasyTutorialDM {

    // 指定されたチュートリアルが終了しているかを返します
    public static bool IsClear(EasyTutorialType easyTutorialType) {
      var hasTutorialInfo = GetEasyTutorialInfo(easyTutorialType).Count > 0; // チュートリアル情報がない場合は、
      // A type with no pages counts as cleared; otherwise it is cleared only once its type is a
      // key in the stored progress.
      return !hasTutorialInfo || DataStore.Instance.EasyTutorialData.Progresses.ContainsKey(easyTutorialType); // セットされていたら、終了と判定する
    }

    // 指定されたチュートリアルのチュートリアル情報の一覧を返します
    public static List<EasyTutorialVO> GetEasyTutorialInfo(EasyTutorialType easyTutorialType) {
      var query = string.Format("WHERE easy_tutorial_type = {0} ORDER BY page_index", (int)easyTutorialType);
      return new List<EasyTutorialVO>(EasyTutorialMaster.GetList(query).Select(m => new EasyTutorialVO(m)));
    }

    // 指定されたチュートリアルをサーバー側で終了扱いにします
    public static void Clear(EasyTutorialType easyTutorialType, Action callback) {
      var request = new EndEasyTutorialRequest(easyTutorialType);
      ProductServerConnection.ApiCall<EndEasyTutorialRequest, EndEasyTutorialResponse>(request, res => {
        // Progress is stored before the callback, so IsClear inside it already sees the new state.
        DataStore.Instance.EasyTutorialData.Update(res.EasyTutorialProgresses);
        callback.SafeInvoke();
      });
    }

    // 指定されたチュートリアルのEasyTutorialMaster.AssetPathの重複しない値の配列を返します
    public static string[] GetAssetPaths(EasyTutorialType easyTutorialType) {
      var query = string.Format("WHERE easy_tutorial_type = {0} ORDER BY page_index", (int)easyTutorialType);
      // Rows are taken in page order and reduced to distinct asset paths, so a path shared by
      // several pages appears once.
      return EasyTutorialMaster.GetList(query).Distinct(m => m.AssetPath).ToArray();
    }
  }
}
