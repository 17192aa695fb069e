/*
 * Routes screen touches to registered on-screen buttons. Each Button registers itself with Init,
 * which adds it to a static button list and adds its guiCam to a static camera list if that camera
 * is not already there. On every frame, Update ray-casts each touch that has just begun through
 * every camera. The first touch to hit a free button's collider claims that button. After that,
 * only the finger that claimed the button drives its hold and release callbacks. The lists are
 * static, so they are shared by all FPS_Input components.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class FPS_Input : FPS_Root {
	
	[Serializable]
	public class Button {
		[HideInInspector]
		public int fingerId = 1111;
		public Collider collider;
		public string buttonName;
		public Camera guiCam;
		[HideInInspector]
		public Action<Touch> OnTouchDown, OnTouchHold, OnTouchUp;
		
		public void Init () {
			FPS_Input.AddButton(this);
		}//Init
		
	}//Button
	
	static List<Button> buttonList = new List<Button>();
	static List<Camera> cameraList = new List<Camera>();
	
	void Awake () {
	}//Awake
	
	private int i, r, x;
	private Touch touch;
	private RaycastHit hitInfo;
	void Update () {
		if(Input.touches.Length > 0) {
			i = 0;
			while(i < Input.touches.Length){
				touch = Input.touches[i];

				if(touch.phase == TouchPhase.Began) {
					r = 0;
					while(r < cameraList.Count){
						try{
							// The ray runs from the touch point through camera r and is limited to
							// that camera's far distance. The try means that a camera which throws
							// is skipped and the remaining cameras are still tried.
							if(Physics.Raycast(cameraList[r].ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out hitInfo, cameraList[r].far)){
								x = 0;
								while(x < buttonList.Count){
									try{
										if(buttonList[x].collider == hitInfo.collider) {
											// Only a free button can be claimed, so a second
											// finger landing on a held button is ignored. If a
											// later camera hits the same button, it is ignored
											// too, because the button is no longer free.
											if(buttonList[x].fingerId == 1111){
												buttonList[x].OnTouchDown(touch);
												// The finger is recorded after OnTouchDown runs. If
												// OnTouchDown is unassigned or throws, the catch
												// skips this line and the button stays free.
												buttonList[x].fingerId = touch.fingerId;
											}//if
										}//if
									}catch{
									}//try
									x++;
								}//while
							}//if
						}catch{
						}//try
						r++;
					}//while
				}//if
				// Every button claimed by this finger receives the hold callback on each frame
				// while the finger rests or moves, even after it slides off the collider.
				if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
					r = 0;
					while(r < buttonList.Count){
						try{
							if(buttonList[r].fingerId == touch.fingerId){
								buttonList[r].OnTouchHold(touch);
							}//if
						}catch{
						}//try
						r++;
					}//while
				}//if
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					r = 0;
					while(r < buttonList.Count){
						try{
							if(buttonList[r].fingerId == touch.fingerId){
								// The button is released before OnTouchUp runs, so it becomes free
								// again even if that handler throws.
								buttonList[r].fingerId = 1111;
								buttonList[r].OnTouchUp(touch);
							}//if
						}catch{
						}//try
						r++;
					}//while
				}//if
				i++;
			}//while
		}//if
	}//Update
	
	void OnDestroy () {
		// Clearing these static lists drops every registration from every FPS_Input. Buttons must
		// call Init again before a new FPS_Input sees them.
		buttonList.Clear();
		cameraList.Clear();
	}//OnDestroy
	
	public static void AddButton(Button button) {
		try{
		buttonList.Add(button);
		
		// Both branches add the camera, so the net rule is: add guiCam only if it is absent, which
		// keeps each camera in the list once.
		if(cameraList.Count == 0){
			cameraList.Add(button.guiCam);
		} else if(!cameraList.Contains(button.guiCam)) {
			cameraList.Add(button.guiCam);
		}//if
		}catch{
		}//try
	}//AddButton
	
	public static void RemoveButton (Button button) {
		try{
			if(buttonList.Contains(button)){
				if(button.guiCam != null){
					int index = 0;
					// This counts the other registered buttons that use the same camera. The
					// camera is dropped only when this button is its last user. For example, if
					// two buttons share a camera, removing one keeps the camera.
					for(int i = 0; i < buttonList.Count; i++) {
						if(buttonList[i] != button && buttonList[i].guiCam == button.guiCam) {
							index++;
						}//if
					}//for
					if(index == 0){
						cameraList.Remove(button.guiCam);
					}//if
				}//if
				buttonList.Remove(button);
			}//if
		}catch{
		}//try
	}//RemoveButton
	
}//FPS_Input
