using UnityEngine;

namespace ZenbeRio
{
    /// <summary>
    /// VeldeTor Interface,used for agent's bridge
    /// </summary>
    public interface ISPInteractive
    {
        /// <summary>
        /// Has the series been loaded before
        /// </summary>
        bool SeriesBeenLoadedBefore { get; }
        /// <summary>
        /// Get the current position of the first finger on the screen
        /// </summary>
        Vector2 FingerOnePos { get; }
        /// <summary>
        /// Get the current position of the second finger on the screen
        /// </summary>
        Vector2 FingerTwoPos { get; }
        /// <summary>
        /// Used to identification if AR content should be reset
        /// </summary>
        uint ResetARFlag { get; }
        /// <summary>
        /// Get the size of captured image in the screen
        /// </summary>
        Vector2 MarkerSize { get; }
        /// <summary>
        /// Get or set gravity of client
        /// In STD mode, this instructed by current device attitude
        /// In GPSAR mode, this instructed by geographic location
        /// In VR mode, this determined by AR mode user previous used
        /// </summary>
        Vector3 Gravity { get; set; }
        /// <summary>
        /// Get or set visible distance : VR Mode Only
        /// </summary>
        float ShadowDistance { get; set; }

        /// <summary>
        /// Set targeted app URI
        /// </summary>
        /// <param name="appURL">App URL.</param>
        void SetAppURLImpl(string appURL);
        /// <summary>
        /// Set targeted app downloading URI
        /// </summary>
        /// <param name="downloadURL">Download URL.</param>
        void SetDownloadURLImpl(string downloadURL);
        /// <summary>
        /// Jump to another app or download another app
        /// </summary>
        void JumpToOtherAppImpl();
        /// <summary>
        /// Jump to other app
        /// </summary>
		void JumpToOtherAppWithLastThreeSplitImpl(string info);
        /// <summary>
        /// Show UI
        /// </summary>
        void ShowUIImpl();
        /// <summary>
        /// Hide UI
        /// </summary>
        void HideUIImpl();
        /// <summary>
        /// Transfer open url to browser
        /// </summary>
        /// <param name="url">URL</param>
        void OpenURLImpl(string url);
        /// <summary>
        /// Mark events
        /// Send information only
        /// should be seperated in below form : 
        /// eventId + '\t' + eventName + '\t' + eventCode + '\t' + any other information(should not contain a '\t') + '\t' + any other information
        /// </summary>
        /// <param name="info">Info.</param>
		void SendClickEventWithLastThreeSplitImpl(string info);
		/// <summary>
		/// Mark events
        /// sending from the time entered and ending at the time leaving
        /// should be seperated in below form : 
        /// eventId + '\t' + eventName + '\t' + eventCode + '\t' + any other information(should not contain a '\t') + '\t' + any other information
		/// </summary>
		/// <param name="info">Info.</param>
		void SendDurationEventWithLastThreeSplitImpl(string info);
		/// <summary>
		/// Reset AR content
		/// </summary>
		void ResetARContentImpl();
		/// <summary>
		/// Dismiss AR content
		/// </summary>
		void DismissARContentImpl();
		/// <summary>
		/// Take photo
		/// </summary>
		void TakePhotoImpl();
		/// <summary>
		/// Start record
        /// DO NOT SLEEP UNTIL 2 SECENDS LATER, OR THE CAPTURE VIDEO WOULD BREAK
		/// </summary>
		void StartCaptureImpl();
        /// <summary>
        /// Stop record
        /// DO NOT SLEEP UNTIL 2 SECENDS LATER, OR THE CAPTURE VIDEO WOULD BREAK
        /// </summary>
        void StopCaptureImpl();
        /// <summary>
        /// Switch back and front camera
        /// Switch down camera would lose photo and capture function
        /// </summary>
        void ChangeCameraImpl();
        /// <summary>
        /// Present album
        /// </summary>
        void PresentAlbumImpl();
        /// <summary>
        /// Get System Language
        /// </summary>
        string SysLanguage { get; }


    }
}
