/*
 * Stand-in for Unity's WWW and JsonUtility (UnityEngine). A WWW makes a real HTTP request, at
 * once in its constructor, so requests go out in the order the code makes them and the request
 * is done when the code first looks. No run leaves the machine: the request is sent only when
 * the address's host is mapped in Host.HostMap, to http://127.0.0.1:port with the same path and
 * query; an unmapped host, or Host.Reachability NotReachable, fails as a device without a
 * network does. JsonUtility reads public fields, as Unity's does.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public bool isDone { get; private set; }
		public string text { get; private set; } = "";
		public string error { get; private set; }

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var uri = new Uri(url);
				if (Host.Reachability == NetworkReachability.NotReachable || !Host.HostMap.TryGetValue(uri.Host, out string local))
					error = "Cannot resolve destination host";
				else
					Send(new Uri("http://" + local + uri.PathAndQuery), postData, headers);
			}
			catch (Exception ex)
			{
				text = "";
				error = ex.Message;
			}
			isDone = true;
		}

		void Send(Uri uri, byte[] postData, Dictionary<string, string> headers)
		{
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null) request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
			using (HttpResponseMessage response = client.Send(request))
			{
				text = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}

		public void Dispose() { }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
