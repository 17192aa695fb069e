using UnityEngine;

/* This is a regular gun that fires bullets. It displays the amount of bullets the player has left as well.
It also has a weapon crosshair. This acts like all weapons by just having to have the FPS_Weapon.Weapon script
attached to itself.
Note - The way to reload the weapons is one of two ways: When you execute the Hide() function on FPS_Weapons (or just
manually change the weapon), the second parameter in the Hide function is called. That parameter is a delegate that you
add the Reload() function to. The weapon will then reload itself after the HideWeapon function.

To refill weapons, simply set the bullets total to someval.
*/

public class Gun_Regular : MonoBehaviour {
	
	public WeaponInfo weaponInfo = new WeaponInfo();
	
	private Transform tBullTrans;
	
	public FPS_Weapons.Weapon weaponFPSObj = new FPS_Weapons.Weapon();
	
	public O_AnimationObj weaponAnimObj = new O_AnimationObj();
	
	private bool canFire = false;
	
	public O_Spring.SimpleSpring simpleSpring = new O_Spring.SimpleSpring();
	
	
	/// <summary>
	/// The callbacks are registered before the object deactivates itself, because Awake will not
	/// run again. The gun then stays hidden until ShowWeapon runs.
	/// </summary>
	void Awake(){
		weaponFPSObj.Fire = InputFire;
		weaponFPSObj.ShowWeapon = ShowWeapon;
		weaponFPSObj.HideWeapon = HideWeapon;
		weaponFPSObj.Reload = Reload;
		weaponAnimObj.Init();
		simpleSpring.Init();
		FPS_Weapons.AddWeapon(weaponFPSObj);
		gameObject.SetActive(false);
	}
	
    void Update () {
		Debug.Log("c#");
		simpleSpring.FixPosition();
    }
	
	void InputFire(){
		// A shot needs three things: fireRate seconds since the last shot, no show, hide or reload
		// in progress, and a round in the magazine. With a fireRate of 0.2 that allows at most
		// five shots a second.
		if(Time.time - weaponInfo.fireCounter > weaponInfo.fireRate && canFire && weaponInfo.bulletCounter > 0){
			weaponInfo.fireCounter = Time.time;
			weaponAnimObj.InputName("Fire");
			FPS_Events.WeaponFire();
			try{
				weaponInfo.bulletCounter--;
				//Show the bullet and its effect
				if(weaponInfo.bullet != null){
					tBullTrans = S_ObjectSpawner<Transform,M_GenericBullet>.SpawnObject(weaponInfo.bullet,weaponInfo.camObj.position,weaponInfo.camObj.rotation);
					S_ObjectSpawner<Transform,M_GenericBullet>.GetSavedComp(tBullTrans).Shoot();
				}
				if(weaponInfo.muzzleFlash != null){
					tBullTrans = S_ObjectSpawner<Transform>.SpawnObject(weaponInfo.muzzleFlash, weaponInfo.muzzleObj.position, weaponInfo.muzzleObj.rotation);
					tBullTrans.parent = weaponInfo.muzzleObj;
				}
				weaponInfo.ammoCountTxt.text = "Bullets: "+weaponInfo.bulletCounter+"/"+weaponInfo.bulletsTotal;
			}catch(System.Exception ex){Debug.Log(ex);}
		}else if(weaponInfo.bulletCounter == 0 && weaponInfo.bulletsTotal != 0 && canFire){
			Reload();
		}
	}
	
    void Reload(){
		// Cancels pending timers so a reload never overlaps a show or hide timer.
		CancelInvoke();
		if(canFire){
			canFire = false;
			// The value returned by InputName is used as the delay, so reloading ends when that
			// time has passed.
			Invoke("DoneReloading",weaponAnimObj.InputName("Reload"));
			audio.clip = weaponInfo.reloadSFX;
			// The delay is counted in samples relative to 44.1 kHz, so 22050 starts the sound half
			// a second late.
			audio.Play(22050);
		}
    }
	
    void DoneReloading(){
		canFire = true;
		// Moves at most one magazine's worth from the reserve. With 65 per magazine and 20 in
		// reserve, 20 move over. The amount is added to what is left, so 10 left plus 65 gives 75.
		int bulletsToLoad = Mathf.Min(weaponInfo.bulletsPerMag, weaponInfo.bulletsTotal);
		weaponInfo.bulletCounter += bulletsToLoad;
		weaponInfo.bulletsTotal -= bulletsToLoad;
		weaponInfo.ammoCountTxt.text = "Bullets: "+weaponInfo.bulletCounter+"/"+weaponInfo.bulletsTotal;
    }
	
	void ShowWeapon(){
		CancelInvoke();
		gameObject.SetActive(true);
		canFire = false;
		// canFire stays false until the move-in time has passed.
		Invoke("DoneShowingWeapon",weaponAnimObj.InputName("MoveIn"));
		weaponInfo.ammoCountTxt.text = "Bullets: "+weaponInfo.bulletCounter+"/"+weaponInfo.bulletsTotal;
		weaponInfo.crosshairObj.renderer.material = weaponInfo.crosshair;
	}
	
	void DoneShowingWeapon(){
		canFire = true;
	}
	
	void HideWeapon(){
		CancelInvoke();
		canFire = false;
		Invoke("FinishedHiding",weaponAnimObj.InputName("MoveOut"));
	}
	
	void FinishedHiding(){
		// The manager is told hiding has finished before the object deactivates.
		FPS_Weapons.FinishedHiding();
		gameObject.SetActive(false);
	}
	
	void OnEnable(){
		weaponAnimObj.Enable();
		simpleSpring.Enable();
	}
	
	/* DO NOT remove the weapon via RemoveWeapon(). The FPS_Weapons.Weapon object
	into the list has to stay there incase they want to use this weapon again
	*/
	void OnDisable(){
		weaponAnimObj.Disable();
		simpleSpring.Disable();
		CancelInvoke();
	}
	
	void OnDestroy(){
		FPS_Weapons.RemoveWeapon(weaponFPSObj);
		// These spawner dictionaries are static and shared by every user of the same spawner type.
		S_ObjectSpawner<Transform, M_GenericBullet>.ClearOutDictionary();
		S_ObjectSpawner<Transform>.ClearOutDictionary();
	}
	void OnCollisionEnter(Collision col){
		Debug.Log("fdfd");
	}
	[System.Serializable]
	public class WeaponInfo{
		
		[HideInInspector]
		public float fireCounter = 0.0f;
		public float fireRate = 0.2f;
		public int bulletsPerMag = 65;
		public int bulletsTotal = 350;
		
		
		public Transform bullet;
		public GameObject gunGraphic;
		public Transform muzzleFlash;
		public Transform muzzleObj;
		public Transform camObj;
		
		public TextMesh ammoCountTxt;
		/// <summary>
		/// Rounds in the magazine. bulletsTotal is the reserve outside it.
		/// </summary>
		public int bulletCounter;
		public AudioClip reloadSFX;

		public Material crosshair;
		public GameObject crosshairObj;
	}
}
