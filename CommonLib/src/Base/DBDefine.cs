namespace CommonLib
{
    /// <summary>
    /// Activation of a camera (Camera.m_bActivated): 0 is off and 1 on; a camera the user has not
    /// approved yet is removed from the database when the camera list is read.
    /// </summary>
    public enum ACTIVATION_STATE
    {
        ACTIVATION_STATE_UNAPPROVED = 2,
    }

    /// <summary>Debug level the DB adapter passes (as int) for failed queries.</summary>
    public enum LOGLEVEL
    {
        CRITICAL = 2,
    }
}
