using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The server stand-in, which http_proxy points the program at, and the program on a device of a test's own.
static class App
{
	static readonly string Root = Path.Combine(Path.GetTempPath(), "program-tests-" + Environment.ProcessId);
	public static readonly string Data = Path.Combine(Root, "data");
	static string sample;
	static Process server;
	static int devices;

	static App()
	{
		string repo = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(repo, "stubs", "server")))
			repo = Path.GetDirectoryName(repo);
		sample = Path.Combine(repo, "stubs", "server");
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = Process.Start("python3", new string[] { Path.Combine(repo, "stubs", "server.py"), port.ToString(), Data });
		AppDomain.CurrentDomain.ProcessExit += (s, e) => {
			server.Kill();
			Directory.Delete(Root, true);
		};
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		while (true)
			try {
				new TcpClient("127.0.0.1", port).Dispose();
				break;
			} catch (SocketException) {
				Thread.Sleep(100);
			}
	}

	// A new device (empty cache and prefs), the sample data on the server, no scene yet.
	public static void Install()
	{
		Environment.SetEnvironmentVariable("TMPDIR", Directory.CreateDirectory(Path.Combine(Root, "device" + ++devices)).FullName);
		if (Directory.Exists(Data))
			Directory.Delete(Data, true);
		foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
			Serve(Path.GetRelativePath(sample, file), File.ReadAllBytes(file));
		PlayerLoop.Clear();
		Globals.CurrentStage = Globals.SCREEN_STAGE_category;
		Globals.IsAppBlackMode = Globals.IsAppRated = false;
		InitiationCheckManager.show = false;
		InitiationCheckManager.appID = null;
		gNetwork.adsLoaded = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.lastOpenedURL = null;
	}

	public static void Serve(string path, byte[] bytes)
	{
		path = Path.Combine(Data, path);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, bytes);
	}

	// Stops or continues the server (STOP, CONT).
	public static void Signal(string signal)
	{
		Process.Start("kill", "-" + signal + " " + server.Id).WaitForExit();
	}

	// Runs frames in real time until done, for 5 s at most.
	public static bool Until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 5)
			Example.Wait(0.02f);
		return done();
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// The texts of a form's list items.
	public static string Items(string form)
	{
		return string.Join(",", GameObject.Find(form).GetComponentsInChildren<Text>().Select(t => t.text));
	}

	// The sprites of a form's list icons.
	public static string Icons(string form)
	{
		return string.Join(" ", GameObject.Find(form).GetComponentsInChildren<IconDownloader>().Select(i => i.GetComponent<Image>().sprite.name)).Replace("/category/H10D/", "");
	}
}
