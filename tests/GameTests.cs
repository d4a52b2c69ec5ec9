/*
 * Loads level 0 frame by frame through Play and checks the drone game end to end: flight and
 * camera follow, carrying pickups to x 100, z 0, the pickup cooldown, energy drain, refill and HUD
 * bars, death by hunger or an empty battery followed by a restart, spawned pickups and the
 * sensor's hints. Each test starts with Play.Load(0), which seeds Random with 7. Fly moves one
 * unit per 5 frames along an axis, and that rate sets the positions traced below.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void DroneFliesHoversAndIsFollowed()
	{
		Play.Load(0);
		Assert.InRange(Play.Drone.transform.position.y, 49.5f, 50.5f);
		// The 250 idle frames come before any input. Fly then holds Vertical for 50 frames, which
		// moves the drone 10 units along z, not y.
		Play.Run(250);
		Play.Fly("Vertical", 10);
		Vector3 drone = Play.Drone.transform.position;
		Assert.Equal(0, drone.x, 3);
		Assert.Equal(10, drone.z, 3);
		Assert.InRange(drone.y, 49.5f, 50.5f);
		Vector3 camera = GameObject.Find("Main Camera").transform.position;
		// The camera trails 30 above the drone and 60 behind it on z.
		Assert.Equal(30, camera.y - drone.y, 3);
		Assert.Equal(-60, camera.z - drone.z, 3);
		Vector3 pointer = GameObject.Find("Indicator").transform.localRotation * Vector3.right;
		// The indicator's local x axis must point at atan2(-10, 100), about -0.0997 rad, in its xy
		// plane.
		Assert.Equal(Math.Atan2(-10, 100), Math.Atan2(pointer.y, pointer.x), 3);
	}

	[Fact]
	public void PickupsAreCarriedToTheBunkerAndAbsorbed()
	{
		Play.Load(0);
		// With DeathSpeed at 0, the HealthBar comparison at the end sees only the food's +1.
		Play.Get<Health>("PlayerHealth").DeathSpeed = 0;
		Inventory inventory = Play.Get<Inventory>("PlayerInventory");
		GameObject metal = GameObject.Find("Metal"), food = GameObject.Find("Food");
		Play.Run(200);
		// At z 40 the drone is over Metal, and P with 100 frames lifts it and makes the drone its
		// parent.
		Play.Fly("Vertical", 40);
		Play.Key(KeyCode.P, 100);
		Assert.True(Play.Drone.GetComponent<PickUpAnimation>().hasObject());
		Assert.Same(Play.Drone.transform, metal.transform.parent);
		Assert.True(Play.Drone.GetComponent<QuadroController>().enabled);
		// At x 100, z 0, P absorbs the metal: the destroyed object compares false, and the metal
		// count goes from its starting 1 to 2.
		Play.Fly("Horizontal", 100);
		Play.Fly("Vertical", -40);
		Play.Key(KeyCode.P, 150);
		Assert.False(metal);
		Assert.Equal(2, inventory.Resources[(int) Resource.Metal]);

		// The drone goes from x 100, z 0 to the food at x 0, z -40 and back. There the food adds 1
		// health and leaves the food count at 0.
		Play.Fly("Horizontal", -100);
		Play.Fly("Vertical", -40);
		Play.Key(KeyCode.P, 100);
		Play.Fly("Horizontal", 100);
		Play.Fly("Vertical", 40);
		string health = Program.Hud("HealthBar");
		Play.Key(KeyCode.P, 150);
		Assert.False(food);
		Assert.Equal(0, inventory.Resources[(int) Resource.Food]);
		Assert.Equal(int.Parse(health) + 1, int.Parse(Program.Hud("HealthBar")));
	}

	[Fact]
	public void NoPickupWithNothingBelowOrDuringTheCooldown()
	{
		Play.Load(0);
		PickUpAnimation pickUp = Play.Drone.GetComponent<PickUpAnimation>();
		Play.Run(200);
		// At the start position nothing is below, so P lifts nothing.
		Play.Key(KeyCode.P, 100);
		Assert.False(pickUp.hasObject());
		Play.Fly("Vertical", 40);
		// At z 40 the first press lifts. The press 5 frames later leaves the drone empty, the next
		// one, 100 frames on, is still refused, and only the fourth press holds an object again.
		Play.Key(KeyCode.P, 100);
		Play.Key(KeyCode.P, 5);
		Assert.False(pickUp.hasObject());
		Play.Key(KeyCode.P, 100);
		Assert.False(pickUp.hasObject());
		Play.Key(KeyCode.P, 100);
		Assert.True(pickUp.hasObject());
	}

	[Fact]
	public void EnergyRefillsOnTheStationOnly()
	{
		Play.Load(0);
		EnergyLevel energy = Play.Drone.GetComponent<EnergyLevel>();
		Play.Run(200);
		// Away from z 100, L leaves the drone hovering near height 50.
		Play.Key(KeyCode.L, 100);
		Assert.InRange(Play.Drone.transform.position.y, 49.5f, 50.5f);
		Play.Fly("Vertical", 100);
		// Some 800 frames at about one energy each have gone, so the refill at z 100 must bring
		// more than 600 back to get within 100 of MaxEnergy.
		Assert.True(energy.CurEnergy < energy.MaxEnergy - 700);
		Play.Key(KeyCode.L, 100);
		Assert.InRange(energy.CurEnergy, energy.MaxEnergy - 100, energy.MaxEnergy);
		Assert.Equal(energy.CurEnergy.ToString(), Program.Hud("EnergyBar"));
		Assert.InRange(Play.Drone.transform.position.y, 49.5f, 50.5f);
		Assert.True(Play.Drone.GetComponent<QuadroController>().enabled);
	}

	[Fact]
	public void EnergyBarEasesToTheLevelAndPulsesWhenLow()
	{
		Play.Load(0);
		EnergyLevel energy = Play.Drone.GetComponent<EnergyLevel>();
		Transform slider = GameObject.Find("EnergyBar").transform.FindChild("RI_Slider");
		energy.CurEnergy = 2000;
		Play.Run(200);
		// After 200 frames from 2000, the slider's y scale must match the drained CurEnergy /
		// MaxEnergy to two decimals.
		Assert.Equal((float) energy.CurEnergy / energy.MaxEnergy, slider.localScale.y, 2);
		float widest = 0;
		// Over 30 frames the x scale must peak between 0.85 and 0.951, which is the pulse of a low
		// bar.
		for (int i = 0; i < 30; i++, Play.Run(1))
			widest = Math.Max(widest, slider.localScale.x);
		Assert.InRange(widest, 0.85f, 0.951f);
	}

	[Fact]
	public void SensorAndCarryingCostExtraEnergy()
	{
		Play.Load(0);
		EnergyLevel energy = Play.Drone.GetComponent<EnergyLevel>();
		// The drop helper runs 10 frames and returns the energy used: 10 while idle, 20 with the
		// sensor on, and 30 with the sensor on while carrying metal, so each adds one per frame.
		Func<int> drop = () => { int before = energy.CurEnergy; Play.Run(10); return before - energy.CurEnergy; };
		Assert.Equal(10, drop());
		Play.Key(KeyCode.I, 1);
		Assert.Equal(20, drop());
		Play.Run(200);
		Play.Fly("Vertical", 40);
		Play.Key(KeyCode.P, 100);
		Assert.Equal(30, drop());
	}

	[Fact]
	public void StarvingKillsAndRestartsTheLevel()
	{
		Play.Load(0);
		// After 2550 frames health is 0 and the death camera takes over, shaken within x 0 to 5
		// and z -20 to 0.
		Play.Run(2550);
		Assert.Equal("0", Program.Hud("HealthBar"));
		Assert.True(Play.Get<Camera>("DeathCam").enabled);
		Assert.False(Play.Get<Camera>("Main Camera").enabled);
		Assert.True(Play.Get<ParticleSystem>("Blood").isPlaying);
		Assert.True(Play.Get<Animator>("DeathScreen").enabled);
		Assert.True(Play.Get<Animation>("DeathScreen").isPlaying);
		Vector3 shaken = GameObject.Find("DeathCam").transform.position;
		Assert.InRange(shaken.x, 0, 5);
		Assert.InRange(shaken.z, -20, 0);
		Assert.True(Play.Restarted());
	}

	[Fact]
	public void NoEnergyKillsAndTheLevelRestarts()
	{
		Play.Load(0);
		// A single point of energy is gone in one frame. After the restart the new drone's energy
		// is within 2 of full, which allows a couple of drained frames.
		Play.Drone.GetComponent<EnergyLevel>().CurEnergy = 1;
		Play.Run(1);
		Assert.True(Play.Get<Camera>("DeathCam").enabled);
		Assert.False(Play.Get<Camera>("Main Camera").enabled);
		Assert.True(Play.Restarted());
		Assert.True(Play.Get<Camera>("Main Camera").enabled);
		Assert.False(Play.Get<Camera>("DeathCam").enabled);
		EnergyLevel energy = Play.Drone.GetComponent<EnergyLevel>();
		Assert.InRange(energy.CurEnergy, energy.MaxEnergy - 2, energy.MaxEnergy);
	}

	[Fact]
	public void SpawnedPickupsLieOnTheFloorAndCanBeTaken()
	{
		Play.Load(0);
		Play.Run(100);
		// Only spawned copies end in (Clone). After 100 frames there are 6 of them, 2 food and 2
		// metal, lying at height 2.5 within -200 to 199 on x and z.
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("PickUp").Where(p => p.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(6, spawned.Length);
		foreach (GameObject pickup in spawned)
		{
			Vector3 at = pickup.transform.position;
			Assert.InRange(at.x, -200, 199);
			Assert.InRange(at.z, -200, 199);
			Assert.Equal(2.5f, at.y, 3);
			ResourceObject resource = pickup.GetComponentInChildren<ResourceObject>();
			Assert.Equal(resource.resourceType, pickup.GetComponent<PickUpLogic>().getResourceType());
			Assert.Same(resource.transform, resource.ResourceUI.transform.parent);
		}
		Assert.Equal(2, spawned.Count(p => p.name == "Food(Clone)"));
		Assert.Equal(2, spawned.Count(p => p.name == "Metal(Clone)"));
		// Fly rounds each distance to whole frames of 0.2 units, so the drone stops within 0.1 of
		// the pickup and P still lifts it.
		Play.Fly("Horizontal", spawned[0].transform.position.x);
		Play.Fly("Vertical", spawned[0].transform.position.z);
		Play.Key(KeyCode.P, 100);
		Assert.Same(Play.Drone.transform, spawned[0].transform.parent);
	}

	[Fact]
	public void SensorRevealsResourcesInRange()
	{
		Play.Load(0);
		// Food is placed 5 units from where the drone stops at z 40, well inside the range that
		// shows Metal.
		GameObject.Find("Food").transform.position = new Vector3(5, 2.5f, 40);
		Play.Run(200);
		Play.Fly("Vertical", 40);
		Assert.False(Hint("Metal"));
		Play.Key(KeyCode.I, 50);
		// After 50 frames with I, the sensor is on, its material red at 154/255 and alpha between
		// 0.1 and 0.61. Metal's hint shows but the nearby Food's does not.
		Assert.True(Play.Get<Sensor>("Sensor").activated);
		Assert.InRange(Play.Get<Renderer>("Sensor").material.color.a, 0.1f, 0.61f);
		Assert.Equal(154 / 255f, Play.Get<Renderer>("Sensor").material.color.r, 3);
		Assert.True(Hint("Metal"));
		Assert.False(Hint("Food"));
		// A change of resourceType takes effect within one frame: Food's hint then shows, and
		// Plastic's stays hidden.
		Play.Get<Sensor>("Sensor").resourceType = Resource.Plastic;
		Play.Run(1);
		Assert.True(Hint("Food"));
		Assert.False(Hint("Plastic"));
	}

	/// <summary>
	/// True when the named pickup's ResourceUI object is itself active, whatever its parents.
	/// </summary>
	static bool Hint(string pickup) => GameObject.Find(pickup).GetComponentInChildren<ResourceObject>().ResourceUI.gameObject.activeSelf;
}
