/*
 * Wraps the GameSparks backend for the game. It logs the device in, registering it first when the
 * server does not recognise it, and it posts player, match and cheat events, reads version data
 * and leaderboards, and keeps a short in-memory log of server responses. Each request is sent
 * asynchronously and handled in a response callback. A successful login or registration stores the
 * returned user id in the static myId and in PlayerPrefs. Passwords are derived from the user name
 * through RC4Encrypt, so the same identifier always yields the same password.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using System.Text;

/// <summary>
/// Calls that need a connection or a login either check GS state themselves or can be wrapped by
/// WaitAvailableAction and WaitAuthenticationAction.
/// </summary>
public class GameSparksManager : Singleton<GameSparksManager>
{
    /// <summary>
    /// Static, so GetMySparksId can read it without an instance. It stays empty until a login or
    /// registration response succeeds, and each later success overwrites it.
    /// </summary>
    private static string myId = string.Empty;

    /// <summary>
    /// Cleared to false by the response callbacks of CheatedDetected and SavePlayer(name, xu,
    /// avatarId).
    /// </summary>
    private bool isSaving = false;

    /// <summary>
    /// Holds the most recent response log lines, capped by HandleLog at 31 entries. myLog is their
    /// newest-first text form, rebuilt on each append.
    /// </summary>
    private Queue<string> myLogQueue = new Queue<string>();
    private string myLog = string.Empty;

    void Awake()
    {
    }
    /// <summary>
    /// Keeps this manager, with its log queue and flags, alive across Unity scene loads.
    /// </summary>
    public void Init()
    { 

        DontDestroyOnLoad(this);

    }
    /// <summary>
    /// Runs the action at once when GameSparks is available. Otherwise the action is deferred until
    /// a later GameSparksAvailable notification.
    /// </summary>
    public void WaitAvailableAction(Action action)
    {
        if (GS.Available)
        {
            action();
        }
        else
        {
            // Each waiting action adds its own handler, which removes itself once it runs.
            Action<bool> handler = null;
            handler = (available) =>
            {
                // The handler unsubscribes first, then calls back into this method, which
                // re-checks GS.Available. If the notification carried false, a fresh handler is
                // subscribed and the action keeps waiting, so it never runs while unavailable.
                GS.GameSparksAvailable -= handler;
                WaitAvailableAction(action);
            };
            GS.GameSparksAvailable += handler;
        }
    }
    public void WaitAuthenticationAction(Action action)
    {
        if (GS.Authenticated)
        {
            action();
        }
        else
        {
            // Each waiting action adds its own handler, which removes itself once it runs.
            Action<string> handler = null;
            handler = (authentication) =>
            {
                // Unlike the availability wait, a notification that arrives while still
                // unauthenticated leaves the handler subscribed. Only an authenticated state
                // removes it and runs the action through the recursive call.
                if (GS.Authenticated)
                {
                    GS.GameSparksAuthenticated -= handler;
                    WaitAuthenticationAction(action);
                }
            };
            GS.GameSparksAuthenticated += handler;
        }
    }
    /// <summary>
    /// Logs in with the device identifier as the user name. The password is RC4Encrypt of the
    /// Base64 UTF-8 form of the identifier, keyed with the identifier plus "!", so it is recomputed
    /// identically on every launch and never stored. The trailing "!" also guarantees a key of at
    /// least one byte, which RC4Encrypt's modulo needs.
    /// </summary>
    public void PlayerAuthentication(System.Action success = null, bool ReAuthentication = false)
    {
        new GameSparks.Api.Requests.AuthenticationRequest()
            .SetUserName(DeviceUniqueIdentifier.Id)
            .SetPassword(RC4Encrypt
            (
                Convert.ToBase64String
                (
                    Encoding.UTF8.GetBytes(DeviceUniqueIdentifier.Id)
                ),
                DeviceUniqueIdentifier.Id + "!",
                true))
            .Send((response) =>
            {
                HandleLog("PlayerAuthentication.JSON:" + response.JSONString);
                HandleLog("PlayerAuthentication.HasErrors:" + response.HasErrors);
                HandleLog("PlayerAuthentication.UserId:" + response.UserId);
                if (response.HasErrors)
                {
                    // Only two error details are acted on. An unknown account is registered with
                    // the same credentials, and a locked account shows a notice. Any other error
                    // is dropped with no callback.
                    switch (response.Errors.GetString("DETAILS"))
                    {
                        case "UNRECOGNISED":
                            RegisterPlayer(success);
                            break;
                        case "LOCKED":
                            NotiBoard.Instance.OpenNoti("Cảnh báo", "Đăng nhập sai liên tục!");
                            break;
                    }
                }
                else
                {
                    // success runs before myId is updated, so a callback that reads GetMySparksId
                    // still sees the previous id.
                    if (success != null)
                        success();
                    myId = response.UserId;
                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }
            });
    }
    /// <summary>
    /// Registers the device account with a placeholder display name and the same derived
    /// credentials as PlayerAuthentication. On an error nothing is called, so success never runs.
    /// </summary>
    private void RegisterPlayer(System.Action success)
    {
        new GameSparks.Api.Requests.RegistrationRequest()
            .SetDisplayName("-")
            .SetUserName(DeviceUniqueIdentifier.Id)
            .SetPassword(RC4Encrypt
            (
                Convert.ToBase64String
                (
                    Encoding.UTF8.GetBytes(DeviceUniqueIdentifier.Id)
                ),
                DeviceUniqueIdentifier.Id + "!",
                true))
            .Send((response) =>
            {
                HandleLog("RegisterPlayer.JSON:" + response.JSONString);
                HandleLog("RegisterPlayer.HasErrors:" + response.HasErrors);
                HandleLog("RegisterPlayer.UserId:" + response.UserId);
                if (!response.HasErrors)
                {
                    if (success != null)
                        success();
                    myId = response.UserId;
                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }
            });
    }

    /// <summary>
    /// Reports a cheat event. When the server script answers with result "banned", the stored coin
    /// balance is zeroed and a cheat flag is saved in ObscuredPrefs before the notice is shown. Any
    /// other result, or an error, changes nothing locally.
    /// </summary>
    public void CheatedDetected()
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("CHEATING")
            .Send((response) =>
            {
                isSaving = false;
                if (!response.HasErrors)
                {
                    Debug.Log("Score Posted Successfully...");
                    var data = new JSONObject(response.ScriptData.JSON);
                    string result = data.GetField("result").str;
                    if (result == "banned")
                    {
                        ObscuredPrefs.SetLong("playerXu", 0);
                        ObscuredPrefs.SetBool("cheat_detected", true);
                        ObscuredPrefs.Save();
                        NotiBoard.Instance.OpenNoti("Cheating detected! Your account banned!");
                    }
                }
                else
                {
                    Debug.Log("Error Posting Score...");
                }
            });
    }
    /// <summary>
    /// Registers a named account, then starts a login for the same name whether or not registration
    /// failed. A name that already exists therefore still ends in a login, and done is reached
    /// through that login's callback.
    /// </summary>
    private void RegisterPlayer(string userName, string displayName, System.Action done)
    {
        new GameSparks.Api.Requests.RegistrationRequest()
            .SetDisplayName(displayName)
            .SetUserName(userName)
            .SetPassword(RC4Encrypt
            (
                Convert.ToBase64String
                (
                    Encoding.UTF8.GetBytes(userName)
                ),
                userName + "!",
                true))
            .Send((response) =>
            {
                HandleLog("RegisterPlayer.JSON:" + response.JSONString);
                HandleLog("RegisterPlayer.HasErrors:" + response.HasErrors);
                HandleLog("RegisterPlayer.UserId:" + response.UserId);
                // The login is issued before myId is set here, but its response arrives later and,
                // if it succeeds, overwrites myId again.
                PlayerAuthentication(userName, done);
                if (!response.HasErrors)
                {
                    myId = response.UserId;
                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }
            });
    }

    /// <summary>
    /// Logs in with a given user name, using the same name-derived password scheme. done runs on
    /// every response, error or not, and before myId is updated.
    /// </summary>
    public void PlayerAuthentication(string userName, System.Action done)
    {
        new GameSparks.Api.Requests.AuthenticationRequest()
            .SetUserName(userName)
            .SetPassword(RC4Encrypt
            (
                Convert.ToBase64String
                (
                    Encoding.UTF8.GetBytes(userName)
                ),
                userName + "!",
                true))
            .Send((response) =>
                {
                    HandleLog("PlayerAuthentication.JSON:" + response.JSONString);
                    HandleLog("PlayerAuthentication.HasErrors:" + response.HasErrors);
                    HandleLog("PlayerAuthentication.UserId:" + response.UserId);
                    done();
                    if (!response.HasErrors)
                    {
                        myId = response.UserId;
                        Debug.Log("Change my id: " + myId);
                        PlayerPrefs.SetString("myId", myId);
                        PlayerPrefs.Save();
                    }
                });
    }

    /// <summary>
    /// Posts the given coin, name and avatar values as event attributes. Newlines are removed from
    /// the name, and the outcome only reaches the debug log.
    /// </summary>
    public void SavePlayer(string name, long xu, int avatarId)
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("SAVE_PLAYER")
            .SetEventAttribute("XU", xu.ToString())
            .SetEventAttribute("NAME", name.Replace("\n", string.Empty))
            .SetEventAttribute("AVATAR_ID", avatarId.ToString())
            .Send((response) =>
            {
                isSaving = false;
                if (!response.HasErrors)
                {
                    Debug.Log("Score Posted Successfully...");
                }
                else
                {
                    Debug.Log("Error Posting Score...");
                }
            });
    }

    /// <summary>
    /// Resends each locally queued match from the JSON array stored under "savedMatchs", one
    /// request per entry.
    /// </summary>
    public void SaveMatch(Action success = null, Action failed = null)
    {
        var savedMatch = new JSONObject(PlayerPrefs.GetString("savedMatchs"));
        // count tracks the responses still outstanding. With an empty array no request is sent and
        // PlayerPrefs is left unchanged.
        int count = savedMatch.list.Count;
        foreach (var json in savedMatch.list)
        {
            new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("save_match")
            .SetEventAttribute("match", new GSRequestData(json.ToString()))
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Save Match Successfully...");
                    // success and failed are invoked once per match, not once per batch.
                    if (success != null)
                        success();
                    // Successful entries are removed from the in-memory list, and the remaining
                    // list is written back when the last response arrives. For example, with three
                    // queued matches where one fails, count falls 3, 2, 1, 0, and the stored array
                    // ends with just the failed match.
                    savedMatch.list.Remove(json);
                    count -= 1;
                    Debug.Log("Saved json: " + json.ToString());
                    if (count <= 0)
                    {
                        PlayerPrefs.SetString("savedMatchs", savedMatch.ToString());
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    Debug.Log("Error Posting Score...");
                    if (failed != null)
                        failed();
                    count -= 1;
                    if (count <= 0)
                    {
                        PlayerPrefs.SetString("savedMatchs", savedMatch.ToString());
                        PlayerPrefs.Save();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Logs in anonymously by device when GameSparks is available and no one is logged in. An
    /// already authenticated session does nothing.
    /// </summary>
    void DeviceAuthentication()
    {
        if (GS.Available && !GS.Authenticated)
        {
            new GameSparks.Api.Requests.DeviceAuthenticationRequest()
                .Send((response) =>
                {
                    HandleLog("DeviceAuthenticationRequest.JSON:" + response.JSONString);
                    HandleLog("DeviceAuthenticationRequest.HasErrors:" + response.HasErrors);
                    HandleLog("DeviceAuthenticationRequest.UserId:" + response.UserId);
                    if (!response.HasErrors)
                    {
                        myId = response.UserId;
                        Debug.Log("Change my id: " + myId);
                        PlayerPrefs.SetString("myId", myId);
                        PlayerPrefs.Save();
                    }
                });
        }
        else if (!GS.Authenticated)
        {
            // Assignment, not +=, replaces whatever delegate GS.GameSparksAvailable holds,
            // including handlers added by WaitAvailableAction. The retry re-enters this method and
            // re-checks both conditions.
            GS.GameSparksAvailable = (available) =>
            {
                DeviceAuthentication();
            };
        }
    }

    /// <summary>
    /// Posts the coin balance, name and avatar index read from ObscuredPrefs, so it reports
    /// whatever those keys hold at call time.
    /// </summary>
    public void SavePlayer(Action actionSuccess = null, Action actionFailed = null)
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("SAVE_PLAYER")
            .SetEventAttribute("XU", ObscuredPrefs.GetLong("playerXu").ToString())
            .SetEventAttribute("NAME", ObscuredPrefs.GetString("playerName").Replace("\n", string.Empty))
            .SetEventAttribute("AVATAR_ID", ObscuredPrefs.GetInt("avatarIndex").ToString())
            .Send((response) =>
            {
                if (!response.HasErrors)
                {

                    if (actionSuccess != null)
                        actionSuccess();
                }
                else
                {
                    Debug.Log("Error Posting Score..." + response.Errors.ToString());
                    if (actionFailed != null)
                        actionFailed();
                }
            });
    }
    /// <summary>
    /// Fetches the current Android and iOS version strings and a feature note from the server
    /// script and caches them in PlayerPrefs.
    /// </summary>
    public void CheckUpdateVersion(Action actionSuccess = null, Action actionFailed = null)
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("UPDATE_VERSION")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    // A failure while reading or storing the values is only logged. actionSuccess
                    // still runs afterwards, because the response itself had no errors.
                    try
                    {
                        string sversionAndroid = response.ScriptData.GetString("nowVersionAndroid");
                        string sversionIOS = response.ScriptData.GetString("nowVersionIOS");
                        string newFeatures = response.ScriptData.GetString("newFeatures");

                        PlayerPrefs.SetString("nowVersionAndroid", sversionAndroid);
                        PlayerPrefs.SetString("nowVersionIOS", sversionIOS);
                        PlayerPrefs.SetString("newFeatures", newFeatures);
                        PlayerPrefs.Save();

                        Debug.Log("Now Version Android: " + sversionAndroid);
                        Debug.Log("Now Version IOS: " + sversionIOS);
                        Debug.Log("Now Version features: " + newFeatures);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Error format version: " + e.ToString());
                    }


                    if (actionSuccess != null)
                        actionSuccess();


                }
                else
                {
                    Debug.Log("Error Posting Score..." + response.Errors);
                    if (actionFailed != null)
                        actionFailed();
                }
            });
    }
    /// <summary>
    /// Sends the "fix_game" event. Nothing in the response is read, so success only means the
    /// server accepted it.
    /// </summary>
    public void SpecialVersion(Action actionSuccess = null, Action actionFailed = null)
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("fix_game")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    try
                    {

                        Debug.Log("Special Complete");
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Error format version: " + e.ToString());
                    }


                    if (actionSuccess != null)
                        actionSuccess();


                }
                else
                {
                    Debug.Log("Error Posting Score..." + response.Errors);
                    if (actionFailed != null)
                        actionFailed();
                }
            });
    }
    /// <summary>
    /// Loads a leaderboard page into a SortedDictionary keyed by position in ascending order, and
    /// passes it to actionSuccess together with the requested type.
    /// </summary>
    public void SyncLeader(TypeLeader typeLeader, Action<SortedDictionary<int, LeaderBoard>, TypeLeader> actionSuccess = null, Action actionFailed = null)
    {

        switch (typeLeader)
        {
            case TypeLeader.Top:
                // When not logged in, nothing is sent now. The request is retried from
                // GS.GameSparksAuthenticated, and plain assignment there replaces any earlier
                // handler.
                if (GS.Authenticated)
                {
                    new GameSparks.Api.Requests.LeaderboardDataRequest()
                        .SetLeaderboardShortCode("LEADERBOARD")
                        .SetEntryCount(100)
                        .Send((response) =>
                        {
                            if (!response.HasErrors)
                            {
                                SortedDictionary<int, LeaderBoard> dsRank = new SortedDictionary<int, LeaderBoard>();
                                foreach (var data in response.Data)
                                {
                                    // Ranks are used as keys, so two entries with the same rank
                                    // keep only the later one.
                                    int rank = (int)data.Rank;
                                    dsRank[rank] = new LeaderBoard();
                                    dsRank[rank].DisplayName = data.JSONData["NAME"].ToString();
                                    dsRank[rank].PlayerXu = data.GetNumberValue("XU").Value;
                                    dsRank[rank].AvatarID = (int)data.GetNumberValue("AVATAR_ID").Value;
                                    dsRank[rank].Rank = rank;
                                    dsRank[rank].UserId = data.UserId;
                                }

                                // An empty result calls neither callback, so the caller gets no
                                // answer.
                                if (actionSuccess != null && dsRank.Count > 0)
                                    actionSuccess(dsRank, typeLeader);


                            }
                            else
                            {
                                Debug.Log("Error Retrieving Leaderboard Data..." + response.Errors);
                                if (actionFailed != null)
                                    actionFailed();
                            }
                        });
                }
                else
                {
                    GS.GameSparksAuthenticated = (string authentication) =>
                    {
                        if (GS.Authenticated)
                        {
                            SyncLeader(typeLeader, actionSuccess, actionFailed);
                        }
                    };
                }
                break;
            case TypeLeader.MyRank:
                if (GS.Authenticated)
                {
                    new GameSparks.Api.Requests.AroundMeLeaderboardRequest()
                        .SetLeaderboardShortCode("LEADERBOARD")
                        .SetEntryCount(100)
                        .Send((response) =>
                        {
                            if (!response.HasErrors)
                            {
                                // pos is the player's own rank in the around-me list. It stays 0
                                // when myId is absent from the response.
                                int pos = 0; int entryCount = 0;
                                foreach (var data in response.Data)
                                {
                                    if (data.UserId == myId)
                                    {
                                        pos = (int)data.Rank;
                                    }
                                    entryCount++;
                                }

                                // min is the first rank of the player's block of 100. Rank 257
                                // gives 256 / 100 * 100 + 1 = 201; with 100 entries returned, max
                                // is 201 + 99 = 300, and with 40 entries it is 241. When pos is 0,
                                // -1 / 100 truncates to 0 in C#, so min is 1.
                                int min = (pos - 1) / 100 * 100 + 1;
                                int max = min + (entryCount <= 99 ? entryCount : 99);

                                SortedDictionary<int, LeaderBoard> dsRank = new SortedDictionary<int, LeaderBoard>();
                                foreach (var data in response.Data)
                                {
                                    int rank = (int)data.Rank;
                                    if (rank >= min && rank <= max)
                                    {
                                        // Keys are renumbered from 1 within the block, so rank 201
                                        // becomes key 1, while Rank keeps the real position.
                                        // Entries outside min..max are dropped.
                                        dsRank[rank - min + 1] = new LeaderBoard();
                                        dsRank[rank - min + 1].DisplayName = data.JSONData["NAME"].ToString();
                                        dsRank[rank - min + 1].PlayerXu = data.GetNumberValue("XU").Value;
                                        dsRank[rank - min + 1].AvatarID = (int)data.GetNumberValue("AVATAR_ID").Value;
                                        dsRank[rank - min + 1].Rank = rank;
                                        dsRank[rank - min + 1].UserId = data.UserId;
                                    }
                                }

                                if (actionSuccess != null && dsRank.Count > 0)
                                    actionSuccess(dsRank, typeLeader);
                            }
                            else
                            {
                                Debug.Log("Error Retrieving Leaderboard Data..." + response.Errors);
                                if (actionFailed != null)
                                    actionFailed();
                            }
                        });
                }
                else
                {

                    GS.GameSparksAuthenticated = (string authentication) =>
                    {
                        if (GS.Authenticated)
                        {
                            SyncLeader(typeLeader, actionSuccess, actionFailed);
                        }
                    };
                }
                break;
        }
    }
    /// <summary>
    /// Sends the "thuong_tet" event. actionSuccess runs only when the script result is "success",
    /// and any other result calls neither callback.
    /// </summary>
    public void ThuongTet(Action actionSuccess = null, Action actionFailed = null)
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("thuong_tet")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    var data = new JSONObject(response.ScriptData.JSON);
                    string result = data.GetField("result").str;
                    if (result == "success")
                    {
                        if (actionSuccess != null)
                            actionSuccess();
                    }
                }
                else
                {
                    if (actionFailed != null)
                        actionFailed();
                }
            });
    }

    /// <summary>
    /// Defers the append to the Unity main thread through the GameSparks platform.
    /// </summary>
    private void HandleLog(string logString)
    {
        GS.GSPlatform.ExecuteOnMainThread(() => { HandleLog(logString, null, LogType.Log); });
    }

    private void HandleLog(string logString, string stackTrace, LogType logType)
    {
        // Trimming happens before the enqueue, so the queue peaks at 31 entries. At 31, one entry
        // is dropped and one added; at 30, nothing is dropped.
        if(myLogQueue.Count > 30)
        {
            myLogQueue.Dequeue();
        }
        myLogQueue.Enqueue(logString);
        // The queue is walked oldest to newest and each line is prepended, so myLog starts with
        // the newest line, with blank lines between entries.
        myLog = string.Empty;
        foreach(string log in myLogQueue.ToArray())
        {
            myLog = log + "\n\n" + myLog;
        }
    }

    /// <summary>
    /// Returns the id from the last successful login or registration response, or an empty string
    /// before any.
    /// </summary>
    public static string GetMySparksId()
    {
        return myId;
    }

    /// <summary>
    /// Standard RC4: builds a 256-byte permutation from the key, then XORs each UTF-8 byte of value
    /// with the keystream. Identical inputs always give identical output, which is what lets it
    /// derive a repeatable password.
    /// </summary>
    private string RC4Encrypt(string value, string keyS, bool base64)
    {
        byte[] bufferText = Encoding.UTF8.GetBytes(value);
        byte[] bufSubKey = Encoding.UTF8.GetBytes(keyS);

        int i = 0, j = 0;
        int m = 0;
        byte[] s = new byte[256];
        byte[] k = new byte[256];
        byte tmp;
        for (i = 0; i < 256; i++)
        {
            s[i] = (byte)i;
            // The key bytes repeat cyclically to fill all 256 slots. An empty key would make the
            // modulo divide by zero.
            k[i] = bufSubKey[i % bufSubKey.GetLength(0)];
        }
        for (i = 0; i < 256; i++)
        {
            j = (j + s[i] + k[i]) % 256;
            tmp = s[i];
            s[i] = s[j];//交换s[i]和s[j]  
            s[j] = tmp;
        }
        // i and j restart at 0 for the keystream phase, while s carries on from the key schedule.
        i = j = 0;
        for (m = 0; m < bufferText.GetLength(0); m++)
        {
            i = (i + 1) % 256;
            j = (j + s[i]) % 256;
            tmp = s[i];
            s[i] = s[j];//交换s[i]和s[j]  
            s[j] = tmp;
            int t = (s[i] + s[j]) % 256;
            bufferText[m] ^= s[t];
        }
        // Every caller here passes true, so the derived passwords are Base64 text.
        if (base64)
            return Convert.ToBase64String(bufferText);
        else
            return Encoding.UTF8.GetString(bufferText);
    }
}
