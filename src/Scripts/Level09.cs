/*
 * Runs one level as a timed script: Start launches the StartLevel coroutine, which counts down and
 * then spawns enemies through the inherited LoadEnemy around four inherited spawn transforms.
 * Three waves follow, and each is gated by polling the static Enemy.enemyCount until it falls to
 * zero. A timed boss phase comes last and then sets the inherited allEnemies flag. Formations are
 * built from offsets along Vector3.right and Vector3.forward, with signs mirrored between the
 * right and left spawn points.
 */
using UnityEngine;
using System.Collections;

public class Level09 : Level {

	/// <summary>
	/// The coroutine is started once here, so nothing spawns until the object starts and the
	/// three-second countdown below has passed.
	/// </summary>
	void Start () {
		Debug.Log("_LEVEL 10_");
		StartCoroutine(StartLevel());
	}
	/// <summary>
	/// Each yield hands control back to Unity, so the waits pause only this script; the three
	/// one-second waits give a three-second countdown before the first spawn.
	/// </summary>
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
		// Four batches, one every 30 seconds, with 26 calls each and 104 for the wave. Because i
		// runs from 0 to 3, the first argument runs 0 to 3 at the outer points and 3 to 6 at the
		// centres.
		for (int i = 0; i < 4; i++) {
			// Each group of five forms a diamond; relative to the right spawn point the (x,z)
			// offsets are (-8,0), (-13,-4), (-3,-4) and (-8,-8), and the centre (-8,-4) gets i+3.
			LoadEnemy(i, spawnPointRight.position - 8*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position - 13*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position - 3*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position - 8*Vector3.right - 8*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i+3, spawnPointRight.position - 8*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);

			LoadEnemy(i, spawnPointRight.position + 8*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position + 13*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position + 3*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i, spawnPointRight.position + 8*Vector3.right - 8*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(i+3, spawnPointRight.position + 8*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);

			// Left-side groups flip the sign of the forward offsets, so their diamonds extend
			// toward +z rather than -z.
			LoadEnemy(i, spawnPointLeft.position - 8*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position - 13*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position - 3*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position - 8*Vector3.right + 8*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i+3, spawnPointLeft.position - 8*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);

			LoadEnemy(i, spawnPointLeft.position + 8*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position + 13*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position + 3*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i, spawnPointLeft.position + 8*Vector3.right + 8*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(i+3, spawnPointLeft.position + 8*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);

			// Top and bottom get three each: two at ±4 along forward, and one i+3 enemy 4 along
			// right, which is negative for top and positive for bottom.
			LoadEnemy(i, spawnPointTop.position - 4*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(i, spawnPointTop.position + 4*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(i+3, spawnPointTop.position - 4*Vector3.right, spawnPointTop.rotation);

			LoadEnemy(i, spawnPointBottom.position - 4*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(i, spawnPointBottom.position + 4*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(i+3, spawnPointBottom.position + 4*Vector3.right, spawnPointBottom.rotation);

			// The wait also follows the fourth batch, so at least 120 seconds pass before the
			// count is first checked.
			yield return new WaitForSeconds(30f);
		}

		// Polls once per frame, and the next wave cannot start while Enemy.enemyCount is above
		// zero.
		while (Enemy.enemyCount > 0) {
			yield return null;
		}

		/// Second wave //////////////////////////////////////////////////
		Debug.Log("Wave 001");
		// A single batch in the first wave's layout, spread wider: the diamond points sit 9, 15
		// and 3 along right and 5 and 10 along forward, with 4 at the points and 7 at each centre.
		LoadEnemy(4, spawnPointRight.position - 9*Vector3.right, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position - 15*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position - 3*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position - 9*Vector3.right - 10*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(7, spawnPointRight.position - 9*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);

		LoadEnemy(4, spawnPointRight.position + 9*Vector3.right, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position + 15*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position + 3*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(4, spawnPointRight.position + 9*Vector3.right - 10*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(7, spawnPointRight.position + 9*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);

		LoadEnemy(4, spawnPointLeft.position - 9*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position - 15*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position - 3*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position - 9*Vector3.right + 10*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(7, spawnPointLeft.position - 9*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);

		LoadEnemy(4, spawnPointLeft.position + 9*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position + 15*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position + 3*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(4, spawnPointLeft.position + 9*Vector3.right + 10*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(7, spawnPointLeft.position + 9*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);

		LoadEnemy(4, spawnPointTop.position - 5*Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(4, spawnPointTop.position + 5*Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(7, spawnPointTop.position - 5*Vector3.right, spawnPointTop.rotation);

		LoadEnemy(4, spawnPointBottom.position - 5*Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(4, spawnPointBottom.position + 5*Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(7, spawnPointBottom.position + 5*Vector3.right, spawnPointBottom.rotation);
		
		// Unlike after the first wave, here one second passes between the last spawn and the first
		// check of the count.
		yield return new WaitForSeconds(1f);
		while (Enemy.enemyCount > 0) {
			yield return null;
		}

		/// Third wave //////////////////////////////////////////////////
		Debug.Log("Wave 002");
		// Three batches 12 seconds apart, with 16 calls each, using 5 at the points and 8 at the
		// centres.
		for (int i = 0; i < 3; i++) {
			// The right diamond is centred 6 back along forward from the spawn point, with points
			// at (0,0), (-6,-6), (6,-6) and (0,-12) and the centre at (0,-6).
			LoadEnemy(5, spawnPointRight.position, spawnPointRight.rotation);
			LoadEnemy(5, spawnPointRight.position - 6*Vector3.right - 6*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(5, spawnPointRight.position + 6*Vector3.right - 6*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(5, spawnPointRight.position - 12*Vector3.forward, spawnPointRight.rotation);
			LoadEnemy(8, spawnPointRight.position - 6*Vector3.forward, spawnPointRight.rotation);

			LoadEnemy(5, spawnPointLeft.position, spawnPointLeft.rotation);
			LoadEnemy(5, spawnPointLeft.position - 6*Vector3.right + 6*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(5, spawnPointLeft.position + 6*Vector3.right + 6*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(5, spawnPointLeft.position + 12*Vector3.forward, spawnPointLeft.rotation);
			LoadEnemy(8, spawnPointLeft.position + 6*Vector3.forward, spawnPointLeft.rotation);

			LoadEnemy(5, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(5, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(8, spawnPointTop.position - 6*Vector3.right, spawnPointTop.rotation);

			LoadEnemy(5, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(5, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(8, spawnPointBottom.position + 6*Vector3.right, spawnPointBottom.rotation);

			// The wait also follows the last batch, so polling begins at least 36 seconds after
			// this wave starts.
			yield return new WaitForSeconds(12f);
		}

		while (Enemy.enemyCount > 0) {
			yield return null;
		}

		/// Boss :3
		Debug.Log("BOSS :3");
		// The boss phase uses only 8. It places three enemies at each of the left and right
		// points: one on the point and two 10 along right on either side, shifted 5 along forward.
		LoadEnemy(8, spawnPointLeft.position, spawnPointLeft.rotation);
		LoadEnemy(8, spawnPointLeft.position - 10*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(8, spawnPointLeft.position + 10*Vector3.right + 5*Vector3.forward, spawnPointLeft.rotation);

		LoadEnemy(8, spawnPointRight.position, spawnPointRight.rotation);
		LoadEnemy(8, spawnPointRight.position - 10*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(8, spawnPointRight.position + 10*Vector3.right - 5*Vector3.forward, spawnPointRight.rotation);

		yield return new WaitForSeconds(8f);
		// Adds six more rounds 4 seconds apart, with two enemies at ±6 along right on each side,
		// for 24 more spawns.
		for (int i = 0; i < 6; i++) {
			LoadEnemy(8, spawnPointLeft.position - 6*Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(8, spawnPointLeft.position + 6*Vector3.right, spawnPointLeft.rotation);

			LoadEnemy(8, spawnPointRight.position - 6*Vector3.right, spawnPointRight.rotation);
			LoadEnemy(8, spawnPointRight.position + 6*Vector3.right, spawnPointRight.rotation);
			yield return new WaitForSeconds(4f);
		}

		yield return new WaitForSeconds(1f);
		// Set one second after the last spawn, with no wait for Enemy.enemyCount to reach zero,
		// and the coroutine ends here.
		allEnemies = true;
	}

}
