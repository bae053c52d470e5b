/*
 * Declares an internal contract that platform code implements, passing native API clients as raw
 * IntPtr handles and returning player stats through a callback. It also declares a delegate that
 * reports progress for an id and takes a bool callback.
 */
using UnityEngine;
using System;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames
{
    internal interface IClientImpl {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        void GetPlayerStats(IntPtr apiClientPtr,
            Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        TokenClient CreateTokenClient(bool reset);
    }

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

}
