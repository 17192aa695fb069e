/*
 * Plays animations chosen either by movement speed or by an event name. Init must run first,
 * because it adds each entry's clip to its Animation component under the clip's name, and Play
 * refers to the clip by that name. Enable subscribes InputSpeed to FPS_Events.OnInputSpeed, and
 * Disable unsubscribes it. The speed it receives is the unclamped length of the input movement
 * vector. InputName can also be called directly and returns the length of the clip it started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[Serializable]
public class O_AnimationObj {
	
	public List<AnimationMovementObjs> animationsBasedOnMovement;
	public List<AnimationBasedOnName> animationsBasedOnName;
	
	
	/// <summary>
	/// One counter is shared by every loop in the class. This works because InputSpeed calls
	/// InputName only after its own loop has ended.
	/// </summary>
	int i;
	public void Init () {
		for(i = 0; i < animationsBasedOnMovement.Count; i++) {
			animationsBasedOnMovement[i].Init();
		}//for
		for(i = 0; i < animationsBasedOnName.Count; i++) {
			animationsBasedOnName[i].Init();
		}//for
	}//Init
	
	public void InputSpeed(float speed) {
		for(i = 0; i < animationsBasedOnMovement.Count; i++) {
			if(animationsBasedOnMovement[i].speedEffect){
				animationsBasedOnMovement[i].ChangeSpeed(speed);
			}//if
			// The lower bound is exclusive and the upper bound inclusive. A range of (0, 0.5]
			// plays for speed 0.5 but not for speed 0. Every entry whose range matches is played,
			// not just the first.
			if(animationsBasedOnMovement[i].minMaxSpeed.x < speed && animationsBasedOnMovement[i].minMaxSpeed.y >= speed){
				animationsBasedOnMovement[i].Play();
			}//if
		}//for
		// Speed 0 falls outside any range starting at 0, so idle is handled by name instead. It
		// does nothing if no entry is named "Idle".
		if(speed == 0){
			InputName("Idle");
		}//if
	}//InputSpeed
	
	public float InputName(string namedEvent) {
		for(i = 0; i < animationsBasedOnName.Count; i++) {
			if(animationsBasedOnName[i].name == namedEvent){
				animationsBasedOnName[i].Play();
				// Only the first entry with the matching name is played, and its clip length in
				// seconds is returned. The method returns 0 when no entry matches.
				return animationsBasedOnName[i].clip.length;
			}//if POST: Return is called, which exits the for loop & function.
		}//for
		return 0F;
	}//InputName
	
	[Serializable]
	public class AnimationMovementObjs {
			
		public string name;
		public Vector2 minMaxSpeed;
		public bool speedEffect;
		
		public enum PlayModes{
			Play,CrossFade,Blend,CrossFadeQueued,PlayQueued
		}//PlayModes
		
		/// <summary>
		/// Exactly one branch of Play runs, chosen by this mode.
		/// </summary>
		public PlayModes playMode = PlayModes.Blend;
		/// <summary>
		/// Blend passes this value to Animation.Blend as the target weight. CrossFade and
		/// CrossFadeQueued use it as the fade length, and Play and PlayQueued ignore it.
		/// </summary>
		public float blendSpeed = 0.1F;
		public Animation animationComp;
		public AnimationClip clip;
		
		
		public void Init () {
			animationComp.AddClip(clip, clip.name);
		}//Init
		
		public void Play () {
			if(playMode == PlayModes.Play){
				animationComp.Play(clip.name);
			}//if
			if(playMode == PlayModes.CrossFade){
				animationComp.CrossFade(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.Blend){
				animationComp.Blend(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.CrossFadeQueued){
				animationComp.CrossFadeQueued(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.PlayQueued){
				animationComp.PlayQueued(clip.name);
			}//if
		}//Play
		
		public void ChangeSpeed (float speed){
			// The incoming movement speed becomes the playback rate. A speed of 0 therefore
			// freezes the clip, and 2 doubles its rate.
			animationComp[clip.name].speed = speed;
		}//ChangeSpeed
		
	}//AnimationMovementObjs
	
	[Serializable]
	public class AnimationBasedOnName {
		
		public string name;
		
		public enum PlayModes{
			Play,CrossFade,Blend,CrossFadeQueued,PlayQueued
		}//PlayModes
		
		public PlayModes playMode = PlayModes.Blend;
		public float blendSpeed = 0.1F;
		public float speed = 1;
		public Animation animationComp;
		public AnimationClip clip;
		
		
		public void Init () {
			animationComp.AddClip(clip, clip.name);
			// Named clips start with a fixed playback rate instead of following movement speed.
			animationComp[clip.name].speed = speed;
		}//Init
		
		public void Play () {
			if(playMode == PlayModes.Play){
				animationComp.Play(clip.name);
			}//if
			if(playMode == PlayModes.CrossFade){
				animationComp.CrossFade(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.Blend){
				animationComp.Blend(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.CrossFadeQueued){
				animationComp.CrossFadeQueued(clip.name, blendSpeed);
			}//if
			if(playMode == PlayModes.PlayQueued){
				animationComp.PlayQueued(clip.name);
			}//if
		}//Play
	}//AnimationBasedOnName
	
	public void Enable () {
		// Each call to Enable adds another subscription, so pair every Enable with one Disable to
		// avoid InputSpeed running more than once.
		FPS_Events.OnInputSpeed += InputSpeed;
	}//Enable
	public void Disable () {
		FPS_Events.OnInputSpeed -= InputSpeed;
	}//Disable
}//O_AnimationObj
