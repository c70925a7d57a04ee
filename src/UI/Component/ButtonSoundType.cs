namespace Product.UI.Component
{
    /// <summary>
    /// ボタンのSEタイプ
    /// </summary>
    public enum ButtonSoundType
    {
        /// <summary>
        /// None is 0, so an unassigned field defaults to no sound.
        /// </summary>
        None = 0,
        Ok = 1,
        Cancel = 2,
        /// <summary>
        /// Used while the master DB may be closed: Default is the built-in sound, DefaultD the downloaded one.
        /// </summary>
        Default = 3,
        DefaultD = 4,
    }
}
