/*
 * Sets up the app when the first scene loads: Awake allows auto-rotation between the two landscape
 * sides only, initializes the device identifier prefs, and then starts GameSparks authentication.
 * After authentication it saves the player and syncs leaderboards if a LeaderManager exists. The
 * version check is requested straight away and does not wait for authentication.
 */
using UnityEngine;
using ImageAndVideoPicker;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using Lean.Localization;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadingFirst : MonoBehaviour
{
    void Awake()
    {
        SetOrientation();
        SettingUp();
        InitGameSpark();
    }

    private void SetOrientation()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        // Both portrait orientations are disabled, so AutoRotation can only switch between the two
        // landscape sides.
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
    }

    void InitGameSpark()
    {

        Singleton<GameSparksManager>.Instance.PlayerAuthentication(() =>
       {
           //Update playerUID
           Singleton<GameSparksManager>.Instance.SavePlayer(() =>
           {
               if (LeaderManager.Instance != null)
               {
                   LeaderManager.Instance.SyncAllLeader();
               }

           }, null);
       }, false);
        Singleton<GameSparksManager>.Instance.CheckUpdateVersion(null, null);

    }

    void SettingUp()
    {
        DeviceUniqueIdentifier.PrefsInit();

    }
}
