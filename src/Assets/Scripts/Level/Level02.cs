/*
 * Scripts a fixed enemy-spawn sequence for a level deriving from Level, using the inherited spawn
 * points, LoadEnemy and the allEnemies flag. Start launches one coroutine, StartLevel, which logs
 * a three-second countdown, spawns three waves and a final group, and pauses with WaitForSeconds
 * between bursts. Between waves it polls the static Enemy.enemyCount every frame and continues
 * only once it is no longer above zero. After the last group it waits one second and sets
 * allEnemies to true without waiting for those enemies to be cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level02 : Level{

    /// <summary>
    /// Unity calls Start once before this component's first frame. Starting the coroutine here
    /// begins the whole spawn schedule, which then runs independently of Update.
    /// </summary>
    void Start () {
        Debug.Log("_LEVEL 3_");
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// Runs the whole level as one coroutine, so each yield spreads spawning across frames. Unity
    /// stops it if this component's GameObject is destroyed or deactivated, and no later wave is
    /// spawned after that.
    /// </summary>
    protected IEnumerator StartLevel(){
            // Three one-second waits, so the first LoadEnemy call comes three scaled seconds after
            // Start.
            Debug.Log("3");
            yield return new WaitForSeconds(1);
            Debug.Log("2");
            yield return new WaitForSeconds(1);
            Debug.Log("1");
            yield return new WaitForSeconds(1);
            Debug.Log("Attack!");

        // Twelve spawns, three per spawn point. Offsets use world axes (Vector3.right and
        // Vector3.forward), not each point's rotation. So Right and Left spread 6 units along
        // world x, and Top and Bottom spread 6 units along world z.
        Debug.Log("Wave 000");
        LoadEnemy(3, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position  - 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position  - 6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position +6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(3, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position  - 6*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);
        // WaitForSeconds uses scaled time, so every delay in this method stretches or shrinks with
        // Time.timeScale.
        yield return new WaitForSeconds(2.5f);
        // Three bursts of twelve, each 2.5 s apart. Each side gets a type 1 at its centre, flanked
        // by two type 0.
        for (int i = 0; i < 3; i ++){
        LoadEnemy(1, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position - 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position + 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position - 6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position + 6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(0, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(0, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(0, spawnPointBottom.position  - 6*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(0, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);
        yield return new WaitForSeconds(2.5f);
        }
        // Closing burst of twelve type 0 spawns in the same layout. Counting the opening burst,
        // the loop and this one, wave 000 makes 12 + 36 + 12 = 60 LoadEnemy calls over at least
        // 2.5 + 7.5 + 3 = 13 s.
        LoadEnemy(0, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position + 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointRight.position - 6*Vector3.right, spawnPointRight.rotation);
        LoadEnemy(0, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position - 6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointLeft.position + 6*Vector3.right, spawnPointLeft.rotation);
        LoadEnemy(0, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(0, spawnPointTop.position - 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(0, spawnPointTop.position + 6*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(0, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(0, spawnPointBottom.position - 6*Vector3.forward, spawnPointBottom.rotation);
        LoadEnemy(0, spawnPointBottom.position + 6*Vector3.forward, spawnPointBottom.rotation);
        yield return new WaitForSeconds(3f);
        // Yields one frame at a time until the count drops to zero. If it never does, the
        // coroutine stays here and no later wave spawns.
        while(Enemy.enemyCount > 0){
            yield return null;}
        Debug.Log("Wave 001");
        // Six spawns per side in a V shape. For Right the points are the centre, (±5, −3) and
        // (±10, −6) in world (x, z), with a type 2 at (0, −8) behind the tip. Left mirrors the z
        // offsets, and Top and Bottom swap the roles of x and z.
        LoadEnemy(1, spawnPointRight.position, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position + 5*Vector3.right - 3*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position - 5*Vector3.right - 3*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position + 10*Vector3.right - 6*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointRight.position - 10*Vector3.right - 6*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position  - 8*Vector3.forward, spawnPointRight.rotation);
        LoadEnemy(1, spawnPointLeft.position, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position + 5*Vector3.right + 3*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position - 5*Vector3.right + 3*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position + 10*Vector3.right + 6*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position - 10*Vector3.right + 6*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position + 8*Vector3.forward, spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointTop.position, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position + 5*Vector3.forward - 3*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position - 5*Vector3.forward - 3*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position + 10*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointTop.position - 10*Vector3.forward - 6*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position - 8*Vector3.right, spawnPointTop.rotation);
        LoadEnemy(1, spawnPointBottom.position, spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position + 5*Vector3.forward +3*Vector3.right, spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position - 5*Vector3.forward + 3*Vector3.right, spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position + 10*Vector3.forward + 6*Vector3.right, spawnPointBottom.rotation);
        LoadEnemy(1, spawnPointBottom.position - 10*Vector3.forward + 6*Vector3.right, spawnPointBottom.rotation);
        LoadEnemy(2, spawnPointBottom.position + 8*Vector3.right, spawnPointBottom.rotation);
        // The delay runs before the enemy-count check, so the next wave cannot start sooner than 2
        // s after these 24 spawns.
        yield return new WaitForSeconds(2f);
        
        while(Enemy.enemyCount > 0){
            yield return null;
        }

        Debug.Log("Wave 002");
        // Eight type 2 spawns, 10 units to each side of every spawn point along its spread axis.
        LoadEnemy(2, spawnPointRight.position - 10*Vector3.right , spawnPointRight.rotation);
        LoadEnemy(2, spawnPointRight.position + 10*Vector3.right ,spawnPointRight.rotation);
        LoadEnemy(2, spawnPointLeft.position - 10*Vector3.right , spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointLeft.position +10*Vector3.right , spawnPointLeft.rotation);
        LoadEnemy(2, spawnPointTop.position - 10*Vector3.forward ,spawnPointTop.rotation);
        LoadEnemy(2, spawnPointTop.position + 10*Vector3.forward, spawnPointTop.rotation);
        LoadEnemy(2, spawnPointBottom.position - 10*Vector3.forward , spawnPointBottom.rotation);
        LoadEnemy(2, spawnPointBottom.position + 10*Vector3.forward , spawnPointBottom.rotation);
        yield return new WaitForSeconds(3f);
        // Each pass spawns eight type 3 at ±4, waits 3 s, adds four more at the exact spawn
        // points, and waits 3 s again. Three passes give 36 spawns over 18 s.
        for(int i =0 ; i<3 ; i++){
        LoadEnemy(3, spawnPointRight.position - 4*Vector3.right , spawnPointRight.rotation);
        LoadEnemy(3, spawnPointRight.position + 4*Vector3.right , spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position - 4*Vector3.right , spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointLeft.position + 4*Vector3.right , spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointTop.position - 4*Vector3.forward , spawnPointTop.rotation);
        LoadEnemy(3, spawnPointTop.position + 4*Vector3.forward , spawnPointTop.rotation);
        LoadEnemy(3, spawnPointBottom.position - 4*Vector3.forward , spawnPointBottom.rotation);
        LoadEnemy(3, spawnPointBottom.position + 4*Vector3.forward , spawnPointBottom.rotation);
        yield return new WaitForSeconds(3f);
        LoadEnemy(3, spawnPointRight.position , spawnPointRight.rotation);
        LoadEnemy(3, spawnPointLeft.position , spawnPointLeft.rotation);
        LoadEnemy(3, spawnPointTop.position , spawnPointTop.rotation);
        LoadEnemy(3, spawnPointBottom.position , spawnPointBottom.rotation);
            yield return new WaitForSeconds(3f);
        }
        // Waits for the count to reach zero again before the final group.
        while(Enemy.enemyCount > 0){
            yield return null;
        }
        Debug.Log("BOSS :3");         
        // Every final-group spawn uses spawnPointLeft only. Three pairs of type 1 sit symmetric in
        // x at (±2, 0), (±7, 2) and (±10, 6).
        LoadEnemy(1, spawnPointLeft.position + 2*Vector3.right , spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position - 2*Vector3.right , spawnPointLeft.rotation);
        
        LoadEnemy(1, spawnPointLeft.position + 7*Vector3.right + 2*Vector3.forward , spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position - 7*Vector3.right +2*Vector3.forward , spawnPointLeft.rotation);
        
        LoadEnemy(1, spawnPointLeft.position + 10*Vector3.right + 6*Vector3.forward , spawnPointLeft.rotation);
        LoadEnemy(1, spawnPointLeft.position - 10*Vector3.right +6*Vector3.forward , spawnPointLeft.rotation);
        
        // Three type 4 spawns further along +z, at (±3, 6) and (0, 10) from spawnPointLeft.
        LoadEnemy(4, spawnPointLeft.position +3*Vector3.right + 6*Vector3.forward , spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position -3*Vector3.right +6*Vector3.forward , spawnPointLeft.rotation);
        LoadEnemy(4, spawnPointLeft.position +10*Vector3.forward  , spawnPointLeft.rotation);
        
     
       
        yield return new WaitForSeconds(1f);
        
        // Set one second after the final spawns, while those enemies may still be alive.
        allEnemies = true;
    }
}
