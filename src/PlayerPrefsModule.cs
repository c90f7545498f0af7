/*
 * Stores small values in Unity's PlayerPrefs. Every typed getter and setter goes through Key, so a
 * record can be kept per player. Bools, longs and long arrays are built on the int and string
 * calls. Objects go through Json.NET under the raw key. Reads and writes must pass the same bind
 * flag, because that flag changes the stored key.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's local records, kept in PlayerPrefs. A record bound to the account is stored under
/// the player's id.
/// </summary>
public class PlayerPrefsModule : TeldatiaModule, IPlayerPrefsModule
{
    /// <summary>
    /// Bound keys get the player id as a prefix. For example, player 1001 and key Sound give
    /// 1001_Sound. Unbound keys are used as given.
    /// </summary>
    string Key(string iKey, bool iIsBindAccount)
    {
        return iIsBindAccount ? TeldatiaModuleManager.dataModule.playerService.playerId + "_" + iKey : iKey;
    }

    public void DeleteAllBindAccountRecord()
    {
        throw new NotImplementedException();
    }

    public void DeleteKey(string iKey, bool iIsBindAccount = true)
    {
        // Removes only the key built with the same bind flag; a record stored the other way stays.
        PlayerPrefs.DeleteKey(Key(iKey, iIsBindAccount));
    }

    public void SetInt(string iKey, int iInt, bool iIsBindAccount = true)
    {
        PlayerPrefs.SetInt(Key(iKey, iIsBindAccount), iInt);
    }

    public int GetInt(string iKey, int iDefaultValue = 0, bool iIsBindAccount = true)
    {
        return PlayerPrefs.GetInt(Key(iKey, iIsBindAccount), iDefaultValue);
    }

    public void SetFloat(string iKey, float iFloat, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public float GetFloat(string iKey, float iDefaultValue = 0f, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public void SetBool(string iKey, bool iBool, bool iIsBindAccount = true)
    {
        // Stored as 1 or 0 through SetInt, so it shares the int key space.
        SetInt(iKey, iBool ? 1 : 0, iIsBindAccount);
    }

    public bool GetBool(string iKey, bool iDefaultValue = false, bool iIsBindAccount = true)
    {
        // Any non-zero int reads as true. The default goes through the same 1 or 0 mapping.
        return GetInt(iKey, iDefaultValue ? 1 : 0, iIsBindAccount) != 0;
    }

    public void SetString(string iKey, string iString, bool iIsBindAccount = true)
    {
        PlayerPrefs.SetString(Key(iKey, iIsBindAccount), iString);
    }

    public string GetString(string iKey, string iDefaultValue = null, bool iIsBindAccount = true)
    {
        string key = Key(iKey, iIsBindAccount);
        // HasKey lets a missing key return the given default, null unless one is passed, where
        // GetString alone would give an empty string.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : iDefaultValue;
    }

    public bool SetBoolArray(string iKey, bool iIsBindAccount = true, params bool[] iBoolArray)
    {
        throw new NotImplementedException();
    }

    public bool[] GetBoolArray(string iKey, bool iDefaultValue = false, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetIntArray(string iKey, bool iIsBindAccount = true, params int[] iIntArray)
    {
        throw new NotImplementedException();
    }

    public int[] GetIntArray(string iKey, int iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetFloatArray(string iKey, bool iIsBindAccount = true, params float[] iFloatArray)
    {
        throw new NotImplementedException();
    }

    public float[] GetFloatArray(string iKey, float iDefaultValue = 0f, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetByteArray(string iKey, bool iIsBindAccount = true, params byte[] iByteArray)
    {
        throw new NotImplementedException();
    }

    public byte[] GetByteArray(string iKey, byte iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetStringArray(string iKey, bool iIsBindAccount = true, params string[] iStringArray)
    {
        throw new NotImplementedException();
    }

    public bool SetStringArray(string iKey, char iSeparator, bool iIsBindAccount = true, params string[] iStringArray)
    {
        throw new NotImplementedException();
    }

    public string[] GetStringArray(string iKey, char iSeparator = '\0', string iDefaultValue = null, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetVector3(string iKey, Vector3 iVector, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public Vector3 GetVector3(string iKey, bool iIsBindAccount = true)
    {
        throw new NotImplementedException();
    }

    public bool SetLongArray(string iKey, bool iIsBindAccount = true, params long[] iLongArray)
    {
        // Joined with commas, so {3, 5} is stored as 3,5. An empty array stores an empty string.
        SetString(iKey, string.Join(",", iLongArray), iIsBindAccount);
        return true;
    }

    public long[] GetLongArray(string iKey, long iDefaultValue = 0, long iDefaultSize = 0, bool iIsBindAccount = true)
    {
        string text = GetString(iKey, null, iIsBindAccount);
        // A missing key gives iDefaultSize copies of the default; default 7 with size 3 gives {7,
        // 7, 7}. The size is cast to int.
        if (text == null)
        {
            return Enumerable.Repeat(iDefaultValue, (int)iDefaultSize).ToArray();
        }
        // An empty string gives an empty array. Otherwise each piece is parsed, and a piece that
        // is not a long throws FormatException.
        return text.Length == 0 ? new long[0] : text.Split(',').Select(long.Parse).ToArray();
    }

    public bool SetLong(string iKey, long iLong, bool iIsBindAccount = true)
    {
        // PlayerPrefs has no long type, so the value is kept as its decimal string.
        SetString(iKey, iLong.ToString(), iIsBindAccount);
        return true;
    }

    public long GetLong(string iKey, bool iIsBindAccount = true)
    {
        // A missing key reads as 0. Stored text that is not a long throws.
        return long.Parse(GetString(iKey, "0", iIsBindAccount));
    }

    /// <summary>
    /// Uses the raw key, not Key, so an object record is shared by every player on the device.
    /// SetObject and GetObject must use the same key text.
    /// </summary>
    public bool SetObject<T>(string iKey, T obj)
    {
        // A null object removes the record and returns false.
        if (obj == null)
        {
            PlayerPrefs.DeleteKey(iKey);
            return false;
        }
        PlayerPrefs.SetString(iKey, JsonConvert.SerializeObject(obj));
        return true;
    }

    public T GetObject<T>(string key)
    {
        string text = PlayerPrefs.GetString(key, string.Empty);
        // A missing or empty record gives default(T), which is null for reference types. Otherwise
        // Json.NET rebuilds the object from the text.
        return text.Length == 0 ? default(T) : JsonConvert.DeserializeObject<T>(text);
    }
}
