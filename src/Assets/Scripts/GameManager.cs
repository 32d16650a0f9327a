/*
 * Runs one level's screens and pause state by switching screen objects and setting Time.timeScale,
 * and records results in PlayerPrefs. Init reads the level chosen in the menu from the
 * "currentLevel" key. SetWin saves the best star count under "lvl" plus the level number and
 * unlocks the next level, then shows the win screen. Pause, win and lose all set timeScale to 0,
 * so every scene-loading method first sets it back to 1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	public Sprite[] starsSprite;
	public Image[] starsImg;
	
	/// <summary>
	/// Assigned in Awake, so Instance is ready before other scripts' Start runs; if several
	/// instances exist, the last one to wake replaces it.
	/// </summary>
	private static GameManager _instance;
	private GameState gameState;
	
	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}
	
	public PlayerInfo playerInfo;
	
	[Serializable]
	public class PlayerInfo
	{
		public int score;
		public int stars;
		public int currentLevel;
	}
	
	void Awake () 
	{
		_instance = this;
	}
	
	public static GameManager Instance
	{
		get
		{
			return _instance;
		} 
	}
	
	void Start () {
		Init();
	}
	
	void Init()
	{
		gameState = GameState.Play;
		// Falls back to level 1 when the key is absent, for example when the game scene is opened
		// without going through the menu.
		playerInfo.currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
		SetGameState(GameState.Play);
	}
	
	public void SetRestart()
	{
		// Time.timeScale is global and survives scene loads, so a restart from a paused or
		// finished level would otherwise start frozen.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void SetMenuScreen()
	{
		Time.timeScale = 1;
		Application.LoadLevel("menu");
	}

	public void SetLevelScreen()
	{
		Time.timeScale = 1;
		// Flag read and cleared by the menu controller, which then opens the level list instead of
		// the main menu.
		PlayerPrefs.SetInt("levelScreen", 1);
		Application.LoadLevel("menu");
	}
	
	public void SetPause()
	{
		SetGameState(GameState.Pause);
	}
	
	public void SetPlay()
	{
		SetGameState(GameState.Play);
	}
	
	public void SetWin(int stars)
	{
		// Stars outside 1–3 leave all images unchanged; for 2, the first two images get the first
		// two sprites.
		if (stars == 1)
		{
			starsImg[0].sprite = starsSprite[0];
		}
		else if (stars == 2)
		{
			starsImg[0].sprite = starsSprite[0];
			starsImg[1].sprite = starsSprite[1];
		}
		else if (stars == 3)
		{
			starsImg[0].sprite = starsSprite[0];
			starsImg[1].sprite = starsSprite[1];
			starsImg[2].sprite = starsSprite[2];
		}
		
		string score = playerInfo.score.ToString();
		screenWin.transform.FindChild("scoreText").GetComponent<Text>().text = score;
		
		Debug.Log(stars);
		
		// -1 means no record, so any result is saved the first time; with a saved 1 and stars 3
		// the key becomes 3, and a saved 3 is never lowered.
		int savedStars = PlayerPrefs.GetInt("lvl" + playerInfo.currentLevel.ToString(), -1);
		if(stars > savedStars)
		{
			PlayerPrefs.SetInt("lvl" + playerInfo.currentLevel.ToString(), stars);
			Debug.LogError("save more stars");
		}
		
		// The menu treats a missing key as locked, so writing 0 unlocks the next level; the HasKey
		// check keeps stars already earned there.
		if(!PlayerPrefs.HasKey("lvl" + (playerInfo.currentLevel + 1).ToString()))
			PlayerPrefs.SetInt("lvl" + (playerInfo.currentLevel + 1).ToString(), 0);
		
		SetGameState(GameState.Win);
	}
	
	public void SetLose()
	{
		SetGameState(GameState.Lose);
	}
	
	public void AddScore(int addScore)
	{
		playerInfo.score += addScore;
	}
	
	public void SetGameState(GameState newGameState)
	{
		gameState = newGameState;
		// Win and Lose never touch screenGame, so it keeps whatever state Play or Pause left it
		// in.
		switch (newGameState)
		{
			case GameState.Play:
				screenGame.SetActive(true);
				screenPause.SetActive(false);
				Time.timeScale = 1;
				break;
			case GameState.Pause:
				Time.timeScale = 0;
				screenGame.SetActive(false);
				screenPause.SetActive(true);
				break;
			case GameState.Win:
				Time.timeScale = 0;
				screenLose.SetActive(false);
				screenPause.SetActive(false);
				screenWin.SetActive(true);
				break;
			case GameState.Lose:
				Time.timeScale = 0;
				screenLose.SetActive(true);
				screenPause.SetActive(false);
				screenWin.SetActive(false);
				break;
			default:
				break;
		}
	}
	
	public GameState GetGameState(){
		return gameState;
	}
}
