namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// The cache options of a policy setting.
    /// </summary>
    public enum CacheSetting
    {
        /// <summary>
        /// Automatic.
        /// </summary>
        Automatic = 0,

        /// <summary>
        /// Preload.
        /// </summary>
        Preload = 1,

        /// <summary>
        /// Yes.
        /// </summary>
        Yes = 2,

        /// <summary>
        /// No.
        /// </summary>
        No = 3,
    }
}
