/*
 * Posts a parameter dictionary as a UTF-8 JSON body and reports the outcome through a callback.
 * Request runs DoRequest as a coroutine on the shared Scheduler object. DoRequest starts the POST
 * and yields until the task completes, then fills one HttpResponse_Lua with the body text and any
 * error before calling the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Core;

namespace Framework
{
	/// <summary>
	/// A POST of the parameters as one JSON object.
	/// </summary>
	public class HttpRequest_JsonData
	{
		public readonly string url;
		public int TimeOutSecond = 10;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public HttpRequest_JsonData(string url) { this.url = url; }

		public void AddParameter(string name, object value)
		{
			parameters[name] = value;
		}
	}

	public class HttpResponse
	{
		public string error;
	}

	public class HttpResponse_Lua : HttpResponse
	{
		public string text;
	}

	public class HttpManager
	{
		/// <summary>
		/// Answers HttpResponse_Lua: text, or error on a failure or once TimeOutSecond has passed.
		/// </summary>
		public void Request(HttpRequest_JsonData request, Action<HttpResponse> callback)
		{
			Scheduler.instance.StartCoroutine(DoRequest(request, callback));
		}

		IEnumerator DoRequest(HttpRequest_JsonData request, Action<HttpResponse> callback)
		{
			var response = new HttpResponse_Lua();
			// The client's Timeout cancels the POST after TimeOutSecond; that surfaces as an
			// exception from send.Result and is caught below.
			using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(request.TimeOutSecond) })
			{
				var send = client.PostAsync(request.url, new StringContent(JsonSerializer.Serialize(request.parameters), Encoding.UTF8, "application/json"));
				while (!send.IsCompleted)
					yield return null;
				try
				{
					// Result on a failed task throws an AggregateException, so GetBaseException is
					// used to reach the underlying message.
					var answer = send.Result;
					response.text = answer.Content.ReadAsStringAsync().Result;
					if (!answer.IsSuccessStatusCode)
						response.error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
				catch (Exception e)
				{
					response.error = e.GetBaseException().Message;
				}
			}
			callback(response);
		}
	}
}
