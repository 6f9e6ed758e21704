/*
 * Runs the quiz that follows an elf collision. It tracks remaining stamina per QR token and per
 * day in two small text files, fetches a question from a server, and builds title and option
 * toggles under the QuestionContent object. It then grades the checked options and posts the
 * result. Start reads the files and shows stamina for the Home or Department scene. LoadQuestion
 * parses the reply into question and calls ColliderQuestionShow; UpLoadAnswerButton grades against
 * question and starts UpLoadData; CloseQuestionShow destroys what was built. Counts are persisted
 * through WriteQRTokenCount and WriteSystemTime using Initialization's static counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shape of the question reply parsed by JsonUtility; field names must match the JSON keys exactly,
/// hence the lowercase names.
/// </summary>
[Serializable]
public class Question
{
    public bool success;
    public questioninfo questioninfo;
}


/// <summary>
/// Every value, including counts and the ismultiple flag, is held as a string, so the code compares
/// ismultiple with "0" and "1" rather than with numbers.
/// </summary>
[Serializable]
public class questioninfo
{
    /// <summary>
    /// Sent back inside the answer JSON built by UpLoadData.
    /// </summary>
    public string id;
    public string title;
    /// <summary>
    /// Letters of the correct options, e.g. "AC" for a multiple-choice question; grading compares
    /// them letter by letter with the toggles in display order.
    /// </summary>
    public string rightanswer;
    public string subject;
    /// <summary>
    /// Each option has a letter (_title) and a text; ColliderQuestionShow shows letter and text
    /// together and skips an option whose text is empty.
    /// </summary>
    public string optiona_title;
    public string optiona;
    public string optiona_count;
    public string optionb_title;
    public string optionb;
    public string optionb_count;
    public string optionc_title;
    public string optionc;
    public string optionc_count;
    public string optiond_title;
    public string optiond;
    public string optiond_count;
    public string optione_title;
    public string optione;
    public string optione_count;
    public string optionf_title;
    public string optionf;
    public string optionf_count;
    public string optiong_title;
    public string optiong;
    public string optiong_count;
    public string optionh_title;
    public string optionh;
    public string optionh_count;
    public string inputtime;
    public string updatetime;
    /// <summary>
    /// "0" marks single choice and "1" multiple choice; any other value leaves the title without
    /// prefix and grading finds no matching branch.
    /// </summary>
    public string ismultiple;
    public string listorder;
}


public class QuestionController : MonoBehaviour
{
    /// <summary>
    /// LoadQuestion posts to QuestionURL; UpLoadData posts the graded answer to UploadAnswerURL.
    /// </summary>
    public string QuestionURL;
    public string UploadAnswerURL;

    /// <summary>
    /// textPerfab is cloned for the title, message and answer lines, togglePerfab for each option;
    /// every clone is parented to QuestionContent.
    /// </summary>
    public GameObject textPerfab;
    public GameObject togglePerfab;

    /// <summary>
    /// While this panel is active, LoadQuestion sends no request, so only one question is open at a
    /// time.
    /// </summary>
    public GameObject questationPanel;

    /// <summary>
    /// Upload is shown only while a question awaits an answer; close replaces it once graded or for
    /// message-only pop-ups.
    /// </summary>
    public GameObject uploaButton;
    public GameObject closeButton;

    /// <summary>
    /// Result images, both hidden whenever a question or message is shown and switched on by
    /// grading.
    /// </summary>
    public GameObject win;
    public GameObject lost;

    /// <summary>
    /// Last parsed reply, kept for UpLoadAnswerButton and UpLoadData after the panel is built.
    /// </summary>
    private Question question;


    //字典，用于本地存储体力值对应关系
    public Dictionary<string, int> dictionary = new Dictionary<string, int>();

    private string QRTokenText;
    private string timeText;
    /// <summary>
    /// Entries of QRList.txt after splitting on ','.
    /// </summary>
    private string[] QRArray;
    //获取体力值的文本
    public Text countText;

    /// <summary>
    /// Path parts; Start replaces rootDirectory with an absolute path and joins gameDirectory onto
    /// it, so both files live in its Game subfolder.
    /// </summary>
    private string rootDirectory = "Zallara";
    private string gameDirectory = "Game";
    /// <summary>
    /// QRList.txt holds entries token:count, each followed by a comma; systemTime.txt holds a
    /// yy-MM-dd date, a comma and a count.
    /// </summary>
    private string QRListFileName = "QRList.txt";
    private string systemTimeFileName = "systemTime.txt";

    // Use this for initialization
    void Start()
    {
        //记录文件，体力值
        Debug.Log(Application.persistentDataPath);
        // Every later path is built from this absolute directory, not from the persistent data
        // path logged above.
        rootDirectory = "/data/data/cn.brilator.palmneuro/files/";
        gameDirectory = Path.Combine(rootDirectory, gameDirectory);
        // The root and then the Game folder are created before any file is touched, since
        // File.Create throws when the folder is missing.
        if (!System.IO.Directory.Exists(rootDirectory))
        {
            System.IO.Directory.CreateDirectory(rootDirectory);
        }
        if (!Directory.Exists(gameDirectory))
        {
            Directory.CreateDirectory(gameDirectory);
        }
        //读取二维码对应体力值的关系
        if (!File.Exists(Path.Combine(gameDirectory, QRListFileName)))
        {
            // Close releases the handle that File.Create returns, so later WriteAllText calls can
            // open the file. A new empty file means no token has spent stamina, so Department
            // shows the full 5.
            File.Create(Path.Combine(gameDirectory, QRListFileName)).Close();
            if (SceneManager.GetActiveScene().name == "Department")
            {
                ChangeCountText(5);
            }
        }else if (File.Exists(Path.Combine(gameDirectory, QRListFileName)))
        {
            if (SceneManager.GetActiveScene().name == "Department")
            {
                QRTokenText = File.ReadAllText(Path.Combine(gameDirectory, QRListFileName));
                // The trailing comma leaves an empty last element, which the loop bound Length - 1
                // skips. Example: "abc:2,def:7," splits into ["abc:2","def:7",""] and fills the
                // map with abc→2 and def→7. An empty file splits into one empty element, so
                // nothing is added.
                QRArray = QRTokenText.Split(',');
                Debug.Log(QRArray.Length);
                for (int i = 0; i < QRArray.Length - 1; i++)
                {
                    // A repeated token keeps its first count; an entry with no ':' or a
                    // non-numeric count throws during parsing.
                    if (!dictionary.ContainsKey(QRArray[i].Split(':')[0]))
                    {
                        dictionary.Add(QRArray[i].Split(':')[0], int.Parse(QRArray[i].Split(':')[1]));
                    }

                 }
                // Stamina is 5 minus the count stored for the current token, floored at 0: stored
                // 2 shows 3, stored 7 shows 0, and an unknown token shows 5.
                if (dictionary.ContainsKey(EasyAR.BarCodeScanner.qrtoken))
                {
                    if (dictionary[EasyAR.BarCodeScanner.qrtoken] <= 5)
                    {
                        ChangeCountText(5 - dictionary[EasyAR.BarCodeScanner.qrtoken]);
                    }
                    else if (dictionary[EasyAR.BarCodeScanner.qrtoken] > 5)
                    {
                        ChangeCountText(0);
                    }
                }
                else if (!dictionary.ContainsKey(EasyAR.BarCodeScanner.qrtoken))
                {
                    ChangeCountText(5);
                }
            }
        }
        //对首页进行读取操作
        if (!File.Exists(Path.Combine(gameDirectory, systemTimeFileName)))
        {
            // A new file means no Home collisions are recorded yet, so Home shows the full 3.
            File.Create(Path.Combine(gameDirectory, systemTimeFileName)).Close();
            if (SceneManager.GetActiveScene().name == "Home")
            {
                ChangeCountText(3);
            }
        }else if (File.Exists(Path.Combine(gameDirectory, systemTimeFileName)))
        {
            if (SceneManager.GetActiveScene().name == "Home")
            {
                timeText = File.ReadAllText(Path.Combine(gameDirectory, systemTimeFileName));
                Debug.Log(timeText);
                // A non-empty file is split on ','. The count goes into the shared
                // HomeColliderCount and timeText keeps only the date. Example: a line ending in
                // ",2" sets the count to 2. With an empty file, timeText stays empty and
                // HomeColliderCount keeps its current static value.
                if (timeText != string.Empty)
                {
                    Initialization.HomeColliderCount = int.Parse(timeText.Split(',')[1]);
                    timeText = timeText.Split(',')[0];
                    Debug.Log(timeText);
                }
                // SystemTime is false on the same day, so stamina is 3 minus today's collisions,
                // floored at 0: count 1 shows 2 and count 4 shows 0. On a new day, or with an
                // empty file, the count resets to 0 and 3 is shown. The reset lives only in memory
                // until WriteSystemTime writes it.
                if (!SystemTime())
                {
                    if (Initialization.HomeColliderCount < 3)
                    {
                        ChangeCountText(3 - Initialization.HomeColliderCount);
                    }
                    else
                    {
                        ChangeCountText(0);
                    }
                    
                }else if (SystemTime())
                {
                    Initialization.HomeColliderCount = 0;
                    ChangeCountText(3);
                }

            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 判断二维码Token是否存在
    /// </summary>

    public bool QRTokenContains()
    {
        // An empty map short-circuits to false before any lookup.
        if (dictionary == null || dictionary.Count ==0)
        {
            return false;
        }
        if (dictionary.ContainsKey(EasyAR.BarCodeScanner.qrtoken))
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 根据Token找出对应体力值
    /// </summary>

    public int GetQRTokenCount()
    {
        // The indexer throws KeyNotFoundException when the current token is absent, so
        // QRTokenContains must return true before this is called.
        return dictionary[EasyAR.BarCodeScanner.qrtoken];
    }
    //创建文件，写入token和对应体力值的字符串
    public void WriteQRTokenCount()
    {
        // Concatenation treats the initial null as empty, so the first entry starts the string.
        string dictString = null;
        // With fewer than three stored tokens, the current token's entry is replaced or added and
        // the whole map is rewritten. Example: a map holding abc→2, with current token def and
        // colliderCount 1, writes "abc:2,def:1," in dictionary enumeration order.
        if (dictionary.Count < 3)
        {
            if (dictionary.ContainsKey(EasyAR.BarCodeScanner.qrtoken))
            {
                dictionary.Remove(EasyAR.BarCodeScanner.qrtoken);
                dictionary.Add(EasyAR.BarCodeScanner.qrtoken, Initialization.colliderCount);
            }
            else
            {
                dictionary.Add(EasyAR.BarCodeScanner.qrtoken, Initialization.colliderCount);
            }
            foreach (var item in dictionary)
            {
                // Each entry ends in a comma, the layout Start's Split and Length - 1 bound
                // expect.
                dictString += item.Key + ':' + item.Value + ',';

            }
            File.WriteAllText(Path.Combine(gameDirectory, QRListFileName), dictString);
        }
        else
        {
            // With three or more tokens stored, the file is overwritten with only the current
            // token's entry, so the file keeps no other token.
            File.WriteAllText(Path.Combine(gameDirectory, QRListFileName), EasyAR.BarCodeScanner.qrtoken + ':' + Initialization.colliderCount + ',');
        }
    }


    public bool SystemTime()
    {
        // Returns true when the stored date differs from today in yy-MM-dd form, meaning a new
        // day; an empty timeText also counts as a new day.
        if (System.DateTime.Now.ToString("yy-MM-dd") == timeText)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 写入当前时间和碰撞次数
    /// </summary>
    /// <param name="count"></param>
    public void WriteSystemTime(int count)
    {
        // Overwrites the file with today's date, a comma and the count, the layout Start splits on
        // ','.
        File.WriteAllText(Path.Combine(gameDirectory, systemTimeFileName), System.DateTime.Now.ToString("yy-MM-dd") + "," + count.ToString());
    }

    /// <summary>
    /// 改变体力值
    /// </summary>
    public void ChangeCountText(int count)
    {
        // Callers compute the remaining value; this method only formats it into countText.
        countText.text = "剩余体力值：" + count;
    }

    /// <summary>
    /// 加载题目
    /// </summary>
    public IEnumerator LoadQuestion()
    {
        // No request is sent while the panel is already open, so a second collision does not stack
        // another question.
        if (!questationPanel.activeSelf)
        {
            WWWForm wwwFrom = new WWWForm();
            wwwFrom.AddField("qrtoken", EasyAR.BarCodeScanner.qrtoken);
            wwwFrom.AddField("subject", SceneLoad.AppName);
            // scantype is 1 in Home and 2 in Department; in any other scene the field is left out
            // of the form.
            if (SceneManager.GetActiveScene().name == "Home")
            {
                wwwFrom.AddField("scantype", "1");
            }
            else if (SceneManager.GetActiveScene().name == "Department")
            {
                wwwFrom.AddField("scantype", "2");
            }

            using (WWW www = new WWW(QuestionURL, wwwFrom))
            {
                yield return www;
                Debug.Log(www.text);
                // The coroutine resumes here only after the request completes; JsonUtility fills
                // Question by matching field names before the panel is built.
                question = JsonUtility.FromJson<Question>(www.text);
                Debug.Log(question.success);
                ColliderQuestionShow();
            }
        }
    }

    /// <summary>
    /// 未碰撞到精灵的提示
    /// </summary>
    public void LostQuestion()
    {
        // The panel is opened first because GameObject.Find skips inactive objects and would not
        // find QuestionContent.
        questationPanel.SetActive(true);
        GameObject text = GameObject.Instantiate(textPerfab);
        // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
        text.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
        // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
        // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
        text.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -text.GetComponent<RectTransform>().rect.height * 0);
        text.GetComponentInChildren<Text>().text = "一不小心e精灵跑掉了，下次努力吧";

        // Only the close button remains, so this message cannot start grading.
        uploaButton.SetActive(false);
        closeButton.SetActive(true);
        win.SetActive(false);
        lost.SetActive(false);
    }
    /// <summary>
    /// 体力值为0时的选项
    /// </summary>

    public void CountQuestion()
    {
        // Same layout as LostQuestion, shown when stamina has run out.
        questationPanel.SetActive(true);
        GameObject text = GameObject.Instantiate(textPerfab);
        // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
        text.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
        // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
        // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
        text.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -text.GetComponent<RectTransform>().rect.height * 0);
        text.GetComponentInChildren<Text>().text = "您的当前精灵体力值已经用完了";

        uploaButton.SetActive(false);
        closeButton.SetActive(true);
        win.SetActive(false);
        lost.SetActive(false);
    }

    /// <summary>
    /// 题目展示，先显示题目，再式子啊选项
    /// </summary>
    void ColliderQuestionShow()
    {
        if (question != null)
        {
            //声明一个物体
            GameObject titerPerfab = null;
            // The panel is activated before any GameObject.Find call, since Find returns only
            // active objects. The result images are hidden and upload is shown for the new
            // question.
            questationPanel.SetActive(true);
            uploaButton.SetActive(true);
            closeButton.SetActive(false);
            win.SetActive(false);
            lost.SetActive(false);
            // 通过实例化的方式，克隆一个东西
            if (question.questioninfo.title != string.Empty)
            {
                titerPerfab = GameObject.Instantiate(textPerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 0);
                // The title gets a single- or multiple-choice prefix with every space removed; any
                // other ismultiple value leaves the prefab's default text.
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Text>().text = "(单选)" + question.questioninfo.title.Replace(" ", string.Empty);
                }
                else if (question.questioninfo.ismultiple == 1.ToString())
                {
                    titerPerfab.GetComponent<Text>().text = "(多选)" + question.questioninfo.title.Replace(" ", string.Empty);
                }
            }
            // Each option with non-empty text gets a toggle labelled letter + "." + text; grading
            // and upload read back the letter before the dot. Offsets step by 1.3 row heights (2,
            // 3.3, 4.6 … 11.1), leaving 12.4 for the answer line.
            if (question.questioninfo.optiona != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 2);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optiona_title.ToUpper() + "." + question.questioninfo.optiona;
                // Single-choice toggles join the ToggleGroup found on the toggle or its parents,
                // so checking one unchecks the rest; multiple-choice toggles stay independent.
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optionb != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 3.3f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optionb_title.ToUpper() + "." + question.questioninfo.optionb;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optionc != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 4.6f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optionc_title.ToUpper() + "." + question.questioninfo.optionc;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optiond != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 5.9f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optiond_title.ToUpper() + "." + question.questioninfo.optiond;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optione != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 7.2f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optione_title.ToUpper() + "." + question.questioninfo.optione;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optionf != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 8.5f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optionf_title.ToUpper() + "." + question.questioninfo.optionf;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            if (question.questioninfo.optiong != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 9.8f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optiong_title.ToUpper() + "." + question.questioninfo.optiong;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
            // Option h is the eighth and last slot a question can fill.
            if (question.questioninfo.optionh != string.Empty)
            {
                // 通过实例化的方式，克隆一个东西
                titerPerfab = GameObject.Instantiate(togglePerfab);
                // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
                titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
                // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
                // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
                titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 11.1f);
                titerPerfab.GetComponentInChildren<Text>().text = question.questioninfo.optionh_title.ToUpper() + "." + question.questioninfo.optionh;
                if (question.questioninfo.ismultiple == 0.ToString())
                {
                    titerPerfab.GetComponent<Toggle>().group = titerPerfab.GetComponentInParent<ToggleGroup>();
                }
            }
        }
    }

    /// <summary>
    /// 对选项进行正确答案的判定
    /// </summary>
    public void UpLoadAnswerButton()
    {
        // Toggles come back in hierarchy order, which matches creation order a to h, so index i
        // lines up with the order of the letters in rightanswer.
        Toggle[] toggle = GameObject.Find("QuestionContent").GetComponentsInChildren<Toggle>();
        int checkedCount = 0;
        for (int k = 0; k < toggle.Length; k++)
        {
            if (toggle[k].isOn == true)
            {
                checkedCount++;
            }
        }
        // With nothing checked, the method returns before changing anything, so the upload button
        // stays visible for another try.
        if (checkedCount == 0)
        {
            Debug.Log("没有选择答案");
            return;
        }
        Debug.Log("走没走这一步");
        int j = 0;
        int i = 0;
        bool istrue=false;

        // Upload is hidden before grading so the same answer is not sent twice.
        uploaButton.SetActive(false);
        if(question != null)
        {
            // The number of letters in rightanswer is the number of options that must be checked.
            char[] answer = question.questioninfo.rightanswer.ToCharArray();
            Debug.Log(answer.Length);
            closeButton.SetActive(true);
            for (; i < toggle.Length; i++)
            {
                string optionLetter = toggle[i].gameObject.GetComponentInChildren<Text>().text;
                optionLetter = optionLetter.Split('.')[0].ToUpper();

                // A count mismatch is graded wrong on the first toggle: with answer "AC" and only
                // A checked, 1 ≠ 2 sends the loop to the else branch, which shows lost and stops.
                if (checkedCount == answer.Length)
                {
                    // Single choice walks the toggles to the one whose letter equals the answer;
                    // the result is whether that toggle is checked. The count test already allowed
                    // only one check, so that toggle being on means the right option was chosen.
                    if (question.questioninfo.ismultiple==0.ToString())
                    {
                        if (question.questioninfo.rightanswer.ToUpper() == optionLetter)
                        {
                            if (toggle[i].isOn)
                            {
                                Debug.Log("答对了");
                                win.SetActive(true);
                                istrue = true;
                                break;
                            }
                            else
                            {
                                Debug.Log("答错了");
                                lost.SetActive(true);
                                istrue = false;
                                break;
                            }
                        }
                    }
                    else if (question.questioninfo.ismultiple == 1.ToString())
                    {

                        // Each toggle is compared with the next expected letter answer[j], and
                        // every path breaks after one pass, so the while acts as an if. A matching
                        // toggle must be on and advances j; a non-matching one must be off. This
                        // relies on rightanswer listing letters in display order.
                        while (j < answer.Length)
                        {
                            if (answer[j].ToString().ToUpper() == optionLetter)
                            {
                                j++;

                                if (toggle[i].isOn)
                                {
                                    Debug.Log("答对了");
                                    istrue = true;
                                    break;
                                }
                                else
                                {
                                    Debug.Log("答错了");
                                    istrue = false;
                                    break;

                                }

                            }

                            if (toggle[i].isOn)
                            {
                                Debug.Log("答错了");
                                istrue = false;
                                break;
                            }
                            else
                            {
                                Debug.Log("答对了");
                                istrue = true;
                                break;
                            }

                        }

                        Debug.Log(istrue);
                        // Trace with answer "AC", toggles A–D, and A and C checked: A matches,
                        // j=1, on → true; B against C, off → true; C matches, j=2, on → true. At
                        // D, j equals the length, so the while is skipped and true carries over;
                        // result win. Checking A and B instead fails at B, shows lost and breaks
                        // the for loop.
                        if (istrue)
                        {
                            lost.SetActive(false);
                            win.SetActive(true);
                            istrue = true;
                        }
                        else
                        {
                            win.SetActive(false);
                            lost.SetActive(true);
                            istrue = false;
                            break;
                        }

                    }
                }
                else
                {
                    Debug.Log("答错了");
                    lost.SetActive(true);
                    istrue = false;
                    break;
                }
                
            }
        }
        // The correct answer is added in red at 12.4 row heights, below the last option slot,
        // whether the user was right or wrong.
        if (question.questioninfo.rightanswer!=string.Empty)
        {
            GameObject titerPerfab = GameObject.Instantiate(textPerfab);
            // 设置它的图标面板父类 (因为资源都是单体，物体显示在哪都一样)
            titerPerfab.transform.SetParent(GameObject.Find("QuestionContent").transform, false);
            // 图片的位置定位到（0,-icon.rect.height）--新的图片总是基于最上面的坐标，（不同的代码，移动方向不同）需要分析
            // 主要是这里，UI里面X,Y坐标是基于中心点，所以给text位置的x 0,y n（n是>0的任意整数都可以） ，都可以实现在中间显示
            titerPerfab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -titerPerfab.GetComponent<RectTransform>().rect.height * 12.4f);
            titerPerfab.GetComponent<Text>().text = "答案：" + question.questioninfo.rightanswer;
            titerPerfab.GetComponent<Text>().color = Color.red;
        }
        // StartCoroutine runs UpLoadData up to its first yield immediately, so the checked toggles
        // are read before the panel can be closed.
        StartCoroutine(UpLoadData(istrue));

        // ReportData must sit on this same GameObject, or GetComponent returns null here.
        GetComponent<ReportData>().ValueOfIndex();
    }

    /// <summary>
    /// 答题结果的上传
    /// </summary>
    IEnumerator UpLoadData(bool istrue)
    {
        string upLoadJson = null;

        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", SceneLoad.Tokenname);
        wwwFrom.AddField("qrtoken", EasyAR.BarCodeScanner.qrtoken);
        Toggle[] togglechild = GameObject.Find("QuestionContent").GetComponentsInChildren<Toggle>();
        // The answer JSON is built by hand, and bool formats as True or False. Example: a right
        // answer with A and C checked and id 12 gives {"isright":"True","id":"12","answer":"AC"}.
        upLoadJson = "{\"isright\":\"" + istrue + "\",\"id\":\""+question.questioninfo.id+ "\",\"answer\":\"";
        Debug.Log(upLoadJson);
        for (int i = 0; i < togglechild.Length; i++)
        {
            if (togglechild[i].isOn)
            {
                // Checked letters are appended in toggle order with no separator.
                upLoadJson += togglechild[i].GetComponentInChildren<Text>().text.Split('.')[0].ToUpper();

            }
        }

        upLoadJson += "\"}";
        Debug.Log(upLoadJson);
        // The whole JSON string travels as one form field next to token and qrtoken.
        wwwFrom.AddField("answer", upLoadJson);
        using (WWW wwwupload = new WWW(UploadAnswerURL, wwwFrom))
        {
            yield return wwwupload;
            Debug.Log(wwwupload.text);
        }
    }
    /// <summary>
    /// 关闭弹窗界面
    /// </summary>
    public void CloseQuestionShow()
    {
        // Both arrays are gathered before any Destroy call. Destroy takes effect at the end of the
        // frame, so the references stay valid during the loops. GetComponentsInChildren with its
        // default argument returns only active children.
        Toggle[] togglechild = GameObject.Find("QuestionContent").GetComponentsInChildren<Toggle>();
        Text[] textchild = GameObject.Find("QuestionContent").GetComponentsInChildren<Text>();
        for (int i = 0; i < textchild.Length; i++)
        {
            Destroy(textchild[i].gameObject);
        }
        for (int i = 0; i < togglechild.Length; i++)
        {
            Destroy(togglechild[i].gameObject);
        }
        // Once the panel is inactive, LoadQuestion can fetch the next question.
        questationPanel.SetActive(false);
    }
}
