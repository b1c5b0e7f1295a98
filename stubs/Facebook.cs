// Stand-in for the Facebook SDK for Unity (sign-in and sharing). No network: Init calls back at
// once, Login signs a stand-in user in, Feed keeps the fields of the post for the host and tests to
// read and calls back; FbDebug writes to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.MiniJSON
{
	public static class Json { }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);

public class FBResult
{
	public readonly string Text;

	public FBResult(string text) { Text = text; }

	public override string ToString() { return Text; }
}

public static class FB
{
	/// <summary>The fields of the last post Feed received, by parameter name.</summary>
	public static Dictionary<string, string> LastFeed { get; private set; }

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		if (callback != null) callback(new FBResult("{\"user_id\":\"stand-in\",\"scope\":\"" + scope + "\"}"));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		LastFeed = null;
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		LastFeed = new Dictionary<string, string> {
			{ "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption },
			{ "linkDescription", linkDescription }, { "picture", picture }
		};
		if (callback != null) callback(new FBResult("{\"id\":\"stand-in-post\"}"));
	}
}

public static class FbDebug
{
	public static void Warn(string msg) { Debug.LogWarning(msg); }
	public static void Error(string msg) { Debug.LogError(msg); }
}
