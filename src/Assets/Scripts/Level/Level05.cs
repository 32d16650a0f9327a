/*
 * Runs one level as a single coroutine: after a three-second countdown it spawns three waves and a
 * final group through the inherited LoadEnemy, each enemy offset from one of four inherited spawn
 * points. Inside a wave, spawns are spaced out by WaitForSeconds pauses. Between waves the
 * coroutine checks the static Enemy.enemyCount each frame and goes on only once it is no longer
 * above zero. The second wave places one enemy on a randomly chosen side and raises its health
 * through the Enemy that LoadEnemy returns. The end of the script sets the inherited allEnemies
 * flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level05 : Level
{
    private void Start()
    {
        // Start
        Debug.Log("_LEVEL 6_");
        // StartLevel is hidden with new, so this call runs the sequence defined in this class
        // rather than Level's.
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// Timing is in scaled seconds through WaitForSeconds. The countdown delays the first spawn by
    /// about three seconds.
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
	// Wave 000 spawns 40 enemies in one frame as two mirrored formations of twenty. Around
	// spawnPointLeft the formation extends toward +z: a type-3 outline from z = 0 to 20, plus
	// type-4 pairs at x = ±3 and z = 5, 10 and 15. Around spawnPointRight the same shape is
	// flipped toward -z. Offsets use world axes, so the formations do not turn with the spawn
	// points.
	LoadEnemy(3, spawnPointLeft.position + 2 * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 2 * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 7 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 7 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 10 * Vector3.right + 6 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 10 * Vector3.right + 6 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 10 * Vector3.right + 10 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 10 * Vector3.right + 10 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 10 * Vector3.right + 14 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 10 * Vector3.right + 14 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 7 * Vector3.right + 18 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 7 * Vector3.right + 18 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 2 * Vector3.right + 20 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 2 * Vector3.right + 20 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position + 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position - 3 * Vector3.right + 5 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position + 3 * Vector3.right + 10 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position - 3 * Vector3.right + 10 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position + 3 * Vector3.right + 15 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position - 3 * Vector3.right + 15 * Vector3.forward, spawnPointLeft.rotation);

        LoadEnemy(3, spawnPointRight.position + 2 * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 2 * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 7 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 7 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 10 * Vector3.right - 6 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 10 * Vector3.right - 6 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 10 * Vector3.right - 10 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 10 * Vector3.right - 10 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 10 * Vector3.right - 14 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 10 * Vector3.right - 14 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 7 * Vector3.right - 18 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 7 * Vector3.right - 18 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 2 * Vector3.right - 20 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 2 * Vector3.right - 20 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position + 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position - 3 * Vector3.right - 5 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position + 3 * Vector3.right - 10 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position - 3 * Vector3.right - 10 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position + 3 * Vector3.right - 15 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position - 3 * Vector3.right - 15 * Vector3.forward, spawnPointRight.rotation);
	// The opening formations get 20 seconds before reinforcements arrive. Then a pair of type-4
	// enemies appears 6 units along z on each side of the top point and of the bottom point, every
	// 6 seconds for four rounds, 16 in all.
	yield return new WaitForSeconds(20f);
        for (int i = 0; i < 4; i++)
        {
            LoadEnemy(4, spawnPointTop.position - 6f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointTop.position + 6f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointBottom.position - 6f * Vector3.forward, spawnPointBottom.rotation);
            LoadEnemy(4, spawnPointBottom.position + 6f * Vector3.forward, spawnPointBottom.rotation);
            yield return new WaitForSeconds(6.0f);
        }

        // The count check starts after the fourth round's 6-second pause. It checks each frame
        // and, if the count is already zero or lower, falls through in the same frame.
        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        Debug.Log("Wave 001");

        // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1 with
        // equal chance. A 1 spawns the enemy at the right point and a 0 at the left.
        int pointForLucky = Random.Range(0, 2);
        Enemy lucky = LoadEnemy(6, pointForLucky > 0 ? spawnPointRight.position : spawnPointLeft.position, pointForLucky > 0 ? spawnPointRight.rotation : spawnPointLeft.rotation);
        // Both fields are overwritten after LoadEnemy returns, replacing whatever values the
        // spawned enemy had. The single enemy of this wave therefore starts at 8000 out of 8000.
        lucky.maxHealth = 8000;
        lucky.health = 8000;
        // The lone enemy gets two seconds before the count check runs.
        yield return new WaitForSeconds(2.0f);

        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        Debug.Log("Wave 002");

        // Three rounds of eight type-6 enemies, 2 seconds apart, 24 in total, with two placed 4
        // units on either side of each spawn point. The count check follows the last round's pause
        // directly.
        for (int i = 0; i < 3; i++)
        {
            LoadEnemy(6, spawnPointRight.position - 4f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(6, spawnPointRight.position + 4f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(6, spawnPointLeft.position - 4f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointLeft.position + 4f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointTop.position - 4f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(6, spawnPointTop.position + 4f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(6, spawnPointBottom.position - 4f * Vector3.forward, spawnPointBottom.rotation);
            LoadEnemy(6, spawnPointBottom.position + 4f * Vector3.forward, spawnPointBottom.rotation);
            yield return new WaitForSeconds(2.0f);
        }

        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        Debug.Log("BOSS :3");

        // The final group of 12 spawns in one frame, six per side and mirrored. Around
        // spawnPointRight, type-2 enemies sit at x = ±4 and at x = ±10, z = -2, with type-5
        // enemies at x = ±4, z = -6. Around spawnPointLeft the z offsets are positive instead.
        LoadEnemy(2, spawnPointRight.position - 4 * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 4 * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position - 10 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 10 * Vector3.right - 2 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(5, spawnPointRight.position - 4 * Vector3.right - 6 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(5, spawnPointRight.position + 4 * Vector3.right - 6 * Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointLeft.position - 4 * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 4 * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position - 10 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 10 * Vector3.right + 2 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(5, spawnPointLeft.position - 4 * Vector3.right + 6 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(5, spawnPointLeft.position + 4 * Vector3.right + 6 * Vector3.forward, spawnPointLeft.rotation);


        // No count check follows this group. allEnemies is set one second after the last spawn,
        // while these enemies may still be alive, and the coroutine then ends.
        yield return new WaitForSeconds(1.0f);
        allEnemies = true;
    }
}
