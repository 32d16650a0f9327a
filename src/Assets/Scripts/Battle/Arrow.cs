/*
 * Moves an arrow straight toward its target at speed units per second. While the enemy exists, the
 * arrow re-aims every step at a point 2.5 units above it. Once less than one step remains, it hits
 * the enemy if that enemy still exists and then destroys itself.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public int attackPower;
    public Enemy enemy;

    public Vector3 archerPos;
    public Vector3 target;
    public float speed;

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        if (enemy != null)
        {
            target = enemy.transform.position + Vector3.up * 2.5f;
        }
        
        float d = Vector3.Distance(transform.position, target);
        // Example: at speed 20 with a 0.02 s step, the arrow lands when it is closer than 0.4
        // units, so it never overshoots and turns back.
        if(d < speed * Time.fixedDeltaTime)
        {
            if (enemy != null)
            {
                enemy.Hit(attackPower);
            }
            Destroy(gameObject);
            return;
        }

        transform.position += ((target - transform.position).normalized * speed * Time.fixedDeltaTime);

        transform.LookAt(target);
    }
}
