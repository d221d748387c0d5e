using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Platform hooks the Play Games client uses to build its configuration and token client, fetch
    /// stats and place popups.
    /// </summary>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Creates the client that supplies sign-in tokens.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Asynchronously returns stats for the current player.
        /// </summary>
        /// <param name="apiClientPtr">The Api client to use to perform the request.</param>
        /// <param name="callback">Called with status and stats when loading completes.</param>
        void GetPlayerStats(global::System.IntPtr apiClientPtr,
            global::System.Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        /// <summary>
        /// Sets the gravity to use when placing popups.
        /// </summary>
        /// <param name="gravity">The gravity to use.</param>
        void SetGravityForPopups(global::System.IntPtr apiClient, Gravity gravity);
    }

    /// <summary>
    /// Reports progress for an id, and the bool callback receives the completion outcome.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
