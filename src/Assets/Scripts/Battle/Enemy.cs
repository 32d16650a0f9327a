/*
 * Drives one enemy unit on its way to the tower. It follows a NavMesh route and recomputes the
 * route when it gets stuck, stops to strike a wall or the tower it runs into, and dies when Hit
 * takes its health to zero. Assigning State replays the animation and runs side effects.
 * FixedUpdate moves the enemy and runs the attack cooldown, and Update lands each blow 0.4 s after
 * the swing starts. All of this halts unless Game.Instance is in the Game state, and a crashed
 * tower sends every live enemy to End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
    enum EnemyState { Move, Wall, Tower, Dead, End };
    /// <summary>
    /// Shared across all enemies: raised in Start and lowered only on a lethal Hit, so it counts
    /// enemies that are alive.
    /// </summary>
    public static int enemyCount = 0;

    public int maxHealth;
    public int health;
    public float speed;

    public int attackPower;
    public float attackDelay;
    /// <summary>
    /// Cooldown between attacks, counted down in FixedUpdate; it starts at -1 so the first attack
    /// fires as soon as a target is reached.
    /// </summary>
    private float attackTimer;
    /// <summary>
    /// Delay between the start of the swing animation and the damage, counted down in Update.
    /// </summary>
    private float attackTimer2;
    bool isAttacking = false;

    Wall wall;
    public Transform towerTForm;
    public Tower tower;

    //Move
    public CharacterController charController;
    Vector3 moveDirection = Vector3.zero;
    public bool isDead;
    public Animation anim;

    //Patch finder
    List<Vector3> route;
    /// <summary>
    /// Raw state read by the update loops; writing through State instead also runs that state's
    /// side effects.
    /// </summary>
    private EnemyState _state;
    NavMeshPath nmp;
    public float nextPointDistance;
    /// <summary>
    /// Stuck detection: if the enemy stays within diastnceForResetTimer of staingPosition for this
    /// many seconds, the route is recomputed.
    /// </summary>
    public float staingTimeForForReserchNewPath;
    private float staingTimer;
    public float diastnceForResetTimer;
    private Vector3 staingPosition;

    /// <summary>
    /// Setter only; every assignment, even of the current state, replays the crossfade, and Move
    /// also rebuilds the route.
    /// </summary>
    private EnemyState State
    {
        set
        {
            _state = value;
            switch (value)
            {
                case EnemyState.Move: 
                    ResetPathFinder(); 
                    anim.CrossFade("RunFront");
                    break;
                case EnemyState.Wall: 
                    anim.CrossFade("Idle");  
                    break;
                case EnemyState.Tower: 
                    anim.CrossFade("Idle");  
                    break;
                case EnemyState.Dead:
                    anim.CrossFade("Death");
                    // Removing the obstacle and controller on death lets the body stop blocking
                    // navigation and collisions.
                    var obst = GetComponent<NavMeshObstacle>();
                    if (obst != null)
                    {
                        Destroy(obst);
                    }
                    if(charController != null)
                    {
                        Destroy(charController);
                    }
                    break;
                case EnemyState.End:
                    anim.CrossFade("Idle");
                    break;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        isDead = false;
        nmp = new NavMeshPath();
        // Setting Move computes the first route, so nmp must already exist here.
        State = EnemyState.Move;
        attackTimer = -1;
        enemyCount++;
    }

    private void ResetPathFinder()
    {
        // Area mask -1 allows all NavMesh areas; if no path is found the route ends up empty and
        // FixedUpdate heads straight for the tower.
        NavMesh.CalculatePath(transform.position, towerTForm.position, -1, nmp);
        staingTimer = staingTimeForForReserchNewPath;
        staingPosition = transform.position;
        route = new List<Vector3>();
        // Starts at 1 because the first corner is the enemy's own position.
        for(int i = 1; i < nmp.corners.Length; i++)
        {
            route.Add(nmp.corners[i]);
        }
        nmp.ClearCorners();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Game.Instance.State != Game.GameState.Game)
        {
            return;
        }

        // Once the tower is down, switch to End a single time (dead enemies stay Dead) and do
        // nothing further.
        if(tower.isCrashed)
        {
            if(_state != EnemyState.Dead && _state != EnemyState.End)
            {
                State = EnemyState.End;
            }

            return;
        }

        if(attackTimer > 0)
        {
            attackTimer -= Time.fixedDeltaTime;
        }

        switch (_state)
        {
            case EnemyState.Move:
                {
                    // If the enemy moves farther than diastnceForResetTimer from the anchor, the
                    // anchor and timer reset; otherwise the timer drains. With 0.5 and 2 s, moving
                    // under 0.5 units for over 2 s rebuilds the route.
                    float d = Vector3.Distance(transform.position, staingPosition);
                    if(d > diastnceForResetTimer)
                    {
                        staingPosition = transform.position;
                        staingTimer = staingTimeForForReserchNewPath;
                    }
                    else
                    {
                        staingTimer -= Time.fixedDeltaTime;
                    }

                    if(staingTimer < 0)
                    {
                        ResetPathFinder();
                    }

                    Vector3 pos = towerTForm.position;
                    
                    // Discards corners already within nextPointDistance; the first farther corner
                    // becomes the target, and if none are left the target stays the tower.
                    while(route.Count > 0)
                    { 
                        float t = Vector3.Distance(route[0], transform.position);
                        if (t < nextPointDistance)
                        {
                            route.RemoveAt(0);
                        }
                        else
                        {
                            pos = route[0];
                            break;
                        }
                    }

                    moveDirection = pos - transform.position;
                    // Flattening keeps the enemy facing and moving horizontally; speed is in units
                    // per second, scaled by the fixed step.
                    moveDirection.y = 0;
                    moveDirection.Normalize();
                    transform.LookAt(transform.position + moveDirection); //Вирівнюємося в напрямку руху
                    moveDirection *= speed;
                    charController.Move(moveDirection * Time.fixedDeltaTime);
                }
                break;
            case EnemyState.Wall:
                {
                    // Falls back to idle once the attack animation has finished.
                    if(!anim.isPlaying)
                    {
                        anim.CrossFade("Idle");
                    }

                    // Keeps striking while the wall stands; when it crashes, Move rebuilds the
                    // route toward the tower.
                    if (!wall.isCrashed)
                    {
                        if (attackTimer <= 0)
                        {
                            StartAttack();
                            attackTimer = attackDelay;
                        }
                    }
                    else
                    {
                        State = EnemyState.Move;
                    }
                }
                break;
            case EnemyState.Tower:
                {
                    if (!anim.isPlaying)
                    {
                        anim.CrossFade("Idle");
                    }

                    // No exit from this state; a crashed tower is handled by the End check at the
                    // top.
                    if (!tower.isCrashed)
                    {
                        if (attackTimer <= 0)
                        {
                            StartAttack();
                            attackTimer = attackDelay;
                        }
                    }
                }
                break;
            case EnemyState.Dead:
                break;
        }
    }

    void Update()
    {
        if (Game.Instance.State != Game.GameState.Game) return;

        switch (_state)
        {
            case EnemyState.Wall:
                // Damage is dealt once attackTimer2 expires, so it lands mid-swing rather than
                // when the attack starts.
                if (isAttacking)
                {
                    if (attackTimer2 > 0)
                    {
                        attackTimer2 -= Time.deltaTime;
                    }
                    else
                    {
                        isAttacking = false;

                        if (wall != null)
                        {
                            wall.Hit(attackPower);
                        }
                    }
                }
                break;
            case EnemyState.Tower:
                if (isAttacking)
                {
                    if (attackTimer2 > 0)
                    {
                        attackTimer2 -= Time.deltaTime;
                    }
                    else
                    {
                        isAttacking = false;
                        if (tower != null)
                        {
                            tower.Hit(attackPower);
                        }
                    }
                }
                break;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Tags pick the target; the tower reference itself comes from the public tower field, not
        // from the collider.
        if (other.gameObject.tag == "Wall")
        {
            State = EnemyState.Wall;
            wall = other.gameObject.GetComponent<Wall>();
        }
        else if (other.gameObject.tag == "Tower")
        {
            State = EnemyState.Tower;
        }
    }

    public void Hit(int damage)
    {
        // Hits on a dead enemy are ignored. For example, health 5 hit for 8 goes to -3 and is
        // clamped to 0, then the enemy dies, is destroyed 2 s later, and the count drops.
        if (isDead) return;

        health -= damage;
        if (health <= 0)
        {
            health = 0;
            isDead = true;
            State = EnemyState.Dead;
            StartCoroutine(Dead(2));
            enemyCount--;
            SoundPlayer.Instance.PlayDeath();
        }
    }

    IEnumerator Dead(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    void StartAttack()
    {
        anim.CrossFade("AttackMelee1");
        attackTimer2 = 0.4f;
        isAttacking = true;
    }
}
