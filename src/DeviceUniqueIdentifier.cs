/*
 * Reads the per-device id from obscured prefs, or stores it on first use, then switches the prefs
 * encryption key to one derived from that id. Each read of Id repeats this whole sequence.
 */
using UnityEngine;
using System.Text;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeviceUniqueIdentifier
{
    public static string Id
    {
        get
        {
            return SinhId();
        }
    }

    public static void PrefsInit()
    {
        SinhId();
    }

    static string SinhId()
    {
        // The fixed key is set again before reading, so the stored id is always decrypted with the
        // key it was written with, even after an earlier call changed the key.
        ObscuredPrefs.CryptoKey = "YOUR_CRYPTO_KEY";
        ObscuredString unique = ObscuredPrefs.GetString("unique");
        if (unique == string.Empty)
        {
            unique = SystemInfo.deviceUniqueIdentifier;
            ObscuredPrefs.SetString("unique", SystemInfo.deviceUniqueIdentifier);
            ObscuredPrefs.Save();
        }
        // From here on, obscured prefs are read and written with the id-derived key, so values
        // saved under the fixed key no longer read back.
        ObscuredPrefs.CryptoKey = unique.GetEncrypted();
        Debug.Log(": with grind id loaded");
        return unique;
    }
}
