/*
 * Builds the level-select screen from the "lvlN" PlayerPrefs values written by GameManager. Button
 * index i stands for level i+1; a level with no key (-1) or above maxLevel is shown blocked, and
 * any other level is shown open with its star sprite and adds to the total. LoadLevel stores the
 * chosen level under "currentLevel" and loads the game scene. levelsOpen must be at least as long
 * as lvlButtons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGameController : MonoBehaviour {

	public GameObject screenMenu;
	public GameObject screenLevels;
	
	public GameObject[] lvlButtons;
	public Sprite[] starsImg;
	
	public Sprite lvlOpen;
	public Sprite lvlBlock;
	
	public bool[] levelsOpen;
	
	public int maxLevel;
	
	public Text playerStarsText;
	public int playerStars;
	
	void Start () {
		InitScreen ();
		InitButtons();
	}

	private void InitScreen()
	{
		int levelScreen = PlayerPrefs.GetInt("levelScreen", 0);
		if(levelScreen > 0)
		{
			screenMenu.SetActive(false);
			screenLevels.SetActive(true);
			PlayerPrefs.SetInt("levelScreen", 0);

		}
	}

	private void InitButtons()
	{
		playerStars = 0;
		
		for(int i = 0; i < lvlButtons.Length; i++)
		{
			int stars = GetLevelStars(i+1);
			
			if(stars == -1 || i + 1 > maxLevel)
			{
				lvlButtons[i].GetComponent<Image>().sprite = lvlBlock;
				
				lvlButtons[i].transform.FindChild("stars").gameObject.SetActive(false);
				lvlButtons[i].transform.FindChild("label").gameObject.SetActive(false);
				
				levelsOpen[i] = false;
			}
			else
			{
				lvlButtons[i].GetComponent<Image>().sprite = lvlOpen;
				
				// The stored star count indexes starsImg directly, so it needs a sprite for every
				// value saved, 0 through 3.
				lvlButtons[i].transform.FindChild("stars").GetComponent<Image>().sprite = starsImg[stars];
				
				levelsOpen[i] = true;
				playerStars += stars;
			}
		}	
		
		// For example, with maxLevel 10 and 7 stars earned, the text reads "7/30".
		playerStarsText.text = playerStars.ToString() + "/" + (maxLevel * 3).ToString();
	}
	
	private int GetLevelStars(int levelID)
	{
		// Seeding level 1 with 0 keeps it open on a fresh install, since every other level needs a
		// key to open.
		if(levelID == 1 && !PlayerPrefs.HasKey("lvl1"))
			PlayerPrefs.SetInt("lvl1", 0);
		
		return PlayerPrefs.GetInt("lvl" + levelID.ToString(), -1);
	}
	
	public void LoadLevel(int levelID)
	{
		// levelID is 1-based, matching the i+1 used when the buttons were built.
		if(levelsOpen[levelID-1] && levelID <= maxLevel)
		{
			PlayerPrefs.SetInt("currentLevel", levelID);
			Application.LoadLevel("game");
		}
	}
}
