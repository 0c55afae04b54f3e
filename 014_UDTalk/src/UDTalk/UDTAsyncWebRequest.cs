/*
 * Queues JSON POST requests and sends them from one background thread, handing each answer's body
 * and HTTP status to a callback. Callers get the single instance from getSharedInstance and
 * enqueue with AddRequest, which starts the worker on first use. Stop lets the worker send what is
 * still queued and then end, while RunRequest skips the queue. Every request goes through
 * _request, which serializes the parameter dictionary, posts it with one of two HttpClients
 * sharing one handler, and calls the delegate through the dispatcher when isAsync is set or
 * directly otherwise. UDTAsyncWebRequestStatus holds static figures that the worker and _request
 * update.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UDTalk
{
    public class UDTAsyncWebRequestStatus
    {
        public static int httpCycleTime = 0;
        /// <summary>
        /// Milliseconds from sending the last POST until its whole response body was read; _request
        /// writes it for both queued and direct requests.
        /// </summary>
        public static int httpCommTime = 0;
        /// <summary>
        /// Number of requests queued when the worker began its current pass; it is set back to 0 at
        /// the top of each loop pass.
        /// </summary>
        public static int httpQueue = 0;
    }

    class UDTAsyncWebRequest
    {
        private static UDTAsyncWebRequest _instance;

        /// <summary>
        /// One handler is shared by both clients, which are built not to dispose it, so
        /// UDTProxySetting changes the proxy for both at once.
        /// </summary>
        private static readonly HttpClientHandler ch = new HttpClientHandler();
        /// <summary>
        /// This client posts requests with isAsync false, and request_Async posts those with
        /// isAsync true.
        /// </summary>
        private static readonly HttpClient request = new HttpClient(ch, false);
        private static readonly HttpClient request_Async = new HttpClient(ch, false);

        private bool _isStopped;

        /// <summary>
        /// _event wakes the worker when a request is added or Stop is called; _startEvent is set
        /// once the worker has left its loop, and Stop waits on it.
        /// </summary>
        private ManualResetEventSlim _event = new ManualResetEventSlim(false);
        private readonly ManualResetEvent _startEvent = new ManualResetEvent(false);

        private Thread _thread;

        /// <summary>
        /// Pending requests, each a dictionary with the keys isAsync, URLString, parameters and d;
        /// null until Start creates it.
        /// </summary>
        private SynchronizedCollection<Dictionary<string, object>> _requestList;

        public delegate void UDTAsyncWebRequestDelegate(byte[] data, int statusCode);

        /// <summary>
        /// Creates the instance on the first call and returns that same one on later calls.
        /// </summary>
        public static UDTAsyncWebRequest getSharedInstance()
        {
            if (_instance == null)
            {
                _instance = new UDTAsyncWebRequest();
            }

            return _instance;
        }

        public static void UDTProxySetting(String Url, String ID, String Password)
        {
            // The proxy is turned off only when both ID and Password are empty; if just one is
            // empty, a proxy at Url is still used with those credentials.
            if (Object.Equals(ID, "") && Object.Equals(Password, ""))
            {
                ch.UseProxy = false;
            }
            else
            {
                ch.Proxy = new WebProxy(Url);

                ch.Proxy.Credentials = new NetworkCredential(ID, Password);
                ch.UseProxy = true;
            }

        }

        UDTAsyncWebRequest()
        {

        }

        public void Start()
        {
            // While a worker runs this does nothing; otherwise a fresh queue is built, so anything
            // left in an old one is dropped.
            if (_thread != null)
                return;

            _requestList = new SynchronizedCollection<Dictionary<string, object>>();

            _event.Reset();
            _isStopped = false;
            _startEvent.Reset();

            _thread = new Thread(loop);
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void AddRequest(Boolean isAsync, string URLString, Dictionary<string, object> parameters, UDTAsyncWebRequestDelegate d)
        {
            // After Stop, requests are dropped silently until Start runs again, since only Start
            // clears the flag.
            if (_isStopped)
                return;

            Dictionary<string, object> request = new Dictionary<string, object>();

            request.Add("isAsync", isAsync);
            request.Add("URLString", URLString);
            request.Add("parameters", parameters);
            request.Add("d", d);


            // The first AddRequest starts the worker, so calling Start beforehand is optional.
            if (_requestList == null)
            {
                Start();
            }

            _requestList.Add(request);
            // Set after the add, so the worker finds the item in the queue once woken.
            _event.Set();
        }

        public void Stop()
        {
            // Blocks the caller until the worker has sent every request still queued and left its
            // loop.
            if (_thread != null)
            {
                _isStopped = true;
                _event.Set();
                _startEvent.WaitOne();

                // Clearing the thread lets a later Start launch a new worker.
                _thread = null;
            }
            else
            {
                _startEvent.Set();
            }
        }

        /// <summary>
        /// Waits for a signal, then takes requests from the front of the queue one at a time until
        /// it is empty. Once _isStopped is seen it no longer waits but keeps draining, leaving only
        /// when the queue is empty; the finally releases Stop however the loop ends.
        /// </summary>
        void loop()
        {
            try
            {
                while (true)
                {
                    UDTAsyncWebRequestStatus.httpQueue = 0;
                    if (_isStopped)
                    {
                        if (!_requestList.Any())
                            break;
                    }
                    else
                    {
                        _event.Wait();
                        Thread.Sleep(1); //Wait for next frame is received..

                        // Reset comes after the sleep, so adds arriving during the wait or the
                        // sleep are taken in this pass instead of causing another wake-up.
                        _event.Reset();

                        if (_isStopped)
                        {
                            if (!_requestList.Any())
                                break;
                        }
                    }

                    try
                    {
                        UDTAsyncWebRequestStatus.httpQueue = _requestList.Count;
                        while (_requestList.Count != 0)
                        {
                            try
                            {
                                var request = _requestList[0];
                                // The item is removed before sending, so a request that throws is
                                // not retried: the catch below swallows the error and the next
                                // item follows.
                                _requestList.Remove(request);

                                bool isAsync = (bool)request["isAsync"];
                                string URLString = (string)request["URLString"];
                                var parameters = (Dictionary<string, object>)request["parameters"];
                                var d = (UDTAsyncWebRequestDelegate)request["d"];

                                // A write is answered before the next goes out. An async one is answered on the UI
                                // thread, which may be waiting in Stop, so it is not waited for.
                                var sent = _request(isAsync, URLString, parameters, d);
                                if (!isAsync) sent.Wait();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        UDTAsyncWebRequestStatus.httpQueue = _requestList.Count;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                _startEvent.Set();
            }
        }

        public static void RunRequest(Boolean isAsync, string URLString, Dictionary<string, object> parameters, UDTAsyncWebRequestDelegate d)
        {
            // Returns once the request is under way, not when it is answered: the delegate may call back into
            // the thread that waits here (the UI thread), so waiting for the answer could deadlock.
            var task = Task.Run(() => { _request(isAsync, URLString, parameters, d); });
            // The lambda discards the Task from _request, so this wait ends when _request first
            // yields, usually at the POST; errors after that point never surface here.
            task.Wait();
        }

        /// <summary>
        /// Posts the parameters as a UTF-8 JSON body to URLString and reports to d the body
        /// re-encoded as bytes with status 200. Any other status gives null data with that status,
        /// for example null and 404, and a failed send or read gives null and -1.
        /// </summary>
        private async static Task _request(Boolean isAsync, string URLString, Dictionary<string, object> parameters, UDTAsyncWebRequestDelegate d)
        {
            Stopwatch httpCycleTime = new Stopwatch();
            var jsonString = JsonConvert.SerializeObject(parameters);
            var bytes = Encoding.UTF8.GetBytes(jsonString);

            try
            {
                HttpResponseMessage response;

                httpCycleTime?.Reset();
                httpCycleTime?.Start();
                var content = new ByteArrayContent(bytes);

                if (isAsync)
                {
                    response = await request_Async.PostAsync(URLString, content).ConfigureAwait(false);
                }
                else
                {
                    response = await request.PostAsync(URLString, content).ConfigureAwait(false);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                httpCycleTime?.Stop();
                try
                {
                    // The figure covers both the POST and reading the body, since the stopwatch
                    // stops after ReadAsStringAsync.
                    UDTAsyncWebRequestStatus.httpCommTime = (int)httpCycleTime.ElapsedMilliseconds;
                }
                catch { }

                // Only 200 counts as success; a 201 or 204 answer also delivers null data.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var data = Encoding.UTF8.GetBytes(responseString);

                    if (isAsync)
                    {
                        // The callback runs on the dispatcher and this await lasts until it has
                        // run there; response and content are disposed only after the callback
                        // returns.
                        await UDTalk.RoomTalkOperator.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            d.Invoke(data, (int)response.StatusCode);
                            response.Dispose();
                            content.Dispose();
                        }));
                    }
                    else
                    {
                        d.Invoke(data, (int)response.StatusCode);
                        response.Dispose();
                        content.Dispose();
                    }
                }
                else
                {
                    if (isAsync)
                    {
                        await UDTalk.RoomTalkOperator.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            d.Invoke(null, (int)response.StatusCode);
                            response.Dispose();
                            content.Dispose();
                        }));
                    }
                    else
                    {
                        d.Invoke(null, (int)response.StatusCode);
                        response.Dispose();
                        content.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                // Failures report -1, outside the range of HTTP codes, and async callers still get
                // them through the dispatcher, on the same thread as answers.
                if (isAsync)
                {
                    await UDTalk.RoomTalkOperator.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        d.Invoke(null, -1);
                    }));
                    return;
                }
                else
                {
                    d.Invoke(null, -1);
                }
            }
        }

        /// <summary>
        /// Copies a stream to its end into a byte array, 32 KB at a time; an empty stream yields an
        /// empty array.
        /// </summary>
        private static byte[] ReadBinaryData(Stream st)
        {
            int readLength;
            byte[] buffer = new Byte[32768];

            using (MemoryStream ms = new MemoryStream())
            {
                while ((readLength = st.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, readLength);
                }
                return ms.ToArray();
            }


        }
    }
}
