/*
 * Turns microphone speech into INPUT/VOICETEXT requests sent to the main window through
 * CommandRequest, using two speech recognition contexts on one shared audio input. One context
 * uses free dictation, and the other uses a word list rebuilt by VoiceGrammerUpdate.
 * SetRecognizerMode keeps exactly one of the two grammars active. Machan_Audio_Start must run
 * first: until it does, the grammar fields are null, so VoiceGrammerUpdate does nothing and
 * SetRecognizerMode cannot run. Every recognition event from either context goes through
 * SpeechRecognized, which tags one utterance's hypotheses and its final or failed result with a
 * shared message id.
 */
using System;
using System.Web;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using TelvaNia;

using System.Windows.Forms;

namespace Minovel
{
    public class Machan_Input_Audio_Win : IDisposable
    {

        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        /// <summary>
        /// Message id of the utterance in progress; empty means the next event starts a new
        /// utterance.
        /// </summary>
        string SendIdentity = "";

        /// <summary>
        /// Context whose grammar holds the word-list rule built by VoiceGrammerUpdate.
        /// </summary>
        SpeechLib.SpInProcRecoContext RecognizerRule;
        /// <summary>
        /// Context that carries the free dictation grammar.
        /// </summary>
        SpeechLib.SpInProcRecoContext RecognizerDictation;
        SpeechLib.ISpeechRecoGrammar RecognizerGrammarRule;
        SpeechLib.ISpeechRecoGrammar RecognizerGrammarDictation;
        /// <summary>
        /// The "TopLevelRule" rule as last added, kept so word transitions can be appended to its
        /// initial state.
        /// </summary>
        SpeechLib.ISpeechGrammarRule RecognizerGrammarRuleGrammarRule;

        private bool disposed = false;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its body only once, under a lock on this instance, and only drops the recognizer
        /// references when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (this.disposed)
                {
                    return;
                }

                this.disposed = true;

