/*
 * Holds named boolean switches in two static tables. SwitchSaved is persisted to PlayerPrefs,
 * while SwitchEachGame lives only in memory. Awake fills both tables once per process, guarded by
 * inited, and Get, Set and Toggle read or change them afterwards. Set and Toggle write every saved
 * switch back to PlayerPrefs. Values are stored inverted: true is written as 0 and false as 1, so
 * a key never saved, which reads as 0, loads as true.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;

public class Switcher : MonoBehaviour
{
   
     private static Dictionary<string,bool> SwitchEachGame = new Dictionary<string,bool>();

     private static Dictionary<string,bool> SwitchSaved = new Dictionary<string,bool>();

     private static bool inited = false;

     private static Config.Parameters parameter;

    void Awake()
    {
        var  deviceId = DeviceUniqueIdentifier.Id;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.ForceLockToDeviceInit();
        // Later instances still lock ObscuredPrefs to the device, but they skip rebuilding the
        // tables. Rebuilding would make the Add calls below throw on duplicate keys.
        if (inited) return;
        parameter = new Config.Parameters();

        Debug.Log("playerXu: "+CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("playerXu"));
        // It counts as a first run only when three things hold: the obscured "first_run" flag is
        // 0, the saved coins are below the configured first salary, and the plain PlayerPrefs
        // "first_run" is also 0.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("first_run")==0 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("playerXu") < parameter.FirstSalary && PlayerPrefs.GetInt("first_run")==0) SwitchSaved["first_run"] = true;

        else SwitchSaved["first_run"] = false;
        SwitchSaved.Add("sound", true);
        SwitchSaved.Add("first_video", false);
        SwitchSaved.Add("first_div_card", false);
        SwitchSaved.Add("login_fb", false);
        SwitchSaved.Add("giong_noi", true);
        SwitchEachGame.Add("replay", false);
        SwitchSaved.Add("cancelUpdate", false);
        SwitchSaved.Add("rate_us", true);
        // On a first run the defaults above are kept. Otherwise each saved switch is reloaded from
        // PlayerPrefs, where 0 means true.
        if (!Get("first_run"))
        {
            // The keys are copied into an array first, because assigning dictionary entries while
            // enumerating its Keys would invalidate the enumeration.
            string[] keys = new string[SwitchSaved.Count];
            SwitchSaved.Keys.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                if (key != "first_run")
                {
                    if (PlayerPrefs.GetInt(key) == 0)
                        SwitchSaved[key] = true;
                    else
                        SwitchSaved[key] = false;
                }
            }
        }

        inited = true;
        // This writes the current state, including the defaults, so the plain "first_run" value
        // exists from now on.
        Save();
        Debug.Log("First Run: " + SwitchSaved["first_run"]);
    }

    public static bool Get(string key)
    {
        // "first_run" is recomputed from prefs each time instead of being read from the table.
        // Set("first_run", false) therefore takes effect only through Save writing 1 to
        // PlayerPrefs. This branch relies on parameter, which Awake creates.
        if (key == "first_run")
        {
                return (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("first_run") == 0 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("playerXu") < parameter.FirstSalary && PlayerPrefs.GetInt("first_run")==0);
        }
        else
        {
            // Per-game switches are checked first, so a key present in both tables reads its
            // per-game value.
            if (SwitchEachGame.ContainsKey(key))
                return SwitchEachGame[key];
            if (SwitchSaved.ContainsKey(key))
                return SwitchSaved[key];
        }
        Debug.LogError(string.Format("Get key {0} doesn't exist!", key));
        return false;
    }

    public static void Set(string key, bool value)
    {
        if (SwitchEachGame.ContainsKey(key))
            SwitchEachGame[key] = value;
        else if (SwitchSaved.ContainsKey(key))
            SwitchSaved[key] = value;
        else SwitchSaved.Add(key,value);
        Save();
    }

    public static void Toggle(string key)
    {
        if (SwitchEachGame.ContainsKey(key))
            SwitchEachGame[key] = !SwitchEachGame[key];
        else if (SwitchSaved.ContainsKey(key))
            SwitchSaved[key] = !SwitchSaved[key];
        else
            Debug.LogError(string.Format("Toggle key {0} doesn't exist!", key));
        // Save runs even when the key was unknown, which rewrites all saved switches unchanged.
        Save();
    }

    public static void Save()
    {
        foreach(KeyValuePair<string,bool> pair in SwitchSaved)
        {
            if(pair.Value)
                PlayerPrefs.SetInt(pair.Key, 0);
            else
                PlayerPrefs.SetInt(pair.Key, 1);
        }
        PlayerPrefs.Save();
    }

}
