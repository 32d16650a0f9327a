/*
 * Takes damage until health reaches zero, then clamps it, marks the tower crashed and ignores
 * later hits. Each hit plays a hit or crash sound and sets the health bar fill to
 * health/maxHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour {

	public int maxHealth;
	public int health;

	public bool isCrashed;

	public Image healthBar;
	
	void Start () {
		isCrashed = false;
	}
	
	void Update () {
	}

	public void Hit(int damage)
	{
		if (isCrashed)
			return;
		health -= damage;
		if (health <= 0)
		{
			health = 0;
			isCrashed = true;
			SoundPlayer.Instance.PlayWallCrash();
		}
		else
			SoundPlayer.Instance.PlayWallHit();
		healthBar.fillAmount = (float)health / maxHealth;
	}

}
