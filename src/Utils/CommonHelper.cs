/*
 * String helpers that recognise URLs, map between the SSL flag and a scheme, and build the base
 * URL from a scheme and a host name.
 */
using System;
using System.Text.RegularExpressions;

namespace EigerPcClient.Utils
{
    public static class CommonHelper
    {
        /// <summary>
        /// 文字列がURLかどうかを判定
        /// </summary>
        public static bool IsUrl(this string input)
        {
            // シンプルな正規表現で判定
            return Regex.IsMatch(input, @"^s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+$");
        }

        /// <summary>
        /// SSLかどうかを判定
        /// </summary>
        public static bool IsSSL(this string scheme)
        {
            // The match is exact and case-sensitive, so only "https" counts.
            if (scheme != "https") { return false; }
            return true;
        }

        /// <summary>
        /// boolからスキームの文字列を返す
        /// </summary>
        public static string ToStringScheme(this bool isSSL)
        {
            if (!isSSL) { return "http"; }
            return "https";
        }

        /// <summary>
        /// URL作成
        /// </summary>
        public static string CreateUrl(string scheme, string hostName)
        {
            return $"{scheme}://{hostName}";
        }
        /// <summary>
        /// URL作成
        /// </summary>
        public static string CreateUrl(bool isSSL, string hostName)
        {
            return $"{ToStringScheme(isSSL)}://{hostName}";
        }
    }
}
