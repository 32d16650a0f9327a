/*
 * Scripts a fixed enemy-spawn sequence for another Level subclass, using the inherited spawn
 * points, LoadEnemy and allEnemies. Start runs the StartLevel coroutine, which counts down three
 * seconds and then runs three waves and a final group. Timed bursts are separated by
 * WaitForSeconds. Each wave ends by polling the static Enemy.enemyCount every frame until it is no
 * longer above zero. One second after the final spawns, allEnemies is set to true without waiting
 * for those enemies to be destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level03 : Level{

    /// <summary>
    /// Unity calls this once before the component's first frame, and the single coroutine call
    /// starts the full schedule.
    /// </summary>
    void Start () {
        Debug.Log("_LEVEL 4_");
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// A single coroutine holds all spawn timing. Destroying or deactivating this GameObject stops
    /// it, and nothing after the current yield runs.
    /// </summary>
    protected IEnumerator StartLevel(){
            // The countdown takes three scaled seconds before any spawn.
            Debug.Log("3");
            yield return new WaitForSeconds(1);
            Debug.Log("2");
            yield return new WaitForSeconds(1);
            Debug.Log("1");
            yield return new WaitForSeconds(1);
            Debug.Log("Attack!");

        Debug.Log("Wave 000");
        // Twelve type 3 spawns. Right and Left each get four along world x at ±4 and ±12, while
        // Top and Bottom get two each along world z at ±4. Offsets ignore the spawn points'
        // rotations.
        LoadEnemy(3, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 12*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 12*Vector3.right, spawnPointRight.rotation);
        
        LoadEnemy(3, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 12*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 12*Vector3.right, spawnPointLeft.rotation);

        LoadEnemy(3, spawnPointTop.position - 4*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position + 4*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointBottom.position - 4*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position + 4*Vector3.forward, spawnPointBottom.rotation);
        // Scaled-time delay, so all timings in this method follow Time.timeScale.
        yield return new WaitForSeconds(2.5f);

        // Three passes, 2.5 s apart. Each side gets a type 2 at its centre and two type 3 flanks,
        // at ±12 along x for Right and Left and ±6 along z for Top and Bottom.
        for (int i = 0; i < 3; i ++){
        LoadEnemy(2, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 12*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 12*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 12*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 12*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);
        yield return new WaitForSeconds(2.5f);
        }

        // Repeats the opening layout. Wave 000 therefore totals 12 + 36 + 12 = 60 LoadEnemy calls
        // over at least 2.5 + 7.5 + 3 = 13 s.
        LoadEnemy(3, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 12*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position - 12*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position - 12*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 12*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointTop.position - 4*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position + 4*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointBottom.position - 4*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position + 4*Vector3.forward, spawnPointBottom.rotation);

        yield return new WaitForSeconds(3f);
        // Waits frame by frame until the count reaches zero. If it never does, no later wave
        // starts.
        while(Enemy.enemyCount > 0){
            yield return null;}
        Debug.Log("Wave 001");

        // Four diamond clusters of five. Each has type 3 enemies at four points around a centre 4
        // units deep, with a type 2 in the middle. For the first Right cluster the centre is (−10,
        // −4) in world (x, z), and its points are (−10, 0), (−6, −4), (−14, −4) and (−10, −8).
        LoadEnemy(3, spawnPointRight.position - 10*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position -6*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position -14*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position -10*Vector3.right - 8*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position -10*Vector3.right -4*Vector3.forward, spawnPointRight.rotation);

        LoadEnemy(3, spawnPointRight.position + 10*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position +6*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position +14*Vector3.right - 4*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position +10*Vector3.right - 8*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position +10*Vector3.right -4*Vector3.forward, spawnPointRight.rotation);


        // The Left clusters mirror the Right ones in z, opening toward +z instead of −z.
        LoadEnemy(3, spawnPointLeft.position - 10*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position -6*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position -14*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position -10*Vector3.right + 8*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position -10*Vector3.right +4*Vector3.forward, spawnPointLeft.rotation);

        LoadEnemy(3, spawnPointLeft.position + 10*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position +6*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position +14*Vector3.right + 4*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position +10*Vector3.right + 8*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position +10*Vector3.right +4*Vector3.forward, spawnPointLeft.rotation);
        // The Top group spawns 6 s after the twenty side spawns, with no enemy-count check in
        // between.
        yield return new WaitForSeconds(6f);
        

        // Eight Top spawns: six type 3 around two type 2 placed at x −4 and z ±3. This fills a
        // block reaching 8 units along −x and 9 units each way along z.
        LoadEnemy(3, spawnPointTop.position - 3*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position +3*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position -9*Vector3.forward - 4*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position +9*Vector3.forward - 4*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position - 3*Vector3.forward -8*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position +3*Vector3.forward - 8*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position - 3*Vector3.forward-4*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position +3*Vector3.forward -4*Vector3.right, spawnPointTop.rotation);

        // The minimum 2 s delay comes before the poll, so wave 002 cannot start earlier even if
        // these enemies die at once.
        yield return new WaitForSeconds(2f);
        while(Enemy.enemyCount > 0){
            yield return null;}
        Debug.Log("Wave 002");
        // Four passes. Each spawns eight type 1 at ±4, waits 6 s, spawns eight more at ±8, and
        // waits 6 s again.
        for (int i =0 ; i < 4; i ++){
        LoadEnemy(1, spawnPointRight.position - 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position + 4*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointLeft.position - 4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position +4*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointTop.position - 4*Vector3.forward ,spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position + 4*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointBottom.position - 4*Vector3.forward , spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position + 4*Vector3.forward , spawnPointBottom.rotation);

        yield return new WaitForSeconds(6f);

        LoadEnemy(1, spawnPointRight.position - 8*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position + 8*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointLeft.position - 8*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position +8*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointTop.position - 8*Vector3.forward ,spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position + 8*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointBottom.position - 8*Vector3.forward , spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position + 8*Vector3.forward , spawnPointBottom.rotation);

        yield return new WaitForSeconds(6f);
        
        // True only for i = 2 and 3, so the last two passes each add three Bottom spawns at z 0
        // and ±12. Wave 002 totals 4 × 16 + 2 × 3 = 70 spawns over 48 s.
        if (i > 1){
            LoadEnemy(1, spawnPointBottom.position , spawnPointBottom.rotation);
            LoadEnemy(1, spawnPointBottom.position -12*Vector3.forward , spawnPointBottom.rotation);
            LoadEnemy(1, spawnPointBottom.position +12*Vector3.forward , spawnPointBottom.rotation);
        }

        }
        // Waits for the field to clear again before the final group.
        while(Enemy.enemyCount > 0){
            yield return null;}
        Debug.Log("BOSS :3");
   //Horde  
        LoadEnemy(4, spawnPointTop.position +6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position -6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position +12*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position -12*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position +6*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position -6*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position +12*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(4, spawnPointTop.position -12*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);      
        // Eight type 1 further out at z ±24 and ±30, in two rows: one on the point's x and one 6
        // units toward +x.
        LoadEnemy(1, spawnPointTop.position +24*Vector3.forward , spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position -24*Vector3.forward , spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position +30*Vector3.forward , spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position -30*Vector3.forward , spawnPointTop.rotation);

        LoadEnemy(1, spawnPointTop.position +24*Vector3.forward + 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position -24*Vector3.forward + 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position +30*Vector3.forward + 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position -30*Vector3.forward + 6*Vector3.right, spawnPointTop.rotation);

        yield return new WaitForSeconds(1f);
        // Set one second after the final group spawns, regardless of how many of them remain.
        allEnemies = true;
    }
}
