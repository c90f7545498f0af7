/*
 * Computes MD5 digests as lowercase hex, either from a byte array or from a whole file read into
 * memory first.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 雜湊加密工具
/// </summary>
public static class HashHelper
{
    /// <summary>
    /// 建立資料的MD5雜湊字串
    /// </summary>
    /// <param name="data">資料內容</param>
    /// <returns>MD5雜湊</returns>
    public static string GetMd5Hash(byte[] data)
    {
        string hash = string.Empty;
        using (var md5Hash = MD5.Create())
        {
            byte[] bytes = md5Hash.ComputeHash(data);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte digest yields 32
                // characters; a byte of 10 becomes "0a".
                sb.Append(bytes[i].ToString("x2"));
            }
            hash = sb.ToString();
        }

        return hash;
    }

    /// <summary>
    /// 讀取檔案並計算MD5雜湊
    /// </summary>
    /// <param name="path">檔案路徑</param>
    /// <returns>MD5雜湊</returns>
    public static string GetMd5Hash(string path)
    {
        // Read errors from File.ReadAllBytes are not caught here and reach the caller.
        byte[] data = File.ReadAllBytes(path);
        return GetMd5Hash(data);
    }
}
