/*
 * Checks crafting on a freshly loaded level, whose Resources start as {1, 0, 0}, which the counts
 * below show to be metal, plastic and food in that order.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static Inventory Start()
	{
		Play.Load(0);
		return Play.Get<Inventory>("PlayerInventory");
	}

	[Fact]
	public void CraftsTheMetalDetector()
	{
		Inventory inventory = Start();
		inventory.addResource(Resource.Plastic);
		inventory.addResource(Resource.Plastic);
		inventory.addResource(Resource.Food);
		// Quantity adds to no count, so Resources becomes {1, 2, 1}. MetalDetector then costs 1
		// metal and 2 plastic, leaving {0, 0, 1}.
		inventory.addResource(Resource.Quantity);
		Assert.Equal(new[] { 1, 2, 1 }, inventory.Resources);
		Assert.True(inventory.canCraft(Upgrade.MetalDetector));
		Assert.True(inventory.craft(Upgrade.MetalDetector));
		Assert.True(inventory.isCrafted(Upgrade.MetalDetector));
		Assert.Equal(new[] { 0, 0, 1 }, inventory.Resources);
	}

	[Fact]
	public void RefusesWithoutResourcesOrTwice()
	{
		Inventory inventory = Start();
		Assert.False(inventory.canCraft(Upgrade.StrengthUpgrade));
		Assert.False(inventory.craft(Upgrade.StrengthUpgrade));
		Assert.False(inventory.isCrafted(Upgrade.StrengthUpgrade));
		Assert.Equal(new[] { 1, 0, 0 }, inventory.Resources);
		inventory.addResource(Resource.Plastic);
		inventory.addResource(Resource.Plastic);
		Assert.True(inventory.craft(Upgrade.MetalDetector));
		inventory.addResource(Resource.Metal);
		inventory.addResource(Resource.Plastic);
		inventory.addResource(Resource.Plastic);
		// An upgrade that is already crafted is refused even with its resources on hand, and the
		// refused craft keeps them at {1, 2, 0}.
		Assert.False(inventory.craft(Upgrade.MetalDetector));
		Assert.Equal(new[] { 1, 2, 0 }, inventory.Resources);
	}
}
