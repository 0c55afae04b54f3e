using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UDTalk
{
    /// <summary>
    /// Runs callbacks on the thread that set RoomTalkOperator.CurrentDispatcher (the callers' UI thread) through its
    /// SynchronizationContext, as a WinForms loop never pumps a WPF Dispatcher under Mono. With none, runs them at once.
    /// </summary>
    public class UIDispatcher
    {
        private readonly SynchronizationContext _context;
        public UIDispatcher(SynchronizationContext context) { _context = context; }
        public static implicit operator UIDispatcher(Dispatcher dispatcher) => new UIDispatcher(SynchronizationContext.Current);
        public Task BeginInvoke(DispatcherPriority priority, Action method) => BeginInvoke(method);
        public Task BeginInvoke(Action method)
        {
            var done = new TaskCompletionSource<bool>();
            SendOrPostCallback run = _ => { try { method(); } finally { done.SetResult(true); } };
            if (_context == null) run(null); else _context.Post(run, null);
            return done.Task;
        }
    }

    /// <summary>
    /// One room connection: over TCP (ConnectWithName) or through the sharing service (StartSharing). Announces this
    /// user, answers a peer's "connecting" with "connected", keeps the participants and the utterance containers and
    /// raises the delegates on CurrentDispatcher.
    /// </summary>
    public class RoomTalkOperator : RoomTalkClient
    {
        public delegate void OperatorClosedDelegate(RoomTalkOperator client);
        public delegate void UtteranceMessageDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        public delegate void UtteranceRemovedDelegate(RoomTalkOperator client, UtteranceContainer utteranceContainer);
        public delegate void UtteranceLockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier, bool result, string playback);
        public delegate void UtteranceUnlockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier, bool result);
        public delegate void StartSharingDelegate(bool result);
        public delegate void StopSharingDelegate();
        public delegate void GetSharingUserIdDelegate(string userId);
        public delegate void CheckInvitationDelegate(List<string> urls);
        public delegate void ShowMessageDelegate(string message);
        public delegate void CheckTalkIdsDelegate(List<Dictionary<string, string>> talkIdInfos);

        public static UIDispatcher CurrentDispatcher = new UIDispatcher(null);
        public static string ImageCachePath;
        public static Color balloonColor;
        public static string appName = "";
        public static string numberTag = "";

        public ObservableCollection<UtteranceContainer> UtteranceContainerList = new ObservableCollection<UtteranceContainer>();
        public ObservableCollection<HostInfo> HostInfoList = new ObservableCollection<HostInfo>();
        public ObservableCollection<string> UtteranceIdentifierList = new ObservableCollection<string>();
        public Dictionary<string, UtteranceContainer> UtteranceContainerDictionary = new Dictionary<string, UtteranceContainer>();

        public OperatorClosedDelegate OperatorClosed;
        public UtteranceMessageDelegate UtteranceMessage;
        public UtteranceRemovedDelegate UtteranceRemoved;
        public UtteranceLockedDelegate UtteranceLocked;
        public UtteranceUnlockedDelegate UtteranceUnlocked;

        public string uniqueIdentifier { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }
        public bool PlaybackMode { get; set; }

        private readonly Dictionary<string, Dictionary<string, object>> _connectionInfo = new Dictionary<string, Dictionary<string, object>>();
        private readonly Dictionary<string, string> _locks = new Dictionary<string, string>();
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private string _connectionTitle;
        private UDTSharingTalkOperator _sharing;
        private int _closed;

        public RoomTalkOperator()
        {
            UtteranceContainer.IsLockedUtterance = IsLocked;
            ReceiveData = (client, data) => Dispatch(CommandUnarchiver.unarchiveCommand(data));
            CloseSocket = client =>
            {
                if (Interlocked.Exchange(ref _closed, 1) == 0) CurrentDispatcher.BeginInvoke(() => OperatorClosed?.Invoke(this));
            };
        }

        #region sharing service
        public static void GetSharingUserId(GetSharingUserIdDelegate d) => UDTSharingTalkOperator.getSharedInstance().getUserIdAsync(id => d(id));

        public static Dictionary<string, object> GetSharingTalkInfoFromURL(string url) => UDTSharingTalkOperator.getSharingTalkInfoFromURL(url);

        public static void GetCheckTalkIds(List<string> talkIds, CheckTalkIdsDelegate d) => UDTSharingTalkOperator.getSharedInstance().CheckTalkIds(talkIds, r => d(r));

        /// <summary>Hands the URLs of the talks this user is invited to ("invites": [{"url": …}] or [url, …]).</summary>
        public static void CheckInvitation(CheckInvitationDelegate d, ShowMessageDelegate show, bool tflagshowalert)
        {
            GetSharingUserId(userId => UDTServiceClient.getSharedInstance().pullInvite(userId, (result, parameters, statusCode) => CurrentDispatcher.BeginInvoke(() =>
            {
                var invites = parameters != null && parameters.TryGetValue("invites", out var v) ? v as JArray : null;
                var urls = invites?.Select(i => i.Type == JTokenType.Object ? (string)i["url"] : (string)i).Where(u => !string.IsNullOrEmpty(u)).ToList();
                if (urls?.Count > 0) d(urls);
                else if (tflagshowalert) show?.Invoke(result ? "招待はありません。" : "招待を確認できませんでした。");
            })));
        }

        public void StartSharing(Dictionary<string, object> info, StartSharingDelegate start, StopSharingDelegate stop)
        {
            var sharing = UDTSharingTalkOperator.getSharedInstance();
            sharing.joinTalk(info, result => CurrentDispatcher.BeginInvoke(() =>
            {
                if (result)
                {
                    _sharing = sharing;
                    sharing.startSharing(null, Dispatch, () => CurrentDispatcher.BeginInvoke(() => stop?.Invoke()));
                    SendConnecting();
                }
                start?.Invoke(result);
            }));
        }

        private void Push(Dictionary<string, object> command)
        {
            var talk = _sharing.getSharingTalkInfoDictionary();
            if (talk == null) return;
            string userId = _sharing.getUserId(), talkId = (string)talk["talkId"], utteranceId = Str(command, "utteranceIdentifier");
            var meta = command.Where(p => !(p.Value is byte[])).ToDictionary(p => p.Key, p => p.Value);
            meta["rid"] = userId;
            var json = JsonConvert.SerializeObject(meta);
            var client = UDTServiceClient.getSharedInstance();
            if (utteranceId == null) client.pushTalkOptionAsync(userId, talkId, Str(command, "toUniqueIdentifier") ?? "", json, null);
            else if (Str(command, "phase") == "removed") client.pushDeleteMessage(userId, talkId, json, utteranceId, null);
            else client.pushEditMessage(userId, talkId, (string)talk["entryKey"], Str(command, "text") ?? "", command.TryGetValue("image", out var image) ? image as byte[] : null, json, utteranceId, null);
        }
        #endregion

        public bool ConnectWithName(string IPAddress, int Port, string name)
        {
            _connectionTitle = name;
            if (!Connect(IPAddress, Port)) return false;
            BeginReceive(); // SendData drops data until the receive loop runs
            SendConnecting();
            return true;
        }

        public new void Close()
        {
            _sharing?.stopSharing();
            _sharing = null;
            base.Close();
        }

        public DateTime getCurrentDateTime() => (_sharing != null ? UDTServiceClient.getSharedInstance().getServerDateTime() : null) ?? DateTime.Now;

        public bool IsLocked(string utteranceIdentifier) => _locks.ContainsKey(utteranceIdentifier ?? "");

        public bool IsMessage(string uniqueIdentifier) => _connectionInfo.ContainsKey(uniqueIdentifier ?? "");

        #region sending
        public void SendConnecting() => Send(Announce("connecting"));

        public void SendConnected() => Send(Announce("connected"));

        public void SendUtterance(string phase, DateTime dateTime, string text, string sendingUniqueIdentifier, string currentUniqueIdentifier, string utteranceIdentifier)
            => SendUtterance_ExtendCommand(phase, dateTime, text, sendingUniqueIdentifier, currentUniqueIdentifier, utteranceIdentifier, null);

        public void SendUtterance_ExtendCommand(string phase, DateTime dateTime, string text, string sendingUniqueIdentifier, string currentUniqueIdentifier, string utteranceIdentifier, Dictionary<string, object> extendCommand)
        {
            var command = Command(phase, currentUniqueIdentifier, sendingUniqueIdentifier, dateTime);
            command["text"] = text;
            command["utteranceIdentifier"] = utteranceIdentifier;
            command["playbackData"] = PlaybackMode;
            if (extendCommand != null) foreach (var pair in extendCommand) command[pair.Key] = pair.Value;
            Send(command);
        }

        public void SendTextMessage(string message) => SendTextMessage(message, null);

        public void SendTextMessage(string message, string toUniqueIdentifier)
        {
            var command = Command("message", null, null, DateTime.Now);
            command["message"] = message;
            if (toUniqueIdentifier != null) command["toUniqueIdentifier"] = toUniqueIdentifier;
            Send(command);
        }

        public void SendRawCommand(Dictionary<string, object> command) => Send(command);

        public void SendHandwritedUtterance(byte[] image, string currentUniqueIdentifier, string sendingUniqueIdentifier, string utteranceIdentifier, int height, int width)
        {
            var command = Command("image", currentUniqueIdentifier, sendingUniqueIdentifier, DateTime.Now);
            command["archiverVersion"] = 2;
            command["utteranceIdentifier"] = utteranceIdentifier;
            command["lineHeight"] = height;
            command["width"] = width;
            command["type"] = 1;
            command["image"] = image;
            Send(command);
        }

        public void LockUtterance(string utteranceIdentifier, string sendingUniqueIdentifier) => RequestLock(true, utteranceIdentifier, sendingUniqueIdentifier);

        public void UnlockUtterance(string utteranceIdentifier) => RequestLock(false, utteranceIdentifier, null);

        public void UnlockUtterance(string utteranceIdentifier, string sendingUniqueIdentifier) => RequestLock(false, utteranceIdentifier, sendingUniqueIdentifier);

        /// <summary>A request to the room's host, answered with "locked"/"unlocked" (or by the sharing service).</summary>
        private void RequestLock(bool lockIt, string utteranceIdentifier, string sendingUniqueIdentifier)
        {
            var sendingId = string.IsNullOrEmpty(sendingUniqueIdentifier) ? uniqueIdentifier : sendingUniqueIdentifier;
            var token = Guid.NewGuid().ToString();
            if (_sharing == null)
            {
                SendData(CommandArchiver.archiveCommand(new Dictionary<string, object> { { "uniqueIdentifier", uniqueIdentifier }, { "sendingUniqueIdentifier", sendingId },
                    { "command", lockIt ? "lock" : "unlock" }, { "utteranceIdentifier", utteranceIdentifier }, { "token", token }, { "playbackMode", PlaybackMode } }));
                return;
            }
            UDTSharingTalkOperator.LockUtteranceDelegate done = result => Locked(lockIt, sendingId, utteranceIdentifier, result, PlaybackMode ? "TRUE" : "FALSE");
            if (lockIt) _sharing.LockUtterance(utteranceIdentifier, token, done); else _sharing.UnlockUtterance(utteranceIdentifier, token, done);
        }

        private Dictionary<string, object> Announce(string phase)
        {
            var command = Command(phase, null, null, DateTime.Now);
            command["name"] = Name ?? "";
            if (appName != "") command["appName"] = appName;
            command["balloon_color_r"] = string.Format("{0:f2}", balloonColor.R / 256f);
            command["balloon_color_g"] = string.Format("{0:f2}", balloonColor.G / 256f);
            command["balloon_color_b"] = string.Format("{0:f2}", balloonColor.B / 256f);
            if (_connectionTitle != null) command["connectionTitle"] = _connectionTitle;
            return command;
        }

        private Dictionary<string, object> Command(string phase, string currentUniqueIdentifier, string sendingUniqueIdentifier, DateTime dateTime) => new Dictionary<string, object>
        {
            { "uniqueIdentifier", string.IsNullOrEmpty(currentUniqueIdentifier) ? uniqueIdentifier : currentUniqueIdentifier },
            { "sendingUniqueIdentifier", string.IsNullOrEmpty(sendingUniqueIdentifier) ? uniqueIdentifier : sendingUniqueIdentifier },
            { "phase", phase },
            { "timestamp", (dateTime.ToUniversalTime() - Epoch).TotalSeconds },
        };

        /// <summary>Sends to the room and keeps the own command like a received one (no delegates raised).</summary>
        private void Send(Dictionary<string, object> command)
        {
            if (_sharing == null) SendData(CommandArchiver.archiveCommand(command)); else Push(command);
            if (command.ContainsKey("phase")) Keep(command);
        }
        #endregion

        #region receiving
        private void Dispatch(Dictionary<string, object> command) => CurrentDispatcher.BeginInvoke(() => Receive(command));

        private void Receive(Dictionary<string, object> command)
        {
            var phase = Str(command, "phase");
            if (phase == null) return; // requests to the host (lock, unlock, …) carry no phase
            if (phase == "connecting") SendConnected();
            var removed = Keep(command);
            if (phase == "locked" || phase == "unlocked")
            {
                var result = command.TryGetValue("result", out var r) && (r is bool b ? b : r?.ToString() == "1");
                var playback = command.TryGetValue("playbackMode", out var p) && p is bool pb && pb;
                Locked(phase == "locked", Str(command, "sendingUniqueIdentifier") ?? Str(command, "uniqueIdentifier"), Str(command, "utteranceIdentifier") ?? "", result, playback ? null : "FALSE");
            }
            if (removed != null) UtteranceRemoved?.Invoke(this, removed);
            UtteranceMessage?.Invoke(this, command);
        }

        /// <summary>Records a lock; raises UtteranceLocked/Unlocked unless playback is null (callers handle playback replies).</summary>
        private void Locked(bool locked, string uid, string utteranceIdentifier, bool result, string playback)
        {
            if (result && locked) _locks[utteranceIdentifier] = uid;
            else if (result) _locks.Remove(utteranceIdentifier);
            if (playback == null) return;
            if (locked) UtteranceLocked?.Invoke(this, uid, utteranceIdentifier, result, playback);
            else UtteranceUnlocked?.Invoke(this, uid, utteranceIdentifier, result);
        }

        /// <summary>Keeps participants and utterance containers; returns the container a "removed" took out.</summary>
        private UtteranceContainer Keep(Dictionary<string, object> command)
        {
            var phase = Str(command, "phase");
            var uid = Str(command, "uniqueIdentifier") ?? "";
            var host = HostInfoList.FirstOrDefault(h => Str(h.Command, "uniqueIdentifier") == uid);
            if (phase == "connecting" || phase == "connected")
            {
                _connectionInfo[uid] = command;
                if (host == null) HostInfoList.Add(host = new HostInfo());
                host.Command = command;
                host.Name = Str(command, "name");
            }
            else if (phase == "disconnected")
            {
                _connectionInfo.Remove(uid);
                if (host != null) HostInfoList.Remove(host);
            }

            var utteranceId = Str(command, "utteranceIdentifier");
            if (utteranceId == null) return null;
            UtteranceContainerDictionary.TryGetValue(utteranceId, out var container);
            if (phase == "removed")
            {
                if (container == null) return null;
                UtteranceContainerDictionary.Remove(utteranceId);
                UtteranceContainerList.Remove(container);
                UtteranceIdentifierList.Remove(utteranceId);
                return container;
            }
            if (container != null)
            {
                if (phase == "segmented") container.Add(command);
                else if (phase == "created" || phase == "updated" || phase == "finalized" || phase == "modified" || phase == "direct" || phase == "image") container.Update(command);
                return null;
            }
            if (phase != "segmented" && phase != "direct" && phase != "image") return null;
            _connectionInfo.TryGetValue(uid, out var info);
            container = new UtteranceContainer { uniqueIdentifier = uid, Name = Str(info, "name"), number = numberTag + (UtteranceContainerList.Count + 1), timestamp = DateTime.Now };
            container.Add(command);
            UtteranceContainerDictionary[utteranceId] = container;
            UtteranceContainerList.Add(container);
            UtteranceIdentifierList.Add(utteranceId);
            if (phase == "image" && ImageCachePath != null && command.TryGetValue("image", out var png) && png is byte[] bytes)
            {
                try { File.WriteAllBytes(Path.Combine(ImageCachePath, Path.GetFileName(utteranceId + ".png")), bytes); } catch (Exception) { }
            }
            return null;
        }

        private static string Str(Dictionary<string, object> command, string key) => command != null && command.TryGetValue(key, out var value) ? value as string : null;
        #endregion
    }
}
