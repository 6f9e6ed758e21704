// The scenes "Home" and "Department", put together from the project's components as Unity loads
// them, with blank placeholders for art.
using System;
using EasyAR;
using UnityEngine;
using UnityEngine.UI;
using WelsaBex;
using ZenbeRio;

public static class Scenes
{
    /// <summary>Registers both scenes with the engine; server is the game server's base URL.</summary>
    public static void Register(string server, ISPInteractive agent)
    {
        // Each scene is built by a callback when it loads, so server and agent are captured here,
        // and each call builds new objects.
        PlayerLoop.Register("Home", () => BuildHome(server, agent));
        PlayerLoop.Register("Department", () => BuildDepartment(server));
    }

    static void BuildHome(string server, ISPInteractive agent)
    {
        GameObject camera = new GameObject("ARCamera");
        camera.AddComponent<EasyARBehaviour>().Key = "===PLEASE ENTER YOUR KEY HERE===";
        camera.AddComponent<CameraDeviceBehaviour>();
        camera.AddComponent<ImageTrackerBehaviour>();
        camera.AddComponent<AugmenterBehaviour>();
        camera.AddComponent<BarCodeScannerBehaviour>();
        new GameObject("ImageTarget").AddComponent<ImageTargetBehaviour>();
        new GameObject("BarCodeScanner").AddComponent<BarCodeScanner>();
        QuestionController questions = BuildGame(server);
        GameObject ballModel = questions.gameObject;
        // GameObject.Find sees only active objects; ElvesModel is an active root made by
        // BuildGame, so it is found by name.
        GameObject elvesModel = GameObject.Find("ElvesModel");
        // The canvas is reached through countText's parent, since BuildGame returns only the
        // QuestionController.
        GameObject canvas = questions.countText.transform.parent.gameObject;
        // Created inactive, so lookups that skip inactive objects do not see it until something
        // activates it.
        GameObject barCodePanel = Ui("BarCodePanel", canvas, false);
        new GameObject("BarCodeUI").AddComponent<BarCodeUI>().BarCodePanel = barCodePanel;
        GameObject spAgent = new GameObject("SPAgent");
        // Init hands the app's agent to SPAgent before SP_Set is added beside it.
        spAgent.AddComponent<SPAgent>().Init(agent);
        spAgent.AddComponent<SP_Set>();
        GameObject firstStartImage = Ui("FirstStartImage", canvas, false);
        // The teacher is added to an inactive object, so it is not woken until the image is
        // activated.
        FirstTeacher teacher = firstStartImage.AddComponent<FirstTeacher>();
        teacher.ballModel = ballModel;
        teacher.elvesModel = elvesModel;
        // The teacher's text is an active child of the inactive image, so it shows only once the
        // image is activated.
        Ui("Text", firstStartImage).AddComponent<Text>();
        // EventOfCollider gets the same image and models as the teacher.
        EventOfCollider events = new GameObject("EventOfCollider").AddComponent<EventOfCollider>();
        events.firstStartImage = firstStartImage;
        events.ballModel = ballModel;
        events.elvesModel = elvesModel;
    }

    static void BuildDepartment(string server)
    {
        QuestionController questions = BuildGame(server);
        GameInitialize game = new GameObject("GameInitialize").AddComponent<GameInitialize>();
        // Department adds only the /qrtoken URL here; the question, answer and report URLs come
        // from BuildGame.
        game.QRTokenURL = server + "/qrtoken";
        // Relies on BuildGame having just created the active ElvesModel root.
        game.elvesGameObject = GameObject.Find("ElvesModel").GetComponent<RandomElves>();
        game.questionPanel = questions.questationPanel;
        game.valuePanel = Ui("ValuePanel", questions.countText.transform.parent.gameObject, false);
    }

    /// <summary>What both scenes hold: prefabs, the ball and elves models and the question UI.</summary>
    static QuestionController BuildGame(string server)
    {
        // Prefabs is an inactive root, so the templates under it are invisible to Find and
        // FindObjectsOfType, and their scripts are not woken.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject ball = Child("Ball", prefabs);
        // The Player tag lets Host's hit command find the ball, but only an active copy, since
        // this template sits under the inactive Prefabs.
        ball.tag = "Player";
        GameObject text = Ui("Text", prefabs);
        text.AddComponent<Text>();
        GameObject toggle = Ui("Toggle", prefabs);
        toggle.AddComponent<Toggle>();
        // Each toggle template carries a Label child for its text.
        Ui("Label", toggle).AddComponent<Text>();

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        Text countText = Ui("CountText", canvas).AddComponent<Text>();
        GameObject panel = Ui("QuestionPanel", canvas, false);
        Ui("QuestionContent", panel).AddComponent<ToggleGroup>();

        GameObject ballModel = new GameObject("BallModel");
        // BallController gets the inactive ball template, not a live ball.
        ballModel.AddComponent<BallController>().ballGame = ball;
        QuestionController questions = ballModel.AddComponent<QuestionController>();
        questions.QuestionURL = server + "/question";
        questions.UploadAnswerURL = server + "/answer";
        questions.textPerfab = text;
        questions.togglePerfab = toggle;
        questions.questationPanel = panel;
        questions.uploaButton = Ui("UploadButton", panel);
        questions.closeButton = Ui("CloseButton", panel);
        questions.win = Ui("Win", panel);
        questions.lost = Ui("Lost", panel);
        questions.countText = countText;
        // ReportData must sit on the same object as QuestionController, because ValueOfIndex finds
        // it with GetComponent.
        ballModel.AddComponent<ReportData>().URL = server + "/report";

        // RandomElves gets the two elf templates, both inside the inactive Prefabs.
        new GameObject("ElvesModel").AddComponent<RandomElves>().childTransform = new[]
        {
            Elf("Elf1", "Wave", prefabs),
            Elf("Elf2", "Jump", prefabs)
        };
        return questions;
    }

    /// <summary>An elf: a root with its animation over a body with its voice over a sphere with its hit sound.</summary>
    static GameObject Elf(string name, string clip, GameObject prefabs)
    {
        GameObject elf = Child(name, prefabs);
        elf.AddComponent<Animation>();
        elf.AddComponent<ElvesAnimation>();
        GameObject body = Child("ElfBody", elf);
        ElvesAnimtior animtior = body.AddComponent<ElvesAnimtior>();
        animtior.time = 2;
        // Clips, sounds and materials are empty assets named after the elf, so printed output
        // tells which elf played or changed.
        animtior.animationClip = new AnimationClip { name = clip };
        animtior.oneClip = new AudioClip { name = name + "Voice1" };
        animtior.twoClip = new AudioClip { name = name + "Voice2" };
        animtior.threeClip = new AudioClip { name = name + "Voice3" };
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        GameObject sphere = Child("Sphere", body);
        // SphereShader colors the sphere through the Renderer that is added two lines below.
        sphere.AddComponent<SphereShader>().color = Color.red;
        sphere.AddComponent<AudioSource>().clip = new AudioClip { name = name + "Hit" };
        sphere.AddComponent<Renderer>().material = new Material { name = name + "Skin" };
        return elf;
    }

    /// <summary>
    /// Creates a named child under parent. The constructor first makes it a root, and SetParent
    /// then takes it off the root list.
    /// </summary>
    static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// UI children get a RectTransform; passing false makes one that starts hidden.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject child = Child(name, parent, typeof(RectTransform));
        child.SetActive(active);
        return child;
    }
}
