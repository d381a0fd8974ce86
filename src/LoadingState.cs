namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Where an instrument stands in a firmware load.
    /// </summary>
    public enum LoadingState
    {
        Idle,
        Loading,
        RebootingBoss,
        Complete,
        Error
    }
}
