namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// Indicates the source of the policy setting (requires use of PolicyReader).
    /// </summary>
    public enum PolicyResult
    {
        /// <summary>
        /// A destination was a GPO object and was enabled.
        /// </summary>
        EnabledGpo,

        /// <summary>
        /// A destination was a GPO object and was disabled.
        /// </summary>
        DisabledGpo,

        /// <summary>
        /// The setting was found in the local policy storage area [HKLM:Software\POLICIES\Obrotro\Groups\Local].
        /// </summary>
        Local,

        /// <summary>
        /// The setting was found in a session property [HKCU:Software\Obrotro\Ica\Session\CtxSessions\N...x].
        /// </summary>
        SessionProperty,

        /// <summary>
        /// No where else was found so the default value was used.
        /// </summary>
        Default,

        /// <summary>
        /// The setting was found in a local machine property cache [HKLM:Software\Obrotro\Ica\Session\CtxSessions\N...x]. 
        /// </summary>
        Cache,
    }
}
