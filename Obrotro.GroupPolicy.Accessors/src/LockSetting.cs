namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// The lock options of a policy setting.
    /// </summary>
    public enum LockSetting
    {
        /// <summary>
        /// Automatic.
        /// </summary>
        Automatic = 0,

        /// <summary>
        /// Yes.
        /// </summary>
        Yes = 1,

        /// <summary>
        /// No.
        /// </summary>
        No = 2,
    }
}
