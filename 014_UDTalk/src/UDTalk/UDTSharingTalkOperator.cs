/*
 * Joins and follows a shared talk through the UDTServiceClient singleton. A talk URL carries a
 * token query parameter, which is AES-decrypted into a dictionary of talk info holding at least
 * talkId and entryKey. joinTalk stores that dictionary after making sure a user identity exists.
 * When UDTalk_NetworkLib.SharingUserInfo has nothing cached, it fetches the identity with
 * pushInitialize and caches it as JSON. startSharing signs in and passes incoming messages to the
 * caller's delegates. stopSharing leaves the talk. The lock, unlock and talk-id check calls return
 * their results through RoomTalkOperator.CurrentDispatcher. Most methods read both stored
 * dictionaries, so joinTalk or getUserIdAsync has to succeed first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UDTalk
{
    public class UDTSharingTalkOperator
    {
        /// <summary>
        /// 共有トーク情報
        /// </summary>
        private Dictionary<string, object> _sharingTalkInfoDictionary;

        /// <summary>
        /// ユーザー情報取得デリゲイト
        /// </summary>
        /// <param name="userId"></param>
        public delegate void GetUserIdDelegate(string userId);

        /// <summary>
        /// 共有ユーザー情報
        /// </summary>
        private Dictionary<string, object> _sharingUserInfoDictionary;

        #region Singleton Pattern
        //---------------------------------------------
        // Singleton Pattern
        //---------------------------------------------
        private static UDTSharingTalkOperator _sharedInstance;
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on later calls.
        /// </summary>
        public static UDTSharingTalkOperator getSharedInstance()
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new UDTSharingTalkOperator();
            }
            return _sharedInstance;
        }
        #endregion

        /// <summary>
        /// Decrypt copies this text's UTF-8 bytes into the start of its 32-byte key.
        /// </summary>
        private const string AesKey = "YOUR_AES_KEY";

        #region URL Tokenの解析処理
        //--------------------------------------------
        //URL Token処理
        //--------------------------------------------
        /// <summary>
        /// 共有トーク情報取得
        /// </summary>
        public static Dictionary<string, object> getSharingTalkInfoFromURL(string url)
        {
            // If the query has no parameter named token, this stays empty and is passed to Decrypt
            // as it is.
            string token = "";

            url = url.Trim();

            try
            {
                Uri u = new Uri(url);
                // Uri.Query keeps its leading '?', which is trimmed here, and the first pair named
                // token wins. Splitting on every '=' keeps only the text before the next raw '=',
                // so base64 padding survives only if it arrives percent-encoded as %3D.
                var query = u.Query.Trim(new char[] { '?' });
                var query_array = query.Split(new char[] { '&' });
                foreach (var s in query_array)
                {
                    var a = s.Split(new char[] { '=' });
                    if (a[0].Equals("token"))
                    {
                        token = a[1];
                        break;
                    }
                }

                // Restores percent-encoded characters; for example abc%2B%3D becomes abc+= before
                // base64 decoding.
                token = Uri.UnescapeDataString(token);

                var ret = Decrypt(token);
                // The decrypted text must be a JSON object; nested objects stay as JObject values
                // inside the dictionary.
                var dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(ret);
                return dic;
            }
            catch (Exception ex)
            {
                // Any failure from URI parsing, decryption or JSON parsing reaches the caller.
                throw ex;
            }
        }
        #endregion

        #region ユーザーId取得
        /// <summary>
        /// ユーザーId取得
        /// </summary>
        /// <param name="d"></param>
        public void getUserIdAsync(GetUserIdDelegate d)
        {
            string s = UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo;
            // An empty cache means there is no identity yet. On success with status 1 the response
            // is kept in memory and cached as JSON, so later calls take the else branch. On any
            // other outcome d is never called.
            if ("".Equals(s))
            {
                UDTServiceClient.getSharedInstance().pushInitialize("0", UDTalk_NetworkLibrary.UDTalk_NetworkLib.Name, (result, parameters, statusCode) =>
                {
                    if (result == true && int.Parse(parameters["status"].ToString()) == 1)
                    {
                        _sharingUserInfoDictionary = parameters;
                        UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = JsonConvert.SerializeObject(_sharingUserInfoDictionary);
                        // The response's users entry is a JObject whose id field is the user id
                        // handed to d.
                        var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
                        d(sub_dic["id"].ToString());
                    }
                });
            }
            else
            {
                // With a cached identity, d runs on the caller's thread before this method
                // returns; on the service path it runs later from the request callback.
                _sharingUserInfoDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(s);
                var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
                d(sub_dic["id"].ToString());
            }
        }

        /// <summary>
        /// IDの取得
        /// </summary>
        /// <returns></returns>
        public string getUserId() {
            // Needs the user info loaded by getUserIdAsync or joinTalk; before that the dictionary
            // is null and this throws.
            var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
            return sub_dic["id"].ToString();
        }

        /// <summary>
        /// トーク情報取得
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> getSharingTalkInfoDictionary()
        {
            return _sharingTalkInfoDictionary;
        }
        #endregion

        #region トーク参加
        public delegate void JoinTalkDelegate(bool result);


        /// <summary>
        /// ユーザーid取得接続
        /// </summary>
        private delegate void SignTalk(string userId, string talkId, string entryKey);


        /// <summary>
        /// 指定したトークへ参加
        /// </summary>
        /// <param name="sharingTalkInfoDictionary"></param>
        /// <param name="completion"></param>
        public void joinTalk(Dictionary<string, object> sharingTalkInfoDictionary, JoinTalkDelegate completion)
        {
            // signTalk only stores the talk info and reports success; the real sign-in to the talk
            // happens later in startSharing.
            SignTalk signTalk = ((userId, talkId, entryKey) =>
            {
                _sharingTalkInfoDictionary = sharingTalkInfoDictionary;
                completion(true);
            });

            // A missing talkId or entryKey throws here, before any request is made.
            string talkId = (string)sharingTalkInfoDictionary["talkId"];
            string entryKey = (string)sharingTalkInfoDictionary["entryKey"];

            string s = UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo;
            if ("".Equals(s))
            {
                UDTServiceClient.getSharedInstance().pushInitialize("0", UDTalk_NetworkLibrary.UDTalk_NetworkLib.Name, (result, parameters, statusCode) =>
                {
                    if (result == true && int.Parse(parameters["status"].ToString()) == 1)
                    {
                        _sharingUserInfoDictionary = parameters;
                        UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = JsonConvert.SerializeObject(_sharingUserInfoDictionary);
                        var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
                        string userId = sub_dic["id"].ToString();

                        signTalk(userId, talkId, entryKey);
                    }
                    else
                    {
                        // Only the service path can report failure; the cached path goes straight
                        // to signTalk.
                        completion(false);
                    }
                });
            }
            else
            {
                _sharingUserInfoDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(s);
                var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
                string userId = sub_dic["id"].ToString();
                signTalk(userId, talkId, entryKey);
            }
        }

        #endregion

        #region トークイベントリスナーの開始
        /// <summary>
        /// トークイベントリスナー開始
        /// </summary>
        public void startSharing(SendCommandDelegate sendCommandDelegate, ReceiveCommandDelegate receiveCommandDelegate, StopSharingDelegate stopSharingDelegate)
        {
            // When no talk has been joined, this returns without calling any of the delegates.
            if (_sharingTalkInfoDictionary == null)
            {
                return;
            }

            lock (_sharingTalkInfoDictionary)
            {
                if (_sharingTalkInfoDictionary == null)
                {
                    return;
                }

                // Takes the user id from the stored user info, so a talk joined through joinTalk
                // has already loaded it.
                var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
                string userId = sub_dic["id"].ToString();
                string talkId = (string)_sharingTalkInfoDictionary["talkId"];
                string entryKey = (string)_sharingTalkInfoDictionary["entryKey"];

                UDTServiceClient.getSharedInstance().pushSignTalk(userId, talkId, entryKey, (result, parameters, statusCode) =>
                {
                    if (result == true)
                    {

                        // Status 1 or 13 goes on to start the message stream; any other status, or
                        // a failed request, calls stopSharingDelegate.
                        int status = int.Parse(parameters["status"].ToString());
                        //状態ステータス処理
                        if (status == 1
                        || status == 13)
                        {
                            //トークIDを共有トークリストに追加
                            var metaString = parameters["meta"] as string;
                            if (!string.IsNullOrEmpty(metaString))
                            {
                                // Talk metadata from the sign-in response is kept under b2b in the
                                // shared talk info.
                                _sharingTalkInfoDictionary["b2b"] = JsonConvert.DeserializeObject<Dictionary<string, object>>(metaString);
                            }

                            {
                                // True only while the first batch is handled, so the whole
                                // history, including this user's own entries, is delivered once;
                                // the flag is shared by every later callback.
                                bool isFirstMessages = true;
                                UDTServiceClient.getSharedInstance().startSharing(userId, talkId, entryKey, (messages, options) =>
                                {
                                    //エラー処理
                                    if (messages == null)
                                    {
                                        //共有解除
                                        stopSharingDelegate();
                                        return;
                                    }

                                    foreach (var message in messages)
                                    {
                                        //自身が書き込んだデータの場合は、処理対象から排除
                                        string uid = message["uid"] as string;
                                        string eid = message["eid"] as string;
                                        // A message is dropped only when it is not the first batch
                                        // and both uid and eid equal this user's id. A later
                                        // message with uid equal to userId but a different eid is
                                        // still processed.
                                        if (uid != userId || uid != eid || isFirstMessages == true)
                                        {
                                            string meta = message["meta"] as string;
                                            if (meta != null)
                                            {
                                                var jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(meta);

                                                //自分が受信したデータ、または、初回受信データの場合のみ処理を実行
                                                if (userId != jsonObject["rid"] as string || isFirstMessages == true)
                                                {
                                                    // The connected entries are turned from JObject into
                                                    // plain dictionaries by a JSON round trip. They
                                                    // reach both delegates before the message that
                                                    // carries them.
                                                    if (jsonObject.ContainsKey("connected") == true)
                                                    {
                                                        //追加された参加者情報
                                                        var decideObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(jsonObject["connected"] as JObject));
                                                        sendCommandDelegate?.Invoke(decideObject);
                                                        receiveCommandDelegate?.Invoke(decideObject);
                                                    }

                                                    if (jsonObject.ContainsKey("connected_sub") == true)
                                                    {
                                                        //追加された参加者情報
                                                        var decideObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(jsonObject["connected_sub"] as JObject));
                                                        sendCommandDelegate?.Invoke(decideObject);
                                                        receiveCommandDelegate?.Invoke(decideObject);
                                                    }

                                                    //送信者のユーザID格納
                                                    jsonObject["sharingUserId"] = message["uid"];
                                                    if (message.ContainsKey("image"))
                                                    {
                                                        jsonObject["image"] = message["image"];
                                                    }

                                                    //変換前のものをそのまま渡す
                                                    sendCommandDelegate?.Invoke(jsonObject);

                                                    //chatの場合talkId挿入
                                                    jsonObject["sharingTalkId"] = talkId;

                                                    receiveCommandDelegate?.Invoke(jsonObject);

                                                }
                                            }
                                        }
                                    }
                                    // From the second batch on, own messages are filtered out.
                                    isFirstMessages = false;

                                    // Options from other users are decoded from their meta and
                                    // sent only to receiveCommandDelegate, with no first-batch
                                    // exception.
                                    foreach (var option in options)
                                    {
                                        var uid = option["uid"] as string;
                                        if (uid == userId)
                                        {
                                            continue;
                                        }

                                        var meta = option["meta"] as string;
                                        if (meta != null)
                                        {
                                            var jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(meta);
                                            receiveCommandDelegate?.Invoke(jsonObject);
                                        }
                                    }

                                });
                            }
                        }
                        else
                        {
                            //共有解除
                            stopSharingDelegate();
                        }
                    }
                    else
                    {
                        //共有解除
                        stopSharingDelegate();
                    }
                });

            }
        }

        /// <summary>
        /// トークイベントリスナー停止
        /// </summary>
        public void stopSharing()
        {
            // The message stream is stopped before the leave request is sent.
            UDTServiceClient.getSharedInstance().stopSharing();

            //サインオフ処理
            if (_sharingTalkInfoDictionary != null)
            {
                string talkId = (string)_sharingTalkInfoDictionary["talkId"];
                string entryKey = (string)_sharingTalkInfoDictionary["entryKey"];
                ManualResetEvent mre = new ManualResetEvent(false);
                mre.Reset();
                // The leave request uses getUserId, so the user info must still be loaded; the
                // method doesn't wait for the response.
                UDTServiceClient.getSharedInstance().pushAwayTalk(getUserId(), talkId, (result, parameters, statusCode) =>
                {
                    mre.Set();
                });
            }
            // Cleared right away, so isTalkSharing returns false whatever the leave request
            // returns.
            _sharingTalkInfoDictionary = null;
        }

        /// <summary>
        /// トークイベントリスナー動作確認
        /// </summary>
        public bool isTalkSharing()
        {
            return _sharingTalkInfoDictionary != null;
        }
        #endregion

        //---------------------------------------
        //ログ編集関連
        //---------------------------------------

        public delegate void LockUtteranceDelegate(bool result);
        /// <summary>
        /// Reads both stored dictionaries at once, so it throws if no talk has been joined.
        /// </summary>
        public void LockUtterance(string utteranceIdentifier, string token, LockUtteranceDelegate d)
        {
            var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
            string userId = sub_dic["id"].ToString();
            string talkId = (string)_sharingTalkInfoDictionary["talkId"];

            UDTServiceClient.getSharedInstance().pushLockMessage(userId, talkId, utteranceIdentifier, token, (result, parameters, statusCode) =>
            {
                // A response lacking either status or result counts as failure, and d gets false.
                if (parameters != null && parameters.ContainsKey("status") && parameters.ContainsKey("result") == true)
                {
                    int status = int.Parse(parameters["status"].ToString());

                    // The result is handed to the UI dispatcher, so d runs on that thread.
                    RoomTalkOperator.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        if (d != null)
                        {
                            var flag = false;
                            // result is used only when status is 1: status 1 with result True
                            // gives true, while status 2 gives false whatever result says.
                            if (status == 1)
                            {
                                flag = bool.Parse(parameters["result"].ToString());
                            }
                            d(flag);
                        }
                    }));
                }
                else
                {
                    //応答が得られない場合は失敗を通知
                    RoomTalkOperator.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        d?.Invoke(false);
                    }));
                }
            });
        }

        /// <summary>
        /// Works like LockUtterance but sends pushUnlockMessage, with the same response rules and
        /// the same dispatcher hand-off.
        /// </summary>
        public void UnlockUtterance(string utteranceIdentifier, string token, LockUtteranceDelegate d)
        {
            var sub_dic = _sharingUserInfoDictionary["users"] as JObject;
            string userId = sub_dic["id"].ToString();
            string talkId = (string)_sharingTalkInfoDictionary["talkId"];

            UDTServiceClient.getSharedInstance().pushUnlockMessage(userId, talkId, utteranceIdentifier, token, (result, parameters, statusCode) =>
            {
                if (parameters != null && parameters.ContainsKey("status") && parameters.ContainsKey("result") == true)
                {
                    int status = int.Parse(parameters["status"].ToString());
                    RoomTalkOperator.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        if (d != null)
                        {
                            var flag = false;
                            if (status == 1)
                            {
                                flag = bool.Parse(parameters["result"].ToString());
                            }
                            d(flag);
                        }
                    }));
                }
                else
                {
                    //応答が得られない場合は失敗を通知
                    RoomTalkOperator.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        d?.Invoke(false);
                    }));
                }
            });
        }

        //---------------------------------------
        //トークId確認関連
        //---------------------------------------
        public delegate void CheckTalkIdsDelegate(List<Dictionary<string, string>> talkIdInfos);
        public void CheckTalkIds(List<string> talkIds, CheckTalkIdsDelegate d)
        {
            UDTServiceClient.getSharedInstance().pullChecksingTalk(talkIds, (result, parameters, statusCode) =>
            {
                // When the request fails, d is never called.
                if (result == true)
                {
                    List<Dictionary<string, string>> talkIdInfos = new List<Dictionary<string, string>>();
                    try
                    {
                        if (parameters.ContainsKey("check") == true)
                        {
                            // Each element of the check array becomes a string dictionary through
                            // a JSON round trip. A parse error stops the loop, but the entries
                            // read so far are still passed to d.
                            var j_object = parameters["check"] as JArray;
                            for (int i = 0; i < j_object.Count; i++)
                            {
                                var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(j_object[i]));
                                talkIdInfos.Add(dic);
                            }
                        }
                    }
                    catch
                    {

                    }
                    RoomTalkOperator.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        d(talkIdInfos);
                    }));
                }
            });
        }

        #region AES復号化
        private static string Decrypt(string text)
        {
            string passString = AesKey;

            // The key is the key text's UTF-8 bytes padded with zeros to 32 bytes, and text longer
            // than 32 bytes makes CopyTo throw. The IV is the freshly allocated 16-byte array and
            // is not taken from the input.
            byte[] bKey = new byte[32];
            byte[] bIV = new byte[16];
            Encoding.UTF8.GetBytes(passString).CopyTo(bKey, 0);

            //AES暗号鍵
            var aes = new AesCryptoServiceProvider();
            // The input must be base64 of AES-256-CBC ciphertext with PKCS7 padding, and the
            // plaintext is read as UTF-8.
            aes.BlockSize = 128;
            aes.KeySize = 256;
            aes.IV = bIV;
            aes.Key = bKey;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            //AESで復号化
            var encBytes = Convert.FromBase64String(text);
            using (ICryptoTransform encryptor = aes.CreateDecryptor())
            {
                byte[] enc = encryptor.TransformFinalBlock(encBytes, 0, encBytes.Length);
                return Encoding.UTF8.GetString(enc);
            }
        }
        #endregion

        public delegate void SendCommandDelegate(Dictionary<string, object> command);
        public delegate void ReceiveCommandDelegate(Dictionary<string, object> command);
        public delegate void StopSharingDelegate();
    }
}
