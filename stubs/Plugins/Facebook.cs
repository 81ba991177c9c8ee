// Stand-in for the Facebook SDK (a sign-in and sharing service that can't be had here). It has one
// user, signs in at once, answers the Graph queries the game sends (the user's names, the scores
// it was sent, a blank picture) and answers a feed share with a post id. MiniJSON's Deserialize
// goes through System.Text.Json. A failed Graph query answers with an error body, as the Graph API
// does; a test can make the next one fail. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IShareResult : IResult { string PostId { get; } }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }

	class Result : ILoginResult, IShareResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary => MiniJSON.Json.Deserialize(RawResult) as IDictionary<string, object>;
		public AccessToken AccessToken { get; set; }
		public string PostId { get; set; }
		public Texture2D Texture { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		public const string UserId = "1000001", FirstName = "Juan", LastName = "Dela Cruz";
		static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
		/// <summary>The feed posts shared: the description of each.</summary>
		public static readonly List<string> SharedDescriptions = new List<string>();
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		/// <summary>Set by a test: the next Graph query fails with this error.</summary>
		public static string NextError;

		static FB()
		{
			Host.OnReset += () =>
			{
				IsInitialized = IsLoggedIn = false;
				NextError = null;
				AccessToken.CurrentAccessToken = null;
				scores.Clear();
				SharedDescriptions.Clear();
			};
		}

		/// <summary>The SDK calls back from its own message handler: an exception there is logged, as Unity does.</summary>
		static void Call(Action callback)
		{
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			Call(() => onInitComplete?.Invoke());
		}

		public static void ActivateApp() { }

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(callback);
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(callback);

		static void LogIn(FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = true;
			AccessToken.CurrentAccessToken = new AccessToken { TokenString = "token-" + UserId };
			var result = new Result { AccessToken = AccessToken.CurrentAccessToken, RawResult = JsonSerializer.Serialize(new { access_token = AccessToken.CurrentAccessToken.TokenString, user_id = UserId }) };
			Call(() => callback?.Invoke(result));
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			AccessToken.CurrentAccessToken = null;
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			if (!IsLoggedIn)
			{
				Call(() => callback?.Invoke(new Result { Error = "not logged in" }));
				return;
			}
			SharedDescriptions.Add(linkDescription);
			string postId = UserId + "_" + SharedDescriptions.Count;
			Call(() => callback?.Invoke(new Result { PostId = postId, RawResult = JsonSerializer.Serialize(new { id = postId }) }));
		}

		/// <summary>Graph queries: the user, posting and reading scores, a blank 128×128 picture.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			var result = new Result();
			if (NextError != null || !IsLoggedIn)
				result.Error = NextError ?? "not logged in";
			else if (query.Contains("me?fields="))
				result.RawResult = JsonSerializer.Serialize(new { id = UserId, first_name = FirstName, last_name = LastName });
			else if (query.StartsWith("me/scores") && method == HttpMethod.POST)
			{
				scores[UserId] = int.Parse(formData["score"]);
				result.RawResult = "{\"success\":true}";
			}
			else if (query.StartsWith("/app/scores"))
				result.RawResult = JsonSerializer.Serialize(new
				{
					data = scores.OrderByDescending(s => s.Value).Select(s => new { score = s.Value, user = new { id = s.Key, name = FirstName + " " + LastName } })
				});
			else if (query.Contains("/picture"))
			{
				result.Texture = new Texture2D(128, 128);
				result.RawResult = "";
			}
			else
				result.Error = "unknown query " + query;
			NextError = null;
			if (result.Error != null)
				result.RawResult = JsonSerializer.Serialize(new { error = new { message = result.Error } });
			Call(() => callback?.Invoke(result));
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long.</summary>
		public static object Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			using var document = JsonDocument.Parse(json);
			return Convert(document.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out var l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
