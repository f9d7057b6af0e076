namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// The severity levels used when tracing.
    /// </summary>
    internal enum Severity
    {
        /// <summary>
        /// Lower values are more severe: 0 is the most severe and 9 the least.
        /// </summary>
        Critical = 0,
        Urgent = 1,
        Significant = 2,
        Important = 3,
        ImportantDetailed = 4,
        Informational = 5,
        InformationalDetailed = 6,
        Notable = 7,
        NotableDetailed = 8,
        Insignificant = 9,
    }
}
