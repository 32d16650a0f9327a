/*
 * Runs one level as a single timed coroutine. Start launches StartLevel, which logs a countdown
 * and then spawns enemies through the inherited LoadEnemy in three waves and a final boss batch.
 * Each call passes an index and a position offset from one of the four inherited spawn-point
 * transforms, and reuses that transform's rotation. WaitForSeconds paces the batches within a
 * wave. Between waves the coroutine polls the static Enemy.enemyCount each frame until it reaches
 * zero. The coroutine's last step is to set the inherited allEnemies flag.
 */
using UnityEngine;
using System.Collections;

public class Level06 : Level {

		/// <summary>
		/// Unity calls Start once before the first frame update. The whole script then runs inside
		/// the coroutine started here, which stops if this GameObject is deactivated or destroyed.
		/// </summary>
		private void Start () {
				Debug.Log ("_LEVEL 7_");
				StartCoroutine (StartLevel ());
		}

		/// <summary>
		/// WaitForSeconds follows scaled game time, so a change to Time.timeScale stretches or
		/// pauses every gap below, including this three-second countdown.
		/// </summary>
		protected IEnumerator StartLevel() {
				Debug.Log ("3");
				yield return new WaitForSeconds (1.0f);
				Debug.Log ("2");
				yield return new WaitForSeconds (1.0f);
				Debug.Log ("1");
				yield return new WaitForSeconds (1.0f);
				Debug.Log ("Attack!");

				Debug.Log ("Wave 000");
				// Offsets use world axes, not the spawn point's rotation: a top point at (0,0,20)
				// spawns at (0,0,14) and (0,0,26). Top and bottom pairs spread ±6 along z, and
				// left and right pairs ±4 along x. Four passes of eight calls give 32 spawns over
				// 16 s.
				for(int i = 0; i < 4; i++) {
						LoadEnemy(4, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(4, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(4, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(4, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						yield return new WaitForSeconds (4.0f);
				}

				// Right side only: an inner pair at ±4 and an outer pair at ±10 along x, spawned
				// every 2.5 s. That is 16 calls in 10 s, and the next loop mirrors it on the left
				// after a 4 s gap.
				for(int i = 0; i < 4; i++) {		
						LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(3, spawnPointRight.position - (10.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(3, spawnPointRight.position + (10.0f * Vector3.right), spawnPointRight.rotation); 
						yield return new WaitForSeconds (2.5f);
				}
				yield return new WaitForSeconds (4.0f);
				for(int i = 0; i < 4; i++) {
						LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(3, spawnPointLeft.position - (10.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(3, spawnPointLeft.position + (10.0f * Vector3.right), spawnPointLeft.rotation);
						yield return new WaitForSeconds (2.5f);
				}
				yield return new WaitForSeconds (4.0f);
				// Wave 000 closes with the first loop's layout, using index 3 at top and bottom.
				// The wave issues 32 + 16 + 16 + 32 = 96 calls over about 60 s before the count
				// check.
				for(int i = 0; i < 4; i++) {
						LoadEnemy(3, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(3, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(3, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(3, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						yield return new WaitForSeconds (4.0f);
				}

				// Polls every frame until the count is zero, so the next wave waits for every
				// counted enemy from this whole wave. If the count never reaches zero, the
				// coroutine stays here and allEnemies is never set.
				while(Enemy.enemyCount > 0) {
						yield return null;
				}
				Debug.Log ("Wave 001");

				for(int i = 0; i < 4; i++) {
						LoadEnemy(2, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(2, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(2, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(2, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(4, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(4, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(4, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(4, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						yield return new WaitForSeconds (4.0f);
				}
				// An 8 s gap separates the two halves of wave 001. The halves swap the top/bottom
				// and left/right indices, and each spawns 32 over 16 s.
				yield return new WaitForSeconds (8.0f);
				for(int i = 0; i < 4; i++) {
						LoadEnemy(6, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(6, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(6, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(6, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(2, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(2, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(2, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(2, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						yield return new WaitForSeconds (4.0f);
				}
				yield return new WaitForSeconds (2.0f);

				while(Enemy.enemyCount > 0) {
						yield return null;
				}
				Debug.Log ("Wave 002");

				// Each pass spawns eight enemies at ±4 along each side's axis, waits 1.5 s, spawns
				// four more exactly on the spawn points, then waits 3 s. That is 48 calls over 18
				// s.
				for(int i = 0; i < 4; i++) {		
						LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
						LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
						LoadEnemy(6, spawnPointTop.position - (4.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(6, spawnPointTop.position + (4.0f * Vector3.forward), spawnPointTop.rotation);
						LoadEnemy(6, spawnPointBottom.position - (4.0f * Vector3.forward), spawnPointBottom.rotation);
						LoadEnemy(6, spawnPointBottom.position + (4.0f * Vector3.forward), spawnPointBottom.rotation);
						yield return new WaitForSeconds (1.5f);
						LoadEnemy(5, spawnPointRight.position, spawnPointRight.rotation); 
						LoadEnemy(5, spawnPointLeft.position, spawnPointLeft.rotation);
						LoadEnemy(4, spawnPointTop.position, spawnPointTop.rotation);
						LoadEnemy(4, spawnPointBottom.position, spawnPointBottom.rotation);
						yield return new WaitForSeconds (3.0f);
				}

				while(Enemy.enemyCount > 0) {
						yield return null;
				}
				Debug.Log ("BOSS :3");
				// The outer ±10 pair shifts 2 along z, -z on the right and +z on the left, so the
				// sides mirror each other. For a right point at (30,0,0), the outer spawns land at
				// (20,0,-2) and (40,0,-2).
				LoadEnemy(1, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation);
				LoadEnemy(1, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation);
				LoadEnemy(1, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
				LoadEnemy(1, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);

				LoadEnemy(1, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
				LoadEnemy(1, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
				LoadEnemy(1, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
				LoadEnemy(1, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
				// After 3 s, the same eight positions get index 4, plus one index-7 spawn per side
				// 6 along z.
				yield return new WaitForSeconds (3.0f);
				LoadEnemy(4, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation);
				LoadEnemy(4, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation);
				LoadEnemy(4, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
				LoadEnemy(4, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
				LoadEnemy(7, spawnPointRight.position - (6.0f * Vector3.forward), spawnPointRight.rotation);
			
				LoadEnemy(4, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
				LoadEnemy(4, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
				LoadEnemy(4, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
				LoadEnemy(4, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
				LoadEnemy(7, spawnPointLeft.position + (6.0f * Vector3.forward), spawnPointLeft.rotation);
				// No enemy-count wait follows the boss batch. The flag is set one second after the
				// last spawn call, whether or not those enemies are alive.
				yield return new WaitForSeconds (1.0f);
				allEnemies = true;
		}
}
