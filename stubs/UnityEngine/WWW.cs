// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, a real HTTP request through the
// framework's HttpClient. A form makes the request a POST of its fields.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		string _text = string.Empty;
		string _error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			request = Send(url, form);
		}

		async Task Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null
					? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				_text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				_error = e.Message;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? _text : string.Empty; } }
		public string error { get { return isDone ? _error : null; } }
	}
}
