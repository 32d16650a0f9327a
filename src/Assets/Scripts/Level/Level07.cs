/*
 * Runs a level as one coroutine started from Start. After a three-second countdown, it spawns
 * three waves through the inherited LoadEnemy at world-axis offsets from the four spawn-point
 * transforms. Before each next stage it polls the static Enemy.enemyCount each frame until zero. A
 * three-stage boss batch follows, and the inherited allEnemies flag is set last. Every wave pass
 * issues two spawn batches separated by a wait, and wave 002 picks its centre-spawn index from the
 * loop counter.
 */
using UnityEngine;
using System.Collections;

public class Level07 : Level {

    /// <summary>
    /// Unity calls Start once before the first frame update. The coroutine started here stops if
    /// this GameObject is deactivated or destroyed, which leaves allEnemies unset.
    /// </summary>
    private void Start () {
        Debug.Log ("_LEVEL 8_");
        StartCoroutine (StartLevel ());
    }

    protected IEnumerator StartLevel() {
        Debug.Log ("3");
        yield return new WaitForSeconds (1.0f);
        Debug.Log ("2");
        yield return new WaitForSeconds (1.0f);
        Debug.Log ("1");
        yield return new WaitForSeconds (1.0f);
        Debug.Log ("Attack!");


        Debug.Log ("Wave 000");
        // Left and right each get an inner pair at ±4 and an outer pair at ±10 along x. The outer
        // pair is nudged 2 along z: -z on the right, +z on the left. After 3 s, eight more spawn
        // from all four sides, then a 4 s wait follows. That is 16 calls per 7 s pass, or 48 over
        // 21 s.
        for(int i = 0; i < 3; i++) {		
            LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(6, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
            LoadEnemy(6, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
            LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
            yield return new WaitForSeconds (3.0f);
            LoadEnemy(5, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(5, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(5, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(5, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(4, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(4, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(4, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
            yield return new WaitForSeconds (4.0f);
        }

        // Per-frame poll, so wave 001 starts only once every enemy counted from wave 000 is gone.
        // A count stuck above zero blocks the rest of the level.
        while(Enemy.enemyCount > 0) {
            yield return null;
        }
        Debug.Log ("Wave 001");

        // Each pass spawns twelve, waits 3 s, spawns eight, then waits 4 s. Three passes give 60
        // calls over 21 s. The ±10 outer pairs reuse wave 000's mirrored z nudge.
        for(int i = 0; i < 3; i++) {	
            LoadEnemy(6, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(6, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(4, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(4, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(4, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
            LoadEnemy(4, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
            LoadEnemy(4, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
            LoadEnemy(4, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);

            yield return new WaitForSeconds (3.0f);
            LoadEnemy(6, spawnPointTop.position - (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointTop.position + (6.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointBottom.position - (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(6, spawnPointBottom.position + (6.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(5, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(5, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(5, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(5, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);

            yield return new WaitForSeconds (4.0f);
        }

        // Same gate as after wave 000. The 4 s wait at the end of the last pass has already
        // elapsed before polling starts.
        while(Enemy.enemyCount > 0) {
            yield return null;
        }
        Debug.Log ("Wave 002");
        // Each of four passes spawns eight index-6 enemies at ±4 offsets, waits 2 s, spawns four
        // exactly on the spawn points, then waits 3 s. That is 48 calls over 20 s.
        for(int i = 0; i < 4; i++) {		
            LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation); 
            LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
            LoadEnemy(6, spawnPointTop.position - (4.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointTop.position + (4.0f * Vector3.forward), spawnPointTop.rotation);
            LoadEnemy(6, spawnPointBottom.position - (4.0f * Vector3.forward), spawnPointBottom.rotation);
            LoadEnemy(6, spawnPointBottom.position + (4.0f * Vector3.forward), spawnPointBottom.rotation);
            yield return new WaitForSeconds (2.0f);
            // The centre index grows with the pass: i = 0, 1, 2, 3 gives 2, 4, 5, 7. The last
            // branch is a fallback, so a fifth pass would also get 7.
            int l = i==0 ? 2 : i==1 ? 4 : i==2 ? 5 : 7;
            LoadEnemy(l, spawnPointRight.position, spawnPointRight.rotation); 
            LoadEnemy(l, spawnPointLeft.position, spawnPointLeft.rotation);
            LoadEnemy(l, spawnPointTop.position, spawnPointTop.rotation);
            LoadEnemy(l, spawnPointBottom.position, spawnPointBottom.rotation);
            yield return new WaitForSeconds (3.0f);
        }

        // Waits for a zero count before the boss batch, so no wave 002 enemy overlaps it.
        while(Enemy.enemyCount > 0) {
            yield return null;
        }
        Debug.Log ("BOSS :3");
        // The boss batch opens with eight index-6 spawns in wave 000's mirrored inner/outer
        // layout.
        LoadEnemy(6, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation);
        LoadEnemy(6, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation);
        LoadEnemy(6, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(6, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);

        LoadEnemy(6, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
        LoadEnemy(6, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
        LoadEnemy(6, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
        LoadEnemy(6, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
        // After 3 s, the same eight positions spawn with index 4. Each side also gets two index-7
        // spawns at ±5 along x and 6 along z, -z on the right and +z on the left. For a left point
        // at (-30,0,0), these land at (-35,0,6) and (-25,0,6).
        yield return new WaitForSeconds (3.0f);
        LoadEnemy(4, spawnPointRight.position - (4.0f * Vector3.right), spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position + (4.0f * Vector3.right), spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position - (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(4, spawnPointRight.position + (10.0f * Vector3.right) - (2.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(7, spawnPointRight.position - (5.0f * Vector3.right) - (6.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(7, spawnPointRight.position + (5.0f * Vector3.right) - (6.0f * Vector3.forward), spawnPointRight.rotation);

        LoadEnemy(4, spawnPointLeft.position - (4.0f * Vector3.right), spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position + (4.0f * Vector3.right), spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position - (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position + (10.0f * Vector3.right) + (2.0f * Vector3.forward), spawnPointLeft.rotation);
        LoadEnemy(7, spawnPointLeft.position - (5.0f * Vector3.right) + (6.0f * Vector3.forward), spawnPointLeft.rotation);
        LoadEnemy(7, spawnPointLeft.position + (5.0f * Vector3.right) + (6.0f * Vector3.forward), spawnPointLeft.rotation);

        // A further 3 s later come four index-7 spawns at ±6 along x, just outside the ±5
        // positions above. The boss batch totals 8 + 12 + 4 = 24 calls.
        yield return new WaitForSeconds (3.0f);
        LoadEnemy(7, spawnPointRight.position - (6.0f * Vector3.right) - (6.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(7, spawnPointRight.position + (6.0f * Vector3.right) - (6.0f * Vector3.forward), spawnPointRight.rotation);
        LoadEnemy(7, spawnPointLeft.position - (6.0f * Vector3.right) + (6.0f * Vector3.forward), spawnPointLeft.rotation);
        LoadEnemy(7, spawnPointLeft.position + (6.0f * Vector3.right) + (6.0f * Vector3.forward), spawnPointLeft.rotation);

        // No enemy-count wait follows the boss stages. The flag is set one second after the last
        // spawn call, whether or not those enemies are still alive.
        yield return new WaitForSeconds (1.0f);
        allEnemies = true;
    }
}
