using System;
using UnityEngine;

/// <summary>
/// iIsBindAccount decides whether a key sits under the player's user id scope, so read, write and
/// delete a key with the same flag value. The flag defaults to true wherever it appears.
/// </summary>
public interface IPlayerPrefsModule
{
    /// <summary>
    /// 刪除所有當前玩家有綁定的本機紀錄
    /// </summary>
    void DeleteAllBindAccountRecord();

    /// <summary>
    /// 砍除本地端Prefs指定Key下的資料
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機紀錄</param>
    void DeleteKey(string iKey, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Int 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iInt">存取的資料 Int 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    void SetInt(string iKey, int iInt, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 Int 值資料 Prefs(iKey)，如value為null時則回傳iDefaultValue (0)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Int 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    int GetInt(string iKey, int iDefaultValue = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Float 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iFloat">存取的資料 Float 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    void SetFloat(string iKey, float iFloat, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 Float 值資料 Prefs(iKey)，如value為null時則回傳iDefaultValue (0f)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Float 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    float GetFloat(string iKey, float iDefaultValue = 0f, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Boolean 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iBool">存取的資料 Boolean 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    void SetBool(string iKey, bool iBool, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 Boolean 值資料 Prefs(iKey)，如value為null時則回傳iDefaultValue (false)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Boolean 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool GetBool(string iKey, bool iDefaultValue = false, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 String 資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iString">存取的資料 String</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    void SetString(string iKey, string iString, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 String 值資料 Prefs(iKey)，如value為null時則回傳iDefaultValue (null)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 String</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    string GetString(string iKey, string iDefaultValue = null, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Boolean[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iBoolArray">存取的資料 Boolean[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetBoolArray(string iKey, bool iIsBindAccount = true, params bool[] iBoolArray);

    /// <summary>
    /// 回傳一筆本地端 Boolean[] 值資料 Prefs(iKey)，如value為null時則回傳Boolean[iDefaultSize]，也就是啥訊息都不存的一陣列Boolean暨iDefaultValue (0，預設值: false)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Boolean 值</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 Boolean[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool[] GetBoolArray(string iKey, bool iDefaultValue = false, int iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Int[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iIntArray">存取的資料 Int[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetIntArray(string iKey, bool iIsBindAccount = true, params int[] iIntArray);

    /// <summary>
    /// 回傳一筆本地端 Int[] 值資料 Prefs(iKey)，如value為null時則回傳Int[iDefaultSize]，也就是啥訊息都不存的一陣列Int暨iDefaultValue (0)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Int 值</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 Int[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    int[] GetIntArray(string iKey, int iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Float[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iFloatArray">存取的資料 Float[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetFloatArray(string iKey, bool iIsBindAccount = true, params float[] iFloatArray);

    /// <summary>
    /// 回傳一筆本地端 Float[] 值資料 Prefs(iKey)，如value為null時則回傳Float[iDefaultSize]，也就是啥訊息都不存的一陣列Float暨iDefaultValue (0f)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Float 值</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 Float[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    float[] GetFloatArray(string iKey, float iDefaultValue = 0f, int iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Byte[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iByteArray">存取的資料 Byte[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetByteArray(string iKey, bool iIsBindAccount = true, params byte[] iByteArray);

    /// <summary>
    /// 回傳一筆本地端 Byte[] 值資料 Prefs(iKey)，如value為null時則回傳Byte[iDefaultSize]，也就是啥訊息都不存的一陣列Byte暨iDefaultValue (0)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Byte 值</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 Byte[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    byte[] GetByteArray(string iKey, byte iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 String[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iStringArray">存取的資料 String[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetStringArray(string iKey, bool iIsBindAccount = true, params string[] iStringArray);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 String[] 值資料 Prefs(iKey)，使用指定的 splitter 分割字串
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iSeparator">用來分割字串的分隔符號</param>
    /// <param name="iStringArray">存取的資料 String[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetStringArray(string iKey, char iSeparator, bool iIsBindAccount = true, params string[] iStringArray);

    /// <summary>
    /// 回傳一筆本地端 String[] 值資料 Prefs(iKey)，如value為null時則回傳String[iDefaultSize]，也就是啥訊息都不存的一陣列String暨iDefaultValue (null)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iSeparator">用來分割字串的分隔符號</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 String</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 String[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    string[] GetStringArray(string iKey, char iSeparator = '\0', string iDefaultValue = null, int iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Vector3 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iVector">存取的資料 Vector3</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetVector3(string iKey, Vector3 iVector, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 Vector3 值資料 Prefs(iKey)，如value為null時則回傳Vector3.Zero
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    Vector3 GetVector3(string iKey, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Long[] 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iLongArray">存取的資料 Long[]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetLongArray(string iKey, bool iIsBindAccount = true, params long[] iLongArray);

    /// <summary>
    /// 回傳一筆本地端 Long[] 值資料 Prefs(iKey)，如value為null時則回傳Long[iDefaultSize]，也就是啥訊息都不存的一陣列Long暨iDefaultValue (0)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iDefaultValue">若找不到此Key則回傳的預設資料 Long 值</param>
    /// <param name="iDefaultSize">當Data.Key == null時，會自動新增一空陣列 Long[iDefaultSize]</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    long[] GetLongArray(string iKey, long iDefaultValue = 0, long iDefaultSize = 0, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 Long 值資料 Prefs(iKey)
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iLong">存取的資料 Long 值</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    bool SetLong(string iKey, long iLong, bool iIsBindAccount = true);

    /// <summary>
    /// 回傳一筆本地端 Long 值資料 Prefs(iKey)，如value為null時則回傳0
    /// </summary>
    /// <param name="iKey">預計要存取Data的Key</param>
    /// <param name="iIsBindAccount">是否歸類到玩家本機 User ID 脈絡底下</param>
    long GetLong(string iKey, bool iIsBindAccount = true);

    /// <summary>
    /// 新增一筆或覆蓋一個本地端 物件 值資料 物件可任意定義的情況
    /// </summary>
    /// <typeparam name="T">存取的資料物件</typeparam>
    /// <param name="iKey">預計要存取的資料KEY pref</param>
    /// <param name="obj">存取的資料物件</param>
    /// <returns>
    /// 處理正常回傳true
    /// 若物件為null則解除此對應Key註冊並回傳false
    /// </returns>
    bool SetObject<T>(string iKey, T obj);

    /// <summary>
    /// 回傳一筆本地端 物件 值資料 如果資料隊長為0或找不到指定KEY則回傳 null
    /// </summary>
    /// <param name="key">預計要存取的資料KEY pref</param>
    /// <returns>
    /// 若找得到回傳T
    /// 否則回傳null
    /// </returns>
    T GetObject<T>(string key);
}
