/*
 * Runs an archer tower that keeps a list of enemies as they enter and leave its sphere trigger.
 * Each FixedUpdate counts down the cooldown; when it expires, the code drops dead or destroyed
 * entries, turns toward the nearest enemy and spawns an arrow in the right hand. Update holds that
 * arrow, parented and disabled, for 0.4 s and then releases it to fly on its own. Both loops do
 * nothing unless the game state is Game, so a held arrow also waits while the game is paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class Archer : MonoBehaviour
{
    //Enemy detection
    public int attackPower;
    public float attackDelay;
    public float attackTimer;
    public float attackTimer2;
    public float attackDistance;
    bool isAttacking = false;
    public SphereCollider trigger;
    private List<Enemy> availableEnemies;
    private Transform target;

    //Bow
    public GameObject arrowPrefab;
    public Animation anim;
    private Arrow preparedArrow;
    public Transform rightHand;

    void Start()
    {
        availableEnemies = new List<Enemy>();
        // Detection range comes from attackDistance, so the trigger callbacks below only list
        // enemies within that radius.
        trigger.radius = attackDistance;
        anim.CrossFade("Idle");
    }
	
    // Update is called once per frame
    void FixedUpdate()
    {
        if(Game.Instance.State != Game.GameState.Game)
        {
            return;
        }

        if(!anim.isPlaying)
        {
            anim.CrossFade("Idle");
        }

        // The timer stops decreasing once it drops below zero, so with no targets it stays ready
        // and fires at the first enemy that arrives.
        if (attackTimer >= 0)
        {
            attackTimer -= Time.deltaTime;
        }

        if (target != null)
        {
            transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
        }

        if(attackTimer <= 0)
        {
            //Очищаємо лист мертвих ворогів
            bool isClear = true;
            // An entry can't be removed from a list while foreach walks it, so each pass removes
            // at most one entry and restarts. The loop ends after a pass that finds nothing. The
            // null test runs first so destroyed enemies go before isDead is read.
            while(isClear)
            {
                isClear = false;
                foreach (var enemy in availableEnemies)
                {
                    if (enemy == null)
                    {
                        availableEnemies.Remove(enemy);
                        isClear = true;
                        break;
                    }
                    if (enemy.isDead)
                    {
                        availableEnemies.Remove(enemy);
                        isClear = true;
                        break;
                    }
                }
            }

            //Cтріляємо
            if (availableEnemies.Count > 0)
            {
                // The first entry is the starting guess, and only a strictly smaller 3D distance
                // replaces it, so a tie goes to the earlier entry.
                Enemy nearestEnemy = availableEnemies[0];
                float d = Vector3.Distance(nearestEnemy.transform.position, transform.position);

                //Шукаємо найближчого ворога
                foreach (var enemy in availableEnemies)
                {
                    float newD = Vector3.Distance(enemy.transform.position, transform.position);
                    if(newD < d)
                    {
                        d = newD;
                        nearestEnemy = enemy;
                    }
                }

                //Вирівнюємося до нього, стріляємо
                target = nearestEnemy.transform;
                transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
                Shot(nearestEnemy);
                // The cooldown resets only when a shot is fired.
                attackTimer = attackDelay;
            }
        }
    }

    void Update()
    {
        if (Game.Instance.State != Game.GameState.Game) return;

        if(isAttacking)
        {
            // Shot sets this timer to 0.4, so the arrow leaves the hand about 0.4 s after the
            // attack animation starts.
            if(attackTimer2 < 0)
            {
                isAttacking = false;
                // Unparenting lets the arrow move in world space, and enabling it starts the
                // flight in its FixedUpdate.
                preparedArrow.transform.parent = null;
                preparedArrow.enabled = true;
                preparedArrow = null;
                SoundPlayer.Instance.PlayBow();
            }
            else
            {
                attackTimer2 -= Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        var enemy = other.GetComponent<Enemy>();
        if (enemy != null)
        {
            // Duplicates are not checked here; List.Remove in OnTriggerExit removes only the first
            // match.
            availableEnemies.Add(enemy);
        }
    }

    void OnTriggerExit(Collider other)
    {
        var enemy = other.GetComponent<Enemy>();
        if (enemy != null && availableEnemies.Contains(enemy))
        {
            availableEnemies.Remove(enemy);
        }
    }

    void Shot(Enemy enemy)
    {
        // If a new shot comes before the last arrow was released, the held arrow is destroyed so
        // only one waits in the hand.
        if(preparedArrow != null)
        {
            Destroy(preparedArrow.gameObject);
        }

        GameObject arrow = (GameObject)Instantiate(arrowPrefab, rightHand.position, rightHand.rotation);
        arrow.transform.parent = rightHand;
        preparedArrow = arrow.GetComponent<Arrow>();
        preparedArrow.archerPos = transform.position;
        preparedArrow.attackPower = attackPower;
        preparedArrow.enemy = enemy;
        // This is the same 2.5-unit lift that Arrow uses when it re-aims at a living enemy.
        preparedArrow.target = enemy.transform.position + Vector3.up * 2.5f;
        attackTimer2 = 0.4f;
        isAttacking = true;
        preparedArrow.enabled = false;
        // Picks one of the two attack animations with about equal odds.
        string action = "AttackRange" + ((Random.Range(0f, 1f) > .5f) ? "1" : "2");
        anim.CrossFade(action);
    }
}
