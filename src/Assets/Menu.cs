/*
 * Drives the main menu: Continue appears only once the Beginned flag has been saved, and both
 * buttons load the Game scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	float timer;

	public GameObject newGameButton, continueButton;

	void Start() {
		Time.timeScale = 1f;
		bool isBeginned = PlayerPrefs.GetInt("Beginned", -1) > 0;
		continueButton.SetActive(isBeginned);
		MusicPlayer.Instance.Play();
	}

	public void Continue() {
		PlayerPrefs.SetInt("Beginned", 1);
		Application.LoadLevel("Game");
	}

	public void NewGame() {
		PlayerPrefs.DeleteAll();
		Continue();
	}

	void Update() {
		timer += Time.deltaTime;
		if (timer > 10f) {
			// Resetting to -30 rather than 0 makes later calls come 40 seconds apart after the
			// first one at 10 seconds.
			timer = -30f;
			GameObject.Find("ADS").GetComponent<TorroRenADS>().ShowAdsNow();
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

}
