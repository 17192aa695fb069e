/*
 * Raises pop-up targets in fixed batches. Start knocks every entry of dummyArray down and halts
 * its rail movement, so all targets begin hidden and still. Setting a dummyBatch flag true makes
 * the next Update play DummyUp on that batch's fixed slice of the array. The same pass resumes
 * rail movement for unshot railing targets, then clears the flag so the batch runs once. Flags are
 * tested in an else-if chain, so only one batch is handled per frame and any other set flag waits
 * for a following frame.
 */
using UnityEngine;

public class DummyManager : MonoBehaviour {

	/// <summary>
	/// Slot indices used by the batches run from 0 to 54, so the array assigned in the Inspector
	/// must hold at least 55 non-null objects; the serialized value replaces this default size of
	/// 4.
	/// </summary>
	public GameObject[] dummyArray = new GameObject[4];

	/// <summary>
	/// Each flag triggers one batch. Batches 2 to 9 and then 6B to 9B cover consecutive index
	/// ranges in that order.
	/// </summary>
	public bool dummyBatch_2;
	public bool dummyBatch_3;
	public bool dummyBatch_4;
	public bool dummyBatch_5;
	public bool dummyBatch_6;
	public bool dummyBatch_7;
	public bool dummyBatch_8;
	public bool dummyBatch_9;
	public bool dummyBatch_6B;
	public bool dummyBatch_7B;
	public bool dummyBatch_8B;
	public bool dummyBatch_9B;
	
	
	// Use this for initialization
	void Start () {

	
		// A null slot would throw here and leave the remaining dummies standing.
		foreach(GameObject dummy in dummyArray)
		{
			dummy.gameObject.animation.Play("DummyDown");
			
			// Railing targets stay frozen until a batch flag resumes them.
			if(dummy.GetComponent<RailingEnemy>())
			{
				// Set before any batch runs, so no railing target moves at scene start.
				dummy.GetComponent<RailingEnemy>()._stopRailing = true;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Batch 2 raises eight targets, slots 0 to 7.
		if (dummyBatch_2) {
		dummyArray[0].gameObject.animation.Play("DummyUp");
		dummyArray[1].gameObject.animation.Play("DummyUp");
		dummyArray[2].gameObject.animation.Play("DummyUp");
		dummyArray[3].gameObject.animation.Play("DummyUp");
		dummyArray[4].gameObject.animation.Play("DummyUp");
		dummyArray[5].gameObject.animation.Play("DummyUp");
		dummyArray[6].gameObject.animation.Play("DummyUp");
		dummyArray[7].gameObject.animation.Play("DummyUp");

			// Resumes every unshot railing target in the whole array, not just slots 0 to 7. A
			// shot enemy stays stopped because the inner check fails and the hostage branch is
			// then skipped.
			foreach(GameObject dummy in dummyArray)
			{
				// A railing object carrying both EnemyScript and HostageScript is judged only by
				// EnemyScript's isShot.
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						// Sniper1 set _stopRailing true when this target was hit, so only unshot
						// enemies start moving again.
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			// Clearing the flag makes the batch one-shot; setting it true again would replay
			// DummyUp on the same slots.
			dummyBatch_2 = false;
		}

		else if(dummyBatch_3) {
			// Batch 3 raises slots 8 to 12, followed by the same resume pass.
			dummyArray[8].gameObject.animation.Play("DummyUp");
			dummyArray[9].gameObject.animation.Play("DummyUp");
			dummyArray[10].gameObject.animation.Play("DummyUp");
			dummyArray[11].gameObject.animation.Play("DummyUp");
			dummyArray[12].gameObject.animation.Play("DummyUp");
			
			// Also clears _stopRailing on unshot railing targets whose own batch has not been
			// raised yet.
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			// Only this flag is cleared; a later flag set in the same frame is picked up on the
			// next frame.
			dummyBatch_3 = false;
		}

		else if(dummyBatch_4) {
			// Batch 4 raises only slots 13 and 14.
			dummyArray[13].gameObject.animation.Play("DummyUp");
			dummyArray[14].gameObject.animation.Play("DummyUp");
			
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_4 = false;
		}

		else if(dummyBatch_5) {
			// Batch 5 raises slots 15 to 17.
			dummyArray[15].gameObject.animation.Play("DummyUp");
			dummyArray[16].gameObject.animation.Play("DummyUp");
			dummyArray[17].gameObject.animation.Play("DummyUp");
			
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_5 = false;
		}

		else if(dummyBatch_6) {
			// Batch 6 raises slots 18 to 22.
			dummyArray[18].gameObject.animation.Play("DummyUp");
			dummyArray[19].gameObject.animation.Play("DummyUp");
			dummyArray[20].gameObject.animation.Play("DummyUp");
			dummyArray[21].gameObject.animation.Play("DummyUp");
			dummyArray[22].gameObject.animation.Play("DummyUp");
			// Follows the DummyUp calls, as in every batch, so rail movement resumes in the same
			// frame the targets start rising.
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>() )
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_6 = false;
		}

		else if(dummyBatch_7) {
			// Batch 7 raises slots 23 to 26.
			dummyArray[23].gameObject.animation.Play("DummyUp");
			dummyArray[24].gameObject.animation.Play("DummyUp");
			dummyArray[25].gameObject.animation.Play("DummyUp");
			dummyArray[26].gameObject.animation.Play("DummyUp");
			
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_7 = false;
		}

		else if(dummyBatch_8) {
			// Batch 8 raises eight targets, slots 27 to 34.
			dummyArray[27].gameObject.animation.Play("DummyUp");
			dummyArray[28].gameObject.animation.Play("DummyUp");
			dummyArray[29].gameObject.animation.Play("DummyUp");
			dummyArray[30].gameObject.animation.Play("DummyUp");
			dummyArray[31].gameObject.animation.Play("DummyUp");
			dummyArray[32].gameObject.animation.Play("DummyUp");
			dummyArray[33].gameObject.animation.Play("DummyUp");
			dummyArray[34].gameObject.animation.Play("DummyUp");

			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}	
			dummyBatch_8 = false;
		}

		else if(dummyBatch_9) {
			// Batch 9 raises slots 35 to 37, the last of the unsuffixed batches.
			dummyArray[35].gameObject.animation.Play("DummyUp");
			dummyArray[36].gameObject.animation.Play("DummyUp");
			dummyArray[37].gameObject.animation.Play("DummyUp");
			
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_9 = false;
		}

		else if(dummyBatch_6B) {
			// Batch 6B continues the index range after batch 9 with slots 38 and 39. It is tested
			// after batch 9 in the chain, even though its name pairs it with batch 6.
			dummyArray[38].gameObject.animation.Play("DummyUp");
			dummyArray[39].gameObject.animation.Play("DummyUp");

			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_6B = false;
		}

		else if(dummyBatch_7B) {
			// Batch 7B raises slots 40 to 44.
			dummyArray[40].gameObject.animation.Play("DummyUp");
			dummyArray[41].gameObject.animation.Play("DummyUp");
			dummyArray[42].gameObject.animation.Play("DummyUp");
			dummyArray[43].gameObject.animation.Play("DummyUp");
			dummyArray[44].gameObject.animation.Play("DummyUp");
			
			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_7B = false;
		}

		else if(dummyBatch_8B) {
			// Batch 8B raises slots 45 to 49.
			dummyArray[45].gameObject.animation.Play("DummyUp");
			dummyArray[46].gameObject.animation.Play("DummyUp");
			dummyArray[47].gameObject.animation.Play("DummyUp");
			dummyArray[48].gameObject.animation.Play("DummyUp");
			dummyArray[49].gameObject.animation.Play("DummyUp");

			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			dummyBatch_8B = false;
		}

		else if(dummyBatch_9B) {
			// Batch 9B raises slots 50 to 54, the highest indices used, which sets the minimum
			// array length of 55.
			dummyArray[50].gameObject.animation.Play("DummyUp");
			dummyArray[51].gameObject.animation.Play("DummyUp");
			dummyArray[52].gameObject.animation.Play("DummyUp");
			dummyArray[53].gameObject.animation.Play("DummyUp");
			dummyArray[54].gameObject.animation.Play("DummyUp");

			foreach(GameObject dummy in dummyArray)
			{
				if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<EnemyScript>())
				{
					if(dummy.GetComponent<EnemyScript>().isShot == false)
					{	
						dummy.GetComponent<RailingEnemy>()._stopRailing = false;
					}
				}
				else if(dummy.transform.GetComponent<RailingEnemy>() && dummy.transform.GetComponent<HostageScript>() && dummy.GetComponent<HostageScript>().isShot == false)
				{
					dummy.GetComponent<RailingEnemy>()._stopRailing = false;
				}
			}
			// As the final branch, this flag is acted on only in a frame where every earlier flag
			// is false.
			dummyBatch_9B = false;
		}
	}
}
