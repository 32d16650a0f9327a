/*
 * Loads five clips from Resources/Sounds and gives each one its own AudioSource on this object.
 * Different sounds can then overlap, while playing the same sound again restarts its source. Other
 * scripts trigger them through the static Instance, such as the bow on arrow release and the wall
 * hit or crash from Tower. Instance is assigned in Start, so it stays null until this object's
 * Start has run.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {
	
	public static SoundPlayer Instance;
	
	AudioClip bowSound;
	AudioClip catapultSound;
	AudioClip deathSound;
	AudioClip wallHitSound;
	AudioClip wallCrashSound;

	AudioSource bowSource;
	AudioSource catapultSource;
	AudioSource deathSource;
	AudioSource wallHitSource;
	AudioSource wallCrashSource;

	void Start () {
		Instance = this;

		bowSound = (AudioClip)Resources.Load("Sounds/bow");
		catapultSound = (AudioClip)Resources.Load("Sounds/catapult");
		deathSound = (AudioClip)Resources.Load("Sounds/death");
		wallHitSound = (AudioClip)Resources.Load("Sounds/wallhit");
		wallCrashSound = (AudioClip)Resources.Load("Sounds/wallcrash");

		// playOnAwake is off so the source stays silent when it is added, and only a Play call
		// starts it.
		bowSource = gameObject.AddComponent<AudioSource>();
		bowSource.playOnAwake = false;
		bowSource.loop = false;
		bowSource.clip = bowSound;
		
		catapultSource = gameObject.AddComponent<AudioSource>();
		catapultSource.playOnAwake = false;
		catapultSource.loop = false;
		catapultSource.clip = catapultSound;
		
		deathSource = gameObject.AddComponent<AudioSource>();
		deathSource.playOnAwake = false;
		deathSource.loop = false;
		deathSource.clip = deathSound;

		wallHitSource = gameObject.AddComponent<AudioSource>();
		wallHitSource.playOnAwake = false;
		wallHitSource.loop = false;
		wallHitSource.clip = wallHitSound;

		wallCrashSource = gameObject.AddComponent<AudioSource>();
		wallCrashSource.playOnAwake = false;
		wallCrashSource.loop = false;
		wallCrashSource.clip = wallCrashSound;
	}

	public void PlayBow()
	{
		bowSource.Play();
	}

	public void PlayCatapult()
	{
		catapultSource.Play();
	}

	public void PlayDeath()
	{
		deathSource.Play();
	}

	public void PlayWallHit()
	{
		wallHitSource.Play();
	}

	public void PlayWallCrash()
	{
		wallCrashSource.Play();
	}

}
