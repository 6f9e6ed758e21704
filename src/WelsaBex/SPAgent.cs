using UnityEngine;
using System;
using ZenbeRio;

namespace WelsaBex
{
    /// <summary>
    /// Every member forwards to the agent given to Init; until Init runs, or after Init(null),
    /// queries return fixed fallbacks and commands do nothing without error.
    /// </summary>
    public class SPAgent : VeldeTorSerializeBaseV2
    {
        /// <summary>
        /// Set only by Init; Unity does not serialize this interface-typed field, so it stays null
        /// after scene load until Init is called again.
        /// </summary>
        private ISPInteractive m_Agent;
        #region Interface

        #region Query
        /// <summary>
        /// 是否已经加载过场景
        /// </summary>
        public bool SeriesBeenLoadedBefore
        {
            get
            {
                // Without an agent the scene is reported as never loaded before.
                if (m_Agent != null) return m_Agent.SeriesBeenLoadedBefore;
                return false;
            }
        }
        /// <summary>
        /// 获取屏幕中第一个手指的当前位置
        /// </summary>
        public Vector2 FingerOnePos
        {
            get
            {
                if (m_Agent != null) return m_Agent.FingerOnePos;
                // Zero is also a real screen position, so this fallback cannot be told apart from
                // a finger at the corner.
                return Vector2.zero;
            }
        }
        /// <summary>
        /// 获取屏幕中第二个手指的当前位置
        /// </summary>
        public Vector2 FingerTwoPos
        {
            get
            {
                if (m_Agent != null) return m_Agent.FingerTwoPos;
                return Vector2.zero;
            }
        }
        /// <summary>
		/// 获取是否需要重置AR内容的标识
		/// 每次返回大于0的值时，应重置AR内容
		/// </summary>
		/// <value>The reset AR flag.</value>
		public int ResetARFlag
        {
            get
            {
                // The agent reports a uint; values above int.MaxValue wrap to negative here, e.g.
                // 2147483648 becomes -2147483648, which a "greater than 0" check would miss.
                if (m_Agent != null) return (int)m_Agent.ResetARFlag;
                return 0;
            }
        }
        /// <summary>
        /// 获取屏幕中被捕获的图像大小
        /// </summary>
        public Vector2 MarkerSize
        {
            get
            {
                if (m_Agent != null) return m_Agent.MarkerSize;
                // (-1, -1) marks "no agent", since a real size is never negative.
                return new Vector2(-1.0f,-1.0f);
            }
        }
        /// <summary>
        /// 获取或设置当前客户端重力方向
        /// 在STD模式下由当前设备姿态指引
        /// 在GPSAR模式下由地理坐标指引
        /// 在VR模式下由上个AR场景模式决定
        /// </summary>
        public Vector3 Gravity
        {
            get
            {
                if (m_Agent != null) return m_Agent.Gravity;
                // Zero gravity has no direction; normalizing it gives a zero vector.
                return Vector3.zero;
            }
            set
            {
                // The setter is dropped silently when no agent is set, so a later get still
                // returns zero.
                if (m_Agent != null) m_Agent.Gravity = value;
            }
        }
        /// <summary>
        /// 获取或设置可见距离，仅限VR模式
        /// </summary>
        public float ShadowDistance
        {
            get
            {
                if (m_Agent != null) return m_Agent.ShadowDistance;
                // -1 marks "no agent"; a real distance is not negative.
                return -1.0f;
            }
            set
            {
                if (m_Agent != null) m_Agent.ShadowDistance = value;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// 跳转到外部应用
        /// </summary>
        public void JumpToOtherAppWithLastThreeSplit(string info)
        {
            // The info string is passed through unchanged; its format is up to the agent.
            if (m_Agent != null) m_Agent.JumpToOtherAppWithLastThreeSplitImpl(info);
        }
        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowUI()
        {
            if (m_Agent != null) m_Agent.ShowUIImpl();
        }
        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUI()
        {
            if (m_Agent != null) m_Agent.HideUIImpl();
        }
        /// <summary>
        /// 调用外部浏览器并打开url
        /// </summary>
        /// <param name="url">URL</param>
        public void OpenURL(string url)
        {
            if (m_Agent != null) m_Agent.OpenURLImpl(url);
        }
        /// <summary>
        /// 标记事件
        /// 仅发送事件信息
        /// should be seperated in below form : 
        /// eventId + '\t' + eventName + '\t' + eventCode + '\t' + any other information(should not contain a '\t') + '\t' + any other information
        /// </summary>
        /// <param name="info">Info.</param>
        public void SendClickEventWithLastThreeSplit(string info)
        {
            // The string is forwarded unchecked, so a stray tab in a middle field shifts the later
            // fields.
            if (m_Agent != null) m_Agent.SendClickEventWithLastThreeSplitImpl(info);
        }
        /// <summary>
        /// 标记事件
        /// 从进入发送到离开
        /// 其中发送的是进入时发送时传入的info
        /// should be seperated in below form : 
        /// eventId + '\t' + eventName + '\t' + eventCode + '\t' + any other information(should not contain a '\t') + '\t' + any other information
        /// </summary>
        /// <param name="info">Info.</param>
        public void SendDurationEventWithLastThreeSplit(string info)
        {
            if (m_Agent != null) m_Agent.SendDurationEventWithLastThreeSplitImpl(info);
        }
        /// <summary>
        /// 重置AR内容
        /// </summary>
        public void ResetARContent()
        {
            if (m_Agent != null) m_Agent.ResetARContentImpl();
        }
        /// <summary>
        /// 移除AR内容
        /// </summary>
        public void DismissARContent()
        {
            if (m_Agent != null) m_Agent.DismissARContentImpl();
        }
        /// <summary>
        /// 拍照
        /// </summary>
        public void TakePhoto()
        {
            if (m_Agent != null) m_Agent.TakePhotoImpl();
        }
        /// <summary>
        /// 开始录制
        /// 请无休眠的录制两秒再调用StopCapture，否则录制文件损坏
        /// </summary>
        public void StartCapture()
        {
            // With no agent neither start nor stop is forwarded, so the two-second rule only
            // matters once an agent is set.
            if (m_Agent != null) m_Agent.StartCaptureImpl();
        }
        /// <summary>
        /// 结束录制
        /// 请无休眠的录制两秒再调用StopCapture，否则录制文件损坏
        /// </summary>
        public void StopCapture()
        {
            if (m_Agent != null) m_Agent.StopCaptureImpl();
        }
        /// <summary>
        /// Switch back and front camera
        /// Switch down camera would lose photo and capture function
        /// </summary>
        public void ChangeCamera()
        {
            if (m_Agent != null) m_Agent.ChangeCameraImpl();
        }
        /// <summary>
        /// 调出相册
        /// </summary>
        public void PresentAlbum()
        {
            if (m_Agent != null) m_Agent.PresentAlbumImpl();
        }
        #endregion

        #endregion

        /// <summary>
        /// 初始化接口
        /// </summary>
        /// <param name="agent">Actual agent instance.</param>
        public void Init(ISPInteractive agent)
        {
            // Calling again replaces the agent; passing null turns every member back into its
            // fallback.
            m_Agent = agent;
        }

        #region Obsolete
        /// <summary>
        /// 设置主APP URL
        /// </summary>
        /// <param name="appURL">APP URL</param>
        [Obsolete("use JumpToOtherAppWithLastThreeSplit")]
        public void SetAppURL(string appURL)
        {
            // Kept for older content; the later jump method takes the target in its info string.
            if (m_Agent != null) m_Agent.SetAppURLImpl(appURL);
        }
        /// <summary>
        /// 设置主APP下载URL
        /// </summary>
        /// <param name="downloadURL">APP下载URL</param>
        [Obsolete("use JumpToOtherAppWithLastThreeSplit")]
        public void SetDownloadURL(string downloadURL)
        {
            if (m_Agent != null) m_Agent.SetDownloadURLImpl(downloadURL);
        }
        /// <summary>
        /// 跳转到主APP或下载主APP
        /// </summary>
        [Obsolete("use JumpToOtherAppWithLastThreeSplit")]
        public void JumpToOtherApp()
        {
            if (m_Agent != null) m_Agent.JumpToOtherAppImpl();
        }
        #endregion
    }
}
