// Stand-in for the Unity engine's static services (Time, Input, Application, Debug, Resources,
// SceneManager, Social with its local platform): only the members that the game's scripts call,
// each answered by Stubs.Engine's simulated clock, input and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using Stubs;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled seconds since the game started.</summary>
		public static float time { get { return (float)Engine.time; } }

		public static float deltaTime { get { return Engine.FixedStep * timeScale; } }

		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Keys and touches that the host set for this frame.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

		public static int touchCount { get { return Engine.touches.Count; } }

		public static Touch GetTouch(int index) { return Engine.touches[index]; }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }

		public static bool isMobilePlatform { get { return Engine.IsMobilePlatform; } }

		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

		public static void Quit()
		{
			Debug.Log("[Application.Quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Convert.ToString(message)); }

		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }

		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public static class Resources
	{
		/// <summary>
		/// One Sprite for each PNG file under Resources/path beside the program, named by the file.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(Sprite) && Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*.png");
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					byte[] header = new byte[24];
					using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(header, 0, header.Length);
					int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
					int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
					Sprite sprite = new Sprite { name = Path.GetFileNameWithoutExtension(file), size = new Vector2(width / 100f, height / 100f) };
					found.Add((T)(Object)sprite);
				}
			}
			return found.ToArray();
		}
	}

	/// <summary>
	/// The engine's own local platform: the local user signs in at once, and reports are kept.
	/// </summary>
	public static class Social
	{
		public static ILocalUser localUser { get { return Local.user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Local.ReportedProgress.Add((achievementID, progress));
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Local.ReportedScores.Add((board, score));
			callback(true);
		}

		public static void ShowAchievementsUI() { Debug.Log("[Social] achievements shown"); }

		public static void ShowLeaderboardUI() { Debug.Log("[Social] leaderboard shown"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public class Local : ILocalUser
	{
		internal static Local user = new Local();

		public static readonly List<(string id, double progress)> ReportedProgress = new List<(string, double)>();
		public static readonly List<(string board, long score)> ReportedScores = new List<(string, long)>();

		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

		public static void LoadScene(string sceneName) { Engine.RequestScene(Engine.SceneIndex(sceneName)); }

		public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName, buildIndex = Engine.SceneBuildIndex }; }
	}
}
