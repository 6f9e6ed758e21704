/*
 * Keeps named string values, components, Texture2D assets and audio clips in dictionaries, which
 * Unity cannot serialize, and mirrors each dictionary into a pair of parallel name and value
 * lists, which it can. Before serialization, SaveFields lets a subclass clear and refill the
 * dictionaries through the AddSerialize methods, and each dictionary is then copied into its
 * lists. After deserialization, the dictionaries are rebuilt from the lists, and ReadFields lets
 * the subclass pull values back through the GetSerialize methods. An override of SaveFields should
 * call the base version first, otherwise keys from the previous save remain and re-adding them is
 * logged as an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelsaBex
{
	/**
	 * Object to save-load specified fields to a Live Prefab
	 */
	public class VeldeTorSerializeBaseV2 : MonoBehaviour,ISerializationCallbackReceiver
	{

		/// <summary>
		/// Entry i of variableNames is the key for entry i of variableList; OnBeforeSerialize fills
		/// both lists together, so their order matches.
		/// </summary>
		[SerializeField]
		List<string> variableNames = new List<string> (); // serialized dictionary sucks, so we use this as a workaround
		[SerializeField]
		List<string> variableList = new List<string> (); // serialized dictionary sucks, so we use this as a workaround
		/// <summary>
		/// Not serialized itself; it is rebuilt from variableNames and variableList in
		/// OnAfterDeserialize.
		/// </summary>
		Dictionary<string,string> variableDict = new Dictionary<string,string>();

		[SerializeField]
		List<string> componentNames = new List<string> ();
		[SerializeField]
		List<Component> componentList = new List<Component> ();
		Dictionary<string,Component> componentDict = new Dictionary<string,Component>();

		[SerializeField]
		List<string> textureNames = new List<string> ();
		[SerializeField]
		List<Texture2D> textureList = new List<Texture2D> ();
		Dictionary<string,Texture2D> textureDict = new Dictionary<string,Texture2D>();

		[SerializeField]
		List<string> audioClipNames = new List<string>();
		[SerializeField]
		List<AudioClip> audioClipList = new List<AudioClip>();
		Dictionary<string,AudioClip> audioClipDict = new Dictionary<string, AudioClip>();

		/**
		 * 保存数据时重写然后在该方法里通过AddSerializeXXX方法添加需要被序列化的变量
		 */
		public virtual void SaveFields ()
		{
			// Emptying all four dictionaries lets each save start clean, so a subclass's Add calls
			// do not clash with keys left from the last save.
			this.variableDict.Clear ();
			this.componentDict.Clear ();
			this.textureDict.Clear ();
			this.audioClipDict.Clear ();
		}

		/**
		 * 读取数据时重写，然后在该方法里通过转换 GetSerializeXXX方法赋值给指定变量
		 */
		public virtual void ReadFields ()
		{
		}

		/**
		 * 添加需要被序列化的变量，只支持基本类型以及由ToString()方法返回值能够对应的变量
		 */
		public void AddSerializeVariable (string name, object value)
		{
			try {
				// Values are stored as their ToString text, so ReadFields has to parse them back;
				// for example, adding "speed" with 3 stores "3", and a null value stays null.
				// Adding a name that is already present makes Dictionary.Add throw; the error is
				// logged and the first value is kept.
				this.variableDict.Add (name, value != null ? value.ToString () : null);
			} catch (Exception e) {
				UnityEngine.Debug.LogError ("Add variable key: " + name + "\n" + e.ToString ());
			}
		}

		/**
		 * 添加需要被序列化的组件，通常来说在UnityEditor里添加了曲线组件后可以不用通过该方法添加，但若通过动态方式添加时
		 * 需要手动把该组件添加到变量存储器内以便下面的序列化
		 */
		public void AddSerializeComponent (string name, Component com)
		{
			try {
				this.componentDict.Add (name, com);
			} catch (Exception e) {
				UnityEngine.Debug.LogError ("Add component key: " + name + "\n" + e.ToString ());
			}
		}

		/**
		 * 添加需要被序列化的图片资源，注意目前只支持Texture2D类型，如果要支持其他类型的图片资源则要更改源码
		 */
		public void AddSerializeTexture2D (string name, Texture2D tex)
		{
			try {
				this.textureDict.Add (name, tex);
			} catch (Exception e) {
				UnityEngine.Debug.LogError ("Add texture key : " + name + "\n" + e.ToString ());
			}
		}

		/**
		 * 添加需要被序列化的声音片段
		 */
		public void AddSerializeAudioClip (string name, AudioClip clip)
		{
			try {
				this.audioClipDict.Add (name, clip);
			} catch (Exception e) {
				UnityEngine.Debug.LogError ("Add audio clip key : " + name + "\n" + e.ToString ());
			}
		}

		/**
		 * 根据变量名获取变量，具体的转换类型需要自己处理
		 */
		public string GetSerializeVariable (string name)
		{
			try {
				// A missing key throws and is caught, so the method returns null; a stored null
				// also returns null, and callers cannot tell these two cases apart.
				return this.variableDict [name];
			} catch (Exception) {
			}
			return null;
		}

		/**
		 * 根据组件名获取组件，具体的转换类型需要自己处理
		 */
		public Component GetSerializeComponent (string name)
		{
			try {
				return this.componentDict [name];
			} catch (Exception) {
			}
			return null;
		}

		/**
		 * 同上，返回Texture2D类型
		 */
		public Texture2D GetSerializeTexture2D (string name)
		{
			try {
				return this.textureDict [name];
			} catch (Exception) {
			}
			return null;
		}

		/**
		 * 同上，返回声音片段
		 */
		public AudioClip GetSerializeAudioClip (string name)
		{
			try {
				return this.audioClipDict [name];
			} catch (Exception) {
			}
			return null;
		}

		/// <summary>
		/// Unity calls this before writing the object, and SaveFields runs first so the lists
		/// reflect the subclass's current state.
		/// </summary>
		public void OnBeforeSerialize ()
		{
			// 保存自身字段的变量
			this.SaveFields ();

			// 把保存的玩家自定义变量序列化
			this.variableNames.Clear ();
			this.variableList.Clear ();
			foreach (KeyValuePair<string,string> keyValue in this.variableDict) {
				this.variableNames.Add (keyValue.Key);
				this.variableList.Add (keyValue.Value);
			}

			// 要序列化组件
			this.componentNames.Clear ();
			this.componentList.Clear ();
			foreach (KeyValuePair<string,Component> keyValue in this.componentDict) {
				this.componentNames.Add (keyValue.Key);
				this.componentList.Add (keyValue.Value);
			}

			// 要序列化图片
			this.textureNames.Clear ();
			this.textureList.Clear ();
			foreach (KeyValuePair<string,Texture2D> keyValue in this.textureDict) {
				this.textureNames.Add (keyValue.Key);
				this.textureList.Add (keyValue.Value);
			}

			// 要序列化声音
			this.audioClipNames.Clear ();
			this.audioClipList.Clear ();
			foreach (KeyValuePair<string,AudioClip> keyValue in this.audioClipDict) {
				this.audioClipNames.Add (keyValue.Key);
				this.audioClipList.Add (keyValue.Value);
			}
		}

		/// <summary>
		/// Each dictionary is replaced with a new instance rather than cleared, and ReadFields runs
		/// only after all four dictionaries are rebuilt.
		/// </summary>
		public void OnAfterDeserialize ()
		{
			// 把序列化的玩家自定义变量反序列化
			this.variableDict = new Dictionary<string, string> ();
			// Only as many pairs as the shorter list holds are read; with three names and two
			// values, the third name is dropped.
			for (int i = 0; i != Mathf.Min (this.variableNames.Count, this.variableList.Count); i++) {
				this.variableDict.Add (this.variableNames [i], this.variableList [i]);
			}
			// 组件的反序列化
			this.componentDict = new Dictionary<string, Component> ();
			for (int i = 0; i != Mathf.Min(this.componentNames.Count, this.componentList.Count); i++) {
				this.componentDict.Add (this.componentNames [i], this.componentList [i]);
			}
			// 反序列化图片
			this.textureDict = new Dictionary<string, Texture2D> ();
			for (int i = 0; i != Mathf.Min(textureNames.Count,textureList.Count); i++) {
				this.textureDict.Add (this.textureNames [i], this.textureList [i]);
			}
			// 反序列化声音
			this.audioClipDict = new Dictionary<string, AudioClip> ();
			for (int i = 0; i != Mathf.Min (this.audioClipNames.Count, this.audioClipList.Count); i++) {
				this.audioClipDict.Add (this.audioClipNames [i], this.audioClipList [i]);
			}
			// 读取自定义变量
			this.ReadFields ();
		}
	}
}
