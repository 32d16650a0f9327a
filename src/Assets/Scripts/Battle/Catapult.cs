/*
 * Runs a catapult tower with the same trigger list, cooldown and hold-then-release flow as Archer.
 * It differs in two ways: it ignores enemies closer than nearAttackDistance, measured
 * horizontally, and it holds the bomb for only 0.1 s. The bomb gets both the direct-hit and blast
 * values, so the Bomb component does all the damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Catapult : MonoBehaviour
{
    //Enemy detection
    public int attackPower;
    public float attackDelay;
    public float attackTimer;
    public float attackTimer2;
    public float attackDistance;
    public float nearAttackDistance;
    bool isAttacking = false;
    public int explosionPower;
    public float explosionDistance;
    public SphereCollider trigger;
    private List<Enemy> availableEnemies;
    private Transform target;

    //Catapult
    public GameObject bombPrefab;
    public Animation anim;
    private Bomb preparedBomb;
    public Transform bombPlace;

	// Use this for initialization
	void Start ()
    {
        availableEnemies = new List<Enemy>();
        // The trigger radius sets the maximum range; nearAttackDistance sets the minimum range,
        // which is checked in the target search.
        trigger.radius = attackDistance;
        anim.CrossFade("Catapult_idle");
    }
	
	// Update is called once per frame
	void FixedUpdate()
    {
        if (Game.Instance.State != Game.GameState.Game)
        {
            return;
        }

        if (!anim.isPlaying)
        {
            anim.CrossFade("Catapult_idle");
        }

        // The timer counts down only while it is not negative, so it rests just below zero until a
        // shot resets it.
        if (attackTimer >= 0)
        {
            attackTimer -= Time.deltaTime;
        }

        if (target != null)
        {
            transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
        }

        if (attackTimer <= 0)
        {
            //Очищаємо лист мертвих ворогів
            bool isClear = true;
            // The list is cleaned one removal per pass, because removing an entry during foreach
            // would break the enumeration.
            while (isClear)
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
                Enemy nearestEnemy = null;

                //Шукаємо найближчого ворога
                foreach (var enemy in availableEnemies)
                {
                    // The enemy's own height replaces the catapult's, so only horizontal distance
                    // counts. Example: catapult at (0,0,0) and enemy at (3,4,0) give 3, not 5.
                    // With nearAttackDistance 4, that enemy is skipped.
                    float newD = Vector3.Distance(enemy.transform.position, new Vector3(transform.position.x, enemy.transform.position.y, transform.position.z));
                    if(newD > nearAttackDistance)
                    {
                        nearestEnemy = enemy;
                    }
                }

                // If every listed enemy is too close, no shot is fired and the cooldown is not
                // reset, so the check repeats on every fixed step.
                if (nearestEnemy != null)
                {
                    float d = Vector3.Distance(nearestEnemy.transform.position, transform.position);

                    foreach (var enemy in availableEnemies)
                    {
                        float newD = Vector3.Distance(enemy.transform.position, new Vector3(transform.position.x, enemy.transform.position.y, transform.position.z));
                        // The closest enemy wins, but only among those beyond the minimum range,
                        // so an enemy that has come too near is never picked.
                        if (newD < d && newD > nearAttackDistance)
                        {
                            d = newD;
                            nearestEnemy = enemy;
                        }
                    }

                    //Вирівнюємося до нього, стріляємо
                    target = nearestEnemy.transform;
                    transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
                    Shot(nearestEnemy);
                    attackTimer = attackDelay;
                }
            }
        }
    }

    void Update()
    {
        if (Game.Instance.State != Game.GameState.Game) return;

        if (isAttacking)
        {
            if (attackTimer2 < 0)
            {
                isAttacking = false;
                preparedBomb.transform.parent = null;
                preparedBomb.enabled = true;
                preparedBomb = null;
                // The sound plays on release, not when the shot animation starts.
                SoundPlayer.Instance.PlayCatapult();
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
            availableEnemies.Add(enemy);
        }
    }

    void OnTriggerExit(Collider other)
    {
        var enemy = other.GetComponent<Enemy>();
        if (enemy != null && availableEnemies.Contains(enemy))
        {
            // Contains is checked first, so enemies that were never added are ignored; Remove
            // drops only one occurrence.
            availableEnemies.Remove(enemy);
        }
    }

    void Shot(Enemy enemy)
    {
        if (preparedBomb != null)
        {
            // A bomb still held from an earlier shot is destroyed, so only one waits at bombPlace
            // at a time.
            Destroy(preparedBomb.gameObject);
        }

        GameObject bomb = (GameObject)Instantiate(bombPrefab, bombPlace.position, bombPlace.rotation);
        bomb.transform.parent = bombPlace;
        preparedBomb = bomb.GetComponent<Bomb>();
        preparedBomb.catapultPos = transform.position;
        preparedBomb.attackPower = attackPower;
        preparedBomb.enemy = enemy;
        preparedBomb.target = enemy.transform.position;
        preparedBomb.explosionPower = explosionPower;
        preparedBomb.explosionDistance = explosionDistance;
        // The bomb stays parented to bombPlace and disabled for about 0.1 s, then Update frees it.
        attackTimer2 = 0.1f;
        isAttacking = true;
        preparedBomb.enabled = false;
        anim.Play("Catapult_shot");
    }
}
