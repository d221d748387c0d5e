namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Mode in which a video is captured.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1 so that it stays outside the valid zero-based modes.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }
}
