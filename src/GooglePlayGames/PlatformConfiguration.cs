/*
 * Internal platform hooks: IClientImpl takes raw IntPtr client handles for stats and popup
 * gravity, and builds the configuration and token clients. ReportProgress types a progress report
 * that ends in a bool callback.
 */
namespace GooglePlayGames {
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.Native;
    using GooglePlayGames.Native.PInvoke;

    using System;
    using UnityEngine;

    internal interface IClientImpl {
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
    }

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
