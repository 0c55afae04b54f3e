// Stand-in for SpeechLib (Interop.SpeechLib), the SAPI 5.4 speech engine: a plain host. SpVoice "speaks" by appending
// the text (XML tags dropped) to the file named by SPEECHLIB_SPOKEN, else to stderr. Recognition contexts "hear" text fed
// by SpInProcRecoContext.Hear(text), or line by line from the file or pipe named by SPEECHLIB_FEED once a grammar is
// first activated: active dictation recognises any text; an active command rule recognises only its committed words,
// anything else is a FalseRecognition. Interfaces of the interop assembly are plain classes here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace SpeechLib
{
    public enum SpeechVoicePriority { SVPNormal, SVPAlert, SVPOver }
    [Flags] public enum SpeechVoiceSpeakFlags { SVSFDefault = 0, SVSFlagsAsync = 1, SVSFPurgeBeforeSpeak = 2, SVSFIsFilename = 4, SVSFIsXML = 8, SVSFIsNotXML = 16 }
    public enum SpeechRuleState { SGDSInactive = 0, SGDSActive = 1 }
    [Flags] public enum SpeechRuleAttributes { SRATopLevel = 1, SRADefaultToActive = 2, SRAExport = 4, SRAImport = 8, SRAInterpreter = 16, SRADynamic = 32 }
    public enum SpeechGrammarWordType { SGDisplay, SGLexical, SGPronounciation, SGLexicalNoSpecialChars }
    public enum SpeechRecognitionType { SRTStandard = 0, SRTAutopause = 1, SRTEmulated = 2 }
    public enum SpeechLoadOption { SLOStatic = 0, SLODynamic = 1 }

    public class SpObjectToken
    {
        readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        public SpObjectToken() { }
        internal SpObjectToken(string name) => attributes["Name"] = name;
        public string Id { get; private set; }
        public string GetAttribute(string AttributeName) => attributes.TryGetValue(AttributeName, out var v) ? v : "";
        public void SetId(string Id, string CategoryID = "", bool CreateIfNotExist = false) => this.Id = Id;
    }
    public class SpObjectTokenCategory
    {
        public string Id { get; private set; }
        public string Default => Id;
        public void SetId(string Id, bool CreateIfNotExist = false) => this.Id = Id;
    }
    public class ISpeechObjectTokens : List<SpObjectToken> { }

    public class SpVoice
    {
        static readonly object writing = new object();
        bool paused;
        public SpVoice() => Voice = GetVoices()[0];
        public SpObjectToken Voice { get; set; }
        public int Rate { get; set; }
        public SpeechVoicePriority Priority { get; set; }
        public ISpeechObjectTokens GetVoices(string RequiredAttributes = "", string OptionalAttributes = "") => new ISpeechObjectTokens { new SpObjectToken("Stand-in Voice") };
        public int Speak(string Text, SpeechVoiceSpeakFlags Flags = SpeechVoiceSpeakFlags.SVSFDefault)
        {
            if (paused) return 0;
            if ((Flags & SpeechVoiceSpeakFlags.SVSFIsXML) != 0) Text = Regex.Replace(Text, "<[^>]*>", "");
            var file = Environment.GetEnvironmentVariable("SPEECHLIB_SPOKEN");
            lock (writing) if (string.IsNullOrEmpty(file)) Console.Error.WriteLine(Text); else File.AppendAllText(file, Text + Environment.NewLine);
            return 1;
        }
        // Speech is done as soon as it is written.
        public bool WaitUntilDone(int msTimeout) => true;
        public void Pause() => paused = true;
    }

    public delegate void _ISpeechRecoContextEvents_HypothesisEventHandler(int StreamNumber, object StreamPosition, ISpeechRecoResult Result);
    public delegate void _ISpeechRecoContextEvents_RecognitionEventHandler(int StreamNumber, object StreamPosition, SpeechRecognitionType RecognitionType, ISpeechRecoResult Result);
    public delegate void _ISpeechRecoContextEvents_FalseRecognitionEventHandler(int StreamNumber, object StreamPosition, ISpeechRecoResult Result);

    public class ISpeechPhraseInfo
    {
        readonly string text;
        internal ISpeechPhraseInfo(string text) => this.text = text;
        public string GetText(int StartElement = 0, int Elements = -1, bool UseReplacements = true) => text;
    }
    public class ISpeechRecoResult
    {
        internal ISpeechRecoResult(string text) => PhraseInfo = new ISpeechPhraseInfo(text);
        public ISpeechPhraseInfo PhraseInfo { get; }
    }
    public class ISpeechRecognizer { public SpObjectToken AudioInput { get; set; } }

    public class SpInProcRecoContext
    {
        static readonly List<SpInProcRecoContext> all = new List<SpInProcRecoContext>();
        static bool feeding;
        readonly List<ISpeechRecoGrammar> grammars = new List<ISpeechRecoGrammar>();
        readonly SynchronizationContext thread = SynchronizationContext.Current;
        int stream;

        public SpInProcRecoContext() { lock (all) all.Add(this); }
        public event _ISpeechRecoContextEvents_HypothesisEventHandler Hypothesis;
        public event _ISpeechRecoContextEvents_RecognitionEventHandler Recognition;
        public event _ISpeechRecoContextEvents_FalseRecognitionEventHandler FalseRecognition;
        public ISpeechRecognizer Recognizer { get; } = new ISpeechRecognizer();
        public ISpeechRecoGrammar CreateGrammar(object GrammarId = null) { var g = new ISpeechRecoGrammar(); lock (grammars) grammars.Add(g); return g; }

        public static void Hear(string text)
        {
            SpInProcRecoContext[] now;
            lock (all) now = all.ToArray();
            foreach (var c in now) if (c.thread != null) c.thread.Post(_ => c.Recognise(text), null); else c.Recognise(text);
        }

        void Recognise(string text)
        {
            ISpeechRecoGrammar[] gs;
            lock (grammars) gs = grammars.ToArray();
            bool dictation = gs.Any(g => g.dictation), command = gs.Any(g => g.ActiveWords().Any());
            if (!dictation && !command) return;
            var result = new ISpeechRecoResult(text);
            stream++;
            Hypothesis?.Invoke(stream, 0m, result);
            if (dictation || gs.Any(g => g.ActiveWords().Contains(text))) Recognition?.Invoke(stream, 0m, SpeechRecognitionType.SRTStandard, result);
            else FalseRecognition?.Invoke(stream, 0m, result);
        }

        internal static void StartFeed()
        {
            var feed = Environment.GetEnvironmentVariable("SPEECHLIB_FEED");
            lock (all) { if (feeding || string.IsNullOrEmpty(feed)) return; feeding = true; }
            new Thread(() => { foreach (var line in File.ReadLines(feed)) Hear(line); }) { IsBackground = true }.Start();
        }
    }

    public class ISpeechRecoGrammar
    {
        internal bool dictation;
        readonly Dictionary<string, bool> ruleActive = new Dictionary<string, bool>();
        Dictionary<string, string[]> committed = new Dictionary<string, string[]>();
        internal ISpeechRecoGrammar() => Rules = new ISpeechGrammarRules(this);
        public ISpeechGrammarRules Rules { get; private set; }

        public void DictationLoad(string TopicName = "", SpeechLoadOption LoadOption = SpeechLoadOption.SLOStatic) { }
        public void DictationUnload() => dictation = false;
        public void DictationSetState(SpeechRuleState State) { dictation = State != SpeechRuleState.SGDSInactive; if (dictation) SpInProcRecoContext.StartFeed(); }
        public void CmdSetRuleState(string Name, SpeechRuleState State)
        {
            bool active = State != SpeechRuleState.SGDSInactive;
            lock (ruleActive) ruleActive[Name] = active;
            if (active) SpInProcRecoContext.StartFeed();
        }
        public void Reset(int NewLanguage = 0) { Rules = new ISpeechGrammarRules(this); Commit(); }
        internal void Commit() { var c = Rules.rules.ToDictionary(r => r.Name, r => r.words.ToArray()); lock (ruleActive) committed = c; }
        internal IEnumerable<string> ActiveWords()
        {
            lock (ruleActive) return committed.Where(r => ruleActive.TryGetValue(r.Key, out var a) && a).SelectMany(r => r.Value).ToList();
        }
    }
    public class ISpeechGrammarRules
    {
        readonly ISpeechRecoGrammar grammar;
        internal readonly List<ISpeechGrammarRule> rules = new List<ISpeechGrammarRule>();
        internal ISpeechGrammarRules(ISpeechRecoGrammar g) => grammar = g;
        public ISpeechGrammarRule Add(string RuleName, SpeechRuleAttributes Attributes, int RuleId = 0) { var r = new ISpeechGrammarRule(RuleName); rules.Add(r); return r; }
        // New words are heard only once committed.
        public void Commit() => grammar.Commit();
    }
    public class ISpeechGrammarRule
    {
        internal readonly List<string> words = new List<string>();
        internal ISpeechGrammarRule(string name) { Name = name; InitialState = new ISpeechGrammarRuleState(this); }
        public string Name { get; }
        public ISpeechGrammarRuleState InitialState { get; }
    }
    public class ISpeechGrammarRuleState
    {
        readonly ISpeechGrammarRule rule;
        internal ISpeechGrammarRuleState(ISpeechGrammarRule r) => rule = r;
        public void AddWordTransition(ISpeechGrammarRuleState DestState, string Words, string Separators = " ", SpeechGrammarWordType Type = SpeechGrammarWordType.SGLexical,
            string PropertyName = "", int PropertyId = 0, object PropertyValue = null, float Weight = 1f) => rule.words.Add(Words);
    }
}
