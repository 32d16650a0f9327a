/*
 * Turns touch swipes into arrow shots while the game is in its Game state. Update follows one
 * finger from Began to Ended and passes the movement to TrySwipe. TrySwipe turns a long enough
 * movement into a direction, and Swipe aims at the nearest living enemy in that direction or at a
 * point 60 units along the axis. Shot spawns an arrow held disabled in the right hand. About 0.4
 * seconds later, Update releases it and plays the bow sound. Swipe also starts the attackDelay
 * cooldown, and no touches are read until it runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAttack : MonoBehaviour
{
	public int attackPower;

	public float attackDelay;
	/// <summary>
	/// Cooldown counter, set to attackDelay by Swipe and counted down in Update while it is above
	/// zero.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Countdown from arrow creation to release, set to 0.4 in Shot.
	/// </summary>
	public float attackTimer2;

	private bool isAttacking;

	public GameObject arrowPrefab;

	private int fingerId;
	private Vector2 touchPosition;
	[HideInInspector]
	public bool isTouch;
	public float minSwipeLength;

	public Animation anim;

	/// <summary>
	/// The arrow sitting in the hand between Shot and release; null at other times.
	/// </summary>
	private Arrow preparedArrow;

	public Transform rightHand;

	void Start()
	{
	}

	void Update()
	{
		if (Game.Instance.State == Game.GameState.Game)
		{
			if (!anim.isPlaying)
				anim.CrossFade("Idle");
		
			#region Mobile
			// The release happens on the first frame after attackTimer2 drops below zero, so it
			// follows the 0.4 value by roughly 0.4 seconds of scaled time.
			if (isAttacking)
			{
				if (attackTimer2 < 0)
				{
					isAttacking = false;
					preparedArrow.transform.parent = null;
					preparedArrow.enabled = true;
					preparedArrow = null;
					SoundPlayer.Instance.PlayBow();
				}
				else
					attackTimer2 -= Time.deltaTime;
			}
			// During cooldown no touch is read, so a finger that goes down then is never tracked.
			if (attackTimer <= 0)
			{
				if (Input.touchCount > 0)
				{
					if (isTouch)
					{
						// Matching on fingerId rather than index keeps the tracked finger even if
						// other touches shift its position in the touch array.
						for (int i = 0; i < Input.touchCount; i++)
						{
							if (Input.GetTouch(i).fingerId == fingerId && Input.touches[i].phase == TouchPhase.Ended)
							{
								isTouch = false;
								
								Vector2 delta = Input.touches[i].position - touchPosition;
								TrySwipe(delta);
							}
						}
					}
					else
					{
						// Only the first touch in the array can start a swipe.
						if (Input.GetTouch(0).phase == TouchPhase.Began)
						{
							isTouch = true;
							fingerId = Input.GetTouch(0).fingerId;
							touchPosition = Input.GetTouch(0).position;
						}
					}
				}
				else
				{
					// With no touches left and no Ended phase seen for the tracked finger, the
					// half-finished swipe is dropped.
					if (isTouch)
						isTouch = false;
				}
			}
			else
			{
				attackTimer -= Time.deltaTime;
			}
			#endregion
		}
		else
			isTouch = false;
	}

	private void Shot(Enemy enemy)
	{
		Shot();
		preparedArrow.enemy = enemy;
		preparedArrow.target = enemy.transform.position + Vector3.up * 2.5f;
		transform.LookAt(new Vector3(enemy.transform.position.x, transform.position.y, enemy.transform.position.z));
	}

	private void Shot(Vector3 target)
	{
		Shot();
		preparedArrow.enemy = null;
		preparedArrow.target = target;
		transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
	}

	private void Shot()
	{
		// A second shot before release destroys the held arrow instead of firing it.
		if (preparedArrow != null)
			Destroy(preparedArrow.gameObject);
		GameObject newArrow = (GameObject)Instantiate(arrowPrefab, rightHand.transform.position, rightHand.transform.rotation);
		newArrow.transform.parent = rightHand.transform;
		preparedArrow = newArrow.GetComponent<Arrow>();
		preparedArrow.archerPos = transform.position;
		preparedArrow.attackPower = attackPower;
		preparedArrow.speed = 100f;
		attackTimer2 = 0.4f;
		isAttacking = true;
		// The arrow stays disabled while parented to the hand; the release in Update unparents and
		// enables it.
		preparedArrow.enabled = false;
		// Chooses "AttackRange1" or "AttackRange2" with about even odds.
		string anm = "AttackRange" + (Random.Range(0f, 1f) > 0.5f ? 1 : 2).ToString();
		anim.Stop();
		anim.Play(anm);
	}

    public enum SwipeDirection { Left, Right, Up, Down }

    public void Swipe(SwipeDirection direction)
    {
        Vector3 target = transform.position;

        Enemy targetEnemy = null;
        List<Enemy> targetEnemies = new List<Enemy>();
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
            Enemy chTargetEnemy = enemy.GetComponent<Enemy>();
            bool isSuitable = false;
            if (chTargetEnemy != null && !chTargetEnemy.isDead)
                switch (direction)
                {
                    case SwipeDirection.Left:
                        // The tests use world coordinates, not positions relative to the player.
                        // For example, an enemy at (3,0,-5) is Left because z < 0 and 5 > 0.95·3.
                        // The 0.95 factor lets an enemy near a diagonal qualify for two
                        // directions.
                        isSuitable = enemy.transform.position.z < 0 && Mathf.Abs(enemy.transform.position.z) > 0.95f * Mathf.Abs(enemy.transform.position.x);
                        break;
                    case SwipeDirection.Right:
                        isSuitable = enemy.transform.position.z > 0 && Mathf.Abs(enemy.transform.position.z) > 0.95f * Mathf.Abs(enemy.transform.position.x);
                        break;
                    case SwipeDirection.Up:
                        isSuitable = enemy.transform.position.x < 0 && Mathf.Abs(enemy.transform.position.x) > 0.95f * Mathf.Abs(enemy.transform.position.z);
                        break;
                    case SwipeDirection.Down:
                        isSuitable = enemy.transform.position.x > 0 && Mathf.Abs(enemy.transform.position.x) > 0.95f * Mathf.Abs(enemy.transform.position.z);
                        break;
                }
            if (isSuitable)
                targetEnemies.Add(chTargetEnemy);
        }

        // Picks the candidate closest to the player; on a tie the earlier one in the list is kept.
        if (targetEnemies.Count > 0)
        {
            targetEnemy = targetEnemies[0];
            float curDistance = Vector3.Distance(transform.position, targetEnemy.transform.position);
            foreach (Enemy enemy in targetEnemies)
            {
                float newDistance = Vector3.Distance(transform.position, enemy.transform.position);
                if (newDistance < curDistance)
                {
                    curDistance = newDistance;
                    targetEnemy = enemy;
                }
            }
        }

        if (targetEnemy != null)
            Shot(targetEnemy);
        else
        {
            // With no enemy found, the arrow flies toward a point 60 units from the player along
            // the swipe's axis, with no enemy attached.
            switch (direction)
            {
                case SwipeDirection.Left:
                    target -= Vector3.forward * 60;
                    break;
                case SwipeDirection.Right:
                    target += Vector3.forward * 60;
                    break;
                case SwipeDirection.Up:
                    target -= Vector3.right * 60;
                    break;
                case SwipeDirection.Down:
                    target += Vector3.right * 60;
                    break;
            }
            Shot(target);
        }

        // The cooldown starts whether or not an enemy was targeted.
        attackTimer = attackDelay;
    }

	private void TrySwipe(Vector2 delta)
	{
		// For example, with minSwipeLength 50 a delta of (30,-80) has length about 85; |y| > |x|
		// and y < 0, so it becomes Down.
		if (delta.magnitude > minSwipeLength)
		{
			SwipeDirection direction;
			if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
			{
				if (delta.y > 0)
					direction = SwipeDirection.Up;
				else
					direction = SwipeDirection.Down;
			}
			else
			{
				if (delta.x > 0)
					direction = SwipeDirection.Right;
				else
					direction = SwipeDirection.Left;
			}
			
			Swipe(direction);
		}
	}
}
