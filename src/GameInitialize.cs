/*
 * Posts the scanned QR token with the session token once at Start. Each frame it sets isPlayGame
 * to false while the question or value panel is open and true otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameInitialize : MonoBehaviour
{

    public string QRTokenURL;
    public RandomElves elvesGameObject;
    public GameObject valuePanel;

    public GameObject questionPanel;
    public GameObject firstStartImage;

    public bool isPlayGame;
    void Start()
    {
        StartCoroutine(QRTokenAndID());
    }

    // Update is called once per frame
    void Update()
    {
        // This is recomputed every frame, so closing either panel re-enables play on the next
        // Update.
        if (questionPanel.activeSelf || valuePanel.activeSelf)
        {
            isPlayGame = false;
        }else
        {
            isPlayGame = true;
        }
       
    }

    /// <summary>
    ///二维码上传 
    /// </summary>
    /// <returns></returns>
    IEnumerator QRTokenAndID()
    {
        WWWForm wwwFrom = new WWWForm();
        Debug.Log(EasyAR.BarCodeScanner.qrtoken);
        // Both values come from static fields set elsewhere and are read only when the coroutine
        // starts.
        wwwFrom.AddField("qrtoken", EasyAR.BarCodeScanner.qrtoken);
        wwwFrom.AddField("token", SceneLoad.Tokenname);
        using (WWW www = new WWW(QRTokenURL, wwwFrom))
        {
            yield return www;
            Debug.Log(www.text);
        }
    }
}
