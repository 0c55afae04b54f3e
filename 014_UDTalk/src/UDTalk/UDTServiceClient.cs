/*
 * Wraps a remote talk service over HTTP. Each public call builds a dictionary of short parameter
 * keys, joins a path constant onto ROOT_URL and passes both to _sendRequest. _sendRequest adds a
 * version key, sends the request either through the shared queued UDTAsyncWebRequest instance or
 * directly, and turns a 200 response into a dictionary for the caller's delegate. The fields
 * _logId and _talkCount act as a shared cursor: opening or signing a talk sets them to -1, wedge
 * and edit responses and the sharing loop's first pull overwrite them, and wedge and edit send
 * them back. A nested sharing object polls for talk messages on a background thread until it is
 * stopped or the server reports status 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows;
using System.ServiceModel.Channels;
using System.Net.NetworkInformation;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Net.Security;
using Newtonsoft.Json;
using System.Threading;
using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace UDTalk
{
	public class UDTServiceClient
	{
		/// <summary>
		/// Built on the first getSharedInstance call and returned by every later call.
		/// </summary>
		static private UDTServiceClient _sharedInstance;
		static public UDTServiceClient getSharedInstance()
		{
				if (_sharedInstance == null) {
				// These ServicePointManager settings run once, just before the first instance is
				// created. They allow 20 connections per host and set a 300000 ms (five minute)
				// connection lease for ROOT_URL, so ROOT_URL must already point at the service
				// before this first call.
				System.Net.ServicePointManager.DefaultConnectionLimit = 20;
				System.Net.ServicePointManager.FindServicePoint(new Uri(ROOT_URL)).ConnectionLeaseTimeout = 300000;
				_sharedInstance = new UDTServiceClient ();
				}
			return _sharedInstance;
		}
		
		// Network APIs
		public delegate void UDTServiceClientDelegate(bool result, Dictionary<string, object> parameters, int statusCode);
		/// <summary>
		/// Receives one poll's messages and options as plain dictionaries; both are null when the
		/// server reports status 4 and sharing ends.
		/// </summary>
		public delegate void UDTServiceClientSharingDelegate(List<Dictionary<string, object>> messages, List<Dictionary<string, object>> options);
		/// <summary>
		/// Each request reads ROOT_URL when it is made, so changing this value redirects later
		/// calls but leaves requests already sent untouched.
		/// </summary>
		public static string ROOT_URL							= "https://app.sharedtalk.example"; // the caller points it at the service (a setting)
		/// <summary>
		/// Each endpoint is a path appended to ROOT_URL; push paths send changes and pull paths
		/// fetch state.
		/// </summary>
		const string API_PUSH_INITIALIZE						= "/push/initialize/";
		const string API_PUSH_OPEN_TALK							= "/push/openTalk/";
		const string API_PUSH_SIGN_TALK							= "/push/signTalk/";
		const string API_PULL_TALK_MEMBER						= "/pull/talkMember/";
		const string API_PUSH_AWAY_TALK							= "/push/awayTalk/";
		const string API_PUSH_CLOSE_TALK						= "/push/closeTalk/";
		const string API_PULL_TALK_MESSAGE						= "/pull/talkMessage/";
		const string API_PULL_TALK_CURRENT						= "/pull/talkCurrent/";
		const string API_PUSH_WEDGE_MESSAGE						= "/push/wedgeMessage/";
		const string API_PUSH_EDIT_MESSAGE						= "/push/editMessage/";
		const string API_PUSH_DELETE_MESSAGE					= "/push/deleteMessage/";
		const string API_PUSH_TALK_MESSAGE						= "/push/talkMessage/";
		const string API_PUSH_ENTRY_STATUS						= "/push/entryStatus/";
		const string API_PUSH_LOCK_MESSAGE						= "/push/lockMessage/";
		const string API_PUSH_UNLOCK_MESSAGE					= "/push/unlockMessage/";
		const string API_PUSH_TALK_OPTION						= "/push/talkOption/";
		const string API_PUSH_INVITE							= "/push/invite/";
		const string API_PULL_INVITE							= "/pull/invite/";
		const string API_PULL_CHECKSIGN_TALK					= "/pull/checksignTalk";
		

		/// <summary>
		/// Registers the user id under "u" and the display name under "n". serialTasking is false
		/// here, so the request bypasses the shared queue.
		/// </summary>
		public void pushInitialize(string userId, string name, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_INITIALIZE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("n", name);
			
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// "mt" is added only when metadata is not null. Both cursor fields are reset to -1, so a
		/// wedge or edit sent before any sync carries -1 until a response or the sharing loop sets
		/// real values.
		/// </summary>
		public void pushOpenTalk(string userId, string metadata, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_OPEN_TALK;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			if (metadata != null) {
				parameters.Add("mt", metadata);
			}
			_logId = -1;
			_talkCount = -1;
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// Joins an existing talk with its entry key and resets the cursor the same way
		/// pushOpenTalk does.
		/// </summary>
		public void pushSignTalk(string userId, string talkId, string entryKey, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_SIGN_TALK;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("k", entryKey);
			_logId = -1;
			_talkCount = -1;
			sendRequest(URLString, parameters, false, d);
		}
		
		public void pullTalkMember(string talkId, string entryKey, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PULL_TALK_MEMBER;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("t", talkId);
			parameters.Add("k", entryKey);
			
			sendRequest(URLString, parameters, false, d);
		}

		/// <summary>
		/// "t" holds the whole list object rather than a string; how the list is encoded is left to
		/// UDTAsyncWebRequest.
		/// </summary>
		public void pullChecksingTalk(List<string> talkIds, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PULL_CHECKSIGN_TALK;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("t", talkIds);
			
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// Sent through sendAsyncRequest and not queued, so it does not wait behind serial pushes.
		/// </summary>
		public void pushAwayTalk(string userId, string talkId, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_AWAY_TALK;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			
			sendAsyncRequest(URLString, parameters, false, d);
		}
		
		public void pushCloseTalk(string userId, string talkId, string entryKey, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_CLOSE_TALK;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("k", entryKey);
			
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// logId and talkCount are the cursor returned by the previous pull; the sharing loop calls
		/// this method once per cycle.
		/// </summary>
		public void pullTalkMessage(string userId, string talkId, string entryKey, int logId, int talkCount, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PULL_TALK_MESSAGE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("k", entryKey);
			parameters.Add("l", logId);
			parameters.Add("c", talkCount);
			
			sendAsyncRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// The sharing loop uses this response's "number" and "current" to seed its cursor before
		/// it starts polling.
		/// </summary>
		public void pullTalkCurrent(string talkId, string entryKey, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PULL_TALK_CURRENT;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("t", talkId);
			parameters.Add("k", entryKey);
			
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// The server gets "l" and "c" from the instance cursor fields, not from the logId
		/// argument. The argument only forms "lgid" as logId, underscore, talkId, so "42" with talk
		/// "abc" gives "42_abc". The request is queued (serialTasking true), and each call sends a
		/// fresh uuid.
		/// </summary>
		public void pushWedgeMessage(string userId, string talkId, string metadata, string logId, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_WEDGE_MESSAGE;

			Dictionary<string, object> parameters = new Dictionary<string, object>();

			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("l", _logId);
			parameters.Add("c", _talkCount);
			parameters.Add("lgid", logId + "_" + talkId);
			parameters.Add("mt", metadata);
			parameters.Add("uuid", Guid.NewGuid().ToString());
			sendRequest(URLString, parameters, true, 
			            new UDTServiceClientDelegate((result, results, statusCode) => {
				// A status 1 reply must carry "number" and "current". If parsing throws,
				// _sendRequest's catch calls this wrapper again with false, so d still gets a
				// single failure callback.
				if (result && int.Parse(results["status"].ToString()) == 1) {
					_logId = int.Parse(results["number"].ToString());
					_talkCount = int.Parse(results["current"].ToString());
				}
				if (d != null) {
					d(result, results, statusCode);
				}
			}));
		}
		
		/// <summary>
		/// Besides the cursor and lgid, "bc" tells the server whether an image follows: "2" with
		/// "ib" holding the image as base64 broken into 76-character lines, or "1" when image is
		/// null.
		/// </summary>
		public void pushEditMessage(string userId, string talkId, string entryKey, string message, byte[] image, string metadata, string logId, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_EDIT_MESSAGE;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("m", message);
			parameters.Add("l", _logId);
			parameters.Add("c", _talkCount);
			parameters.Add("lgid", logId + "_" + talkId);
			parameters.Add("mt", metadata);
			parameters.Add("uuid", Guid.NewGuid().ToString());
			if (image != null) {
				parameters.Add("bc", "2");
				parameters.Add("ib", Convert.ToBase64String(image, 0, image.Length, Base64FormattingOptions.InsertLineBreaks));
			} else {
				parameters.Add("bc", "1");
			}
			sendRequest(URLString, parameters, true, 
			            new UDTServiceClientDelegate((result, results, statusCode) => {
				if (result && int.Parse(results["status"].ToString()) == 1) {
					// Unlike pushWedgeMessage, each key is checked before parsing, so an edit
					// reply without "number" or "current" leaves that part of the cursor
					// unchanged.
					if (results.ContainsKey("number")) {
						_logId = int.Parse(results["number"].ToString());
					}
					if (results.ContainsKey("current")) {
						_talkCount = int.Parse(results["current"].ToString());
					}
				}
				if (d != null) {
					d(result, results, statusCode);
				}
			}));
		}
		
		/// <summary>
		/// Queued with the other message changes but sends no cursor and does not update it.
		/// </summary>
		public void pushDeleteMessage(string userId, string talkId, string metadata, string logId, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_DELETE_MESSAGE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();

			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("lgid", logId + "_" + talkId);
			parameters.Add("mt", metadata);
			parameters.Add("uuid", Guid.NewGuid().ToString());
			
			sendRequest(URLString, parameters, true, d);
		}
		
		/// <summary>
		/// The integer status goes out as its decimal string, for example 3 becomes "3".
		/// </summary>
		public void pushEntryStatus(string userId, string talkId, int status, UDTServiceClientDelegate d)
		{
			String URLString = ROOT_URL + API_PUSH_ENTRY_STATUS;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("s", status.ToString());
			
			sendRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// Lock and unlock are queued and sent with isAsync true. The token value is masked as ***
		/// in any log that _sendRequest writes.
		/// </summary>
		public void pushLockMessage(string userId, string talkId, string logId, string token, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_LOCK_MESSAGE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("lgid", logId + "_" + talkId);
			parameters.Add("token", token);
			
			sendAsyncRequest(URLString, parameters, true, d);
		}
		
		public void pushUnlockMessage(string userId, string talkId, string logId, string token, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_UNLOCK_MESSAGE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("lgid", logId + "_" + talkId);
			parameters.Add("token", token);
			
			sendAsyncRequest(URLString, parameters, true, d);
		}
		
		/// <summary>
		/// inviteUserIds is passed through as one string; splitting it is up to the server.
		/// </summary>
		public void pushInvite(string userId, string inviteUserIds, string metadata, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_INVITE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("i", inviteUserIds);
			parameters.Add("mt", metadata);
			
			sendAsyncRequest(URLString, parameters, false, d);
		}
		
		public void pullInvite(string userId, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PULL_INVITE;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			
			sendAsyncRequest(URLString, parameters, false, d);
		}
		
		/// <summary>
		/// Sends the same parameters as pushTalkOptionAsync, with "type" and "s" fixed at "1"; the
		/// only difference is that this one skips the shared queue.
		/// </summary>
		public void pushTalkOption(string userId, string talkId, string target, string metadata, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_TALK_OPTION;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("target", target);
			parameters.Add("type", "1");
			parameters.Add("s", "1");
			parameters.Add("mt", metadata);
			
			sendAsyncRequest(URLString, parameters, false, d);
		}

		public void pushTalkOptionAsync(string userId, string talkId, string target, string metadata, UDTServiceClientDelegate d)
		{
			string URLString = ROOT_URL + API_PUSH_TALK_OPTION;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("u", userId);
			parameters.Add("t", talkId);
			parameters.Add("target", target);
			parameters.Add("type", "1");
			parameters.Add("s", "1");
			parameters.Add("mt", metadata);
			
			sendAsyncRequest(URLString, parameters, true, d);
		}

		/// <summary>
		/// Returns null until a sharing loop has seen a "timestamp" in a pull response, and null
		/// again after stopSharing discards the sharing object.
		/// </summary>
		public DateTime? getServerDateTime()
		{
			if( _sharingObject != null ) {
				return _sharingObject.getServerDateTime();
			}
			
			return null;
		}
		
		/// <summary>
		/// isAsync false; sendAsyncRequest below is the same call with isAsync true.
		/// </summary>
		public void sendRequest(String URLString, Dictionary<string, Object> parameters, bool serialTasking, UDTServiceClientDelegate d)
		{
			_sendRequest(false, URLString, parameters, serialTasking, d );
		}
		
		public void sendAsyncRequest(String URLString, Dictionary<string, Object> parameters, bool serialTasking, UDTServiceClientDelegate d)
		{
			_sendRequest(true, URLString, parameters, serialTasking, d );
		}
		
		/// <summary>
		/// The caller's dictionary is modified by the "v" key. Dictionary.Add throws if "v" is
		/// already there, so one parameter dictionary cannot be sent twice.
		/// </summary>
		public void _sendRequest(bool isAsync, String URLString, Dictionary<string, Object> parameters, bool serialTasking, UDTServiceClientDelegate d)
		{
			parameters.Add("v", "0.0.1");
			UDTAsyncWebRequest.UDTAsyncWebRequestDelegate _d =
				new UDTAsyncWebRequest.UDTAsyncWebRequestDelegate((data, statusCode) =>
				{
					// With no delegate the response is dropped entirely; nothing is logged, even
					// for an error status.
					if (d == null) { return; }
					string responseString = "";

					// callback
					if (statusCode == 200) {
						try {
							// If decoding or the delegate throws, the catch below reports false
							// with null, so a delegate that throws after a true callback is called
							// a second time.
							responseString = Encoding.UTF8.GetString(data, 0, data.Length);
							Dictionary<string, object> results =
								JsonConvert.DeserializeObject<Dictionary<string, object>>(responseString);

							// A body of JSON null decodes to null. The request is logged, but the
							// delegate still gets result true with null parameters.
							if(results == null) {
								try {
									// One log file per day and process: the Personal folder, a
									// subfolder, then "<yyyyMMdd>_pid<process
									// id>_ServerException.log". If the folder is missing,
									// FileStream throws and the empty catch drops the log line.
									string logPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Machan" + "\\" + DateTime.Now.ToString("yyyyMMdd'_pid'")
										+ Process.GetCurrentProcess().Id + "_ServerException.log";
									
									FileStream fileStream = new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.Read);

									string dataStr = "[";
									foreach (KeyValuePair<string, object> p in parameters) {
										// Values of "k" and "token" are written as *** so entry
										// keys and tokens stay out of the file; null values become
										// empty text.
										dataStr += p.Key + "=" + (p.Key == "k" || p.Key == "token" ? "***" : p.Value?.ToString()) + ",";
									}
									dataStr += "]";
									StreamWriter sw =
										new StreamWriter(fileStream, Encoding.UTF8) { AutoFlush = true };

									sw.WriteLine("ServerException:DecodeError.Status=" + statusCode +
									             ",Param=" + dataStr +
									             " / Json=" + responseString);
									sw.Close();
								} catch {
								}
							}

							d(true, results, statusCode);
						} catch (Exception) {
							d(false, null, statusCode);
						}
						return;
					} else {
						// In this branch responseString is still empty, so the logged Json= part
						// is blank; only the status and the masked parameters are recorded.
						string dataStr = "[";
						foreach (KeyValuePair<string, object> p in parameters) {
							dataStr += p.Key + "=" + (p.Key == "k" || p.Key == "token" ? "***" : p.Value?.ToString()) + ",";
						}
						dataStr += "]";
						try {
							string logPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Machan" + "\\" + DateTime.Now.ToString("yyyyMMdd'_pid'")
								+ Process.GetCurrentProcess().Id + "_ServerException.log";

							StreamWriter sw =
								new StreamWriter(new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.Read), Encoding.UTF8);
							sw.AutoFlush = true;
							sw.WriteLine("ServerException:DecodeError.Status=" + statusCode +
							             ",Param=" + dataStr +
							             " / Json=" + responseString);
							sw.Close();
						} catch {
						}
						// Called only after the log attempt, whether or not that attempt
						// succeeded.
						d(false, null, statusCode);
					}
				});
			
			// Queued requests go to the shared UDTAsyncWebRequest instance, the one the sharing
			// object starts and stops. Unqueued requests use the static RunRequest.
			if (serialTasking) {
				UDTAsyncWebRequest.getSharedInstance().AddRequest(isAsync, URLString, parameters, _d);
			} else {
				UDTAsyncWebRequest.RunRequest(isAsync, URLString, parameters, _d);
			}
		}
		

		
		/// <summary>
		/// Holds the polling state for one talk. serviceClient links back to the owning client,
		/// which clears it when it stops or replaces this object.
		/// </summary>
		private class UDTSharingObject
		{
			public UDTServiceClient serviceClient;

			/// <summary>
			/// Returns at once; all network work runs on the thread started below.
			/// </summary>
			public void startSharing(string userId, string talkId, string entryKey, UDTServiceClientSharingDelegate d)
			{
				// 受信中であれば抜ける
				if(_isReceiving){
					return;
				}

				// Starts the shared request queue that serial pushes rely on while the talk is
				// open.
				UDTAsyncWebRequest.getSharedInstance().Start ();

                // Reset before the thread starts, so stopSharing waits for this run's loop and not
                // for a signal left over from an earlier run.
                startSharingEvent.Reset();

				_isReceiving = true;
				new Thread(new ThreadStart(() => {
					// Measures one poll cycle; the value is published and used to space requests
					// at least 150 ms apart.
					Stopwatch loopTimer = new Stopwatch ();
					try {
						{
							// The first pull is made synchronous: the thread blocks on this event,
							// with no timeout, until the callback sets it.
							ManualResetEvent m = new ManualResetEvent(false);
							m.Reset();
							
							serviceClient?.pullTalkCurrent(talkId, entryKey, new UDTServiceClientDelegate((result, parameters, statusCode) =>
							{
								// On status 1 the cursor is seeded here and also copied into the
								// client, so wedge and edit calls send a current position.
								if (result && int.Parse(parameters["status"].ToString()) == 1)
								{
									_sharingLogId = int.Parse(parameters["number"].ToString());
									_sharingTalkCount = int.Parse(parameters["current"].ToString());
									
									if( serviceClient != null )
									{
										serviceClient._logId = _sharingLogId;
										serviceClient._talkCount = _sharingTalkCount;
									}
								}
								
								m.Set();
							}));
							
							m.WaitOne();
						}
						
						// If the first pull failed, the cursor stays -1, the loop is skipped and
						// startSharingEvent is never set, so a later stopSharing waits its full
						// 5000 ms.
						if (_sharingLogId >= 0) {
							
							// Steps back ten entries so the first poll returns recent history: 57
							// becomes 47, and 6 is clamped to 0.
							if( _sharingLogId >= 10 )
							{
								_sharingLogId -= 10;
							}else
							{
								_sharingLogId = 0;
							}
							
							// トークの会話を取得
							ManualResetEvent m = new ManualResetEvent(false);
							// On the first poll the server's options are replaced by an empty
							// array, so options reach d only from the second poll on.
							bool isFirstPullTalkMessage = true;
							// Runs until stopSharing clears _isReceiving or the server answers
							// with status 4.
							while (_isReceiving) {
								m.Reset();
								// Each pull sends the cursor stored by the previous response, so
								// the server returns only what came after it.
								serviceClient.pullTalkMessage(userId, talkId, entryKey, _sharingLogId, _sharingTalkCount, new UDTServiceClientDelegate((result, parameters, statusCode) =>
								{
								                                                                                     	if (parameters != null) {
								                                                                                     		if (parameters.ContainsKey ("timestamp")) {
								                                                                                     			// The timestamp is read as seconds since the Unix
								                                                                                     			// epoch in UTC, with any fraction cut off by the
								                                                                                     			// cast. It is converted to local time and stored
								                                                                                     			// even when status is not 1.
								                                                                                     			DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0);
								                                                                                     			long unixTimestamp = (long)Double.Parse (parameters ["timestamp"].ToString ());
								                                                                                     			_serverDateTime = origin.AddSeconds (unixTimestamp);
								                                                                                     			_serverDateTime = TimeZoneInfo.ConvertTimeFromUtc(_serverDateTime.Value, TimeZoneInfo.Local);
								                                                                                     		}
								                                                                                     		if (result && int.Parse (parameters ["status"].ToString ()) == 1) {
								                                                                                     			_sharingLogId = int.Parse (parameters ["number"].ToString ());
								                                                                                     			_sharingTalkCount = int.Parse (parameters ["current"].ToString ());
								                                                                                     			JArray messages = parameters ["messages"] as JArray;
								                                                                                     			JArray options = parameters ["options"] as JArray;
								                                                                                     			
								                                                                                     			// Both fields are arrays of arrays, and only the
								                                                                                     			// first inner array is read.
								                                                                                     			messages = messages [0] as JArray;
								                                                                                     			options = isFirstPullTalkMessage ? new JArray() : options [0] as JArray;
								                                                                                     			isFirstPullTalkMessage = false;
								                                                                                     			
								                                                                                     			List<Dictionary<String, object>> _messages = new List<Dictionary<string, object>> ();
								                                                                                     			for (int i = 0; i < messages.Count (); i++) {
								                                                                                     				// A JSON round trip turns each element into a plain
								                                                                                     				// dictionary; nested values stay as Json.NET tokens.
								                                                                                     				Dictionary<string, object> d_m =
								                                                                                     					JsonConvert.DeserializeObject<Dictionary<string, object>>
								                                                                                     						(JsonConvert.SerializeObject (messages [i]));
								                                                                                     				
								                                                                                     				// Any "image" from the server is dropped. "image" is
								                                                                                     				// present only as bytes decoded from "encodedImage",
								                                                                                     				// and is left out when those bytes are empty.
								                                                                                     				if (d_m.ContainsKey ("image")) {
								                                                                                     					d_m.Remove ("image");
								                                                                                     				}
								                                                                                     				if (d_m.ContainsKey ("encodedImage")) {
								                                                                                     					// Malformed base64 throws. _sendRequest's catch then
								                                                                                     					// calls this callback again with null parameters,
								                                                                                     					// which only releases the wait below.
								                                                                                     					byte[] image = Convert.FromBase64String ((String)d_m ["encodedImage"]);
								                                                                                     					d_m.Remove ("encodedImage");
								                                                                                     					if (image != null && image.Length > 0) {
								                                                                                     						d_m.Add ("image", image);
								                                                                                     					}
								                                                                                     				}
								                                                                                     				
								                                                                                     				_messages.Add (d_m);
								                                                                                     			}
								                                                                                     			
								                                                                                     			List<Dictionary<String, object>> _options = new List<Dictionary<string, object>> ();
								                                                                                     			for (int i = 0; i < options.Count (); i++) {
								                                                                                     				Dictionary<string, object> d_m =
								                                                                                     					JsonConvert.DeserializeObject<Dictionary<string, object>>
								                                                                                     						(JsonConvert.SerializeObject (options [i]));
								                                                                                     				_options.Add (d_m);
								                                                                                     			}
								                                                                                     
								                                                                                     			// d runs inside the response callback, before m.Set
								                                                                                     			// lets the polling thread go on.
								                                                                                     			d (_messages, _options);
								                                                                                     		} else if (result && int.Parse (parameters ["status"].ToString ()) == 4) {
								                                                                                     			d (null, null);
								                                                                                     			_isReceiving = false;
								                                                                                     		}
								                                                                                     	}
								                                                                                     	// Set on every outcome, including failures and null
								                                                                                     	// parameters, so the loop never waits longer than
								                                                                                     	// the timeout below.
								                                                                                     	m.Set ();
								}));
								
								// Waits at most 50000 ms; after that the loop moves on and pulls
								// again with the same cursor.
								m.WaitOne (50000);
								
								loopTimer?.Stop ();

								try {
									// Publishes the cycle time for other code to read; any failure
									// in that assignment is ignored.
									UDTAsyncWebRequestStatus.httpCycleTime = (int)loopTimer.ElapsedMilliseconds;
								} catch {
								}

								// A cycle shorter than 150 ms is followed by a sleep, which keeps
								// a fast server from being polled in a tight loop.
								if (loopTimer?.ElapsedMilliseconds < 150) {
									loopTimer?.Restart ();
									System.Threading.Thread.Sleep ((int)(150 - loopTimer.ElapsedMilliseconds));
								}
								// The stopwatch restarts here, so the next measurement starts
								// after any sleep.
								loopTimer?.Reset ();
								loopTimer?.Start ();
							}
						
							// Signals stopSharing that the loop has ended.
							startSharingEvent.Set();
						}
					}catch(Exception){
						
                    }
				})){ IsBackground = true }.Start();
			}
			
			/// <summary>
			/// Stops the shared queue, clears the loop flag, then waits up to 5000 ms. A poll can
			/// block for up to 50000 ms, so this may return while the thread is still running.
			/// </summary>
			public void stopSharing()
			{
				UDTAsyncWebRequest.getSharedInstance().Stop();
                
				this._isReceiving = false;
				
				// スレッドを待機
				startSharingEvent.WaitOne(5000);
			}

			/// <summary>
			/// Reset by startSharing and set only when the poll loop exits.
			/// </summary>
			private readonly ManualResetEvent startSharingEvent = new ManualResetEvent(false);

			/// <summary>
			/// -1 means no position has been received from the server yet.
			/// </summary>
			private int _sharingLogId = -1;
			private int _sharingTalkCount = -1;


			private bool _isReceiving;

			public DateTime? getServerDateTime()
			{
				return _serverDateTime;
			}
			/// <summary>
			/// Local time of the latest "timestamp"; null until the first one arrives.
			/// </summary>
			private DateTime? _serverDateTime;
		}
		
		/// <summary>
		/// At most one sharing object exists per client; it is replaced on each startSharing call
		/// and cleared by stopSharing.
		/// </summary>
		private UDTSharingObject _sharingObject;
		/// <summary>
		/// Any running sharing object is stopped first, which can block for up to 5000 ms, and is
		/// detached before the new one starts.
		/// </summary>
		public void startSharing(string userId, string talkId, string entryKey, UDTServiceClientSharingDelegate d)
		{
			if( _sharingObject != null )
			{
				_sharingObject.stopSharing();
				_sharingObject.serviceClient = null;			
			}
			
			_sharingObject = new UDTSharingObject();
			_sharingObject.serviceClient = this;
			_sharingObject.startSharing(userId, talkId, entryKey, d);
		}
		
		public void stopSharing()
		{
			if( _sharingObject != null )
			{
				_sharingObject.stopSharing();
				_sharingObject.serviceClient = null;
			}
			
			_sharingObject = null;
		}
		
		/// <summary>
		/// Cursor sent by wedge and edit requests; it starts at 0 and is -1 after opening or
		/// signing until a response or the sharing loop sets it.
		/// </summary>
		private int _logId = 0;
		private int _talkCount = 0;
	}
}
