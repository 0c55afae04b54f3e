/*
 * Fetches a URL's response body as text through WebRequest, decoding it with the encoding named by
 * the caller, and turns any failure into a CommException that carries only the original
 * exception's message.
 */
using System;
using System.Net;

namespace TelvaNia.Net
{
    /// <summary>
    /// http通信エラー例外
    /// </summary>
    /// <remarks></remarks>
    public class CommException : Exception
    {
        /// <summary>
        /// 例外通知文字列
        /// </summary>
        /// <param name="message">例外内容文字列</param>
        public CommException(string message) : base(message)
        {

        }
    }

    /// <summary>
    /// http通信クライアントクラス
    /// </summary>
    /// <remarks></remarks>
    public class HttpClient
    {
        /// <summary>
        /// Http GET通信
        /// </summary>
        /// <param name="URL">接続先URL</param>
        /// <returns></returns>
        public string Get(string URL, string GetEncode)
        {
            string UrlBufferTemp;
            try
            {
                WebRequest wreq = WebRequest.Create(URL);
                var wres = wreq.GetResponse();
                var resStream = wres.GetResponseStream();
                if (resStream != null)
                {
                    // GetEncode must be a name Encoding.GetEncoding accepts, such as "utf-8"; an
                    // unknown name throws here and is rethrown as CommException.
                    UrlBufferTemp = new System.IO.StreamReader(resStream, System.Text.Encoding.GetEncoding(GetEncode)).ReadToEnd();
                    resStream.Close();
                }
                else {
                    // A response with no stream gives an empty string, not an error.
                    UrlBufferTemp = "";
                }
                wres.Close();
                return UrlBufferTemp;
            }
            catch (Exception eb)
            {
                // Only the message is kept; the original exception type and stack trace are not
                // attached.
                throw new CommException(eb.Message);
            }
        }

    }
}