                if (disposing)
                {
                    this.RecognizerRule = null;
                    this.RecognizerDictation = null;
                    this.RecognizerGrammarRule = null;
                    this.RecognizerGrammarDictation = null;
                    this.RecognizerGrammarRuleGrammarRule = null;
                }
            }
        }

        /// <summary>
        /// True activates dictation and deactivates "TopLevelRule"; false does the reverse, so the
        /// two contexts never both produce results.
        /// </summary>
        public void SetRecognizerMode(bool Direct)
        {
            if (Direct)
            {
                RecognizerGrammarDictation.DictationSetState(SpeechLib.SpeechRuleState.SGDSActive);
                RecognizerGrammarRule.CmdSetRuleState("TopLevelRule", SpeechLib.SpeechRuleState.SGDSInactive);
            }
            else
            {
                RecognizerGrammarDictation.DictationSetState(SpeechLib.SpeechRuleState.SGDSInactive);
                RecognizerGrammarRule.CmdSetRuleState("TopLevelRule", SpeechLib.SpeechRuleState.SGDSActive);
            }
        }

        /// <summary>
        /// GramText becomes the rule's alternatives: with TextRecoMode each line is one phrase,
        /// otherwise the text is split into word segments. Failures are logged and reported to the
        /// user as a POPUP request.
        /// </summary>
        public void VoiceGrammerUpdate(string GramText, bool TextRecoMode,bool DirectMode)
        {
            int TransitionCount = 0;
            try
            {
                if (this.RecognizerGrammarRule != null)
                {
                    string[] _Splited;
                    if (!TextRecoMode)
                    {
                        var Segmenter = new TinySegmenterDotNet.TinySegmenter();
                        _Splited = Segmenter.Segment(GramText.ToString());
                    }
                    else
                    {
                        // For example, "yes\r\nno\r\n" gives ["yes", "no", ""]; the trailing empty
                        // entry is skipped below, leaving two alternatives.
                        _Splited = GramText.Replace("\r\n", "\n").Split('\n');
                    }
                    // Clears the previous rule set, so in DirectMode the word rule is left empty
                    // and only dictation is switched on.
                    this.RecognizerGrammarRule.Reset(0);
                    if (!DirectMode)
                    {
                        this.RecognizerGrammarRuleGrammarRule = this.RecognizerGrammarRule.Rules.Add("TopLevelRule", SpeechLib.SpeechRuleAttributes.SRATopLevel | SpeechLib.SpeechRuleAttributes.SRADefaultToActive | SpeechLib.SpeechRuleAttributes.SRADynamic, 0);
                        TransitionCount = TransitionCount + 1;

                        foreach (string _Word in _Splited)
                        {
                            try
                            {
                                if (_Word != "")
                                {
                                    // A null destination state makes each word a one-step path
                                    // from the start to the end of the rule, so any single listed
                                    // word matches.
                                    this.RecognizerGrammarRuleGrammarRule.InitialState.AddWordTransition(null, _Word, " ", SpeechLib.SpeechGrammarWordType.SGLexicalNoSpecialChars, "", 0, "", 1.0F);
                                }
                            }
                            catch
                            { }
                            Thread.Sleep(1);
                        }
                        // The new words take effect only after this commit.
                        this.RecognizerGrammarRule.Rules.Commit();
                    }
                    SetRecognizerMode(DirectMode);
                }
            }
            catch (Exception EX)
            {
                // Any failure, including one from the commit or the mode switch, ends here;
                // ChainNG "YES" goes with the popup request.
                MainWindow.cls_Function.LogRecoder("VoiceGrammerUpdate", "DEBUG", "処理エラー:" + EX.Message, EX.StackTrace, EX);
                TelvaNia.JsonConverter _ResponseJSON = new TelvaNia.JsonConverter();
                _ResponseJSON.Item["Method"] = "POPUP";
                _ResponseJSON.Item["MsgTxt"] = "認識リストの更新ができませんでした。やり直してください。";
                _ResponseJSON.Item["ChainNG"] = "YES";

                MainWindow.CommandRequest(_ResponseJSON, 1);
            }
        }

        /// <summary>
        /// Creates the two recognition contexts on the microphone, their grammars and the result handlers, and starts free
        /// dictation; the word rule is built and switched to by VoiceGrammerUpdate. A second start before a stop does nothing.
        /// </summary>
        public void Machan_Audio_Start()
        {
            if (this.RecognizerGrammarDictation != null) return;
            this.RecognizerRule = new SpeechLib.SpInProcRecoContext();
            this.RecognizerDictation = new SpeechLib.SpInProcRecoContext();
            try
            {
                // Mono has no COM: there the token category's creation can abort the runtime (ole32 missing) instead of throwing.
                if (Environment.OSVersion.Platform == PlatformID.Unix) throw new PlatformNotSupportedException("COM");
                var mic = CreateMicrofon();
                this.RecognizerRule.Recognizer.AudioInput = mic;
                this.RecognizerDictation.Recognizer.AudioInput = mic;
            }
            catch (Exception EX)
            {
                // Without the COM token category the recognizer keeps its own input.
                MainWindow.cls_Function.LogRecoder("Machan_Audio_Start", "WARN", "マイク設定に失敗:" + EX.Message, EX.StackTrace, EX);
            }
            this.RecognizerRule.Hypothesis += new SpeechLib._ISpeechRecoContextEvents_HypothesisEventHandler(RuleHypothesis);
            this.RecognizerRule.Recognition += new SpeechLib._ISpeechRecoContextEvents_RecognitionEventHandler(RuleRecognition);
            this.RecognizerRule.FalseRecognition += new SpeechLib._ISpeechRecoContextEvents_FalseRecognitionEventHandler(RuleFalseRecognition);
            this.RecognizerDictation.Hypothesis += new SpeechLib._ISpeechRecoContextEvents_HypothesisEventHandler(DirectHypothesis);
            this.RecognizerDictation.Recognition += new SpeechLib._ISpeechRecoContextEvents_RecognitionEventHandler(DirectRecognition);
            this.RecognizerDictation.FalseRecognition += new SpeechLib._ISpeechRecoContextEvents_FalseRecognitionEventHandler(DirectFalseRecognition);
            // Grammar ids 0 and 1 give the two grammars distinct ids.
            this.RecognizerGrammarRule = this.RecognizerRule.CreateGrammar(0);
            this.RecognizerGrammarDictation = this.RecognizerDictation.CreateGrammar(1);
            // An empty topic name loads the default dictation topic.
            this.RecognizerGrammarDictation.DictationLoad("", SpeechLib.SpeechLoadOption.SLOStatic);
            this.RecognizerGrammarDictation.DictationSetState(SpeechLib.SpeechRuleState.SGDSActive);
        }

        /// <summary>
        /// Deactivates both grammars before dropping them. RecognizerGrammarDictation becomes null
        /// here, which is what lets a later Machan_Audio_Start rebuild everything.
        /// </summary>
        public void Machan_Audio_Stop()
        {
            if (this.RecognizerGrammarRule != null)
            {
                this.RecognizerGrammarRule.CmdSetRuleState("TopLevelRule", SpeechLib.SpeechRuleState.SGDSInactive);
                this.RecognizerRule = null;
                this.RecognizerGrammarRule = null;
            }
            if (this.RecognizerGrammarDictation != null)
            {
                this.RecognizerGrammarDictation.DictationSetState(SpeechLib.SpeechRuleState.SGDSInactive);
                this.RecognizerGrammarDictation.DictationUnload();
                this.RecognizerGrammarDictation = null;
            }
        }

        /// <summary>
        /// Creates a token category and a token by COM class id, points the category at the
        /// registry AudioInput key, and gives the token that category's Default id; the result is
        /// the input assigned to both contexts.
        /// </summary>
        private SpeechLib.SpObjectToken CreateMicrofon()
        {
            var audioInCategory = (SpeechLib.SpObjectTokenCategory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("A910187F-0C7A-45AC-92CC-59EDAFB77B53")));
            audioInCategory.SetId(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Speech\AudioInput", true);
            var audioInToken = (SpeechLib.SpObjectToken)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("EF411752-3736-4CB4-9C8C-8EF4CCB58EFE")));
            audioInToken.SetId(audioInCategory.Default, @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Speech\AudioInput", true);
            return audioInToken;
        }

        /// <summary>
        /// The three Direct handlers report dictation-context events with DirectMode true; the Rule
        /// handlers below do the same with false. GetText(0, -1, true) takes the whole phrase with
        /// replacements applied.
        /// </summary>
        private void DirectHypothesis(int streamNumber, object streamPosition, SpeechLib.ISpeechRecoResult result)
        {
            string _ResultText = result.PhraseInfo.GetText(0, -1, true);
            SpeechRecognized(_ResultText, "PRE", true);
        }
        private void DirectRecognition(int streamNumber, object streamPosition, SpeechLib.SpeechRecognitionType srt, SpeechLib.ISpeechRecoResult isrr)
        {
            string _ResultText = isrr.PhraseInfo.GetText(0,-1,true);
            SpeechRecognized(_ResultText, "POST", true);
        }
        private void DirectFalseRecognition(int streamNumber, object streamPosition, SpeechLib.ISpeechRecoResult isrr)
        {
            string _ResultText = isrr.PhraseInfo.GetText(0, -1, true);
            SpeechRecognized(_ResultText, "MISS", true);
        }

        private void RuleHypothesis(int streamNumber, object streamPosition, SpeechLib.ISpeechRecoResult result)
        {
            string _ResultText = result.PhraseInfo.GetText(0, -1, true);
            SpeechRecognized(_ResultText, "PRE", false);
        }

        private void RuleRecognition(int streamNumber, object streamPosition, SpeechLib.SpeechRecognitionType srt, SpeechLib.ISpeechRecoResult isrr)
        {
            string _ResultText = isrr.PhraseInfo.GetText(0, -1, true);
            SpeechRecognized(_ResultText, "POST", false);
        }
        private void RuleFalseRecognition(int streamNumber, object streamPosition, SpeechLib.ISpeechRecoResult isrr)
        {
            string _ResultText = isrr.PhraseInfo.GetText(0, -1, true);
            SpeechRecognized(_ResultText, "MISS", false);
        }

        /// <summary>
        /// Hypothesis events become "PRE", final results "POST" and rejected ones "MISS". Example:
        /// PRE, PRE, POST all carry the same new id X, and the next PRE gets a new id Y. The id
        /// field is shared by both contexts.
        /// </summary>
        private void SpeechRecognized(string ResultText,string Status,bool DirectMode)
        {
            if (SendIdentity == "")
            {
                SendIdentity = Guid.NewGuid().ToString();
            }

            TelvaNia.JsonConverter _Request = new TelvaNia.JsonConverter();
            _Request.Item["Method"] = "INPUT";
            _Request.Item["Mode"] = "VOICETEXT";
            _Request.Item["Action"] = Status;
            _Request.Item["ComStat"] = (DirectMode) ? "DIRECT" : "WORD";
            _Request.Item["AuthorID"] = MainWindow.MyUserID;
            _Request.Item["SenderID"] = MainWindow.MyUserID;
            _Request.Item["MsgID"] = SendIdentity;
            _Request.Item["MsgTxt"] = ResultText;
            _Request.Item["CR"] = "RETURN";

            // The second argument is 2 here, while the error popup in VoiceGrammerUpdate passes 1.
            MainWindow.CommandRequest(_Request, 2);

            // Only a final or failed result ends the utterance, so hypotheses before it keep the
            // same MsgID.
            if (Status == "POST" || Status == "MISS")
            {
                SendIdentity = "";
            }
        }
    }
}
