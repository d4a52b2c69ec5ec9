/*
 * Draws an on-screen control panel whose sliders, toggle and buttons edit a scale, an RGBA color,
 * a texture index and a walk flag held in fields. Each OnGUI pass records the old values, lets the
 * widgets overwrite the fields, then compares them. On any visual change it calls ApplyChanges,
 * which pushes the values to every SelectorHelper in the scene. A changed walk flag starts or
 * stops the Walker component on each object tagged "Walker". Start applies the initial field
 * values once, so selectors match the panel before any input.
 */
using UnityEngine;

[System.Serializable]
public class Demo : MonoBehaviour 
{
	public Texture2D[] Textures;

	int _textureIndex;
	float _scale = 1.0f;
	byte _r;
	byte _g = 128;
	byte _b = 255;
	byte _a = 128;
	bool _walk;
	
	// Use this for initialization
	void Start () 
	{
		ApplyChanges();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnGUI()
	{
		GUILayout.BeginVertical();
		
		GUILayout.Space(16);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(16);
			
		GUILayout.BeginVertical("box", GUILayout.Width(200));
		
		GUILayout.Label("Scale: " + _scale.ToString("0.00"));
		
		// Snapshot taken before the slider so the change check at the end of OnGUI can tell
		// whether this pass moved it.
		float currentScale = _scale;
		_scale = GUILayout.HorizontalSlider(_scale, 0.5f, 2.0f);
		
		byte r = _r;
		byte g = _g;
		byte b = _b;
		byte a = _a;
		
		GUILayout.Space(16);
		
		GUILayout.Label("Color: (" + _r + "," + _g + "," + _b + "," + _a + ")");
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("R", GUILayout.Width(24));
		// The slider returns a float and the byte cast truncates it, so 200.7 becomes 200.
		_r = (byte)GUILayout.HorizontalSlider(_r, 0, 255);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("G", GUILayout.Width(24));
		_g = (byte)GUILayout.HorizontalSlider(_g, 0, 255);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("B", GUILayout.Width(24));
		_b = (byte)GUILayout.HorizontalSlider(_b, 0, 255);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("A", GUILayout.Width(24));
		_a = (byte)GUILayout.HorizontalSlider(_a, 0, 255);
		GUILayout.EndHorizontal();
		
		
		GUILayout.Space(16);
		
		GUILayout.Label("Texture: " + _textureIndex);
		
		int currentTextureIndex = _textureIndex;
		// The float slider value is truncated to an int index, with Textures.Length - 1 as the
		// top.
		_textureIndex = (int) GUILayout.HorizontalSlider(_textureIndex, 0, Textures.Length - 1);

		GUILayout.Space(16);
		
		bool oldWalkSetting = _walk;
		_walk = GUILayout.Toggle(_walk, "Move Units");
		
		GUILayout.Space(16);
		
		if(GUILayout.Button("Random"))
		{
			_scale = Random.Range(0.75f, 1.5f);
			
			// The int overload of Random.Range excludes its maximum, so each channel lands in 0 to
			// 254 and alpha in 64 to 254.
			_r = (byte) Random.Range(0, 255);
			_g = (byte) Random.Range(0, 255);
			_b = (byte) Random.Range(0, 255);
			_a = (byte) Random.Range(64, 255);
			
			// With the exclusive maximum this picks an index from 0 to Textures.Length - 1.
			_textureIndex = Random.Range(0, Textures.Length);
		}
		
		if(GUILayout.Button("Reset"))
		{
			_scale = 1.0f;
			
			_r = 0;
			_g = 128;
			_b = 255;
			_a = 128;
			
			_textureIndex = 0;
			
			_walk = false;
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		// Runs only after the layout groups are closed, so ApplyChanges fires at most once per
		// pass even if several values changed.
		if(r != _r || g != _g || b != _b || a != _a || currentTextureIndex != _textureIndex || currentScale != _scale)
		{
			ApplyChanges();
		}
		
		if(oldWalkSetting != _walk)
		{
			GameObject[] walkers = GameObject.FindGameObjectsWithTag("Walker");
			
			foreach(GameObject walkerGameObject in walkers)
			{
				Walker walker = walkerGameObject.GetComponent<Walker>();
				
				if(walker == null)
				{
					continue;
				}

				// Walking is stopped and the position reset while the component is still enabled,
				// then it is disabled; when turning on, it is enabled before StartWalking.
				if(_walk == false)
				{
					walker.StopWalking();
					walker.ResetPosition();

					walker.enabled = false;
				}
				else
				{
					walker.enabled = true;

					walker.StartWalking();
				}
			}
		}
	}
	
	void ApplyChanges()
	{
		Color32 c = new Color32(_r, _g, _b, _a);
		
		// Finds SelectorHelper instances in the scene.
		Object[] objs = Object.FindObjectsOfType(typeof(SelectorHelper));
		
		foreach(Object obj in objs)
		{
			SelectorHelper selector = obj as SelectorHelper;
			
			if(selector == null)
			{
				continue;
			}
			
			selector.Scale = _scale;
			selector.Color = c;
			// Every selector gets the same Texture, Color and Scale before its ApplySettings call.
			selector.Texture = Textures[_textureIndex];
			
			selector.ApplySettings();
		}
	}
}
