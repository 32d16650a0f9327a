/*
 * Lowers the wall's health per hit; at zero it marks the wall crashed, disables its colliders and
 * gate meshes, and plays a crash sound.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
	public int maxHealth;
	public int health;
	public bool isCrashed;

	public Collider trigger;
	public Collider gateCollider;
	public Transform[] gates;

	void Start () {
		isCrashed = false;
	}
	
	void Update () {
	}

	public void Hit(int damage)
	{
		// Crashed walls ignore further hits, so the crash effects and sound run only once.
		if (isCrashed)
			return;
		health -= damage;
		if (health <= 0)
		{
			health = 0;
			isCrashed = true;
			trigger.enabled = false;
			gateCollider.enabled = false;
			foreach (Transform gate in gates)
				gate.GetComponent<MeshRenderer>().enabled = false;
			SoundPlayer.Instance.PlayWallCrash();
		}
		else
			SoundPlayer.Instance.PlayWallHit();
	}
}
