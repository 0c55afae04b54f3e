using AxVINPUT6CTRLLib;
using Xunit;

namespace Machan.Tests
{
    public class RecognizerControlTests
    {
        [Fact]
        public void WrapperRaisesResultAcceptedForHeardText()
        {
            using (var ax = new AxVInput6Ctrl())
            {
                string got = null;
                ax.ResultAccepted += (s, e) => got = e.strWritten + "/" + e.strSpoken;
                ax.StartEngine("", "", "");
                ax.AddRuleWord("字幕", "じまく");
                VInput6Ctrl.StandIn.Hear("じまく");
                ax.Terminate();
                Assert.Equal("字幕/じまく", got);
            }
        }
    }
}
