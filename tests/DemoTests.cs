/*
 * Drives demo level 1 through its UI and checks that the selector panel's values reach every
 * SelectorHelper marker. Random picks a scale from 0.75 to 1.5, a color and a texture, the slider
 * sets the scale, and Reset restores scale 1, color (0, 128, 255, 128) and the first texture. A
 * second test sends the units walking and calls them back.
 */
using UnityEngine;
using Xunit;

public class DemoTests
{
	[Fact]
	public void PanelValuesReachEveryMarker()
	{
		Play.Load(1);
		Texture2D[] textures = Play.Get<Demo>("Demo").Textures;
		Markers(1, new Color32(0, 128, 255, 128), textures[0]);
		Engine.Click("Random");
		Play.Run(1);
		SelectorHelper first = Play.Get<SelectorHelper>("Selector");
		Assert.InRange(first.Scale, 0.75f, 1.5f);
		Markers(first.Scale, first.Color, first.Texture);
		Play.Run(1);
		Assert.Contains("Scale: " + first.Scale.ToString("0.00"), Engine.Labels);
		Engine.Slide(0, 1.9f);
		Play.Run(1);
		Markers(1.9f, first.Color, first.Texture);
		Engine.Click("Reset");
		Play.Run(1);
		Markers(1, new Color32(0, 128, 255, 128), textures[0]);
	}

	/// <summary>
	/// For scale s, each marker needs Quad x and Quad2 z at s, Quad2 y at 2s, projector size s and
	/// particle start size 3s (5.7 at scale 1.9), with matching color and texture.
	/// </summary>
	static void Markers(float scale, Color color, Texture2D texture)
	{
		foreach (SelectorHelper selector in Object.FindObjectsOfType(typeof(SelectorHelper)))
		{
			Transform quad = selector.transform.FindChild("Quad"), quad2 = selector.transform.FindChild("Quad2");
			Assert.Equal(scale, quad.localScale.x, 4);
			Assert.Equal(2 * scale, quad2.localScale.y, 4);
			Assert.Equal(scale, quad2.localScale.z, 4);
			Assert.Equal(scale, selector.GetComponentInChildren<Projector>().orthoGraphicSize, 4);
			Assert.Equal(3 * scale, selector.GetComponentInChildren<ParticleSystem>().startSize, 4);
			Assert.True(color == quad2.renderer.sharedMaterial.color);
			Assert.True(color == selector.GetComponentInChildren<Projector>().material.colors["_Color"]);
			Assert.Same(texture, quad.renderer.sharedMaterial.textures["_MainTex"]);
		}
	}

	[Fact]
	public void UnitsWalkAndComeBack()
	{
		Play.Load(1);
		GameObject unit = GameObject.Find("Unit1");
		Vector3 start = unit.transform.position;
		Engine.Click("Move Units");
		Play.Run(50);
		Assert.True(unit.GetComponent<Walker>().enabled);
		Assert.InRange(unit.transform.position.z - start.z, 1.5f, 2.5f);
		Engine.Click("Move Units");
		Play.Run(1);
		Assert.False(unit.GetComponent<Walker>().enabled);
		Assert.Equal(start.z, unit.transform.position.z, 4);
	}
}
