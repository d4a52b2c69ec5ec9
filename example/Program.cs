using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host: loads the level given as the first argument (0 if none), reads one command a line
/// from standard input, runs frames in real time and prints what the screen shows.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// A missing first argument loads level 0; an argument that is not a whole number makes
		// int.Parse throw before any level loads.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// The line splits at the first space only, so "click Move Units" keeps its spaces as
			// one button label. The other commands split their remainder again into rest.
			string[] word = line.Trim().Split(' ', 2);
			string[] rest = word.Length > 1 ? word[1].Split(' ') : new string[0];
			if (word[0] == "press" && Enum.TryParse(word[1], out KeyCode key))
				Engine.Press(key);
			else if (word[0] == "hold" && rest.Length == 2)
				Engine.Hold(rest[0], Number(rest[1]));
			else if (word[0] == "click" && word.Length > 1)
				Engine.Click(word[1]);
			else if (word[0] == "slide" && rest.Length == 2)
				Engine.Slide(int.Parse(rest[0]), Number(rest[1]));
			else if (word[0] == "frames" && rest.Length == 1)
			{
				Run(int.Parse(rest[0]));
				Console.WriteLine(Screen());
			}
			else if (word[0] != "")
				Console.WriteLine("?? press KEY | hold AXIS VALUE | click TEXT | slide N VALUE | frames N");
		}
	}

	// Each frame takes its 0.02 s of real time.
	public static void Run(int frames)
	{
		var clock = Stopwatch.StartNew();
		for (int i = 1; i <= frames; i++)
		{
			Engine.Frame();
			// The wait is measured from the start of the whole run, so lateness does not add up.
			// For example, with a 0.02 s step, frame 3 is due at 60 ms; if 45 ms have passed, the
			// loop sleeps 15 ms. A frame that overruns gets no sleep, and the frames after it
			// catch up.
			int wait = (int) (i * Engine.Step * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0)
				Thread.Sleep(wait);
		}
	}

	/// <summary>
	/// The invariant culture keeps "0.5" a half whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static string Screen()
	{
		GameObject quadro = GameObject.Find("Quadrocopter");
		// Without an active Quadrocopter, the demo screen is printed instead of the game screen.
		return quadro ? GameScreen(quadro) : DemoScreen();
	}

	static string GameScreen(GameObject quadro)
	{
		Inventory inventory = GameObject.Find("PlayerInventory").GetComponent<Inventory>();
		string upgrades = string.Join(",", Enum.GetValues<Upgrade>().Where(u => u != Upgrade.Quantity && inventory.isCrafted(u)));
		// This counts the resources whose hint canvas is shown. Hidden resources and inactive
		// pickups do not count.
		int hints = Object.FindObjectsOfType(typeof(ResourceObject)).Count(r => ((ResourceObject) r).ResourceUI.gameObject.activeSelf);
		Camera camera = Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled);
		// This is the indicator's local x axis after its rotation. The angle is printed in
		// degrees, taken in its x-y plane.
		Vector3 pointer = GameObject.Find("Indicator").transform.localRotation * Vector3.right;
		string screen = Format("t {0:F2}s  drone {1}  energy {2}  health {3}  carrying {4}  metal {5} plastic {6} food {7}  upgrades {8}  sensor {9}  hints {10}  camera {11}  indicator {12:F1}",
			Time.time, quadro.transform.position, Hud("EnergyBar"), Hud("HealthBar"), quadro.GetComponent<PickUpAnimation>().hasObject() ? "yes" : "no",
			inventory.Resources[0], inventory.Resources[1], inventory.Resources[2], upgrades == "" ? "none" : upgrades,
			GameObject.Find("Sensor").GetComponent<Sensor>().activated ? "on" : "off", hints, camera ? camera.name : "none",
			Math.Atan2(pointer.y, pointer.x) * 180 / Math.PI);
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("PickUp"))
			screen += "\n  pickup " + pickup.name + " " + pickup.transform.position;
		return screen;
	}

	public static string Hud(string bar) => GameObject.Find(bar).GetComponentInChildren<UnityEngine.UI.Text>().text;

	static string DemoScreen()
	{
		string screen = "panel: " + string.Join(" | ", Engine.Labels);
		foreach (SelectorHelper selector in Object.FindObjectsOfType(typeof(SelectorHelper)))
		{
			Transform quad = selector.transform.FindChild("Quad"), quad2 = selector.transform.FindChild("Quad2");
			screen += Format("\n  {0}: Quad {1} {2} {3}  Quad2 {4} {5} {6}  projector {7:F2}  particles {8:F2}",
				selector.transform.parent.name, quad.localScale, quad.renderer.material.color, Texture(quad), quad2.localScale,
				quad2.renderer.material.color, Texture(quad2), selector.GetComponentInChildren<Projector>().orthoGraphicSize,
				selector.GetComponentInChildren<ParticleSystem>().startSize);
		}
		foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Walker"))
			screen += "\n  " + unit.name + " " + unit.transform.position + " walking " + (unit.GetComponent<Walker>().enabled ? "yes" : "no");
		return screen;
	}

	static string Texture(Transform t) => t.renderer.material.textures.TryGetValue("_MainTex", out Texture2D tex) && tex ? tex.name : "none";

	/// <summary>
	/// Invariant formatting keeps dots as decimal points in every line printed.
	/// </summary>
	static string Format(string format, params object[] values) => string.Format(CultureInfo.InvariantCulture, format, values);
}
