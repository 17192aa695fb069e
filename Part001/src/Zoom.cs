/*
 * Each right click flips the main camera between a 15 and a 60 degree field of view and swaps
 * which sight overlay is visible.
 */
using System;
using UnityEngine;

[Serializable]
public class Zoom : MonoBehaviour
{
	public GUITexture nearZoom;

	public GUITexture farZoom;

	public bool smallView;

	public Camera cam;

	public Zoom()
	{
	}

	public virtual void Start()
	{
		smallView = false;
	}

	public virtual void Update()
	{
		if (!Input.GetMouseButtonDown(1))
		{
			return;
		}
		// Because Start clears smallView, the first click takes the else branch: 60 degrees with
		// farZoom shown.
		if (smallView)
		{
			smallView = false;
			nearZoom.active = true;
			farZoom.active = false;
			Camera.main.fieldOfView = 15f;
		}
		else
		{
			smallView = true;
			nearZoom.active = false;
			farZoom.active = true;
			Camera.main.fieldOfView = 60f;
		}
	}
}
