namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate that gets called when a turn-based match arrives.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
