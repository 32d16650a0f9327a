/*
 * Runs a timed spawn script for one level as a single coroutine started from Start. Spawning goes
 * through the inherited LoadEnemy with an enemy index (0, 1 or 2) and a position and rotation
 * taken from the four inherited spawn points. Waves are spaced mostly by fixed WaitForSeconds
 * delays, but twice the script waits until the static Enemy.enemyCount falls to zero. It ends by
 * setting allEnemies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level00 : Level
{
	void Start()
	// use coroutine to have more control over spawning and dying
	{
		StartCoroutine(StartLevel());
	}
	/// <summary>
	/// Timing is driven by yields alone, so the whole script spans many frames with no per-frame
	/// bookkeeping.
	/// </summary>
	protected IEnumerator StartLevel()
	{
		// Three one-second countdown steps, so the first enemy appears about 3 s after Start.
		Debug.Log("3");
		yield return new WaitForSeconds(1);
		Debug.Log("2");
		yield return new WaitForSeconds(1);
		Debug.Log("1");
		yield return new WaitForSeconds(1);
		Debug.Log("Attack!");
		Debug.Log("Wave 000");

		// One index-0 enemy per spawn point, a second apart, then a 4 s gap before the next wave.
		LoadEnemy(0, spawnPointRight.position, spawnPointRight.rotation);
		yield return new WaitForSeconds(1);
		LoadEnemy(0, spawnPointLeft.position, spawnPointLeft.rotation);
		yield return new WaitForSeconds(1);
		LoadEnemy(0, spawnPointTop.position, spawnPointTop.rotation);
		yield return new WaitForSeconds(1);
		LoadEnemy(0, spawnPointBottom.position, spawnPointBottom.rotation);
		yield return new WaitForSeconds(4);

		Debug.Log("Wave 001");
		// Each pair straddles its spawn point 6 units apart: the left and right points offset
		// along Vector3.right, the top and bottom points along Vector3.forward.
		LoadEnemy(0, spawnPointRight.position - 3*Vector3.right, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 3*Vector3.right, spawnPointRight.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointLeft.position - 3*Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 3*Vector3.right, spawnPointLeft.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointTop.position - 3*Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 3*Vector3.forward, spawnPointTop.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointBottom.position - 3*Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 3*Vector3.forward, spawnPointBottom.rotation);
		yield return new WaitForSeconds(4);

		Debug.Log("Wave 002");
		// Five index-0 enemies 2 s apart; the index-1 enemy that follows comes 2 s after the
		// fifth, in the same frame as the next loop's first spawn.
		for (int i = 0; i < 5; i++)
		{
			LoadEnemy(0, spawnPointRight.position, spawnPointRight.rotation);
			yield return new WaitForSeconds(2);
		}
		LoadEnemy(1, spawnPointRight.position, spawnPointRight.rotation);
		for (int i = 0; i < 5; i++)
		{
			LoadEnemy(0, spawnPointLeft.position, spawnPointLeft.rotation);
			yield return new WaitForSeconds(2);
		}
		LoadEnemy(1, spawnPointLeft.position, spawnPointLeft.rotation);
		for (int i = 0; i < 5; i++)
		{
			LoadEnemy(0, spawnPointTop.position, spawnPointTop.rotation);
			yield return new WaitForSeconds(2);
		}
		LoadEnemy(1, spawnPointTop.position, spawnPointTop.rotation);
		for (int i = 0; i < 5; i++)
		{
			LoadEnemy(0, spawnPointBottom.position, spawnPointBottom.rotation);
			yield return new WaitForSeconds(2);
		}
		LoadEnemy(1, spawnPointBottom.position, spawnPointBottom.rotation);

		while (Enemy.enemyCount > 0) yield return null;

		// Reached only after Enemy.enemyCount is seen at zero, checked once per frame, so the
		// script stays here for as long as that count stays above zero.
		Debug.Log("Wave 003");
		// Each triple is two index-0 enemies 8 units apart and one index-1 enemy pushed 2 units
		// along the other axis; the sign of that push flips between opposite spawn points.
		LoadEnemy(0, spawnPointRight.position - 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointRight.position + 2 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 4 * Vector3.right, spawnPointRight.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointLeft.position - 4 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position - 2 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 4 * Vector3.right, spawnPointLeft.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointTop.position - 4 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointTop.position + 2 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 4 * Vector3.forward, spawnPointTop.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(0, spawnPointBottom.position - 4 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(1, spawnPointBottom.position - 2 * Vector3.right, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 4 * Vector3.forward, spawnPointBottom.rotation);

		while (Enemy.enemyCount > 0) yield return null;

		Debug.Log("BOSS :3");

		// Two index-1 enemies flank the left point 4 units to each side, then index 2 spawns there
		// 3 s later.
		LoadEnemy(1, spawnPointLeft.position - 4 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position + 4 * Vector3.right, spawnPointLeft.rotation);
		yield return new WaitForSeconds(3);
		LoadEnemy(2, spawnPointLeft.position, spawnPointLeft.rotation);
		yield return new WaitForSeconds(1);

		// Set 1 s after the final spawn without checking enemyCount, so enemies from this wave can
		// still be alive when it turns true.
		allEnemies = true;
	}
}
