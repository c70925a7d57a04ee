using System;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット育成（カード強化・アイテム強化・リミットブレイク・進化）の実行Model
    /// </summary>
    /// <remarks>
    /// UnitStrengthenModel keeps one of these for each StrengthenType and calls the one for the
    /// current tab, passing a param made by that model's CreateParam.
    /// </remarks>
    public interface IUnitStrengthenExecuteModel
    {
        /// <summary>
        /// 実行せずに結果を予測する
        /// </summary>
        /// <param name="param">パラメータModel</param>
        /// <returns>予測結果</returns>
        IUnitStrengthenResultInfo Dryrun(IUnitStrengthenExecuteParamModel param);

        /// <summary>
        /// サーバーに実行を依頼し、結果をコールバックで返す
        /// </summary>
        /// <param name="param">パラメータModel</param>
        /// <param name="callback">実行完了時のコールバック</param>
        void Execute(IUnitStrengthenExecuteParamModel param, Action<IUnitStrengthenResultInfo> callback);
    }
}
