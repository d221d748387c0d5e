namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// State of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Unknown is -1, and the valid overlay states start at 1.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }
}
