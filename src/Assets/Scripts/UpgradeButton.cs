/*
 * Makes upgrade buttons act as a single choice through the static selected field. Select unselects
 * the previous button, highlights this one green and previews level+1. UnSelect restores the
 * colour and text, and marks the button ended, gold and no longer selectable, once level reaches
 * the length of its GameStats table.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour {

	public static UpgradeButton selected;

	public enum UpgradeType {Hero, Tower, Archers, Catapult};
	public UpgradeType type;

	[HideInInspector]
	public bool ended;

	public int level;

	public Image background;
	public Text text;

	void Update () {
		
	}

	public void Select()
	{
		if (ended)
			return;
		if (selected != null)
			selected.UnSelect();
		selected = this;
		background.color = Color.green;
		SetText(level + 1);
	}

	public void UnSelect()
	{
		background.color = Color.white;
		SetText(level);
		switch (type)
		{
		case UpgradeType.Hero:
			if (level >= GameStats.HeroAttacks.Length)
			{
				ended = true;
				background.color = new Color(0.98f, 0.8235f, 0.2f);
			}
			break;
		case UpgradeType.Tower:
			// Tower compares level+1, so with a table of length 3 it ends at level 2, while the
			// other types end at level 3.
			if (level + 1 >= GameStats.TowerHPs.Length)
			{
				ended = true;
				background.color = new Color(0.98f, 0.8235f, 0.2f);
			}
			break;
		case UpgradeType.Archers:
			if (level >= GameStats.ArcherAttacks.Length)
			{
				ended = true;
				background.color = new Color(0.98f, 0.8235f, 0.2f);
			}
			break;
		case UpgradeType.Catapult:
			if (level >= GameStats.CatapultAttacks.Length)
			{
				ended = true;
				background.color = new Color(0.98f, 0.8235f, 0.2f);
			}
			break;
		}
	}

	public void SetText(int _level)
	{
		text.text = _level.ToString() + " lvl";
	}
}
