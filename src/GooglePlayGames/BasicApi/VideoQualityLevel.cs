namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Quality level of a captured video.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1; quality rises from SD at 0 to FullHD at 3.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }
}
