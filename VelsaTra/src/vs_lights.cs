/*
 * Switches scene lighting between two states: it copies the ambient colors and reflection settings
 * from entries whose Command matches Ctrl into RenderSettings, then shows or hides every listed
 * light object.
 */
using UnityEngine;
using System.Collections.Generic;

public class vs_lights : MonoBehaviour
{
	[System.Serializable]
	public class LSettings
	{
		public bool Command;
		[ColorUsage(false,true)]
		public Color Color1;
		[ColorUsage(false,true)]
		public Color Color2;
		[ColorUsage(false,true)]
		public Color Color3;
		[Range(0, 1)]
		public float Intensity;
		[Range(1, 5)]
		public int Intensity_bounce;
	}
	public List<LSettings> LightSettings = new List<LSettings>();
	public List<GameObject> Lights = new List<GameObject>();
	
	public void Switch(bool Ctrl)
	{
		foreach(LSettings cs in LightSettings)
		{
			// Matching entries are applied in list order, so the last match wins; if none match,
			// the ambient settings stay unchanged.
			if(cs.Command == Ctrl)
			{
				RenderSettings.ambientSkyColor = cs.Color1;
				RenderSettings.ambientEquatorColor = cs.Color2;
				RenderSettings.ambientGroundColor = cs.Color3;
				RenderSettings.reflectionIntensity = cs.Intensity;
				RenderSettings.reflectionBounces = cs.Intensity_bounce;
			}
		}
		foreach(GameObject li in Lights)
		{
			// Runs even when no settings entry matched.
			li.SetActive(Ctrl);
		}
	}
}
