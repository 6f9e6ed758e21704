// Stand-in for the host phone app's agent, which the app hands to SPAgent.Init: it keeps what is
// set, answers queries from what it holds or the machine, and prints each command it gets.
using System;
using System.Globalization;
using UnityEngine;
using ZenbeRio;

public class HostAgent : ISPInteractive
{
    public bool SeriesBeenLoadedBefore => false;
    public Vector2 FingerOnePos => Vector2.zero;
    public Vector2 FingerTwoPos => Vector2.zero;
    public uint ResetARFlag => 0;
    public Vector2 MarkerSize => Vector2.zero;
    public Vector3 Gravity { get; set; }

    float shadowDistance;

    public float ShadowDistance
    {
        get { return shadowDistance; }
        set
        {
            shadowDistance = value;
            Command("visible distance set to " + value);
        }
    }

    public string SysLanguage
    {
        get { return CultureInfo.CurrentUICulture.Name; }
    }

    static void Command(string what)
    {
        Console.WriteLine("app: " + what);
    }

    public void SetAppURLImpl(string appURL) => Command("SetAppURL " + appURL);
    public void SetDownloadURLImpl(string downloadURL) => Command("SetDownloadURL " + downloadURL);
    public void JumpToOtherAppImpl() => Command("JumpToOtherApp");
    public void JumpToOtherAppWithLastThreeSplitImpl(string info) => Command("JumpToOtherApp " + info);
    public void ShowUIImpl() => Command("ShowUI");
    public void HideUIImpl() => Command("HideUI");
    public void OpenURLImpl(string url) => Command("OpenURL " + url);
    public void SendClickEventWithLastThreeSplitImpl(string info) => Command("ClickEvent " + info);
    public void SendDurationEventWithLastThreeSplitImpl(string info) => Command("DurationEvent " + info);
    public void ResetARContentImpl() => Command("ResetARContent");
    public void DismissARContentImpl() => Command("DismissARContent");
    public void TakePhotoImpl() => Command("TakePhoto");
    public void StartCaptureImpl() => Command("StartCapture");
    public void StopCaptureImpl() => Command("StopCapture");
    public void ChangeCameraImpl() => Command("ChangeCamera");
    public void PresentAlbumImpl() => Command("PresentAlbum");
}
