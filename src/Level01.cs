/*
 * Scripts a fixed sequence of enemy waves on a coroutine. Start launches StartLevel, which counts
 * down three seconds and then spawns enemies through the inherited LoadEnemy at offsets around
 * four inherited spawn-point transforms. Between groups it waits either a fixed time or until the
 * shared static Enemy.enemyCount falls to zero. After the final boss group, it sets the inherited
 * allEnemies flag.
 */
using System.Collections;
using UnityEngine;

public class Level01 : Level
{
	/// <summary>
	/// Because StartLevel is declared with new in this class, the unqualified call here binds to
	/// this class's StartLevel and not to the base version.
	/// </summary>
	new void Start()
	{
		Debug.Log("_LEVEL 2_");
		StartCoroutine(StartLevel());
	}

	/// <summary>
	/// Runs across many frames. Each yield hands control back to Unity, and the next step resumes
	/// after the given delay, or on the next frame for yield return null.
	/// </summary>
	protected new IEnumerator StartLevel()
	{
		Debug.Log("3");
		yield return new WaitForSeconds(1);
		Debug.Log("2");
		yield return new WaitForSeconds(1);
		Debug.Log("1");
		yield return new WaitForSeconds(1);
		Debug.Log("Attack!");
		Debug.Log("Wave 000");

		// Each spawn point gets two enemies 3 units either side of it: along the world X axis for
		// the right and left points, and along Z for the top and bottom points. This gives 8
		// enemies of type 0.
		LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward, spawnPointBottom.rotation);
		
		// This is a timed pause only, so wave 001 arrives after 5 seconds even if wave 000 is
		// still alive.
		yield return new WaitForSeconds(5);

		Debug.Log("Wave 001");
		LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right, spawnPointRight.rotation);
		// A second row is placed 5 units back on the other axis. If spawnPointRight is at
		// (10,0,0), this wave puts enemies at (7,0,0), (13,0,0), (7,0,-5) and (13,0,-5). The sign
		// of the 5-unit shift differs per point: minus forward for right, plus forward for left,
		// minus right for top, plus right for bottom.
		LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward - 5 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward - 5 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward + 5 * Vector3.right, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward + 5 * Vector3.right, spawnPointBottom.rotation);

		// The clear check below starts only after this 2-second delay.
		yield return new WaitForSeconds(2);

		while (Enemy.enemyCount > 0) yield return null;

		Debug.Log("Wave 002");
		LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right, spawnPointRight.rotation);
		// Same 16-enemy layout as wave 001, except that the back row of each point is type 1,
		// giving 8 of type 0 and 8 of type 1.
		LoadEnemy(1, spawnPointRight.position - 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointRight.position + 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position - 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position + 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointTop.position - 3 * Vector3.forward - 5 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointTop.position + 3 * Vector3.forward - 5 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward, spawnPointBottom.rotation);
		LoadEnemy(1, spawnPointBottom.position - 3 * Vector3.forward + 5 * Vector3.right, spawnPointBottom.rotation);
		LoadEnemy(1, spawnPointBottom.position + 3 * Vector3.forward + 5 * Vector3.right, spawnPointBottom.rotation);
		
		yield return new WaitForSeconds(8);

		// Four type-1 enemies at the exact spawn-point positions, with no offset.
		LoadEnemy(1, spawnPointRight.position, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointLeft.position, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointTop.position, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointBottom.position, spawnPointBottom.rotation);

		yield return new WaitForSeconds(3);

		// Three bursts of the 8-enemy pattern from wave 000, 4 seconds apart, add 24 enemies. None
		// of these spawns waits for the field to clear.
		for (int i = 0; i < 3; i++)
		{
			LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right, spawnPointRight.rotation);
			LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right, spawnPointRight.rotation);
			LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward, spawnPointBottom.rotation);
			yield return new WaitForSeconds(4);
		}

		while (Enemy.enemyCount > 0) yield return null;

		Debug.Log("Wave 003");
		// Three type-1 enemies per point (12 in total): one on the point and two 4 units either
		// side. Those two are also shifted 2 units on the other axis, in the same direction per
		// point as the wave 001 rows.
		LoadEnemy(1, spawnPointRight.position - 4 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointRight.position, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointRight.position + 4 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
		LoadEnemy(1, spawnPointLeft.position - 4 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointLeft.position + 4 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
		LoadEnemy(1, spawnPointTop.position - 4 * Vector3.forward - 2 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointTop.position, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointTop.position + 4 * Vector3.forward - 2 * Vector3.right, spawnPointTop.rotation);
		LoadEnemy(1, spawnPointBottom.position - 4 * Vector3.forward + 2 * Vector3.right, spawnPointBottom.rotation);
		LoadEnemy(1, spawnPointBottom.position, spawnPointBottom.rotation);
		LoadEnemy(1, spawnPointBottom.position + 4 * Vector3.forward + 2 * Vector3.right, spawnPointBottom.rotation);

		yield return new WaitForSeconds(3);

		// Same three 8-enemy bursts as before, now 2 seconds apart.
		for (int i = 0; i < 3; i++)
		{
			LoadEnemy(0, spawnPointRight.position - 3 * Vector3.right, spawnPointRight.rotation);
			LoadEnemy(0, spawnPointRight.position + 3 * Vector3.right, spawnPointRight.rotation);
			LoadEnemy(0, spawnPointLeft.position - 3 * Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(0, spawnPointLeft.position + 3 * Vector3.right, spawnPointLeft.rotation);
			LoadEnemy(0, spawnPointTop.position - 3 * Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(0, spawnPointTop.position + 3 * Vector3.forward, spawnPointTop.rotation);
			LoadEnemy(0, spawnPointBottom.position - 3 * Vector3.forward, spawnPointBottom.rotation);
			LoadEnemy(0, spawnPointBottom.position + 3 * Vector3.forward, spawnPointBottom.rotation);
			yield return new WaitForSeconds(2);
		}

		while (Enemy.enemyCount > 0) yield return null;

		// Every boss-stage spawn uses spawnPointRight only, in a line along X at offsets of -12,
		// -4, +4 and +12.
		Debug.Log("BOSS :3");
		LoadEnemy(3, spawnPointRight.position - 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position - 12 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position + 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position + 12 * Vector3.right, spawnPointRight.rotation);
		yield return new WaitForSeconds(2);
		// The middle group swaps the inner pair to type 2 and keeps type 3 on the outer pair.
		LoadEnemy(2, spawnPointRight.position - 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(2, spawnPointRight.position + 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position - 12 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position + 12 * Vector3.right, spawnPointRight.rotation);
		yield return new WaitForSeconds(2);
		LoadEnemy(3, spawnPointRight.position - 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position - 12 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position + 4 * Vector3.right, spawnPointRight.rotation);
		LoadEnemy(3, spawnPointRight.position + 12 * Vector3.right, spawnPointRight.rotation);
		// Unlike the earlier waves, there is no wait for Enemy.enemyCount to reach zero here. Only
		// this 1-second delay comes before the flag is set.
		yield return new WaitForSeconds(1);
		
		// Set once, after the last LoadEnemy call of the sequence, so it marks that all spawning
		// is finished and not that the enemies are defeated.
		allEnemies = true;
	}
}
