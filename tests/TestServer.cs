using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Core;
using Xunit;

// Config, the singletons and the engine are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// HTTP on 127.0.0.1: records "path body" of each request and answers answer(path), a 500 for null.
/// Each pair of settings names a Config value and the path on this server that it is pointed at.
/// </summary>
class TestServer : IDisposable
{
	readonly HttpListener _listener = new HttpListener();
	public readonly List<string> requests = new List<string>();

	public TestServer(Func<string, string> answer, params string[] settings)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		_listener.Prefixes.Add(url);
		_listener.Start();
		new Thread(() => Serve(answer)) { IsBackground = true }.Start();
		var values = new Dictionary<string, object>();
		for (int i = 0; i < settings.Length; i += 2)
			values[settings[i]] = url + settings[i + 1];
		Config.OverrideFromServer(values);
	}

	void Serve(Func<string, string> answer)
	{
		try
		{
			while (true)
			{
				var context = _listener.GetContext();
				var path = context.Request.Url.AbsolutePath;
				requests.Add(path + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
				var text = answer(path);
				context.Response.StatusCode = text == null ? 500 : 200;
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text ?? ""));
				context.Response.Close();
			}
		}
		catch (Exception)
		{
			// closed by Dispose
		}
	}

	public static Command.Status? Run(Command command)
	{
		Command.Status? status = null;
		command.Execute(s => status = s);
		return status;
	}

	public void Dispose()
	{
		_listener.Close();
	}
}
