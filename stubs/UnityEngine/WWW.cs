// Stand-in for the Unity engine's WWW and WWWForm: a real form POST with HttpClient. The standard
// http_proxy setting points the game's server address at the stand-in server on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	public class WWW
	{
		private readonly Task<string> request;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
		}

		private static async Task<string> Post(string url, WWWForm form)
		{
			try
			{
				using var client = new HttpClient(new SocketsHttpHandler { Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(10) };
				var reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				return reply.IsSuccessStatusCode ? await reply.Content.ReadAsStringAsync() : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool isDone => request.IsCompleted;

		/// <summary>The reply's body; empty when the request failed or is not done.</summary>
		public string text => request.IsCompleted ? request.Result ?? "" : "";

		/// <summary>Null unless the request is done and failed.</summary>
		public string error => request.IsCompleted && request.Result == null ? "request failed" : null;
	}
}
