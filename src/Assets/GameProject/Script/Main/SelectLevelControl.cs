/*
 * Drives the level-select screen. It tracks a difficulty mode (easy, normal, hard or god) and a
 * world page from 0 to 2, and each page shows ten level buttons numbered page*10+1 to page*10+10.
 * On enable it reads the saved "selectmap" value to restore the mode and page, then ChangeAll
 * redraws everything. Next and Previous go through ChangeWorld, and OpenMode goes through
 * ChangeMode; all three share the modemap and indexSlmap fields. Each redraw moves the EffXoay
 * marker onto the button of the saved map, then refreshes the background, the star total and the
 * mode tab highlight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelControl : MonoBehaviour
{

	public static SelectLevelControl Instance;

	public Sprite[] icSpr;
	public string[] nameString;

	public GameObject ListMode;

	public GameObject next;
	public GameObject previous;

	public bgUiSlmapControl bgimg;
	/// <summary>
	/// Current difficulty name, used to build the "map"+mode+number and "countStar"+mode+number
	/// keys.
	/// </summary>
	string modemap;
	/// <summary>
	/// Current world page, kept between 0 and 2 by every method that changes it; page p holds
	/// levels p*10+1 to p*10+10.
	/// </summary>
	private int indexSlmap = 0;
	public StartUiControl startStarUi;

	public GameObject popUp;

	/// <summary>
	/// Mode tabs in the order easy, normal, hard, god; the redraw methods map modemap to index 0..3
	/// and enlarge that tab.
	/// </summary>
	public Image[] ListModeObj;

	/// <summary>
	/// Level buttons of one page; button i stands for level indexSlmap*10+i+1.
	/// </summary>
	public levelControl[] lvControl;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		// The saved value has the same "map"+mode+number form the redraw methods compare against,
		// e.g. "mapnormal15". Each branch strips the prefix by its length: "mapeasy" and "maphard"
		// are 7 characters, "mapnormal" is 9 and "mapgod" is 6. The remainder must be digits, or
		// Convert.ToInt32 throws. If no mode matches, modemap and indexSlmap keep their previous
		// values.
		string l = PlayerPrefs.GetString("selectmap");

		if (l.Contains("easy"))
		{
			indexSlmap = Convert.ToInt32(l.Remove(0, 7));
			modemap = "easy";
		}
		else if (l.Contains("normal"))
		{
			indexSlmap = Convert.ToInt32(l.Remove(0, 9));
			modemap = "normal";
		}
		else if (l.Contains("hard"))
		{
			indexSlmap = Convert.ToInt32(l.Remove(0, 7));
			modemap = "hard";
		}
		else if (l.Contains("god"))
		{
			indexSlmap = Convert.ToInt32(l.Remove(0, 6));
			modemap = "god";
		}

		// Converts the level number to a page: (15-1)/10 = 1, so levels 1-10 give page 0, 11-20
		// page 1 and 21-30 page 2. Anything beyond is clamped to 2, and the arrow that would leave
		// the range is hidden.
		indexSlmap = (indexSlmap - 1) / 10;
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
			next.SetActive(true);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
			previous.SetActive(true);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}

		ChangeAll(modemap, indexSlmap);
	}

	public void Next()
	{
		// The page is clamped to 0..2; reaching page 2 hides the next arrow, while the middle page
		// shows both arrows.
		indexSlmap++;
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}
		AudioControl.Instance.OnButton(0);
		ChangeWorld(indexSlmap);
		GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "Scroll World");
	}

	public void Previous()
	{
		// Reaching page 0 hides the previous arrow and leaves the next arrow as it was, which is
		// visible since the page came down from the middle.
		indexSlmap--;
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}
		AudioControl.Instance.OnButton(0);
		ChangeWorld(indexSlmap);
		GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "Scroll World");
	}

	public void openWorld(int index, bool isPlayAnim = false)
	{
		// ChangeWorld already sets the background without animation; the second bgimg.Change call
		// runs after it, so the change with isPlayAnim is the last one applied.
		ChangeWorld(index);
		bgimg.Change(index, isPlayAnim);
		AudioControl.Instance.OnButton(0);
	}

	public void OpenMode(string _modemap)
	{
		// Easy and normal always open. Hard and god open only when their unlock flag in
		// PlayerPrefs is at least 1. "hell" and any other string show a notice (2 or 3) and
		// return, so ChangeMode and the click sound run only for an opened mode.
		switch (_modemap)
		{
			case "easy":
				GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Beginer Mode");
				break;
			case "normal":
				GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Normal Mode");
				break;
			case "hard":
				if (PlayerPrefs.GetInt("unlocklevelhard") >= 1)
				{
					GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Extreme Mode - success");
				}
				else
				{
					MenuControl.Instance.notiMode.Init(0);
					GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Extreme Mode - fail");
					return;
				}
				break;
			case "god":
				if (PlayerPrefs.GetInt("unlocklevelgod") >= 1)
				{
					GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Nightmare Mode - success");
				}
				else
				{
					MenuControl.Instance.notiMode.Init(1);
					GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Nightmare Mode - fail");
					return;
				}
				break;
			case "hell":
				MenuControl.Instance.notiMode.Init(2);
				GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "OpenMode Button", "Hellgate Mode - fail");
				return;
			default:
				MenuControl.Instance.notiMode.Init(3);
				return;
		}
		ChangeMode(_modemap);
		AudioControl.Instance.OnButton(0);
	}

	void ChangeUiStart(string mode, int index)
	{
		int count = 0;
		// Sums the saved stars of the page's ten levels; for example, mode "hard" on page 1 reads
		// countStarhard11 to countStarhard20, and missing keys count as 0.
		for (int i = 0; i < 10; i++)
		{
			count += PlayerPrefs.GetInt("countStar" + mode + ((index * 10 + 1 + i)));
		}
		startStarUi.Change(mode, index, count);
	}

	public void Play(bool isStamima)
	{

		// When the chosen map differs from the one recorded in "lose3times", the loss counter is
		// reset and the new map is recorded, whether or not there is enough stamina; otherwise
		// both branches are the same. Starting costs 10 stamina; with less, outOff panel 3 is
		// shown and nothing loads. isStamima only decides whether the analytics event is sent.
		if (PlayerPrefs.GetString("lose3times") != PlayerPrefs.GetString("selectmap"))
		{
			PlayerPrefs.SetInt("countlose", 0);
			PlayerPrefs.SetString("lose3times", PlayerPrefs.GetString("selectmap"));
			if (StaminaControl.Instance.CheckStamina(10))
			{
				StaminaControl.Instance.changeStamina(-10);
				LoadingControl.Instance.CallNext();
				AudioControl.Instance.OnButton(0);
				if (isStamima)
				{
					GAControl.Instance.CheckEventScreenAction("Select Level PopUp Action", "Play Game - None");
				}
			}
			else
			{
				MenuControl.Instance.outOff.InitGameObj(3);
			}
		}
		else
		{
			if (StaminaControl.Instance.CheckStamina(10))
			{
				StaminaControl.Instance.changeStamina(-10);
				LoadingControl.Instance.CallNext();
				AudioControl.Instance.OnButton(0);
				if (isStamima)
				{
					GAControl.Instance.CheckEventScreenAction("Select Level PopUp Action", "Play Game - None");
				}
			}
			else
			{
				MenuControl.Instance.outOff.InitGameObj(3);
			}
		}
	}

	/// <summary>
	/// Switches difficulty while keeping the current page: each button gets the new mode, then the
	/// marker, background, star bar and tab highlight are redrawn.
	/// </summary>
	void ChangeMode(string _modemap)
	{
		// The marker is hidden first so that it stays hidden when no button on the page matches
		// the saved map.
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		modemap = _modemap;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init(_modemap);
			if (PlayerPrefs.GetString("selectmap") == "map" + _modemap + (indexSlmap * 10 + i + 1).ToString())
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				// Parenting the marker to the button and zeroing its local position centres it
				// there; the particles are stopped before being played so they restart.
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.particleXoay.Play();
			}
		}

		bgimg.Change(indexSlmap);
		ChangeUiStart(modemap, indexSlmap);

		// The tab index is this value plus one: easy (-1) gives tab 0 and god (2) gives tab 3. An
		// unmatched mode leaves 0 and highlights the normal tab.
		int indexModeCHange = 0;
		if (modemap.Contains("easy"))
		{
			indexModeCHange = -1;
		}
		else if (modemap.Contains("normal"))
		{
			indexModeCHange = 0;
		}
		else if (modemap.Contains("hard"))
		{
			indexModeCHange = 1;
		}
		else if (modemap.Contains("god"))
		{
			indexModeCHange = 2;
		}

		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == (indexModeCHange + 1))
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 0.8f);
			}
		}
	}

	/// <summary>
	/// Changes the page while keeping the mode, so buttons receive only their level number; for
	/// example, page 1, button 3 is level 14. The marker, background, star bar and tabs are redrawn
	/// as in ChangeMode.
	/// </summary>
	void ChangeWorld(int _index)
	{
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		indexSlmap = _index;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init((_index) * 10 + i + 1);
			if (PlayerPrefs.GetString("selectmap") == "map" + modemap + ((_index) * 10 + i + 1).ToString())
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.particleXoay.Play();
			}
		}
		bgimg.Change(_index);
		ChangeUiStart(modemap, indexSlmap);
		int indexModeCHange = 0;
		if (modemap.Contains("easy"))
		{
			indexModeCHange = -1;
		}
		else if (modemap.Contains("normal"))
		{
			indexModeCHange = 0;
		}
		else if (modemap.Contains("hard"))
		{
			indexModeCHange = 1;
		}
		else if (modemap.Contains("god"))
		{
			indexModeCHange = 2;
		}

		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == (indexModeCHange + 1))
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 0.8f);
			}
		}
	}

	/// <summary>
	/// Sets mode and page at once, as used on enable; each button gets both the mode and its level
	/// number.
	/// </summary>
	void ChangeAll(string _modemap, int _index)
	{
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		modemap = _modemap;
		indexSlmap = _index;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init(_modemap, (_index) * 10 + i + 1);
			if (PlayerPrefs.GetString("selectmap") == "map" + _modemap + ((_index) * 10 + i + 1).ToString())
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.particleXoay.Play();
			}
		}
		bgimg.Change(_index);
		ChangeUiStart(modemap, indexSlmap);

		int indexModeCHange = 0;
		if (modemap.Contains("easy"))
		{
			indexModeCHange = -1;
		}
		else if (modemap.Contains("normal"))
		{
			indexModeCHange = 0;
		}
		else if (modemap.Contains("hard"))
		{
			indexModeCHange = 1;
		}
		else if (modemap.Contains("god"))
		{
			indexModeCHange = 2;
		}

		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == (indexModeCHange + 1))
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1f, 1f, 1f, 0.8f);
			}
		}
	}

	public void deActive()
	{
		// An ad is requested only when the screen is actually open; then the game state returns to
		// menu and the screen hides.
		if (gameObject.activeInHierarchy)
		{
			AdsControl.Instance.ShowAdUnit();
		}
		AudioControl.Instance.OnButton(0);
		GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
		gameObject.SetActive(false);
		GAControl.Instance.CheckEventScreenAction("Select Level Screen Action", "Fight Button", "Back To Home Screen");

	}
	public void ClosePopUp()
	{
		// Hides the popup and shows the level marker again.
		popUp.SetActive(false);
		MenuControl.Instance.popup.CanClePopUp();
		MenuControl.Instance.EffXoay.SetActive(true);
		GAControl.Instance.CheckEventScreenAction("Select Level PopUp Action", "Cancel PopUp");
	}
}
