/*
 * Checks that ErrorHandler, once created, posts only the first error log of the process to the
 * server named by logHttpServer, ignores plain logs, and posts every CollectMessage call.
 */
using Core;
using GalmeVia;
using UnityEngine;
using Xunit;

public class ErrorHandlerTests
{
	// The only test that logs errors, so the first of the process is its own.
	[Fact]
	public void FirstErrorIsPostedOnceCollectMessageEveryTime()
	{
		using (var server = new TestServer(path => "", "logHttpServer", "log"))
		{
			_ = ErrorHandler.instance;
			Debug.Log("plain");
			Debug.LogError("first failure");
			Debug.LogError("second failure");
			ErrorHandler.instance.CollectMessage("collected", "trace");
			ErrorHandler.instance.CollectMessage("collected", "trace");
			// One post for the first LogError and one for each of the two CollectMessage calls.
			Assert.Equal(3, server.requests.Count);
			Assert.StartsWith("/log id=xblMathNumberClient_dev&typ=log&data=" + Config.ResVersion + "_", server.requests[0]);
			Assert.Contains("_first+failure_", server.requests[0]);
			Assert.EndsWith("&appName=xblMathNumber", server.requests[0]);
			Assert.Contains("_collected_trace&", server.requests[2]);
		}
	}
}
