namespace Product.View.Model
{
    /// <summary>
    /// ユニット育成の実行用パラメータModel
    /// </summary>
    /// <remarks>
    /// Each execute model defines its own ParameterModel, builds it with its static CreateParam
    /// and casts it back in Dryrun and Execute; this type only carries it through
    /// IUnitStrengthenExecuteModel, so a param must go back to the model that created it.
    /// </remarks>
    public interface IUnitStrengthenExecuteParamModel
    {
    }
}
