/*
 * Tests the HTTP loader against a local echo server, checks the hash helpers against fixed
 * digests, and checks the draws of Randomizer and DataStorage.ID. FreePort and Serve set up a
 * listener on a loopback port. Load runs the loader's coroutine on a new MonoBehaviour and pumps
 * host frames until LoadComplete fires. HTTPLoader.forceNoCache is static, so the test resets it
 * in finally, where it cannot leak into later loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	/// <summary>Hosts the loader's coroutine, as any script of a scene would.</summary>
	class LoaderHost : MonoBehaviour { }

	static int FreePort()
	{
		// Binding to port 0 lets the operating system pick an unused port, which is read back and
		// then released for the caller.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>A server on 127.0.0.1 that answers with the method, path, query and body it got.</summary>
	static HttpListener Serve(string url)
	{
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// Each request is answered on a pool thread with "METHOD PATHANDQUERY BODY"; a GET with no
		// body yields "GET /a?b=1 ", trailing space included.
		Task.Run(async () =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c = await server.GetContextAsync();
				string body = new StreamReader(c.Request.InputStream).ReadToEnd();
				byte[] answer = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + " " + body);
				c.Response.OutputStream.Write(answer, 0, answer.Length);
				c.Response.Close();
			}
		});
		return server;
	}

	static HTTPLoader.HTTPResult Load(HTTPLoader loader)
	{
		HTTPLoader.HTTPResult? result = null;
		loader.LoadComplete += r => result = r;
		new GameObject("loader").AddComponent<LoaderHost>().StartCoroutine(loader.load());
		// Each pass sleeps 10 ms of real time for the server thread and advances one 0.1-second
		// host frame for the coroutine; after 1000 passes the NotNull assert fails instead of the
		// loop hanging.
		for (int i = 0; i < 1000 && result == null; i++)
		{
			Thread.Sleep(10);
			Host.Frame(0.1f);
		}
		Assert.NotNull(result);
		return result.Value;
	}

	[Fact]
	public void LoaderGetsAndPostsThroughTheServerAndReportsAFailingAddress()
	{
		string url = "http://127.0.0.1:" + FreePort() + "/";
		using HttpListener server = Serve(url);
		Assert.Equal(new HTTPLoader.HTTPResult("GET /a?b=1 ", string.Empty), Load(new HTTPLoader(url + "a?b=1")));

		HTTPLoader.forceNoCache = true;
		try
		{
			HTTPLoader get = new HTTPLoader(url + "a?b=1");
			WWWForm form = new WWWForm();
			form.AddField("name", "x y");
			HTTPLoader post = new HTTPLoader(url + "p", form);
			// With forceNoCache an r parameter of digits is appended, after & when a query already
			// exists and after ? otherwise; the form body is URL-encoded, so "x y" arrives as
			// "x+y".
			Assert.Matches(@"^GET /a\?b=1&r=\d+ $", Load(get).content);
			HTTPLoader.HTTPResult posted = Load(post);
			Assert.Matches(@"^POST /p\?r=\d+ name=x\+y$", posted.content);
			Assert.Equal(string.Empty, posted.error);
		}
		finally
		{
			HTTPLoader.forceNoCache = false;
		}

		// A second free port has no listener, so the load fails with empty content and a non-empty
		// error.
		HTTPLoader.HTTPResult failed = Load(new HTTPLoader("http://127.0.0.1:" + FreePort() + "/"));
		Assert.Equal(string.Empty, failed.content);
		Assert.False(string.IsNullOrEmpty(failed.error));
		AssertNoErrors();
	}

	[Fact]
	public void HashesMatchPublishedDigests()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.genHashMD5("abc"));
		// RFC 4231, test case 2.
		Assert.Equal("164B7A7BFCF819E2E395FBE73B56E0A387BD64222E831FD610270CD7EA2505549758BF75C05A994A6D034F65F8F0E6FDCAEAB1A34D4A6B4B636E070A38BCE737",
			Crypto.genHashSHA512("what do ya want for nothing?", "Jefe"));
	}

	[Fact]
	public void RandomizerGivesEveryNumberOfItsRangeOnceThenSaysSo()
	{
		// Both ends are included: 3 to 7 gives five numbers, and a sixth draw throws.
		Randomizer r = new Randomizer(new NumberRange { min = 3, max = 7 });
		List<int> got = new List<int>();
		for (int i = 0; i < 5; i++) got.Add(r.getRandom());
		got.Sort();
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, got);
		Assert.Contains("You have generated all numbers", Assert.Throws<Exception>(() => r.getRandom()).Message);

		HashSet<int> ids = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			// All 200 draws must fall within 1000000 to 2000000 and none may repeat.
			int id = DataStorage.Instance.ID;
			Assert.InRange(id, 1000000, 2000000);
			Assert.True(ids.Add(id));
		}
	}

	[Fact]
	public void RandomizerDrawsItsEndsAsOftenAsItsMiddleAndRepeatsTheOneNumberOfItsRange()
	{
		// The generator is seeded, as GameTest seeds the engine's, so the draws repeat.
		Randomizer dice = new Randomizer(1, 3);
		// The private field r is replaced by a Random seeded with 7, so the counts repeat; passing
		// true lets the 3000 draws go past the range's three numbers, and each count must land
		// within 100 of 1000.
		typeof(Randomizer).GetField("r", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dice, new System.Random(7));
		int[] counts = new int[4];
		for (int i = 0; i < 3000; i++) counts[dice.getRandom(true)]++;
		for (int n = 1; n <= 3; n++) Assert.InRange(counts[n], 900, 1100);

		Randomizer one = new Randomizer(4, 4);
		Assert.Equal(4, one.getSemi());
		// The repeat draw runs on a task with a 5-second wait, so a getSemi that never returns
		// fails the test instead of hanging it.
		Task<int> again = Task.Run(() => one.getSemi());
		Assert.True(again.Wait(5000));
		Assert.Equal(4, again.Result);
	}
}
