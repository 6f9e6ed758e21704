// Stand-in for the EasyAR SDK: the base behaviours the project's subclasses derive from, ARBuilder,
// Engine and Target. There is no camera: the host calls CameraDeviceBaseBehaviour to say what the
// camera sees, and the augmenters and trackers raise the SDK's events for it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EasyAR
{
    public class Target
    {
        public int Id { get; internal set; }
        public string Name { get; internal set; }
    }

    public class ARBuilder
    {
        public static ARBuilder Instance { get; } = new ARBuilder();

        public List<ImageTrackerBaseBehaviour> TrackerBehaviours { get; private set; } = new List<ImageTrackerBaseBehaviour>();
        public List<AugmenterBaseBehaviour> AugmenterBehaviours { get; private set; } = new List<AugmenterBaseBehaviour>();
        string key;

        /// <summary>Keeps the key; the stand-in checks none.</summary>
        public void InitializeEasyAR(string key)
        {
            this.key = key;
        }

        /// <summary>Gathers the running scene's trackers and augmenters; false without a camera device.</summary>
        public bool EasyBuild()
        {
            TrackerBehaviours = UnityEngine.Object.FindObjectsOfType<ImageTrackerBaseBehaviour>().ToList();
            AugmenterBehaviours = UnityEngine.Object.FindObjectsOfType<AugmenterBaseBehaviour>().ToList();
            if (UnityEngine.Object.FindObjectOfType<CameraDeviceBaseBehaviour>() == null)
            {
                return false;
            }
            foreach (ImageTrackerBaseBehaviour tracker in TrackerBehaviours)
            {
                tracker.loadPending = true;
            }
            return true;
        }
    }

    public static class Engine
    {
        public static void Pause()
        {
            Debug.Log("AR engine paused");
        }

        public static void Resume()
        {
            Debug.Log("AR engine resumed");
        }

        public static void OnApplicationQuit()
        {
            Debug.Log("AR engine stopped");
        }
    }

    public class ImageTrackerBaseBehaviour : MonoBehaviour
    {
        public event Action<ImageTrackerBaseBehaviour, ImageTargetBaseBehaviour, Target, bool> TargetLoad, TargetUnload;
        internal bool loadPending;

        /// <summary>Loads the scene's image targets on the frame after the build.</summary>
        void Update()
        {
            if (!loadPending)
            {
                return;
            }
            loadPending = false;
            foreach (ImageTargetBaseBehaviour target in FindObjectsOfType<ImageTargetBaseBehaviour>())
            {
                target.tracker = this;
                TargetLoad?.Invoke(this, target, target.Target, true);
            }
        }

        internal void Unload(ImageTargetBaseBehaviour target)
        {
            TargetUnload?.Invoke(this, target, target.Target, true);
        }
    }

    public class ImageTargetBaseBehaviour : MonoBehaviour
    {
        static int lastId;
        internal ImageTrackerBaseBehaviour tracker;
        Target target;

        public Target Target
        {
            get { return target ??= new Target { Id = ++lastId, Name = name }; }
        }

        void OnDestroy()
        {
            tracker?.Unload(this);
        }
    }

    public class AugmenterBaseBehaviour : MonoBehaviour
    {
        public event Action<AugmenterBaseBehaviour, ImageTargetBaseBehaviour, Target> TargetFound, TargetLost;
        public event Action<AugmenterBaseBehaviour, string> TextMessage;

        internal void Track(ImageTargetBaseBehaviour target, bool found)
        {
            (found ? TargetFound : TargetLost)?.Invoke(this, target, target.Target);
        }

        internal void Read(string text)
        {
            TextMessage?.Invoke(this, text);
        }
    }

    public class CameraDeviceBaseBehaviour : MonoBehaviour
    {
        ImageTargetBaseBehaviour inView;

        /// <summary>The host's camera sees a QR code: its text reaches each augmenter when the
        /// scene has a barcode scanner.</summary>
        public void SeeQRCode(string text)
        {
            if (FindObjectOfType<BarCodeScannerBaseBehaviour>() == null)
            {
                return;
            }
            foreach (AugmenterBaseBehaviour augmenter in ARBuilder.Instance.AugmenterBehaviours)
            {
                augmenter.Read(text);
            }
        }

        /// <summary>The host's camera sees the image target of that name, or none for null; false
        /// when the scene has no such target.</summary>
        public bool SeeTarget(string targetName)
        {
            ImageTargetBaseBehaviour next = FindObjectsOfType<ImageTargetBaseBehaviour>().FirstOrDefault(target => target.name == targetName);
            if (targetName != null && next == null)
            {
                return false;
            }
            if (next == inView)
            {
                return true;
            }
            foreach (AugmenterBaseBehaviour augmenter in ARBuilder.Instance.AugmenterBehaviours)
            {
                if (inView != null)
                {
                    augmenter.Track(inView, false);
                }
                if (next != null)
                {
                    augmenter.Track(next, true);
                }
            }
            inView = next;
            return true;
        }
    }

    public class BarCodeScannerBaseBehaviour : MonoBehaviour
    {
    }

    public class RealityPlaneBaseBehaviour : MonoBehaviour
    {
    }

    public class RenderCameraBaseBehaviour : MonoBehaviour
    {
    }

    public class VideoPlayerBaseBehaviour : MonoBehaviour
    {
    }
}
