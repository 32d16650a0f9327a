/*
 * Keeps one music player alive across scenes. Instance creates it from the "MusicPlayer" resource
 * on first use, and Start marks it DontDestroyOnLoad. Play and Stop only set a direction, and
 * Update then fades toward it.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	
	private static MusicPlayer instance;
	
	public static MusicPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject musicPlayerObject = (GameObject)Instantiate(Resources.Load("MusicPlayer"));
				instance = musicPlayerObject.GetComponent<MusicPlayer>();
			}
			
			return instance;
		}
	}
	
	void Avake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}
		
	public AudioSource audioSource;

	bool volumeChanging;
	bool isOn;
	float volume = 1f;

	void Start()
	{
		DontDestroyOnLoad(this);
		volume = 1f;
	}

	void Update() {
		if (volumeChanging) {
			if (isOn) {
				// The volume fades at 0.5 per second between 0.3 and 1, so a full rise from 0.3
				// takes 1.4 seconds, and volumeChanging clears at either bound.
				volume += Time.deltaTime * 0.5f;
				if (volume > 1f) {
					volume = 1f;
					volumeChanging = false;
				}
				audioSource.volume = volume;
			}
			else {
				volume -= Time.deltaTime * 0.5f;
				if (volume < 0.3f) {
					volume = 0.3f;
					volumeChanging = false;
				}
				audioSource.volume = volume;
			}
		}
	}

	public void Play () {
		isOn = true;
		volumeChanging = true;
	}

	public void Stop () {
		isOn = false;
		volumeChanging = true;
	}
}
