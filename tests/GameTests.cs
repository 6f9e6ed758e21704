/*
 * Xunit tests drive the game through text commands handed to Host.Run ("scan", "wait", "send",
 * "tick", "hit", "see", "pause" and others). They then check the console output, the active scene,
 * objects found by name, static fields and the files in the game directory. Start wipes the game
 * directory and the PlayerPrefs file, resets static fields, registers the scenes, sends Console
 * output and errors into one shared writer, and queues the first scene. Parallel runs are turned
 * off because every test rewrites the same static fields, Console streams and files.
 */
using System;
using System.IO;
using System.Linq;
using EasyAR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelsaBex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, run through the example's scenes and commands with a fresh server stand-in,
/// fresh stamina files and PlayerPrefs; the game has been started before unless a test says otherwise.
/// </summary>
public class GameTests
{
    const string GameDirectory = "/data/data/cn.brilator.palmneuro/files/Game";
    readonly StringWriter output = new StringWriter();
    readonly HostAgent agent = new HostAgent();

    /// <summary>
    /// Everything Debug.Log and Debug.LogError wrote since Start redirected the Console, so
    /// Contains and Matches can look across several log lines at once.
    /// </summary>
    string Output
    {
        get { lock (output) return output.ToString(); }
    }

    /// <summary>
    /// Deleting the whole directory first means no QRList.txt or systemTime.txt survives from an
    /// earlier test; each file exists only when its argument is not null. firstRun false writes
    /// FirstStartGame so the game counts as started before. The scene is only queued by LoadScene,
    /// so "wait 0.1" runs before any assertion.
    /// </summary>
    void Start(string scene, string qrtoken = "", bool firstRun = false, string qrList = null, string systemTime = null)
    {
        if (Directory.Exists(GameDirectory))
        {
            Directory.Delete(GameDirectory, true);
        }
        Directory.CreateDirectory(GameDirectory);
        if (qrList != null)
        {
            File.WriteAllText(Path.Combine(GameDirectory, "QRList.txt"), qrList);
        }
        if (systemTime != null)
        {
            File.WriteAllText(Path.Combine(GameDirectory, "systemTime.txt"), systemTime);
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        // PlayerPrefs in the stubs lives entirely in this JSON file, so deleting it resets every
        // key, and GetString gives "" until something is set again.
        File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
        if (!firstRun)
        {
            PlayerPrefs.SetString("FirstStartGame", "true");
        }
        // These counters are static and outlive a test in the same process, so they are zeroed by
        // hand.
        Initialization.HomeColliderCount = 0;
        Initialization.colliderCount = 0;
        BarCodeScanner.qrtoken = qrtoken;
        SceneLoad.Tokenname = "user1";
        SceneLoad.AppName = "neuro";
        // The scenes are registered again with a freshly started GameServer and this test's own
        // agent, so no server or agent state carries over.
        Scenes.Register(GameServer.Start(), agent);
        TextWriter synchronized = TextWriter.Synchronized(output);
        Console.SetOut(synchronized);
        Console.SetError(synchronized);
        SceneManager.LoadScene(scene);
        Run("wait 0.1");
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>
    /// A missing object or Text component makes this throw, which fails the test rather than
    /// returning null.
    /// </summary>
    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Returns the texts of the object and all its descendants in GetComponentsInChildren order, so
    /// the array checks also fix the order of the lines.
    /// </summary>
    static string[] Shown(string name)
    {
        return GameObject.Find(name).GetComponentsInChildren<Text>().Select(text => text.text).ToArray();
    }

    [Fact]
    public void StartInitialisesEasyARLogsThePlaceholderKeyAndSubscribes()
    {
        Start("Home");
        Assert.Contains("Please enter KEY first!", Output);
        Assert.Contains("<Global Handler> Load target (True): ", Output);
    }

    [Fact]
    public void ScanningALinkKeepsItsTokenOpensThePanelAndLoadsDepartment()
    {
        Start("Home");
        // The token is taken from the token parameter at once. The scene change is only checked
        // after a further wait, because LoadScene takes effect at the next frame.
        Run("scan http://x/a?token=abc123&show=Department");
        Assert.Contains("http://x/a?token=abc123&show=Department", Output);
        Assert.NotNull(GameObject.Find("BarCodePanel"));
        Assert.Equal("abc123", BarCodeScanner.qrtoken);
        Run("wait 0.1");
        Assert.Equal("Department", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("no question mark", "")]
    [InlineData("http://x/a?token=abc123", "")]
    [InlineData("http://x/a?tok=1&show=Department", "")]
    [InlineData("http://x/a?token=abc123&show=Home", "abc123")]
    public void ScannedTextsThatLoadNoScene(string text, string qrtoken)
    {
        Start("Home");
        Run("scan " + text, "wait 0.1");
        Assert.Equal(qrtoken, BarCodeScanner.qrtoken);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("BarCodePanel"));
    }

    [Fact]
    public void ATextWithinTwoAndAHalfSecondsOfAHandledOneIsIgnored()
    {
        Start("Home");
        // Times are game time, the sum of the frames' deltaTime. Two seconds after "hello" was
        // handled, the link is ignored and qrtoken stays "". After 0.6 s more, 2.6 s have passed,
        // beyond 2.5, and the same link is accepted.
        Run("scan hello", "wait 2", "scan http://x/a?token=abc123&show=Home");
        Assert.Equal("", BarCodeScanner.qrtoken);
        Run("wait 0.6", "scan http://x/a?token=abc123&show=Home");
        Assert.Equal("abc123", BarCodeScanner.qrtoken);
    }

    [Fact]
    public void ImageTargetsFoundLostAndUnloadedAreLogged()
    {
        Start("Home");
        // "see" with no name stands for losing the target, so the pattern needs Found and then
        // Lost as consecutive log lines.
        Run("see ImageTarget", "see");
        Assert.Matches(@"<Global Handler> Found: \d+\s+<Global Handler> Lost: \d+", Output);
        SceneManager.LoadScene("Department");
        Run("wait 0.1");
        Assert.Contains("<Global Handler> Unload target (True): ", Output);
    }

    [Fact]
    public void AppPauseResumeAndQuitReachTheAREngine()
    {
        Start("Home");
        Run("pause", "resume", "quit");
        Assert.Matches(@"AR engine paused\s+AR engine resumed\s+AR engine stopped", Output);
    }

    [Fact]
    public void DepartmentPostsTheTokensAndIsNotInPlayWhileTheQuestionIsOpen()
    {
        Start("Department", "qr1");
        // Tokenname was set to user1 in Start and qrtoken to qr1, which is why both appear in the
        // posted form.
        Run("wait 0.3");
        Assert.Contains("server: /qrtoken qrtoken=qr1&token=user1", Output);
        GameInitialize game = UnityEngine.Object.FindObjectOfType<GameInitialize>();
        Assert.True(game.isPlayGame);
        Run("send BallModel LoadQuestion", "wait 0.3");
        Assert.False(game.isPlayGame);
    }

    [Fact]
    public void TheFirstStartShowsTheTutorialThenTheGameAndReportsIt()
    {
        // With FirstStartGame absent, Home shows only the tutorial image with its countdown text,
        // and neither model exists yet.
        Start("Home", firstRun: true);
        Assert.Null(GameObject.Find("BallModel"));
        Assert.Null(GameObject.Find("ElvesModel"));
        Assert.Equal(new[] { "3秒关闭" }, Shown("FirstStartImage"));
        Run("wait 0.2");
        Assert.Contains("server: /report token=user1&qrtoken=", Output);
        Run("wait 3");
        Assert.Null(GameObject.Find("FirstStartImage"));
        Assert.NotNull(GameObject.Find("BallModel"));
        Assert.NotNull(GameObject.Find("ElvesModel"));

        // Loading Home again must skip the tutorial, so the first start is remembered across the
        // reload.
        SceneManager.LoadScene("Home");
        Run("wait 0.1");
        Assert.NotNull(GameObject.Find("BallModel"));
        Assert.Null(GameObject.Find("FirstStartImage"));
    }

    [Fact]
    public void TheBallIsSpawnedAtStartAndOnEachCall()
    {
        Start("Home");
        Assert.Equal(1, GameObject.Find("BallModel").transform.childCount);
        // GetChild(1) is the ball added by this call, the first one being spawned at start.
        Run("send BallModel InstantiateBall");
        Assert.Equal(2, GameObject.Find("BallModel").transform.childCount);
        Assert.Equal("Player", GameObject.Find("BallModel").transform.GetChild(1).gameObject.tag);
    }

    [Fact]
    public void AnElfWalksSpeaksAndIsReplacedFiveSecondsAfterTheBallHitsIt()
    {
        Start("Home");
        Transform elves = GameObject.Find("ElvesModel").transform;
        GameObject elf = elves.GetChild(0).gameObject;
        Run("wait 2");
        Assert.Contains("ElfBody animator trigger Walk", Output);
        Assert.Matches(@"Elf\d\(Clone\) plays animation \w+", Output);
        // Sending SendEvent with argument 3 is expected to pick the third voice clip of whichever
        // elf was spawned, which the \d in the pattern allows for.
        Run("send ElfBody SendEvent 3", "send " + elf.name + " EndEvent");
        Assert.Matches(@"ElfBody plays sound Elf\dVoice3", Output);
        Assert.Contains("ElfBody animator trigger End", Output);
        Run("hit ElfBody", "hit ElfBody");
        // Splitting on the hit message gives one piece more than the number of times it occurs, so
        // a single remaining piece means the second hit logged nothing.
        Assert.Single(Output.Split("碰到了").Skip(1));
        Assert.Matches(@"碰到了\nSphere plays sound Elf\dHit", Output);
        // The expected text is Color.red as the stub's Color.ToString prints it, with three
        // decimals and alpha 1.
        Assert.Contains("turns RGBA(1.000, 0.000, 0.000, 1.000)", Output);
        // After 5.1 s the elf must be gone and a new one in its place: still one child, but not
        // the same object.
        Run("wait 5.1");
        Assert.Equal(1, elves.childCount);
        Assert.NotSame(elf, elves.GetChild(0).gameObject);
    }

    [Theory]
    [InlineData("Home", null, null, "剩余体力值：3")]
    [InlineData("Department", null, null, "剩余体力值：5")]
    [InlineData("Department", "qr9:2,qr1:6,", null, "剩余体力值：0")]
    [InlineData("Department", "qr1:2,", null, "剩余体力值：3")]
    [InlineData("Home", null, "today,2", "剩余体力值：1")]
    [InlineData("Home", null, "00-01-01,2", "剩余体力值：3")]
    public void StaminaIsReadFromTheFiles(string scene, string qrList, string systemTime, string shown)
    {
        // "today" becomes the current date in yy-MM-dd form, the same form as the other case's
        // 00-01-01.
        Start(scene, "qr1", qrList: qrList, systemTime: systemTime?.Replace("today", DateTime.Now.ToString("yy-MM-dd")));
        Assert.Equal(shown, TextOf("CountText"));
    }

    [Fact]
    public void QuestionsAreShownAsSingleOrMultipleChoice()
    {
        Start("Home");
        Run("send BallModel LoadQuestion", "wait 0.3");
        Assert.Contains("server: /question qrtoken=&subject=neuro&scantype=1", Output);
        // The server is expected to serve a single-choice question first and a multiple-choice one
        // second. Each shows the question and four options, hence five texts.
        Assert.Equal(new[] { "(单选)大脑中负责记忆的结构是哪一个？", "A.小脑", "B.海马体", "C.脑干", "D.延髓" }, Shown("QuestionContent"));
        Assert.NotNull(GameObject.Find("UploadButton"));
        Run("send BallModel CloseQuestionShow", "wait 0.1");
        Assert.Null(GameObject.Find("QuestionPanel"));
        Run("send BallModel LoadQuestion", "wait 0.3");
        Assert.Equal("(多选)下列哪些属于神经元的结构？", Shown("QuestionContent")[0]);
        Assert.Equal(5, Shown("QuestionContent").Length);
    }

    [Theory]
    [InlineData(1, new[] { 2 }, "Win", "B")]
    [InlineData(1, new[] { 1 }, "Lost", "A")]
    [InlineData(2, new[] { 1, 3 }, "Win", "AC")]
    [InlineData(2, new[] { 1, 2 }, "Lost", "AB")]
    public void AnswersAreJudgedShownUploadedAndUseStamina(int question, int[] ticks, string shown, string answer)
    {
        Start("Home");
        for (int i = 1; i < question; i++)
        {
            Run("send BallModel LoadQuestion", "wait 0.3", "send BallModel CloseQuestionShow", "wait 0.1");
        }
        Run("send BallModel LoadQuestion", "wait 0.3");
        Run(ticks.Select(tick => "tick " + tick).ToArray());
        Run("send BallModel UpLoadAnswerButton", "wait 0.3");
        Assert.NotNull(GameObject.Find(shown));
        Assert.Null(GameObject.Find(shown == "Win" ? "Lost" : "Win"));
        Assert.Contains("答案：", Shown("QuestionContent").Last());
        Assert.Contains("\"answer\":\"" + answer + "\"}", Output);
        Assert.Contains("server: /answer token=user1&qrtoken=&answer={\"isright\":\"" + (shown == "Win") + "\"", Output);
        Assert.Equal("剩余体力值：2", TextOf("CountText"));
        Assert.EndsWith(",1", File.ReadAllText(Path.Combine(GameDirectory, "systemTime.txt")));
    }

    [Fact]
    public void AnAnswerWithNoOptionTickedDoesNothing()
    {
        Start("Home");
        // Uploading with nothing ticked must leave the upload button in place, post no answer and
        // keep stamina at 3.
        Run("send BallModel LoadQuestion", "wait 0.3", "send BallModel UpLoadAnswerButton", "wait 0.3");
        Assert.Contains("没有选择答案", Output);
        Assert.NotNull(GameObject.Find("UploadButton"));
        Assert.DoesNotContain("/answer", Output);
        Assert.Equal("剩余体力值：3", TextOf("CountText"));
    }

    [Theory]
    [InlineData("qr1:2,", "qr1:3,")]
    [InlineData("qr7:1,qr8:1,", "qr7:1,qr8:1,qr1:1,")]
    [InlineData("qr7:1,qr8:1,qr9:1,", "qr1:1,")]
    public void DepartmentAnswersCountPerTokenForAtMostThreeTokens(string qrList, string written)
    {
        Start("Department", "qr1", qrList: qrList);
        Run("send BallModel LoadQuestion", "wait 0.3", "tick 1", "send BallModel UpLoadAnswerButton");
        Assert.Equal(written, File.ReadAllText(Path.Combine(GameDirectory, "QRList.txt")));
    }

    [Fact]
    public void NoticesForARunawayElfAndUsedUpStamina()
    {
        Start("Home");
        Run("send BallModel LostQuestion");
        Assert.Equal(new[] { "一不小心e精灵跑掉了，下次努力吧" }, Shown("QuestionContent"));
        Assert.NotNull(GameObject.Find("CloseButton"));
        Run("send BallModel CloseQuestionShow", "wait 0.1", "send BallModel CountQuestion");
        Assert.Equal(new[] { "您的当前精灵体力值已经用完了" }, Shown("QuestionContent"));
    }

    [Fact]
    public void SPAgentCallsReachTheAppsAgentAndFallBackWithoutOne()
    {
        Start("Home");
        SPAgent spAgent = GameObject.Find("SPAgent").GetComponent<SPAgent>();
        // 20 is what the test's HostAgent reports. After Init(null), calls are no longer
        // forwarded, OpenURL leaves no log line, and -1 comes back as the fallback.
        Assert.Equal(20, agent.ShadowDistance);
        spAgent.TakePhoto();
        Assert.Contains("app: TakePhoto", Output);
        spAgent.Init(null);
        spAgent.OpenURL("http://example.com");
        Assert.DoesNotContain("OpenURL", Output);
        Assert.Equal(-1, spAgent.ShadowDistance);
        Assert.Equal(-1, spAgent.MarkerSize.x);
    }

    /// <summary>
    /// readSpeed and readClip are set only in ReadFields, and on the original they stay 0 and null.
    /// The copy's values can therefore only come from what SaveFields stored on the original during
    /// Instantiate.
    /// </summary>
    class LivePrefab : VeldeTorSerializeBaseV2
    {
        public int speed;
        public AudioClip clip;
        public int readSpeed;
        public AudioClip readClip;

        public override void SaveFields()
        {
            base.SaveFields();
            AddSerializeVariable("speed", speed);
            AddSerializeAudioClip("clip", clip);
        }

        public override void ReadFields()
        {
            readSpeed = int.Parse(GetSerializeVariable("speed"));
            readClip = GetSerializeAudioClip("clip");
        }
    }

    [Fact]
    public void FieldsSavedByALivePrefabComeBackInItsCopy()
    {
        Start("Home");
        LivePrefab prefab = new GameObject("Live").AddComponent<LivePrefab>();
        prefab.speed = 7;
        prefab.clip = new AudioClip { name = "voice" };
        LivePrefab copy = UnityEngine.Object.Instantiate(prefab);
        Assert.Equal(7, copy.readSpeed);
        // The clip is expected to be the very same object, not a copy of it.
        Assert.Same(prefab.clip, copy.readClip);
    }

    [Fact]
    public void ReturningToTheAppCallsItsUnityFinish()
    {
        // No assertion: the test passes as long as this static call returns without throwing.
        Initialization.SendMessageToIOS();
    }
}
