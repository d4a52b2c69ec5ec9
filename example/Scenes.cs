using System;
using UnityEngine;

/// <summary>
/// The host's part of the editor: builds the two scenes of the build's list, level 0 the game and
/// level 1 the demo, with the objects, wiring and values the scenes hold.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first means a second Register cannot duplicate levels. The order of the adds
		// makes index 0 the game and index 1 the demo.
		Engine.Levels.Clear();
		Engine.Levels.Add(() => { Console.WriteLine("== level 0 loaded: the game"); Game(); });
		Engine.Levels.Add(() => { Console.WriteLine("== level 1 loaded: the demo"); Demo(); });
	}

	static void Game()
	{
		// The floor's centre sits at -1 with height 2, so its top is at y = 0.
		Box(At(new GameObject("Floor"), 0, -1, 0), "Floor", 6000, 2, 6000);

		// The drone starts 50 up, and the tests expect it to hover there.
		GameObject quadro = At(new GameObject("Quadrocopter"), 0, 50, 0);
		quadro.AddComponent<QuadroController>();
		quadro.AddComponent<PickUpAnimation>();
		quadro.AddComponent<PickUpController>();
		quadro.AddComponent<LandingAnimation>();
		quadro.AddComponent<LandingControls>();
		EnergyLevel energy = quadro.AddComponent<EnergyLevel>();
		Child(quadro, "Audio_grabAndBreak").AddComponent<AudioSource>();
		GameObject sensor = Child(quadro, "Sensor");
		sensor.AddComponent<Sensor>();
		sensor.AddComponent<Renderer>();
		Child(quadro, "Rotor").AddComponent<Rotor>();

		// The camera starts 80 - 50 = 30 above the drone and 60 behind it. The tests expect that
		// same offset while the drone is followed.
		GameObject mainCamera = At(new GameObject("Main Camera"), 0, 80, -60);
		mainCamera.AddComponent<CameraFollow>().player = quadro;
		GameObject deathCam = At(new GameObject("DeathCam"), 0, 0, -20);
		deathCam.AddComponent<DeathShock>();

		Health health = new GameObject("PlayerHealth").AddComponent<Health>();
		health.Running = true;
		health.DeathSpeed = 0.2f;
		health.HealthRessource = Bar("HealthBar");
		health.quadroCam = mainCamera.AddComponent<Camera>();
		health.deathCam = deathCam.AddComponent<Camera>();
		health.Blood = new GameObject("Blood").AddComponent<ParticleSystem>();
		health.DeathScreen = new GameObject("DeathScreen");
		health.DeathScreen.AddComponent<Animator>();
		health.DeathScreen.AddComponent<Animation>();
		new GameObject("PlayerInventory").AddComponent<Inventory>();

		// The bunker stands 100 along x from the start. The carrying test flies there with
		// Horizontal 100.
		GameObject bunker = Box(At(new GameObject("Bunker"), 100, 5, 0), "Default", 20, 10, 20);
		bunker.AddComponent<AbsorbObject>();
		IndicatorHomeScript indicator = new GameObject("Indicator").AddComponent<IndicatorHomeScript>();
		indicator.bunker = bunker;
		indicator.quadrocopter = quadro;
		Box(At(new GameObject("EnergyStation"), 0, 5, 100), "EnergyStationLayer", 20, 10, 20).AddComponent<EnergyStation>();
		energy.energyResourceIndicator = Bar("EnergyBar");

		Pickup("Metal", Resource.Metal, 0, 2.5f, 40);
		Pickup("Food", Resource.Food, 0, 2.5f, -40);
		Pickup("Plastic", Resource.Plastic, 40, 2.5f, 0);
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		// The templates are built like the placed pickups and handed to Engine.Prefab, which keeps
		// them out of the running scene. Their copies are named "Food(Clone)" and so on.
		spawner.Food = Engine.Prefab(Pickup("Food", Resource.Food, 0, 0, 0));
		spawner.Metal = Engine.Prefab(Pickup("Metal", Resource.Metal, 0, 0, 0));
		spawner.Plastic = Engine.Prefab(Pickup("Plastic", Resource.Plastic, 0, 0, 0));
		spawner.FoodAmount = spawner.MetalAmount = spawner.PlasticAmount = 2;
		// Spawned pickups fall within -200..200 on both x and z.
		spawner.MinX = spawner.MinZ = -200;
		spawner.MaxX = spawner.MaxZ = 200;
		spawner.StaticY = 400;
	}

	static void Demo()
	{
		new GameObject("Demo").AddComponent<Demo>().Textures = new[]
		{
			new Texture2D { name = "Blank0" }, new Texture2D { name = "Blank1" }, new Texture2D { name = "Blank2" }
		};
		Unit("Unit1", -5);
		Unit("Unit2", 5);
	}

	static void Unit(string name, float x)
	{
		GameObject unit = At(new GameObject(name), x, 0, 0);
		// The tag lets the screen and the tests find the units.
		unit.tag = "Walker";
		// The walker starts off; the "Move Units" button turns it on and off.
		unit.AddComponent<Walker>().enabled = false;
		GameObject selector = Child(unit, "Selector");
		selector.AddComponent<SelectorHelper>().Reset();
		Child(selector, "Quad").AddComponent<Renderer>();
		GameObject quad2 = Child(selector, "Quad2");
		quad2.AddComponent<Renderer>();
		SelectorBase selectorBase = quad2.AddComponent<SelectorBase>();
		selectorBase.Rotate = true;
		selectorBase.BaseScale = new Vector3(2, 2, 1);
		GameObject particles = Child(selector, "Particle System");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		Child(selector, "Projector").AddComponent<Projector>();
	}

	// A pickup: the root carries the box, the rigidbody and PickUpLogic; its child the resource
	// with its own hint UI and particles.
	static GameObject Pickup(string name, Resource type, float x, float y, float z)
	{
		// The box is 5 high with its centre at y 2.5, so a pickup placed at 2.5 rests on the floor
		// top.
		GameObject pickup = Box(At(new GameObject(name), x, y, z), "RaycastLayer", 5, 5, 5);
		pickup.tag = "PickUp";
		pickup.AddComponent<Rigidbody>();
		pickup.AddComponent<PickUpLogic>();
		ResourceObject resource = Child(pickup, "Resource").AddComponent<ResourceObject>();
		resource.resourceType = type;
		resource.ResourceUI = Child(resource.gameObject, "ResourceUI").AddComponent<Canvas>();
		resource.Particles = Child(resource.gameObject, "Particles").AddComponent<ParticleSystem>();
		return pickup;
	}

	// A HUD bar: UpdateNumber with a child "RI_Slider" and a Text.
	static UpdateNumber Bar(string name)
	{
		GameObject bar = new GameObject(name);
		GameObject slider = new GameObject("RI_Slider");
		// The RectTransform replaces the plain Transform. It has to come before SetParent, or the
		// parent link would stay on the replaced one.
		slider.AddComponent<RectTransform>();
		slider.AddComponent<UnityEngine.UI.Image>();
		slider.transform.SetParent(bar.transform);
		Child(bar, "Number").AddComponent<UnityEngine.UI.Text>();
		return bar.AddComponent<UpdateNumber>();
	}

	static GameObject At(GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, string layer, float x, float y, float z)
	{
		g.layer = LayerMask.NameToLayer(layer);
		g.AddComponent<Collider>().size = new Vector3(x, y, z);
		return g;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		// SetParent keeps the world position, so a child made at the origin would keep an offset.
		// For example, under the drone at (0, 50, 0) it would be at local (0, -50, 0). Zeroing
		// puts it on the parent.
		child.transform.localPosition = Vector3.zero;
		return child;
	}
}
