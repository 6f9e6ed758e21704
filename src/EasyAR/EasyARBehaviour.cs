/*
 * Holds the license key, initializes and builds EasyAR once, and forwards application pause,
 * resume and quit to the engine.
 */
using UnityEngine;

namespace EasyAR
{
    public class EasyARBehaviour : MonoBehaviour
    {
        [TextArea (1, 10)]
        public string Key;
        
        
        bool initialized = false;
        protected virtual void Awake()
        {
            Initialize();
        }

        /// <summary>
        /// Mirrors the application's pause state onto the engine.
        /// </summary>
        protected virtual void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                Engine.Pause();
            }
            else
            {
                Engine.Resume();
            }
        }

        protected virtual void OnApplicationQuit()
        {
            Engine.OnApplicationQuit();
        }

        public void Initialize()
        {
            // The flag is set before building, so a failed build is logged but is not retried on
            // any later call.
            if (initialized)
            {
                return;
            }

            initialized = true;
			
            ARBuilder.Instance.InitializeEasyAR(Key);
            if (!ARBuilder.Instance.EasyBuild())
            {
                Debug.LogError("fail to build AR");
                return;
            }
        }
    }
}
