/// <summary>
/// Holds one leaderboard identifier string as a compile-time constant.
/// </summary>
public static class GPGSIds {

    public const string leaderboard_mountain1_test = "YOUR_LEADERBOARD_ID";

}
