/*
 * Shows the intro image instead of the ball and elf models on the first launch, and records in
 * PlayerPrefs that the launch happened. FirstTeacher later hides a counting-down object and brings
 * the models back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class EventOfCollider : MonoBehaviour
{

    public GameObject firstStartImage;

    public GameObject ballModel;
    public GameObject elvesModel; 
    void Start()
    {
        if (PlayerPrefs.GetString("FirstStartGame") == "true")//非第一次进入
        {
            ballModel.SetActive(true);
            elvesModel.SetActive(true);
            firstStartImage.SetActive(false);
        }
        else if (PlayerPrefs.GetString("FirstStartGame") != "true")//第一次进入游戏
        {
            ballModel.SetActive(false);
            elvesModel.SetActive(false);
            firstStartImage.SetActive(true);
            // Saved before the coroutine starts, so every later launch takes the first branch.
            PlayerPrefs.SetString("FirstStartGame", "true");
            StartCoroutine(ballModel.GetComponent<ReportData>().ReceiveJson());
        }
    }

}
