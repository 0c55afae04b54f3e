extern alias ZalmeTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Minovel;
using TelvaNia;
using Xunit;
using Filter = ZalmeTia::DalnoRo.ControlMain;

namespace Machan.Tests
{
    // A plug-in against the real main program: its API turned on from the menu, the plug-in's window on the same UI thread.
    public class PluginOnMainProgramTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        public PluginOnMainProgramTests(MainProgramFixture f) { app = f; }

        [Fact]
        public void FilterPlugInRewritesACaptionFinishedInTheMainProgramAndSendsItBackThroughTheApi()
        {
            var Main = app.Main;
            var got = new List<string>();
            MachanFunction.LogData_Attach rec = (s, e) => { lock (got) got.Add(string.Join(" ", e.Message)); };
            Main.cls_Function.OnTranceAttach += rec;
            app.OnUi(() => { Main.mnu_ExamInput.PerformClick(); return 0; });
            var f = app.OnUi(() =>
            {
                var w = new Filter();
                ((System.Data.DataTable)typeof(Filter).GetField("RuleDataSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).Rows.Add(true, "品詞ごと", "名詞", "置き換え", "猫", "犬", "毎回");
                w.Show();
                ((System.Windows.Forms.Button)typeof(Filter).GetField("ConnectBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).PerformClick();
                return w;
            });
            try
            {
                Assert.True(SpinWait.SpinUntil(() => (string)typeof(Filter).GetField("MyUserID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) == Main.MyUserID, 10000), "no REGIST/CONNECT");
                var fin = new JsonConverter();
                foreach (var kv in new[] { ("Method", "INPUT"), ("Mode", "DATA"), ("Action", "FIN"), ("Target", "INPUTWND"), ("SenderID", Main.MyUserID), ("AuthorID", Main.MyUserID), ("MsgID", "i7-1"), ("MsgTxt", "猫が好き"), ("CR", "RETURN") })
                    fin.Item[kv.Item1] = kv.Item2;
                app.OnUi(() => Main.CommandRequest(fin, 1));
                // The filtered FIN comes back from the plug-in's session into CommandRequest.
                Assert.True(SpinWait.SpinUntil(() => { lock (got) return got.Any(l => l.Contains("\"MsgID\":\"i7-1\",\"MsgTxt\":\"犬が好き\"") && l.Contains("\"DisableAPI\":true")); }, 10000), "the filtered caption did not come back");
            }
            finally
            {
                Main.cls_Function.OnTranceAttach -= rec;
                app.OnUi(() => { Main.mnu_ExamInput.PerformClick(); return 0; });
                SpinWait.SpinUntil(() => f.wSocket.State != WebSocket4Net.WebSocketState.Open, 10000);
                app.OnUi(() => { f.Dispose(); return 0; });
            }
        }
    }
}
