/*
 * Holds the region code and language, and builds from them the download addresses for version,
 * server list, announcement, terms and node info. Every address passes through Local, so setting
 * GAME_WEB_HOST redirects all of them to another host with the same paths.
 */
using UnityEngine;

public static class Config
{
    public static I18n i18n;
    public enum I18n
    {
        zhtw,
        zhcn,
    };

    public static string areaCode = null;

    /// <summary>
    /// An address the code names, moved to the host that the environment variable GAME_WEB_HOST gives (for instance
    /// http://127.0.0.1:8080) when it is set.
    /// </summary>
    public static string Local(string url)
    {
        // Keeps only the path and query of the given address, so the scheme, host and port all
        // come from the variable.
        string host = System.Environment.GetEnvironmentVariable("GAME_WEB_HOST");
        return string.IsNullOrEmpty(host) ? url : host + new System.Uri(url).PathAndQuery;
    }

    public static string VersionInfoURL
    {
        get
        {
            // The enum's name is written into the path. For example, areaCode "tw" with zhcn ends
            // in tw/zhcn_VersionInfo.txt. A null areaCode formats as empty.
            return Local(string.Format(@"http://softupdate.example/server-list/{0}/{1}_VersionInfo.txt", areaCode, i18n));
        }
    }
    public static string ServerInfoURL
    {
        get
        {
            return Local(string.Format(@"http://softupdate.example/server-list/{0}/{1}_ServerInfo.txt", areaCode, i18n));
        }
    }
    public static string AnnouncementURL
    {
        get
        {
            return Local(string.Format(@"http://softupdate.example/server-list/{0}/{1}_Announcement.txt", areaCode, i18n));
        }
    }
    public static string TermsURL
    {
        get
        {
            return Local(string.Format(@"http://softupdate.example/ccb/node9/{0}", TermsName));
        }
    }
    public static string TermsName
    {
        get
        {
            // Also used on its own. For example, tw with zhtw gives tw_zhtw_terms.txt.
            return string.Format(@"{0}_{1}_terms.txt", areaCode, i18n);
        }
    }
    public static string NodeInfoURL
    {
        get
        {
            return Local(string.Format(@"http://softupdate.example/ccb/node9/{0}_nodeinfo.txt", areaCode));
        }
    }
}
