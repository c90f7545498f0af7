/*
 * Declares web login: account, fast, try and binding flows each return an IEnumerator for the
 * caller to step, alongside an isDone flag. Saved accounts come from a LoginAccountManager that
 * can be reloaded.
 */
using System.Collections;
using UnityEngine;

public interface IWebLoginService
{
    LoginAccountManager accounts { get; }
    bool isDone { get; }

    void Initialize();

    void ReloadLoginAccountManager();

    IEnumerator HttpLogin(string account, string password);

    /// <summary>
    /// 快速登入
    /// </summary>
    IEnumerator HttpFastLogin(string account);

    IEnumerator HttpAddAccount(string account, string password, string bind_type, string bind_info);

    IEnumerator HttpAddFastAccount(string bind_type, string bind_info);
    /// <summary>
    /// 試玩登入
    /// </summary>
    IEnumerator HttpAddTryAccount();
    /// <summary>
    /// 試玩登入
    /// </summary>
    IEnumerator HttpTryLogin(string account);

    IEnumerator HttpForgetPassword(string account);

    IEnumerator HttpChangePassword(string account, string old_password, string new_password);

    IEnumerator HttpAccountBinding(string sid, string account, string password, string bind_type, string bind_info);

    IEnumerator HttpOpenidBinding(string sid, string bind_type, string bind_info);

    /// <summary>
    /// The routines return only IEnumerator, so the sid, account, token, check and success values
    /// are read back through these getters.
    /// </summary>
    string GetResponse_Sid();

    string GetResponse_Account();

    string GetResponse_Token();

    string GetResponse_Check();

    bool GetResponse_Success();
}
