using System;
using System.Globalization;
using Stubs;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts the game at scene 0 and turns each typed command into the
/// player's input, the engine's contacts and animation events, or simulated time. Every command
/// but show, wait and quit is followed by one frame.
/// </summary>
public class Host
{
	public bool Running { get; private set; } = true;

	public Host(string persistentDataPath, bool mobile, Action<string> output)
	{
		Engine.Reset();
		Engine.PersistentDataPath = persistentDataPath;
		Engine.IsMobilePlatform = mobile;
		Engine.Output = output;
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame();
	}

	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string command = words[0];
		if (command == "quit")
		{
			Quit();
			return;
		}
		if (command == "wait")
		{
			Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (command == "show")
		{
			Show(words[1]);
			return;
		}
		else if (!Apply(command, words))
		{
			Engine.Output?.Invoke("unknown command: " + line);
			return;
		}
		else if (Engine.Frame())
		{
			// A scene that has just loaded gets its first frame, so its scripts have started.
			Engine.Frame();
		}
		if (Engine.QuitRequested) Quit();
	}

	bool Apply(string command, string[] words)
	{
		GameObject target = words.Length > 1 ? Engine.FindAny(words[1]) : null;
		if (command != "key" && (target == null || !target.activeInHierarchy))
		{
			Engine.Output?.Invoke("no active object: " + (words.Length > 1 ? words[1] : ""));
			return true;
		}
		GameObject other = words.Length > 2 ? Engine.FindAny(words[2]) : null;
		switch (command)
		{
			case "down": Engine.Send(target, "OnMouseDown"); break;
			case "up": Engine.Send(target, "OnMouseUp"); break;
			case "click": Click(target); break;
			case "touch":
				Engine.AddTouch(target.transform.position, words[2] == "ended" ? TouchPhase.Ended : TouchPhase.Began);
				break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
			case "collide":
			case "trigger":
			case "exit":
				if (other == null || !other.activeInHierarchy)
				{
					Engine.Output?.Invoke("no active object: " + (words.Length > 2 ? words[2] : ""));
					return true;
				}
				if (command == "collide") Engine.Collide(target, other);
				else if (command == "trigger") Engine.Trigger(target, other);
				else Engine.Exit(target, other);
				break;
			case "event":
				if (words.Length > 3) target.SendMessage(words[2], words[3]); else target.SendMessage(words[2]);
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>A mouse press, a frame, and the release on the object.</summary>
	public static void Click(GameObject target)
	{
		Engine.Send(target, "OnMouseDown");
		if (Engine.Frame()) Engine.Frame();
		Engine.Send(target, "OnMouseUp");
	}

	void Show(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (go == null)
		{
			Engine.Output?.Invoke(name + ": none");
			return;
		}
		TextMesh text = go.GetComponent<TextMesh>();
		Material material = go.GetComponent<Renderer>()?.sharedMaterial;
		Engine.Output?.Invoke(name + ": active " + go.activeInHierarchy + ", position " + go.transform.position
			+ ", scale " + go.transform.localScale + ", rotation " + go.transform.eulerAngles
			+ (text != null ? ", text \"" + text.text.Replace(Environment.NewLine, "\\n") + "\"" : "")
			+ (material != null ? ", colour " + material.color + ", offset " + material.mainTextureOffset : ""));
	}

	void Quit()
	{
		Engine.Quit();
		Running = false;
	}
}
