/*
 * Scripts one level as a coroutine that spawns enemies in timed waves through the inherited
 * LoadEnemy and the four spawn point transforms. Start launches StartLevel, which counts down for
 * three seconds, then runs three waves and a closing boss sequence. Between waves it polls the
 * static Enemy.enemyCount every frame and moves on only when it reaches zero. Offsets are added in
 * world axes, and rotations are copied from the spawn points. After the last group it sets
 * allEnemies to true.
 */
using UnityEngine;
using System.Collections;

public class Level08 : Level {
	
	/// <summary>
	/// The coroutine must be started through StartCoroutine; calling StartLevel directly would only
	/// create the iterator without running it.
	/// </summary>
	void Start () {
		Debug.Log("_LEVEL 9_");
		StartCoroutine(StartLevel());
	}
	protected override IEnumerator StartLevel() {
		
		Debug.Log("3");
		yield return new WaitForSeconds(1f);
		Debug.Log("2");
		yield return new WaitForSeconds(1f);
		Debug.Log("1");
		yield return new WaitForSeconds(1f);
		Debug.Log("Attack!");
		
		/// First wave //////////////////////////////////////////////////
		Debug.Log("Wave 000");
		
		// Each of the three passes spawns two groups of eight, so each pass adds 16 enemies over 7
		// seconds, giving 48 enemies in about 21 seconds.
		for (int i = 0; i < 3; i++) {

			// Top and bottom points get pairs split along the world forward axis, 6 units either
			// side.
			LoadEnemy(6, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(6, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);

			LoadEnemy(6, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(6, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);

			// Right and left pairs sit 10 units either side along world right; the right pair is
			// shifted 2 units back and the left pair 2 units forward.
			LoadEnemy(4, spawnPointRight.position - 10*Vector3.right - 2*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(4, spawnPointRight.position + 10*Vector3.right - 2*Vector3.forward, spawnPointRight.rotation);
			
			LoadEnemy(4, spawnPointLeft.position - 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(4, spawnPointLeft.position + 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);

			yield return new WaitForSeconds(3f);

			LoadEnemy(6, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(6, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
			
			LoadEnemy(6, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(6, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);

			LoadEnemy(5, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(5, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
			
			LoadEnemy(5, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(5, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);

			yield return new WaitForSeconds(4f);
		}

		// Yielding null re-checks the count once per frame, so the next wave waits until every
		// enemy counted by Enemy is gone.
		while (Enemy.enemyCount > 0) {
			yield return null;
		}


		/// Second wave //////////////////////////////////////////////////
		Debug.Log("Wave 001");
		// Five passes of twelve enemies, eight seconds apart, give 60 enemies, and a pass does not
		// wait for the previous one to be cleared.
		for (int i = 0; i < 5; i++) {
			LoadEnemy(4, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(4, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
			
			LoadEnemy(6, spawnPointRight.position - 10*Vector3.right - 2*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(6, spawnPointRight.position + 10*Vector3.right - 2*Vector3.forward, spawnPointRight.rotation);
			
			LoadEnemy(4, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(4, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
			
			LoadEnemy(6, spawnPointLeft.position - 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(6, spawnPointLeft.position + 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);

			LoadEnemy(7, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(7, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
			
			LoadEnemy(7, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(7, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);

			yield return new WaitForSeconds(8f);
		}
		
		while (Enemy.enemyCount > 0) {
			yield return null;
		}


		/// Third wave //////////////////////////////////////////////////
		Debug.Log("Wave 002");
		// Each pass opens with eight enemies placed 8 units either side of each spawn point, then
		// adds a second group chosen by the pass index.
		for (int i = 0; i < 4; i++) {

			LoadEnemy(6, spawnPointRight.position - 8*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(6, spawnPointRight.position + 8*Vector3.right, spawnPointRight.rotation);

			LoadEnemy(6, spawnPointLeft.position - 8*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(6, spawnPointLeft.position + 8*Vector3.right, spawnPointLeft.rotation);

			LoadEnemy(6, spawnPointTop.position - 8*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(6, spawnPointTop.position + 8*Vector3.forward, spawnPointTop.rotation);
			
			LoadEnemy(6, spawnPointBottom.position - 8*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(6, spawnPointBottom.position + 8*Vector3.forward, spawnPointBottom.rotation);

			yield return new WaitForSeconds(3f);
			
			// Only pass 0 takes this branch: eight more enemies at 4 units offset, then a 4 second
			// pause.
			if (i < 1) {
				LoadEnemy(4, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
				LoadEnemy(4, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
				
				LoadEnemy(4, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
				LoadEnemy(4, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);

				LoadEnemy(4, spawnPointTop.position - 4*Vector3.forward, spawnPointTop.rotation);
				LoadEnemy(4, spawnPointTop.position + 4*Vector3.forward, spawnPointTop.rotation);
				
				LoadEnemy(4, spawnPointBottom.position - 4*Vector3.forward, spawnPointBottom.rotation);
				LoadEnemy(4, spawnPointBottom.position + 4*Vector3.forward, spawnPointBottom.rotation);
				
				yield return new WaitForSeconds(4f);
			}
			else if (i < 3) {
				// Passes 1 and 2 reach here, adding one enemy at each spawn point's exact position
				// and pausing 6 seconds.
				LoadEnemy(5, spawnPointRight.position, spawnPointRight.rotation);
				
				LoadEnemy(5, spawnPointLeft.position, spawnPointLeft.rotation);
				
				LoadEnemy(5, spawnPointTop.position, spawnPointTop.rotation);
				
				LoadEnemy(5, spawnPointBottom.position, spawnPointBottom.rotation);
				yield return new WaitForSeconds(6f);
			}
			else {
				// Pass 3 adds four enemies with no closing wait, so the clearance loop below
				// starts polling right after these spawns.
				LoadEnemy(7, spawnPointRight.position, spawnPointRight.rotation);
				
				LoadEnemy(7, spawnPointLeft.position, spawnPointLeft.rotation);
				
				LoadEnemy(7, spawnPointTop.position, spawnPointTop.rotation);
				
				LoadEnemy(7, spawnPointBottom.position, spawnPointBottom.rotation);
			}
		}
		
		while (Enemy.enemyCount > 0) {
			yield return null;
		}

		/// Boss :3
		Debug.Log("BOSS :3");
		
		// The boss sequence uses only the left spawn point and, unlike the waves, ends without
		// waiting for the count to drop.
		LoadEnemy(2, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(2, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
		
		yield return new WaitForSeconds(3f);	
			
		LoadEnemy(5, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position - 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position + 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
		
		yield return new WaitForSeconds(4f);	
		
		// A single enemy with first argument 8, placed at the left point itself, sits between two
		// four-enemy groups.
		LoadEnemy(8, spawnPointLeft.position, spawnPointLeft.rotation);
		
		yield return new WaitForSeconds(3f);	
		
		LoadEnemy(5, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position - 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(5, spawnPointLeft.position + 10*Vector3.right + 2*Vector3.forward, spawnPointLeft.rotation);
		
		yield return new WaitForSeconds(3f);
		
		LoadEnemy(2, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(2, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
		
		yield return new WaitForSeconds(1f);
		// allEnemies is raised one second after the final spawn, marking that this coroutine has
		// no more enemies to add.
		allEnemies = true;
	}
	
}
