/*
 * Tracks resource counts and crafted upgrades in arrays indexed by the Resource and Upgrade enum
 * values and sized by each enum's Quantity member. Start builds the upgrade plans first and then
 * calls reset to fill both arrays. Callers such as AbsorbObject raise counts through addResource.
 * craft refuses an upgrade that is already crafted, asks canCraft whether every requirement is
 * met, then marks the upgrade and deducts each requirement from the counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	public int[] Resources;
	public bool[] Upgrades;
	public UpgradePlan[] UpgradePlans;

	public class ResourceRequirement : System.IComparable<ResourceRequirement> 
	{
		public Resource resource;
		public int quantity;
		
		public ResourceRequirement(Resource resource, int quantity) {
			this.quantity = quantity;
			this.resource = resource;
		}
		
		public int CompareTo(ResourceRequirement other)
		{
			if (other == null) {
				return 1;
			}
			// Orders requirements by the integer value of their Resource; a null other returns 1,
			// so null sorts before any requirement.
			return ((int) this.resource - (int) other.resource);
		}
	}


	// defines how to craft an object (necessary resources(quantites)
	public class UpgradePlan
	{
		public List<ResourceRequirement> requiredResources;
		private Upgrade type;
		private string name;

		public UpgradePlan(Upgrade type, string name) {
			this.type = type;
			this.name = name;
			this.requiredResources = new List<ResourceRequirement> ();
		}
	}
	
	public void addResource(Resource r) {
		// Quantity only sizes the array, so as an index it would be one past the end; it is
		// ignored.
		if (r == Resource.Quantity) {
			return;
		}
		this.Resources [(int) r]++;
		Debug.Log ("[Inventory] added resource " + r);
	}

	private void createUpgradePlans() {
		// Any upgrade slot not assigned below stays null.
		this.UpgradePlans = new UpgradePlan[(int) Upgrade.Quantity];
		UpgradePlan metalDetectorPlan = new UpgradePlan (Upgrade.MetalDetector, "metal detector");
		metalDetectorPlan.requiredResources.Add (new ResourceRequirement (Resource.Metal, 1));
		metalDetectorPlan.requiredResources.Add (new ResourceRequirement (Resource.Plastic, 2));
		this.UpgradePlans [(int) Upgrade.MetalDetector] = metalDetectorPlan;
		
		UpgradePlan strengthPlan = new UpgradePlan (Upgrade.StrengthUpgrade, "strength upgrade");
		strengthPlan.requiredResources.Add (new ResourceRequirement (Resource.Metal, 10));
		this.UpgradePlans [(int) Upgrade.StrengthUpgrade] = strengthPlan;
		
	}
	
	// Use this for initialization
	public void Start ()
	{
		createUpgradePlans ();
		reset ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}

	/**
	 * Called by quadrocopter
	 */
	public bool craft(Upgrade upgrade) {
		if (isCrafted(upgrade)) { // do not craft twice..
			return false;
		}

		// With the metal detector plan (Metal 1, Plastic 2), the starting Metal 1 plus two Plastic
		// pickups pass the check, and both counts end at 0.
		if (canCraft(upgrade)) {
			this.Upgrades[(int) upgrade] = true;
			UpgradePlan plan = UpgradePlans[(int) upgrade];

			// subtract the resources from the inventory
			foreach(ResourceRequirement r in plan.requiredResources) {
				// Counts cannot go below zero here, because canCraft has confirmed that each count
				// is at least its quantity.
				this.Resources[(int) r.resource] -= r.quantity;
			}
			return true;
		}
		return false;
	}

	/**
	 * Indicates whether a blueprint can be crafted.
	 */
	public bool canCraft(Upgrade upgrade) {
		UpgradePlan plan = UpgradePlans [(int) upgrade];
		foreach (ResourceRequirement r in plan.requiredResources) {
			// Returns false at the first unmet requirement; a plan with an empty list always
			// passes.
			if (this.Resources [(int)r.resource] < r.quantity) {	
				return false;
			}
		}
		return true;
	}

	public bool isCrafted(Upgrade upgrade) {
		return this.Upgrades [(int)upgrade] == true;
	}

	public void reset() {
		// Allocates new arrays, so any values set in the inspector are replaced.
		this.Upgrades = new bool[(int) Upgrade.Quantity];
		for (int i = 0; i < (int) Upgrade.Quantity; ++i) {
			// reset leaves nothing crafted, so every upgrade can be crafted once.
			this.Upgrades[i] = false;
		}

		this.Resources = new int[(int) Resource.Quantity];
		for (int i = 0; i < (int) Resource.Quantity; ++i) {
			this.Resources[i] = 0;
		}
		// After a reset Metal starts at 1 and the others at 0.
		this.Resources [(int) Resource.Metal] = 1;
	}


}
