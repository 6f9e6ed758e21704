/*
 * Starts EasyAR, attaches logging handlers to every augmenter and tracker the builder holds, and
 * reacts to decoded code text. A text message is accepted only when the previous accepted one is
 * more than 2.5 seconds old. An accepted message opens the barcode panel and is parsed for a
 * token, which is stored in the static qrtoken, and for a show value. When the show value equals
 * "Department", that scene is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyAR;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EasyAR
{
    public class BarCodeScanner : MonoBehaviour
    {

        /// <summary>
        /// Holds the last token parsed from a code. Because it is static, it keeps its value across
        /// scene loads, and it is set even when no scene is loaded afterwards.
        /// </summary>
        public static string qrtoken = string.Empty;

        const string title = "Please enter KEY first!";
        const string boxtitle = "===PLEASE ENTER YOUR KEY HERE===";
        const string keyMessage =
            "Steps to create the key for this sample:\n  " +
            "1. login www.easyar.com\n  " +
            "2. create app with\n      " +
            "Name: HelloARQRCode (Unity)\n      " +
            "Bundle ID: cn.easyar.samples.unity.helloarqrcode\n  " +
            "3. find the created item in the list and show key\n  " +
            "4. replace all text in TextArea with your key";

        bool startShowMessage = true;

        void Awake()
        {
            // EasyARBehaviour guards Initialize with a flag, so calling it here and from that
            // component's own Awake builds only once, whichever runs first. The placeholder-key
            // check only logs; it does not stop initialization.
            EasyARBehaviour easyAR = FindObjectOfType<EasyARBehaviour> ();
            if (easyAR.Key.Contains (boxtitle)) {
                Debug.LogError (title + " " + keyMessage);
            }
            easyAR.Initialize ();

            foreach (var augmenterBehaviour in ARBuilder.Instance.AugmenterBehaviours) {
                augmenterBehaviour.TargetFound += OnTargetFound;
                augmenterBehaviour.TargetLost += OnTargetLost;
                augmenterBehaviour.TextMessage += OnTextMessage;
            }

            foreach (var trackerBehaviour in ARBuilder.Instance.TrackerBehaviours) {
                trackerBehaviour.TargetLoad += OnTargetLoad;
                trackerBehaviour.TargetUnload += OnTargetUnload;
            }
        }

        void OnTargetFound (AugmenterBaseBehaviour augmenterBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target)
        {
            Debug.Log (string.Format ("<Global Handler> Found: {0}", target.Id));
        }

        void OnTargetLost (AugmenterBaseBehaviour augmenterBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target)
        {
            Debug.Log (string.Format ("<Global Handler> Lost: {0}", target.Id));
        }

        void OnTargetLoad (ImageTrackerBaseBehaviour trackerBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target, bool status)
        {
            Debug.Log (string.Format ("<Global Handler> Load target ({0}): {1} ({2})  -> {3}", status, target.Id, target.Name, trackerBehaviour));
        }

        void OnTargetUnload (ImageTrackerBaseBehaviour trackerBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target, bool status)
        {
            Debug.Log (string.Format ("<Global Handler> Unload target ({0}): {1} ({2})  -> {3}", status, target.Id, target.Name, trackerBehaviour));
        }

        void OnTextMessage (AugmenterBaseBehaviour augmenterBehaviour, string text)
        {
            // Works as a throttle: ShowMessage clears the flag before its first yield, so repeated
            // reads of the same code within 2.5 seconds are dropped.
            if (startShowMessage)
            {
                Debug.Log (text);
                StartCoroutine (ShowMessage (text));
                FindObjectOfType<BarCodeUI>().OpenBarCodePanel();
            }
        }

        IEnumerator ShowMessage (string text)
        {
            startShowMessage = false;

            FindBarCode(text);

            yield return new WaitForSeconds(2.5f);

            startShowMessage = true;
        }
        
        /// <summary>
        /// Worked example: 'a?token=abc&amp;show=Department' keeps 'token=abc&amp;show=Department'
        /// after the first '?'. The first pair loses its first six characters, giving 'abc', and
        /// the second pair's value is 'Department'. Any malformed step returns with nothing set
        /// beyond that point.
        /// </summary>
        void FindBarCode(String text)
        {
            Debug.Log(text);
            string[] query = text.Split('?');
            if (query.Length < 2)
            {
                return;
            }
            string qrcodetoken=query[1];
            string[] parameters = qrcodetoken.Split('&');
            if (parameters.Length < 2 || parameters[0].Length < 6)
            {
                return;
            }
            // Drops exactly six characters whatever name comes before '='. The length check above
            // keeps Substring from throwing.
            qrtoken = parameters[0].Substring(6);
            string[] showPair = parameters[1].Split('=');
            if (showPair.Length < 2)
            {
                return;
            }
            // Only the text between the first and second '=' is used, so extra '=' characters
            // truncate the value.
            string isShow = showPair[1];
            Debug.Log(qrtoken);
            Debug.Log(isShow);
            if (isShow == "Department")
            {
                SceneManager.LoadScene("Department");
            }
            else
            {
                return;
            }
        }
    }
}
