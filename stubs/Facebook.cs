// Stand-in for the Facebook SDK, a sign-in service that is not rebuilt. It signs in a local player,
// keeps in the process the scores posted to "/{UserId}/scores" and the feeds posted, and answers the
// Graph requests made through WWW: the scores, highest first, and a blank picture.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void FacebookDelegate(string result);

public static class FB
{
	/// <summary>Host side: the local player that Login signs in.</summary>
	public static string player = Environment.UserName;
	public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	public static readonly List<string> feeds = new List<string>();
	static readonly List<string> players = new List<string>();

	public static string AppId = "1000";
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string AccessToken { get; private set; }

	static FB()
	{
		WWW.servers["graph.facebook.com"] = Graph;
		Logout();
	}

	static string Id(string name)
	{
		if (!players.Contains(name)) players.Add(name);
		return (100001 + players.IndexOf(name)).ToString();
	}

	public static void Init(Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete();
	}

	public static void Login(string scope)
	{
		if (!IsInitialized) { Debug.LogError("FB.Login() called before FB.Init()."); return; }
		IsLoggedIn = true;
		UserId = Id(player);
		AccessToken = "token" + UserId;
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = AccessToken = "";
	}

	public static void Feed(string linkDescription)
	{
		if (IsLoggedIn) feeds.Add(linkDescription);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		if (IsLoggedIn && method == Facebook.HttpMethod.POST && query == "/" + UserId + "/scores") scores[player] = int.Parse(formData["score"]);
	}

	static void Graph(WWW www)
	{
		Uri uri = new Uri(www.url);
		if (uri.AbsolutePath.EndsWith("/picture")) www.texture = new Texture2D();
		else if (uri.AbsolutePath == "/" + AppId + "/scores" && IsLoggedIn && uri.Query == "?access_token=" + AccessToken)
			www.text = JsonSerializer.Serialize(new { data = scores.OrderByDescending(s => s.Value).Select(s => new { user = new { name = s.Key, id = Id(s.Key) }, score = s.Value }) });
		else www.error = "400 Bad Request";
	}
}
