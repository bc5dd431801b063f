// Stand-in for the product's framework (Welravia.Web.Utils.CUtils), which cannot be had here.
// SendEmail stands in for the mail server: it writes the message to standard error.
using System;
using Welravia.Library.Utils;

namespace Welravia.Web.Utils
{
    public static class CUtils
    {
        public static int ForceInt(object value)
        {
            return CLibraryUtils.ForceInt(value, 0);
        }

        /// <summary>The keyword as the search procedures' LIKE pattern: "abc" gives "%abc%"; null or blank matches all.</summary>
        public static string ParseSQLSearchText(string keyword)
        {
            return string.IsNullOrWhiteSpace(keyword) ? "%" : "%" + keyword.Trim() + "%";
        }

        public static void SendEmail(string from, string to, string bcc, string subject, string body, bool isHtml, object attachment, string attachmentNames)
        {
            Console.Error.WriteLine($"From: {from}\nTo: {to}\nSubject: {subject}\n\n{body}");
        }
    }
}
