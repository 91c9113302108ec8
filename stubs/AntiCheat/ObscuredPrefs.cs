// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: values live in PlayerPrefs under a key
// made from the name and CryptoKey, obscured with CryptoKey (and the device id once locked), so a
// value written under one CryptoKey reads back as the default under another.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static string CryptoKey = "e806f6";

        private static string _deviceId = string.Empty;

        /// <summary>
        /// From now on values are tied to this device's id.
        /// </summary>
        public static void ForceLockToDeviceInit()
        {
            _deviceId = SystemInfo.deviceUniqueIdentifier;
        }

        public static void SetInt(string key, int value)
        {
            Write(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            var value = Read(key, "int");
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetLong(string key, long value)
        {
            Write(key, "long", value.ToString(CultureInfo.InvariantCulture));
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            var value = Read(key, "long");
            return value == null ? defaultValue : long.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Write(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            var value = Read(key, "float");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Write(key, "string", value ?? string.Empty);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read(key, "string") ?? defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Write(key, "bool", value ? "1" : "0");
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            var value = Read(key, "bool");
            return value == null ? defaultValue : value == "1";
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        private static string PrefsKey(string key)
        {
            return Convert.ToBase64String(Obscure(Encoding.UTF8.GetBytes(key), CryptoKey));
        }

        private static void Write(string key, string type, string value)
        {
            var plain = Encoding.UTF8.GetBytes(type + ":" + key + ":" + value);
            PlayerPrefs.SetString(PrefsKey(key), Convert.ToBase64String(Obscure(plain, CryptoKey + "\n" + _deviceId)));
        }

        /// <summary>
        /// Null when the key is missing or was written under another key, type or device.
        /// </summary>
        private static string Read(string key, string type)
        {
            var stored = PlayerPrefs.GetString(PrefsKey(key));
            if (string.IsNullOrEmpty(stored)) return null;
            string plain;
            try
            {
                plain = Encoding.UTF8.GetString(Obscure(Convert.FromBase64String(stored), CryptoKey + "\n" + _deviceId));
            }
            catch (FormatException)
            {
                return null;
            }
            var prefix = type + ":" + key + ":";
            return plain.StartsWith(prefix, StringComparison.Ordinal) ? plain.Substring(prefix.Length) : null;
        }

        private static byte[] Obscure(byte[] data, string key)
        {
            // Hashing the key keeps two keys that share a start from decoding the same prefix.
            var keyBytes = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = (byte)(data[i] ^ keyBytes[i % keyBytes.Length]);
            return result;
        }
    }
}

// Named by a using in src; the cheat detectors themselves are not used.
namespace CodeStage.AntiCheat.Detectors
{
}
