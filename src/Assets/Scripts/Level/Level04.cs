/*
 * Runs one level as a single timed coroutine: Start launches StartLevel, which counts down for
 * three seconds and then spawns four waves of enemies through the inherited LoadEnemy. Each enemy
 * is placed at an offset from one of the four inherited spawn points. Within a wave, spawns are
 * spaced out by WaitForSeconds pauses. Between waves the coroutine checks the static
 * Enemy.enemyCount every frame and moves on only once it is no longer above zero. After the last
 * wave it sets the inherited allEnemies flag, and every spawn reads the position and rotation of
 * its spawn point at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level04 : Level
{
    /// <summary>
    /// Unity calls Start once, before the object's first frame update. The level sequence runs from
    /// here as a coroutine, so it belongs to this component and stops if the component's GameObject
    /// is destroyed or deactivated.
    /// </summary>
    private void Start()
    {
        // Start
        Debug.Log("_LEVEL 5_");
        // StartLevel is declared with new, so this call binds to the version below rather than the
        // one in Level. A caller holding a Level-typed reference would reach the base method
        // instead.
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// Each yield hands control back to Unity. WaitForSeconds resumes after that much scaled game
    /// time, and yield return null resumes on the next frame. Adding up the pauses, the first
    /// spawns happen about three seconds after Start, once the 3-2-1 countdown logs are done.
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

        // Offsets are added along world axes (Vector3.right is x, Vector3.forward is z), not along
        // the spawn point's own axes. Rotating a spawn point therefore turns the enemies but not
        // their formation. Here each side gets a row of three type-2 enemies 6 units apart: with
        // spawnPointRight at x = 20, they land at x = 14, 20 and 26.
        LoadEnemy(2, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position - 6f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 6f * Vector3.right, spawnPointRight.rotation);

        LoadEnemy(2, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 6f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position - 6f * Vector3.right, spawnPointLeft.rotation);

        // Top and bottom points get pairs spread along z instead of x, 3 units on either side,
        // which brings the opening burst to ten enemies.
        LoadEnemy(2, spawnPointTop.position - 3f * Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position + 3f * Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointBottom.position - 3f * Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(2, spawnPointBottom.position + 3f * Vector3.forward, spawnPointBottom.rotation);

        // Three seconds after the opening burst, four volleys of fourteen type-3 enemies follow, 3
        // seconds apart, 56 in all. Each volley puts four per side at x offsets of ±3 and ±9, and
        // three each at top and bottom at z offsets of 0 and ±6.
        yield return new WaitForSeconds(3.0f);
        for (int i = 0; i < 4; i++)
        {
            LoadEnemy(3, spawnPointRight.position - 3f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(3, spawnPointRight.position + 3f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(3, spawnPointRight.position - 9f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(3, spawnPointRight.position + 9f * Vector3.right, spawnPointRight.rotation);

            LoadEnemy(3, spawnPointLeft.position - 3f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(3, spawnPointLeft.position + 3f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(3, spawnPointLeft.position - 9f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(3, spawnPointLeft.position + 9f * Vector3.right, spawnPointLeft.rotation);

            LoadEnemy(3, spawnPointTop.position, spawnPointTop.rotation);
            LoadEnemy(3, spawnPointTop.position - 6f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(3, spawnPointTop.position + 6f * Vector3.forward, spawnPointTop.rotation);

            LoadEnemy(3, spawnPointBottom.position, spawnPointBottom.rotation);
            LoadEnemy(3, spawnPointBottom.position - 6f * Vector3.forward, spawnPointBottom.rotation);
            LoadEnemy(3, spawnPointBottom.position + 6f * Vector3.forward, spawnPointBottom.rotation);
            yield return new WaitForSeconds(3.0f);
        }

        // The loop already pauses after its last volley, so this adds a further 3 seconds. The
        // count check below starts about 18 seconds after the first burst: 3 + 4 × 3 + 3.
        yield return new WaitForSeconds(3.0f);

        // Checks once per frame until the static enemy count drops to zero or below. The condition
        // is tested before the first yield, so if the count is already zero the next wave starts
        // in the same frame.
        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        Debug.Log("Wave 001");

        // Wave 001 builds up in steps of 2, 4, 6, 8, 8 and finally 14 enemies, with pauses of 2,
        // 2, 2, 3 and 3 seconds between steps. The rows widen outward from each side point to
        // offsets of ±13 on x.
        LoadEnemy(0, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointLeft.position, spawnPointLeft.rotation);
        yield return new WaitForSeconds(2.0f);
        LoadEnemy(0, spawnPointRight.position - 5f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position + 5f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointLeft.position - 5f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position + 5f * Vector3.right, spawnPointLeft.rotation);
        yield return new WaitForSeconds(2.0f);
        LoadEnemy(0, spawnPointRight.position - 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position + 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointLeft.position - 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position + 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position, spawnPointLeft.rotation);
        yield return new WaitForSeconds(2.0f);
        LoadEnemy(3, spawnPointRight.position - 13f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 13f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position - 5f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 5f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position - 13f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 13f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position - 5f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 5f * Vector3.right, spawnPointLeft.rotation);
        yield return new WaitForSeconds(3.0f);
        LoadEnemy(3, spawnPointRight.position - 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position - 3f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 3f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position - 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position - 3f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 3f * Vector3.right, spawnPointLeft.rotation);
        yield return new WaitForSeconds(3.0f);
        // This step repeats the previous step's side positions exactly and adds three type-2
        // enemies each at top and bottom, so fourteen spawn at once.
        LoadEnemy(3, spawnPointRight.position - 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 10f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position - 3f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 3f * Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position - 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 10f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position - 3f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 3f * Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position - 6f * Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position + 6f * Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(2, spawnPointBottom.position - 6f * Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(2, spawnPointBottom.position + 6f * Vector3.forward, spawnPointBottom.rotation);
        // Only this 2-second pause separates the final step from the count check below.
        yield return new WaitForSeconds(2.0f);

        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        Debug.Log("Wave 002");

        // Three rounds of sixteen type-4 enemies, 48 in total. Each round places an inner ring 4
        // units from every spawn point, then 2 seconds later an outer ring at 12 units, then waits
        // 8 seconds. Left and right rings spread along x, while top and bottom rings spread along
        // z.
        for(int i = 0; i < 3; i++)
        {
            LoadEnemy(4, spawnPointRight.position - 4f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(4, spawnPointRight.position + 4f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(4, spawnPointLeft.position - 4f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position + 4f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointTop.position - 4f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointTop.position + 4f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointBottom.position - 4f * Vector3.forward, spawnPointBottom.rotation);
            LoadEnemy(4, spawnPointBottom.position + 4f * Vector3.forward, spawnPointBottom.rotation);
            yield return new WaitForSeconds(2.0f);
            LoadEnemy(4, spawnPointRight.position - 12f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(4, spawnPointRight.position + 12f * Vector3.right, spawnPointRight.rotation);
            LoadEnemy(4, spawnPointLeft.position - 12f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position + 12f * Vector3.right, spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointTop.position - 12f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointTop.position + 12f * Vector3.forward, spawnPointTop.rotation);
            LoadEnemy(4, spawnPointBottom.position - 12f * Vector3.forward, spawnPointBottom.rotation);
            LoadEnemy(4, spawnPointBottom.position + 12f * Vector3.forward, spawnPointBottom.rotation);
            // The 8-second gap after the third round also delays the count check below. A wave
            // cleared early still waits out this pause.
            yield return new WaitForSeconds(8.0f);
        }

        while (Enemy.enemyCount > 0)
        {
            yield return null;
        }

        // The final wave spawns all 17 enemies in one frame, each placed relative to
        // spawnPointLeft. Fourteen type-3 enemies form two mirrored columns at x = ±2, ±7 or ±10
        // reaching from z = 0 to z = 20. Two type-4 enemies sit at (±3, 4), and one type-5 enemy
        // sits at (0, 14) on the centre line. The integer factors convert implicitly to float, so
        // 2 * Vector3.right equals 2f * Vector3.right.
        Debug.Log("BOSS :3");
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
        LoadEnemy(4, spawnPointLeft.position + 3 * Vector3.right + 4 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position - 3 * Vector3.right + 4 * Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(5, spawnPointLeft.position + 14 * Vector3.forward, spawnPointLeft.rotation);

        // No count check follows the last spawn. allEnemies is set one second later, without
        // waiting for the enemy count to reach zero, and the coroutine then ends.
        yield return new WaitForSeconds(1.0f);
        allEnemies = true;
    }
}
