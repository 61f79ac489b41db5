/*
 * Runs start-up against a local TestServer, through GameStart and through each command alone via
 * TestServer.Run. The tests check the requests sent and that the server's config replaces local
 * values. They also check how each kind of failure leaves the config and the audit flag.
 */
using System.Threading;
using Core;
using GalmeVia.Scripts.Start;
using ResUpdate;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void StartOverridesConfigFromServerThenChecksAuditOfItsVersion()
	{
		// The audit URL is a template: with /config answering resVersion 2.0, {0} becomes 2.0 and
		// the check goes to /2.0/status.txt.
		using (var server = new TestServer(path => path == "/config" ? "{\"resVersion\":\"2.0\"}" : "{\"status\":1}", "urlConfig", "config", "urlAuditStatus", "{0}/status.txt"))
		{
			Config.IsInAudit = false;
			new GameObject("GameStart").AddComponent<GameStart>();
			Assert.Equal(new[] { "/config {\"env\":\"dev\",\"appName\":\"xblMathNumber\",\"channel\":\"android\",\"ver\":\"1.0.0\"}", "/2.0/status.txt " }, server.requests);
			Assert.True(Config.IsInAudit);
		}
	}

	[Fact]
	public void ServerErrorTimeOutOrNoNetworkKeepLocalConfigAndSucceed()
	{
		string answer = null;
		int delay = 0;
		// A null answer gives a 500 from TestServer; the 4000 ms delay makes the late answer miss
		// the request's time-out, so its resVersion must not be applied.
		using (var server = new TestServer(path => { Thread.Sleep(delay); return answer; }, "urlConfig", "config"))
		{
			var resVersion = Config.ResVersion;
			Assert.Equal(Command.Status.Success, TestServer.Run(new InitConfigFromServer()));
			answer = "no json";
			Assert.Equal(Command.Status.Success, TestServer.Run(new InitConfigFromServer()));
			answer = "{\"resVersion\":\"late\"}";
			delay = 4000;
			Assert.Equal(Command.Status.Success, TestServer.Run(new InitConfigFromServer()));
			Application.internetReachability = NetworkReachability.NotReachable;
			var status = TestServer.Run(new InitConfigFromServer());
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal(Command.Status.Success, status);
			// Only three requests are recorded, because no request is sent while the network is
			// NotReachable.
			Assert.Equal(3, server.requests.Count);
			Assert.Equal(resVersion, Config.ResVersion);
		}
	}

	[Fact]
	public void AuditStatusOtherThanOneClearsItLoadErrorKeepsIt()
	{
		string answer = "{\"status\":0}";
		using (var server = new TestServer(path => answer, "urlAuditStatus", "{0}/status.txt"))
		{
			Config.IsInAudit = true;
			TestServer.Run(new CheckIsInAuditCommand());
			Assert.False(Config.IsInAudit);
			Config.IsInAudit = true;
			answer = "no json";
			Assert.Equal(Command.Status.Success, TestServer.Run(new CheckIsInAuditCommand()));
			Assert.False(Config.IsInAudit);
			Config.IsInAudit = true;
			// Unparsable text cleared the flag above, but a 500 leaves it set.
			answer = null;
			Assert.Equal(Command.Status.Success, TestServer.Run(new CheckIsInAuditCommand()));
			Assert.True(Config.IsInAudit);
		}
	}
}
