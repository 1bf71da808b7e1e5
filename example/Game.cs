// Plays the engine's part: builds each scene from the scripts in src/, runs its frames, and turns
// typed lines into the player's input and the physics' contacts. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Game
{
	// Objects whose scripts have had Start, and the keys held in the frame before.
	static HashSet<GameObject> started = new HashSet<GameObject>();
	static HashSet<string> heldBefore = new HashSet<string>();

	public static void Main()
	{
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Run(string line)
	{
		// At most three parts, so the last keeps its spaces: "type 1 Mary Ann, Jr." gives words[2]
		// = "Mary Ann, Jr.".
		string[] words = line.Split(' ', 3);
		// Looked up for every command but used only by collide and out; null when the word is
		// missing or no scene object has the tag, and the first match in scene order otherwise.
		GameObject first = words.Length > 1 ? GameObject.FindGameObjectWithTag(words[1]) : null;
		GameObject other = words.Length > 2 ? GameObject.FindGameObjectWithTag(words[2]) : null;
		switch(words[0])
		{
			case "scene":
				Load(int.Parse(words[1]));
				break;
			case "frames":
				Frames(int.Parse(words[1]));
				break;
			case "hold":
				Input.held.Add(words[1]);
				break;
			case "release":
				Input.held.Remove(words[1]);
				break;
			case "axis":
				Input.horizontal = float.Parse(words[1]);
				break;
			case "type":
				// The key is the text field's number, counted from 1 in the order OnGUI draws
				// fields each frame; "type 2" with no text types an empty string.
				GUI.typed[int.Parse(words[1])] = words.Length > 2 ? words[2] : "";
				break;
			case "click":
				// Drops "click " so the button text may hold spaces.
				GUI.clicked = line.Substring(6);
				break;
			// The guarded cases must come before the plain collide and out below, which catch a
			// missing or destroyed object through the implicit bool.
			case "collide" when first && other:
				first.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
				break;
			case "out" when first:
				first.SendMessage("OnBecameInvisible");
				break;
			case "collide":
			case "out":
				Console.WriteLine("no such object: " + line);
				break;
			case "show":
				foreach(GameObject go in GameObject.scene)
				{
					Console.WriteLine(go.name + " " + go.tag + " " + go.transform.position + " " + (go.rigidbody ? go.rigidbody.velocity.ToString() : "-")
						+ " " + (go.renderer?.material.GetTexture("_MainTex")?.name ?? "-"));
				}
				break;
			case "prefs":
				foreach(string key in new[] { "Usernames", "Names", "Surnames" })
				{
					Console.Write(key + ": " + string.Join(", ", PlayerPrefsX.GetStringArray(key)) + " | ");
				}
				Console.WriteLine("Scores: " + string.Join(", ", PlayerPrefsX.GetIntArray("Scores")) + " | playerScore: " + PlayerPrefs.GetInt("playerScore")
					+ " | lives: " + PlayerPrefs.GetInt("lives"));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
		{
			// One frame is a sixtieth of a second scaled: timeScale 5 gives 1/12, and 0 freezes
			// movement and Time.time.
			Time.deltaTime = Time.timeScale / 60;
			// Keys held now but not in the frame before, so a key held for many frames is down in
			// its first frame only.
			Input.down = new HashSet<string>(Input.held.Except(heldBefore));
			heldBefore = new HashSet<string>(Input.held);
			GUI.labels.Clear();
			GUI.fields = 0;
			// started.Add is true only once per object, so Start runs once, in the first frame
			// after the object entered the scene, including clones made in the frame before;
			// ToList lets Start change the scene.
			foreach(GameObject go in GameObject.scene.Where(go => started.Add(go)).ToList())
			{
				go.SendMessage("Start");
			}
			Send("Update");
			Send("OnGUI");
			foreach(GameObject go in GameObject.scene.Where(go => go.rigidbody))
			{
				// Movement comes after the scripts: velocity (2, 2, 0) at timeScale 1 moves 1/30
				// of a unit each way per frame.
				go.transform.position += go.rigidbody.velocity * Time.deltaTime;
			}
			Time.time += Time.deltaTime;
			// Typed text and a click apply to one frame only.
			GUI.typed.Clear();
			GUI.clicked = null;
			// A level requested during the frame loads at its end; any remaining frames of the
			// count run in the new scene.
			if(Application.requested != null)
			{
				Load(Application.requested.Value);
			}
		}
		// Labels are cleared at each frame's start, so only the last frame's are printed.
		Console.WriteLine(string.Join(" | ", GUI.labels));
	}

	static void Send(string message)
	{
		// A copy, since scripts add and destroy objects during the pass; go skips one destroyed
		// earlier in the same pass.
		foreach(GameObject go in GameObject.scene.ToList())
		{
			if(go)
			{
				go.SendMessage(message);
			}
		}
	}

	// Scenes 1, 2, 4 and 6 are this code's; any other is empty.
	static void Load(int level)
	{
		GameObject.scene.Clear();
		// Cleared with the scene so every new object gets Start in the next frame.
		started.Clear();
		Application.loadedLevel = level;
		Application.requested = null;
		bool isLevel = level == 2 || level == 4 || level == 6;
		if(level == 1 || isLevel)
		{
			Make("Main Camera", "MainCamera", new Vector3(0, 1, -10)).AddComponent<Camera>().orthographicSize = 8;
		}
		if(level == 1)
		{
			Make("Register", "Untagged", default).AddComponent<RegisterController>().theme = new GUISkin();
		}
		if(isLevel)
		{
			GameObject music = Make("BackgroundMusic", "Untagged", default);
			music.AddComponent<AudioSource>();
			music.AddComponent<MusicController>().NewMusic = new AudioClip { name = "Level" + level };

			GameObject paddle = Make("Paddle", "Paddle", new Vector3(0, -6, 0));
			PaddleController controller = paddle.AddComponent<PaddleController>();
			controller.theme = new GUISkin();
			controller.moveSpeed = 10;
			paddle.AddComponent<Renderer>().bounds.size = new Vector3(2, 0.5f, 1);

			// Prefabs stay out of the scene.
			BallController ball = Prefab("Ball", "Ball").gameObject.AddComponent<BallController>();
			ball.gameObject.AddComponent<Renderer>();
			ball.diamond = Prefab("Diamond", "Diamond");
			ball.diamond.gameObject.AddComponent<DiamondController>();
			ball.AsteroidTexture = new Texture { name = "Asteroid2" };
			ball.fire = new Texture { name = "Fire" };
			ball.ice = new Texture { name = "Ice" };
			ball.smallExplosion = Make("SmallExplosion", "Untagged", default, false);
			ball.bigExplosion = Make("BigExplosion", "Untagged", default, false);
			// The generator holds the prefab's Rigidbody, so each Instantiate copies the whole
			// ball object with its renderer and controller.
			Make("BallGenerator", "BallGenerator", new Vector3(0, -5, 0)).AddComponent<BallGenerator>().ball = ball.rigidbody;

			// Scene 6 places one big asteroid directly; other levels have a generator fill them
			// from the asteroid prefab.
			if(level == 6)
			{
				Make("BigAsteroid", "Bricks", new Vector3(0, 5, 5));
			}
			else
			{
				Rigidbody asteroid = Prefab("Asteroid", "Bricks");
				asteroid.gameObject.AddComponent<Renderer>().material.SetTexture("_MainTex", new Texture { name = "Asteroid1" });
				Make("BrickGenerator", "Untagged", default).AddComponent<BrickGenerator>().brick = asteroid;
			}
		}
		// Sent after every object exists, and only to scene objects, so prefabs never get Awake.
		Send("Awake");
		Console.WriteLine("scene " + level);
	}

	/// <summary>
	/// With inScene false the object gets no messages and no find by name or tag sees it.
	/// </summary>
	static GameObject Make(string name, string tag, Vector3 position, bool inScene = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		if(inScene)
		{
			GameObject.scene.Add(go);
		}
		return go;
	}

	static Rigidbody Prefab(string name, string tag)
	{
		return Make(name, tag, default, false).AddComponent<Rigidbody>();
	}
}
