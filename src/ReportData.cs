/*
 * Reports the user's token and scanned QR token to the server at URL, and after each answer counts
 * one use and updates the count text on the QuestionController beside it. ReceiveJson is a
 * coroutine that posts the form and logs the reply. ValueOfIndex branches on the active scene:
 * Home shows 3 minus the count and Department shows 5 minus it, never below 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReportData : MonoBehaviour
{
    public string URL;

    /// <summary>
    /// 首次进入游戏上报
    /// </summary>
    public IEnumerator ReceiveJson()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", SceneLoad.Tokenname);
        wwwFrom.AddField("qrtoken", EasyAR.BarCodeScanner.qrtoken);
        using (WWW www = new WWW(URL, wwwFrom))
        {
            yield return www;
            Debug.Log(www.text);
        }
    }

    /// <summary>
    /// 答题后消耗一点体力值并写入文件
    /// </summary>
    public void ValueOfIndex()
    {
        QuestionController questionController = GetComponent<QuestionController>();
        if (SceneManager.GetActiveScene().name == "Home")
        {
            Initialization.HomeColliderCount++;
            questionController.WriteSystemTime(Initialization.HomeColliderCount);
            questionController.ChangeCountText(Mathf.Max(3 - Initialization.HomeColliderCount, 0));
        }
        else if (SceneManager.GetActiveScene().name == "Department")
        {
            // Counts on from what GetQRTokenCount returns when QRTokenContains is true, else from
            // 0. For example, a 2 gives 3 uses, and the text shows 5 - 3 = 2.
            Initialization.colliderCount = (questionController.QRTokenContains() ? questionController.GetQRTokenCount() : 0) + 1;
            questionController.WriteQRTokenCount();
            questionController.ChangeCountText(Mathf.Max(5 - Initialization.colliderCount, 0));
        }
    }
}
