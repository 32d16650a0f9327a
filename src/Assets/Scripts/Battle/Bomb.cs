/*
 * Flies a bomb like an arrow, but aimed at the enemy's origin. On arrival it deals attackPower to
 * its target and explosionPower to every other Enemy in range. If the target is gone when the bomb
 * lands, it disappears with no damage and no blast.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public int attackPower;
    public int explosionPower;
    public float explosionDistance;
    public Enemy enemy;
    public Vector3 catapultPos;
    public Vector3 target;
    public float speed;

    int layerMask;

	// Use this for initialization
	void Start ()
    {
        // Only bit 15 is set, so OverlapSphere returns colliders on that one layer. Start runs
        // when the disabled bomb is first enabled, before its first FixedUpdate.
        layerMask = 1 << 15;
	}
	
	// Update is called once per frame
	void FixedUpdate()
    {
        if (enemy != null)
        {
            target = enemy.transform.position;
        }

        float d = Vector3.Distance(transform.position, target);
        if (d < speed * Time.fixedDeltaTime)
        {
            if (enemy != null)
            {
                enemy.Hit(attackPower);

                //Вибух
                Collider[] hitColliders = Physics.OverlapSphere(enemy.transform.position, explosionDistance, layerMask);
                foreach (var hitCollider in hitColliders)
                {
                    var em = hitCollider.gameObject.GetComponent<Enemy>();
                    if(em != null)
                    {
                        // The direct target is skipped so the blast doesn't damage it a second
                        // time.
                        if(em != enemy)
                        {
                            em.Hit(explosionPower);
                        }
                    }
                }
            }
            Destroy(gameObject);
        }
        else
        {
            transform.position += ((target - transform.position).normalized * speed * Time.fixedDeltaTime);
        }
    }
}
