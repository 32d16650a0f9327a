/*
 * Acts as the base for a level. Awake resets the static enemy count and loads the enemy prefabs.
 * The protected StartLevel coroutine and LoadEnemy let derived levels spawn enemies. Every frame,
 * Update checks for a loss before a win; either outcome sets the game state, plays music and
 * destroys this object, so the outcome is set only once.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour
{
    //Enemies Spawn
    public Transform spawnPointLeft;
    public Transform spawnPointRight;
    public Transform spawnPointTop;
    public Transform spawnPointBottom;
    protected bool allEnemies;
    public Tower tower;
    public Transform towerTForm;
    protected GameObject[] EnemyResources;

    void Awake()
    {
        Enemy.enemyCount = 0;

        EnemyResources = new GameObject[9];
        for(int i = 0; i < EnemyResources.Length; i++)
        {
            // "D2" pads the number to two digits, so i = 3 loads "Enemies/Enemy_03".
            EnemyResources[i] = Resources.Load<GameObject>("Enemies/Enemy_" + i.ToString("D2"));
        }
        Debug.Log("Enemies loaded");
    }

    void Update()
    {
        if (tower.isCrashed)
        {
            GameObject.Find("ADS").GetComponent<TorroRenADS>().ShowAdsNow();
            Debug.Log("LOSE!");
            Game.Instance.State = Game.GameState.Lose;
            MusicPlayer.Instance.Play();
            Destroy (gameObject);
        }
        else if (allEnemies && Enemy.enemyCount <= 0)
        {
            Debug.LogError("WIN!");
            Game.Instance.State = Game.GameState.Win;
            MusicPlayer.Instance.Play();
            Destroy (gameObject);
        }
    }

    protected virtual IEnumerator StartLevel()
    {
        yield break;
    }

    protected Enemy LoadEnemy(int enemyLevel, Vector3 position, Quaternion rotation)
    {
        // enemyLevel must be between 0 and 8 to index the nine prefabs loaded in Awake.
        GameObject obj = (GameObject)Instantiate(EnemyResources[enemyLevel], position, rotation);
        var enemy = obj.GetComponent<Enemy>();
        enemy.towerTForm = towerTForm;
        enemy.tower = tower;
        return enemy;
    }
}
