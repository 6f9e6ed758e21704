// Stand-in for the Unity engine: waiting in coroutines, form posts and JSON.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A coroutine yielding this resumes once that much game time has passed.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// Posts the form in the background; a coroutine yielding it resumes when the reply came.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> reply;

        public WWW(string url, WWWForm form)
        {
            reply = Task.Run(async () =>
            {
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                return await response.Content.ReadAsStringAsync();
            });
        }

        public bool isDone
        {
            get { return reply.IsCompleted; }
        }

        /// <summary>The reply's body; empty until it came, or when the post failed.</summary>
        public string text
        {
            get { return reply.IsCompletedSuccessfully ? reply.Result : ""; }
        }

        public string error
        {
            get { return reply.IsFaulted ? reply.Exception.InnerException.Message : null; }
        }

        public void Dispose()
        {
        }
    }

    public static class JsonUtility
    {
        /// <summary>Fills the public fields by name; unknown names are ignored.</summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
