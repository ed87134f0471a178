/*
 * Builds playable levels on screen from level data and keeps the player's saved level progress.
 * Make_Level is the entry point. For normal levels it reads the Type, Hint, Scale, Map and Padding
 * fields through LoadJsonData and instantiates one of two map prefabs. SinhMap then walks the Map
 * string cell by cell, SinhNut creates and registers each cell's object with scriptMap.GcTrll, and
 * SinhHints links hint objects to those cells. Challenge levels instead copy a prefab from
 * list_AttackChallenger. When a map already exists, DelayDestroy builds the new one after the old
 * one is hidden, ResetInformationMakeMapJson having first emptied the per-map lists, and
 * ReActiveGrid later fixes the layout and reparents the pieces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MakeLevel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this component directly; if several exist, the last
	/// Awake to run wins.
	/// </summary>
	public static MakeLevel instance = null;

	public static int numTipsAgain;

	public static int numTipsMix;

	public static int numTipsSlide;

	public static int numTipsJump;

	public static int resetChallenge;

	public static int resetPlay;

	/// <summary>
	/// True from the start of Make_Level until the new map has been instantiated and set up; it
	/// stays true when the requested level turns out to be a coming-soon slot.
	/// </summary>
	public bool flag_makeLevel;

	public bool flagReset;

	/// <summary>
	/// currentLevel starts from the saved "Level" value in Start and is changed by the debug keys
	/// and _click_Reset; within this class highLevel is only set on load and on reset to 1.
	/// </summary>
	public int currentLevel;

	public int highLevel;

	public int currentLevelChallenger;

	public int highLevelChallenger;

	/// <summary>
	/// Sprite names handed to TipsSprite by Tips, one per kind of tip.
	/// </summary>
	private string Again_Spr = "Hoa";

	private string Slide_Spr = "Truot";

	private string Mix_Spr = "tron mau";

	private string Jump_Spr = "ho den";

	public GameObject ObjReward;

	public GameObject ObjUnlock;

	/// <summary>
	/// Challenge levels are 1-based into this list, so level n uses element n - 1 and Count is the
	/// highest challenge level that can be built.
	/// </summary>
	[SerializeField]
	private List<Attacks> list_AttackChallenger;

	private Attacks attacks;

	public GameObject Map;

	public Canvas CanvasMap;

	public TweenAlpha TwATips;

	public TweenAlpha TwAComingSoon;

	[SerializeField]
	private Transform TipsTrsf;

	[SerializeField]
	private UILabel TipsText;

	[SerializeField]
	private UISprite TipsSprite;

	[SerializeField]
	private UILabel mLevel;

	[SerializeField]
	private GameObject MapThang;

	[SerializeField]
	private GameObject MapCheo;

	[SerializeField]
	private GameObject Objnull;

	[SerializeField]
	private GameObject nodot;

	[SerializeField]
	private GameObject wDot;

	[SerializeField]
	private GameObject bDot;

	[SerializeField]
	private GameObject gDot;

	[SerializeField]
	private GameObject pDot;

	[SerializeField]
	private GameObject rDot;

	[SerializeField]
	private GameObject yDot;

	[SerializeField]
	private GameObject oDot;

	[SerializeField]
	private GameObject AgainDot;

	[SerializeField]
	private GameObject _SlideDot;

	[SerializeField]
	private GameObject _MixDot;

	[SerializeField]
	private GameObject _JumpDot;

	[SerializeField]
	private GameObject ObjColor;

	[SerializeField]
	private GameObject ObjColorAgain;

	[SerializeField]
	private GameObject ObjHint;

	/// <summary>
	/// Counts of tips already shown per kind, loaded in Start from the PlayerPrefs keys of the same
	/// names; Tips stops showing a kind once its count reaches 3.
	/// </summary>
	private int current_numTipsAgain;

	private int current_numTipsMix;

	private int current_numTipsSlide;

	private int current_numTipsJump;

	[SerializeField]
	private Map scriptMap;

	/// <summary>
	/// Holds one entry per map cell in reading order, so for every cell code SinhNut handles, the
	/// entry at row * 8 + column is that cell's button or placeholder. Hints, slide targets and the
	/// reference pair all index into it.
	/// </summary>
	[SerializeField]
	private List<GameObject> ObjsDot;

	[SerializeField]
	private List<GameObject> ObjsHint;

	/// <summary>
	/// Line, mix and jump objects that ReActiveGrid lifts out of the grids once the layout pass is
	/// done.
	/// </summary>
	[SerializeField]
	private List<GameObject> ObjsColor;

	[SerializeField]
	private List<SlideDot> ScriptsSlideDot;

	/// <summary>
	/// Normal levels above this number are treated as coming soon, and the D key never steps past
	/// it.
	/// </summary>
	private int totalMapPlay = 30;

	/// <summary>
	/// Set from the level's Type. isCheo selects MapCheo, alternating grids and six slide
	/// directions; isLat also flips the board vertically in ReActiveGrid.
	/// </summary>
	private bool isCheo;

	private bool isLat;

	/// <summary>
	/// Pending jump pairs, one slot per digit 1 to 4. Each slot holds the second half of a jump dot
	/// created at the first cell with that digit until the matching cell is read.
	/// </summary>
	private GameObject _Jump1;

	private GameObject _Jump2;

	private GameObject _Jump3;

	private GameObject _Jump4;

	/// <summary>
	/// Read position in the Map string; SinhNut reads this field directly to name dots and to fetch
	/// the digit that follows J or S.
	/// </summary>
	private int index;

	private string strHints;

	private float scaleValue;

	private string strPadding;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// On first run, saved progress defaults to level 1 and the tip counters to 0; UnlockChallenge
	/// is called only after these are loaded.
	/// </summary>
	private void Start()
	{
		currentLevel = (highLevel = PlayerPrefs.GetInt("Level", 1));
		currentLevelChallenger = (highLevelChallenger = PlayerPrefs.GetInt("LevelChallenger", 1));
		current_numTipsAgain = PlayerPrefs.GetInt("numTipsAgain");
		current_numTipsMix = PlayerPrefs.GetInt("numTipsMix");
		current_numTipsSlide = PlayerPrefs.GetInt("numTipsSlide");
		current_numTipsJump = PlayerPrefs.GetInt("numTipsJump");
		UIInGameController.instance.UnlockChallenge();
	}

	/// <summary>
	/// Keyboard shortcuts. A and D step the current level down or up within its valid range,
	/// rebuild it and save it. R rebuilds, H sets the hint flag, B reloads the GamePlay scene, Q
	/// resets both saved levels to 1, and Y and U change the main camera's orthographic size by
	/// 0.1.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			// GameSetting.instance.isClickChanllenger picks the track: false uses normal levels
			// and the "Level" key, true uses challenge levels and "LevelChallenger".
			if (!GameSetting.instance.isClickChanllenger)
			{
				currentLevel--;
				if (currentLevel < 1)
				{
					currentLevel = 1;
				}
				Make_Level(currentLevel);
				PlayerPrefs.SetInt("Level", currentLevel);
			}
			else
			{
				currentLevelChallenger--;
				if (currentLevelChallenger < 1)
				{
					currentLevelChallenger = 1;
				}
				Make_Level(currentLevelChallenger);
				PlayerPrefs.SetInt("LevelChallenger", currentLevelChallenger);
			}
		}
		else if (Input.GetKeyDown(KeyCode.D))
		{
			if (!GameSetting.instance.isClickChanllenger)
			{
				currentLevel++;
				if (currentLevel > totalMapPlay)
				{
					currentLevel = totalMapPlay;
				}
				Make_Level(currentLevel);
				PlayerPrefs.SetInt("Level", currentLevel);
			}
			else
			{
				currentLevelChallenger++;
				// Clamped to list_AttackChallenger.Count, so stepping up never requests a
				// challenge level past the end of the list.
				if (currentLevelChallenger > list_AttackChallenger.Count)
				{
					currentLevelChallenger = list_AttackChallenger.Count;
				}
				Make_Level(currentLevelChallenger);
				PlayerPrefs.SetInt("LevelChallenger", currentLevelChallenger);
			}
		}
		else if (Input.GetKeyDown(KeyCode.R))
		{
			if (!GameSetting.instance.isClickChanllenger)
			{
				Make_Level(currentLevel);
			}
			else
			{
				Make_Level(currentLevelChallenger);
			}
		}
		else if (Input.GetKeyDown(KeyCode.H))
		{
			GameSetting.instance.isClickHint = true;
		}
		else if (Input.GetKeyDown(KeyCode.B))
		{
			MusicAndSoundsController.instance.isSoundButton = true;
			AutoFade.LoadLevel("GamePlay", 0.5f, 0.5f, Color.clear);
		}
		else if (Input.GetKeyDown(KeyCode.Q))
		{
			MusicAndSoundsController.instance.isSoundButton = true;
			currentLevel = (highLevel = 1);
			PlayerPrefs.SetInt("Level", 1);
			currentLevelChallenger = (highLevelChallenger = 1);
			PlayerPrefs.SetInt("LevelChallenger", 1);
		}
		else if (Input.GetKeyDown(KeyCode.Y))
		{
			Camera.main.orthographicSize += 0.1f;
		}
		else if (Input.GetKeyDown(KeyCode.U))
		{
			Camera.main.orthographicSize -= 0.1f;
		}
	}

	/// <summary>
	/// Walks the Map string as 7 rows of 8 cells. With id 1 every row goes into Grid1; otherwise
	/// rows alternate, so even rows (0, 2, 4, 6) land in Grid1 and odd rows in Grid2, which
	/// ReActiveGrid offsets. A J or S cell is followed by one digit that SinhNut reads itself, so
	/// the cursor skips it: in "0S21" the S is cell 1 at index 1, its digit sits at index 2, and
	/// cell 2 starts at index 3. The string therefore needs 56 characters plus one per J or S cell.
	/// </summary>
	private void SinhMap(string str, int id)
	{
		index = 0;
		if (id == 1)
		{
			for (int i = 0; i < 7; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					string text = str.Substring(index, 1);
					SinhNut(str, text, scriptMap.Grid1.transform, index);
					index++;
					// Skips the digit that belongs to this J or S cell so the next read lands on
					// the next cell code.
					if (text == "J" || text == "S")
					{
						index++;
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid1.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid2.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid1.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid2.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid1.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid2.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
			for (int j = 0; j < 8; j++)
			{
				string text = str.Substring(index, 1);
				SinhNut(str, text, scriptMap.Grid1.transform, index);
				index++;
				if (text == "J" || text == "S")
				{
					index++;
				}
			}
		}
		// Hint cell numbers index ObjsDot, so hints can only be built after every cell exists.
		SinhHints(strHints);
	}

	/// <summary>
	/// Splits the hint string on '-' into one entry per hint, creates a hint object for each,
	/// colours it from the entry's first letter and links it to the cells named by the two-digit
	/// numbers after that letter. For "R0102-G0304" the loop finds the dash at 5, keeps "R0102" and
	/// cuts "R0102-" away, leaving "G0304". That part has no dash, so it is added as the last
	/// entry.
	/// </summary>
	private void SinhHints(string str)
	{
		int dash = 0;
		List<string> list = new List<string>();
		while (dash != -1)
		{
			dash = str.IndexOf("-");
			if (dash != -1)
			{
				string hint = str.Substring(0, dash);
				str = str.Replace(hint + "-", string.Empty);
				list.Add(hint);
			}
			else
			{
				list.Add(str);
			}
		}
		// All hint objects are created before any is configured. ObjsHint was emptied by
		// ResetInformationMakeMapJson before a rebuild, so ObjsHint[j] matches list[j] below.
		for (int i = 0; i < list.Count; i++)
		{
			ObjsHint.Add(UnityEngine.Object.Instantiate(ObjHint, scriptMap.Grid1.transform));
		}
		for (int j = 0; j < list.Count; j++)
		{
			SetPosHint component = ObjsHint[j].GetComponent<SetPosHint>();
			string text = list[j].Substring(0, 1);
			// Letters other than R, G, B, O, P and Y leave the hint's name and colour as
			// instantiated.
			if (text == "R")
			{
				ObjsHint[j].name = "Red Hint";
				component.SetColor(new Color32(251, 68, 68, byte.MaxValue));
			}
			else if (text == "G")
			{
				ObjsHint[j].name = "Green Hint";
				component.SetColor(new Color32(45, 235, 30, byte.MaxValue));
			}
			else if (text == "B")
			{
				ObjsHint[j].name = "Blue Hint";
				component.SetColor(new Color32(25, byte.MaxValue, 252, byte.MaxValue));
			}
			else if (text == "O")
			{
				ObjsHint[j].name = "Orange Hint";
				component.SetColor(new Color32(254, 124, 53, byte.MaxValue));
			}
			else if (text == "P")
			{
				ObjsHint[j].name = "Pink Hint";
				component.SetColor(new Color32(byte.MaxValue, 47, 213, byte.MaxValue));
			}
			else if (text == "Y")
			{
				ObjsHint[j].name = "Yellow Hint";
				component.SetColor(new Color32(252, 228, 69, byte.MaxValue));
			}
			// After the colour letter, each pair of digits is a cell position. "R0102" has length
			// 5, so 5 / 2 gives 2 pairs, "01" and "02", which link ObjsDot[1] and ObjsDot[2].
			text = list[j].Substring(1);
			for (int k = 0; k < list[j].Length / 2; k++)
			{
				string cell = text.Substring(0, 2);
				text = text.Remove(0, 2);
				component.PosHint.Add(ObjsDot[int.Parse(cell)].GetComponent<RectTransform>());
			}
		}
		// Merges hints of the same colour. A later hint that is inactive in the hierarchy and
		// shares an earlier hint's name is parented under it, activated and dropped from ObjsHint.
		// m steps back because the removal shifts the next hint into slot m. After this pass
		// ObjsHint and list no longer line up.
		for (int l = 0; l < list.Count - 1; l++)
		{
			for (int m = l + 1; m < list.Count; m++)
			{
				if (ObjsHint.Count > m && !ObjsHint[m].activeInHierarchy && ObjsHint[l].name == ObjsHint[m].name)
				{
					ObjsHint[m].transform.SetParent(ObjsHint[l].transform);
					ObjsHint[m].SetActive(true);
					ObjsHint.Remove(ObjsHint[m]);
					m--;
				}
			}
		}
		// Only the remaining top-level hints are handed to GcTrll; merged ones exist only as
		// children of those.
		foreach (GameObject item in ObjsHint)
		{
			scriptMap.GcTrll.Hint.Add(item);
		}
		// The first two cells, neighbours in row 0, are added to thamChieuKcThang as a reference
		// pair.
		scriptMap.GcTrll.thamChieuKcThang.Add(ObjsDot[0].GetComponent<RectTransform>());
		scriptMap.GcTrll.thamChieuKcThang.Add(ObjsDot[1].GetComponent<RectTransform>());
	}

	/// <summary>
	/// Creates the object for one cell code and appends one entry to ObjsDot for it. An unknown
	/// code, or J with a digit outside 1 to 4, adds nothing and shifts every later cell number.
	/// Plain dots add 1 to DotCount; A, M and the first cell of a J pair add 2; B, G, P, R, Y and O
	/// add none. Buttons go to GcTrll.btnList and line DotControllers to AllColor. The field index,
	/// equal to index1 when called from SinhMap, names the dots.
	/// </summary>
	private void SinhNut(string str0, string str, Transform Trsf, int index1)
	{
		// "0" and "1" cells take their slot in ObjsDot and the grid but are not registered with
		// GcTrll.
		if (str == "0")
		{
			ObjsDot.Add(UnityEngine.Object.Instantiate(Objnull, Trsf));
		}
		else if (str == "1")
		{
			ObjsDot.Add(UnityEngine.Object.Instantiate(nodot, Trsf));
		}
		else
		{
			if (str == "w")
			{
				// The cell's string position is appended to the name so each dot's name differs.
				GameObject dot = UnityEngine.Object.Instantiate(wDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "b")
			{
				GameObject dot = UnityEngine.Object.Instantiate(bDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "g")
			{
				GameObject dot = UnityEngine.Object.Instantiate(gDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "p")
			{
				GameObject dot = UnityEngine.Object.Instantiate(pDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "r")
			{
				GameObject dot = UnityEngine.Object.Instantiate(rDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "y")
			{
				GameObject dot = UnityEngine.Object.Instantiate(yDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "o")
			{
				GameObject dot = UnityEngine.Object.Instantiate(oDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "A")
			{
				GameObject dot = UnityEngine.Object.Instantiate(AgainDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				scriptMap.GcTrll.DotCount += 2;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "S")
			{
				GameObject dot = UnityEngine.Object.Instantiate(_SlideDot, Trsf);
				dot.name += index;
				ObjsDot.Add(dot);
				// The digit after S sets the arrow angle, times 60 on the offset layout or times
				// 90 on the square one, so "S1" gives 60 or 90 degrees.
				str = str0.Substring(index + 1, 1);
				SlideDot slideDot = dot.GetComponent<SlideDot>();
				ScriptsSlideDot.Add(slideDot);
				if (isCheo)
				{
					slideDot.rotationValue = int.Parse(str) * 60;
				}
				else
				{
					slideDot.rotationValue = int.Parse(str) * 90;
				}
				// The slide dot's own cell number, equal to the position just added in ObjsDot;
				// AddSlideTo uses it to find the target cell.
				slideDot.valueOfBitMap = ObjsDot.Count - 1;
				slideDot.FixRotation();
				scriptMap.GcTrll.DotCount++;
				scriptMap.GcTrll.btnList.Add(dot.GetComponent<Button>());
			}
			else if (str == "M")
			{
				// For a mix dot only its button goes into ObjsDot, while the whole instance goes
				// into ObjsColor for later reparenting.
				GameObject mix = UnityEngine.Object.Instantiate(_MixDot, Trsf);
				MixDot mixDot = mix.GetComponent<MixDot>();
				mixDot.ObjColor_DotCtrll.GCtrll = scriptMap.GcTrll;
				mixDot.ObjButton.name += index;
				ObjsDot.Add(mixDot.ObjButton);
				scriptMap.GcTrll.DotCount += 2;
				scriptMap.GcTrll.btnList.Add(mixDot.ObjButton.GetComponent<Button>());
				scriptMap.GcTrll.AllColor.Add(mixDot.ObjColor_DotCtrll);
				ObjsColor.Add(mix);
			}
			else if (str == "J")
			{
				// J cells come in pairs that share the digit after J. The first cell creates the
				// JumpDot with both ends, adds 2 to DotCount and parks its Jump1 part in the
				// matching slot. The second cell adds that part's button to ObjsDot, moves the
				// part into the current grid so the layout places it at this cell, and frees the
				// slot for another pair.
				str = str0.Substring(index + 1, 1);
				if (str == "1")
				{
					if (_Jump1 == null)
					{
						GameObject jump = UnityEngine.Object.Instantiate(_JumpDot, Trsf);
						jump.name += index;
						JumpDot jumpDot = jump.GetComponent<JumpDot>();
						_Jump1 = jumpDot.Jump1;
						ObjsDot.Add(jumpDot.ObjBtnJump1);
						jumpDot.ObjJump1.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						jumpDot.ObjJump2.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						scriptMap.GcTrll.DotCount += 2;
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump1.GetComponent<Button>());
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump2.GetComponent<Button>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump1.GetComponent<DotController>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump2.GetComponent<DotController>());
						ObjsColor.Add(jumpDot.Jump1);
						ObjsColor.Add(jump);
					}
					else
					{
						ObjsDot.Add(_Jump1.GetComponentInChildren(typeof(Button)).gameObject);
						_Jump1.transform.SetParent(Trsf);
						_Jump1 = null;
					}
				}
				else if (str == "2")
				{
					if (_Jump2 == null)
					{
						GameObject jump = UnityEngine.Object.Instantiate(_JumpDot, Trsf);
						jump.name += index;
						JumpDot jumpDot = jump.GetComponent<JumpDot>();
						_Jump2 = jumpDot.Jump1;
						ObjsDot.Add(jumpDot.ObjBtnJump1);
						jumpDot.ObjJump1.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						jumpDot.ObjJump2.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						scriptMap.GcTrll.DotCount += 2;
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump1.GetComponent<Button>());
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump2.GetComponent<Button>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump1.GetComponent<DotController>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump2.GetComponent<DotController>());
						ObjsColor.Add(jumpDot.Jump1);
						ObjsColor.Add(jump);
					}
					else
					{
						ObjsDot.Add(_Jump2.GetComponentInChildren(typeof(Button)).gameObject);
						_Jump2.transform.SetParent(Trsf);
						_Jump2 = null;
					}
				}
				else if (str == "3")
				{
					if (_Jump3 == null)
					{
						GameObject jump = UnityEngine.Object.Instantiate(_JumpDot, Trsf);
						jump.name += index;
						JumpDot jumpDot = jump.GetComponent<JumpDot>();
						_Jump3 = jumpDot.Jump1;
						ObjsDot.Add(jumpDot.ObjBtnJump1);
						jumpDot.ObjJump1.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						jumpDot.ObjJump2.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						scriptMap.GcTrll.DotCount += 2;
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump1.GetComponent<Button>());
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump2.GetComponent<Button>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump1.GetComponent<DotController>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump2.GetComponent<DotController>());
						ObjsColor.Add(jumpDot.Jump1);
						ObjsColor.Add(jump);
					}
					else
					{
						ObjsDot.Add(_Jump3.GetComponentInChildren(typeof(Button)).gameObject);
						_Jump3.transform.SetParent(Trsf);
						_Jump3 = null;
					}
				}
				else if (str == "4")
				{
					if (_Jump4 == null)
					{
						GameObject jump = UnityEngine.Object.Instantiate(_JumpDot, Trsf);
						jump.name += index;
						JumpDot jumpDot = jump.GetComponent<JumpDot>();
						_Jump4 = jumpDot.Jump1;
						ObjsDot.Add(jumpDot.ObjBtnJump1);
						jumpDot.ObjJump1.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						jumpDot.ObjJump2.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
						scriptMap.GcTrll.DotCount += 2;
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump1.GetComponent<Button>());
						scriptMap.GcTrll.btnList.Add(jumpDot.ObjBtnJump2.GetComponent<Button>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump1.GetComponent<DotController>());
						scriptMap.GcTrll.AllColor.Add(jumpDot.ObjJump2.GetComponent<DotController>());
						ObjsColor.Add(jumpDot.Jump1);
						ObjsColor.Add(jump);
					}
					else
					{
						ObjsDot.Add(_Jump4.GetComponentInChildren(typeof(Button)).gameObject);
						_Jump4.transform.SetParent(Trsf);
						_Jump4 = null;
					}
				}
			}
			else if (str == "B" || str == "G" || str == "P" || str == "R" || str == "Y" || str == "O")
			{
				// Only the line's name changes with the letter; all six letters use the same
				// ObjColor prefab.
				string text = "Red ";
				if (str == "B")
				{
					text = "Blue ";
				}
				else if (str == "G")
				{
					text = "Green ";
				}
				else if (str == "P")
				{
					text = "Pink ";
				}
				else if (str == "R")
				{
					text = "Red ";
				}
				else if (str == "Y")
				{
					text = "Yellow ";
				}
				else if (str == "O")
				{
					text = "Orange ";
				}
				GameObject colorDot = UnityEngine.Object.Instantiate(ObjColor, Trsf);
				GameObject line = colorDot.GetComponentInChildren(typeof(LineRenderer)).gameObject;
				GameObject button = colorDot.GetComponentInChildren(typeof(Button)).gameObject;
				ObjsDot.Add(button);
				line.name = text;
				line.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
				button.name += index;
				scriptMap.GcTrll.btnList.Add(button.GetComponent<Button>());
				scriptMap.GcTrll.AllColor.Add(line.GetComponent<DotController>());
				ObjsColor.Add(line);
			}
			else if (str == "D" || str == "X" || str == "V" || str == "L")
			{
				string text = "Red ";
				if (str == "L")
				{
					text = "Blue ";
				}
				else if (str == "X")
				{
					text = "Green ";
				}
				else if (str == "D")
				{
					text = "Red ";
				}
				else if (str == "V")
				{
					text = "Yellow ";
				}
				// The ObjColorAgain variant adds 1 to DotCount, and its button's second colour is
				// taken from the line's own DotController for the same letter.
				GameObject colorDot = UnityEngine.Object.Instantiate(ObjColorAgain, Trsf);
				GameObject line = colorDot.GetComponentInChildren(typeof(LineRenderer)).gameObject;
				GameObject button = colorDot.GetComponentInChildren(typeof(Button)).gameObject;
				FixColor fixColor = button.GetComponent<FixColor>();
				ObjsDot.Add(button);
				line.name = text;
				line.GetComponent<DotController>().GCtrll = scriptMap.GcTrll;
				button.name += index;
				scriptMap.GcTrll.btnList.Add(button.GetComponent<Button>());
				scriptMap.GcTrll.AllColor.Add(line.GetComponent<DotController>());
				ObjsColor.Add(line);
				scriptMap.GcTrll.DotCount++;
				if (str == "L")
				{
					fixColor.Color2.color = line.GetComponent<DotController>().Blue;
				}
				else if (str == "X")
				{
					fixColor.Color2.color = line.GetComponent<DotController>().Green;
				}
				else if (str == "D")
				{
					fixColor.Color2.color = line.GetComponent<DotController>().Red;
				}
				else if (str == "V")
				{
					fixColor.Color2.color = line.GetComponent<DotController>().Yellow;
				}
			}
		}
	}

	/// <summary>
	/// With a map already on screen, this clears the per-map lists and hands the build to
	/// DelayDestroy so the old map can be hidden first; otherwise it builds at once. Normal levels
	/// 1 to totalMapPlay come from the level data and challenge levels from list_AttackChallenger.
	/// Any level past either range shows the coming-soon panel instead.
	/// </summary>
	public void Make_Level(int level)
	{
		flag_makeLevel = true;
		if (Map != null)
		{
			ResetInformationMakeMapJson();
			StartCoroutine(DelayDestroy(Map, level));
		}
		else
		{
			bool isComingSoon = false;
			if (!GameSetting.instance.isClickChanllenger)
			{
				if (level <= totalMapPlay)
				{
					// A Type containing "cheo" selects MapCheo with alternating grids, and "lat"
					// within it marks the board for flipping; every other Type uses MapThang with
					// a single grid.
					string text = LoadJsonData.instance.GetText("Level " + level, "1")["Type"].ToString();
					if (text.IndexOf("cheo") != -1)
					{
						isLat = (text.IndexOf("lat") != -1);
						isCheo = true;
						Map = UnityEngine.Object.Instantiate(MapCheo);
						scriptMap = Map.GetComponent<Map>();
						strHints = LoadJsonData.instance.GetText("Level " + level, "1")["Hint"].ToString().Replace(" ", string.Empty);
						scaleValue = float.Parse(LoadJsonData.instance.GetText("Level " + level, "1")["Scale"].ToString());
						SinhMap(LoadJsonData.instance.GetText("Level " + level, "1")["Map"].ToString().Replace(" ", string.Empty), 2);
						// Padding is only read by ReActiveGrid, which runs later, so reading it
						// after SinhMap is still in time.
						strPadding = LoadJsonData.instance.GetText("Level " + level, "1")["Padding"].ToString().Replace(" ", string.Empty);
					}
					else
					{
						isCheo = false;
						Map = UnityEngine.Object.Instantiate(MapThang);
						scriptMap = Map.GetComponent<Map>();
						strHints = LoadJsonData.instance.GetText("Level " + level, "1")["Hint"].ToString().Replace(" ", string.Empty);
						scaleValue = float.Parse(LoadJsonData.instance.GetText("Level " + level, "1")["Scale"].ToString());
						SinhMap(LoadJsonData.instance.GetText("Level " + level, "1")["Map"].ToString().Replace(" ", string.Empty), 1);
						strPadding = LoadJsonData.instance.GetText("Level " + level, "1")["Padding"].ToString().Replace(" ", string.Empty);
					}
				}
				else
				{
					isComingSoon = true;
				}
			}
			else if (list_AttackChallenger.Count >= level)
			{
				// The challenge prefab is copied at its own position with no rotation; no cells
				// are generated for it.
				Map = UnityEngine.Object.Instantiate(list_AttackChallenger[level - 1].Level, list_AttackChallenger[level - 1].Level.transform.position, Quaternion.identity);
			}
			else
			{
				isComingSoon = true;
			}
			if (!isComingSoon)
			{
				Map.SetActive(true);
				// Only generated normal levels need the padding, scale and reparenting pass in
				// ReActiveGrid.
				if (level <= totalMapPlay && !GameSetting.instance.isClickChanllenger)
				{
					StartCoroutine(ReActiveGrid());
				}
				mLevel.text = "LEVEL " + level;
				// The map appears by scaling up from the zero vector to 0.01 and rotating on z
				// from 180 to 0 degrees, both over 0.5 seconds.
				TweenScale TwS = Map.GetComponent<TweenScale>();
				TwS.to = Vector3.one * 0.01f;
				TwS.from = Vector3.zero * 0.006f;
				TwS.duration = 0.5f;
				TweenRotation TwR = Map.GetComponent<TweenRotation>();
				TwR.to.z = 0f;
				TwR.from.z = 180f;
				TwR.duration = 0.5f;
				CanvasMap = Map.GetComponent<Canvas>();
				flag_makeLevel = false;
				Tips(level);
			}
			else
			{
				// Plays the coming-soon fade and hides the hint button; Map stays null, so the
				// next call takes the immediate path again.
				TwAComingSoon.PlayForward();
				TwAComingSoon.ResetToBeginning();
				mLevel.text = "LEVEL " + level;
				UIInGameController.instance.ButtonHint.SetActive(false);
			}
		}
		// On the rebuild path scriptMap was just set to null by ResetInformationMakeMapJson, so
		// this block is skipped and DelayDestroy does the same step once the new map exists.
		if (level <= totalMapPlay && scriptMap != null)
		{
			scriptMap.GcTrll._AddListener();
			AddSlideTo();
		}
	}

	/// <summary>
	/// Points each slide dot at the neighbouring cell its arrow faces, using ObjsDot positions (row
	/// * 8 + column). On the square layout 0 is +1, 90 is -8 (one row back), 180 is -1 and 270 is
	/// +8, so a dot at cell 18 turned 90 slides to cell 10.
	/// </summary>
	private void AddSlideTo()
	{
		if (isCheo)
		{
			foreach (SlideDot scriptsSlideDot in ScriptsSlideDot)
			{
				// Odd rows sit in Grid2, which ReActiveGrid pads by an extra 100 and 50, so
				// diagonal neighbours differ by row parity. At cell 17 (row 2, even) a 60-degree
				// slide goes to 17 - 8 = 9; at cell 25 (row 3, odd) it goes to 25 - 7 = 18.
				bool evenRow = (scriptsSlideDot.valueOfBitMap / 8) % 2 == 0;
				if (scriptsSlideDot.rotationValue == 0)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap + 1];
				}
				else if (scriptsSlideDot.rotationValue == 60)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap - (evenRow ? 8 : 7)];
				}
				else if (scriptsSlideDot.rotationValue == 120)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap - (evenRow ? 9 : 8)];
				}
				else if (scriptsSlideDot.rotationValue == 180)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap - 1];
				}
				else if (scriptsSlideDot.rotationValue == 240)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap + (evenRow ? 7 : 8)];
				}
				else if (scriptsSlideDot.rotationValue == 300)
				{
					scriptsSlideDot.SlideTo = ObjsDot[scriptsSlideDot.valueOfBitMap + (evenRow ? 8 : 9)];
				}
			}
			return;
		}
		foreach (SlideDot scriptsSlideDot2 in ScriptsSlideDot)
		{
			if (scriptsSlideDot2.rotationValue == 0)
			{
				scriptsSlideDot2.SlideTo = ObjsDot[scriptsSlideDot2.valueOfBitMap + 1];
			}
			else if (scriptsSlideDot2.rotationValue == 90)
			{
				scriptsSlideDot2.SlideTo = ObjsDot[scriptsSlideDot2.valueOfBitMap - 8];
			}
			else if (scriptsSlideDot2.rotationValue == 180)
			{
				scriptsSlideDot2.SlideTo = ObjsDot[scriptsSlideDot2.valueOfBitMap - 1];
			}
			else if (scriptsSlideDot2.rotationValue == 270)
			{
				scriptsSlideDot2.SlideTo = ObjsDot[scriptsSlideDot2.valueOfBitMap + 8];
			}
		}
	}

	/// <summary>
	/// Applies the level's padding and scale, then waits 0.6 seconds, longer than the 0.5-second
	/// entry tween. It then turns off both GridLayoutGroups so cell positions stay fixed and moves
	/// the line, mix, jump, slide and again objects under GcTrll.
	/// </summary>
	private IEnumerator ReActiveGrid()
	{
		// Padding holds two three-digit numbers at positions 1 to 3 and 5 to 7; a string shaped
		// like "?120?080" gives left 120 and top 80.
		int leftValue = int.Parse(strPadding.Substring(1, 3));
		int topValue = int.Parse(strPadding.Substring(5, 3));
		if (isCheo)
		{
			scriptMap.GridLayoutGroup1.padding = new RectOffset(leftValue, 0, topValue, 0);
			// On the offset layout Grid2 gets 100 more left padding and 50 more top padding than
			// Grid1, which staggers the odd rows.
			scriptMap.GridLayoutGroup2.padding = new RectOffset(leftValue + 100, 0, topValue + 50, 0);
		}
		else
		{
			scriptMap.GridLayoutGroup1.padding = new RectOffset(leftValue, 0, topValue, 0);
			scriptMap.GridLayoutGroup2.padding = new RectOffset(leftValue, 0, topValue, 0);
		}
		if (isLat)
		{
			// A negative y scale mirrors GcTrll vertically; each AllColor object also receives a y
			// scale of -1, inverting it again relative to its parent.
			scriptMap.GcTrll.transform.localScale = new Vector3(scaleValue, -scaleValue, scaleValue);
			foreach (DotController allColor in scriptMap.GcTrll.AllColor)
			{
				allColor.gameObject.transform.localScale = new Vector3(1f, -1f, 1f);
			}
		}
		else
		{
			scriptMap.GcTrll.transform.localScale = Vector3.one * scaleValue;
		}
		yield return new WaitForSeconds(0.6f);
		// With the layout groups off, cells keep their current positions, so taking objects out
		// does not make the grid move the rest.
		scriptMap.Grid1.GetComponent<GridLayoutGroup>().enabled = false;
		scriptMap.Grid2.GetComponent<GridLayoutGroup>().enabled = false;
		foreach (GameObject objsColor in ObjsColor)
		{
			objsColor.transform.SetParent(scriptMap.GcTrll.transform);
		}
		// SetParent makes an object the last child, so passing mix and then jump objects through
		// Grid1 and back moves them to the end of GcTrll's children, after the plain lines.
		foreach (GameObject objsColor in ObjsColor)
		{
			if (objsColor.name.IndexOf("Mix") != -1)
			{
				objsColor.transform.SetParent(scriptMap.Grid1.transform);
				objsColor.transform.SetParent(scriptMap.GcTrll.transform);
			}
		}
		foreach (GameObject objsColor in ObjsColor)
		{
			if (objsColor.name.IndexOf("Jump") != -1)
			{
				objsColor.transform.SetParent(scriptMap.Grid1.transform);
				objsColor.transform.SetParent(scriptMap.GcTrll.transform);
			}
		}
		// Slide and again dots are found by the text in their names.
		foreach (GameObject objsDot in ObjsDot)
		{
			if (objsDot.name.IndexOf("Slide") != -1 || objsDot.name.IndexOf("Again") != -1)
			{
				objsDot.transform.SetParent(scriptMap.GcTrll.transform);
			}
		}
	}

	/// <summary>
	/// Swaps the old map for a new one. After 0.4 seconds the old map is hidden, after another 0.1
	/// seconds the new one is built as in Make_Level, and 1.5 seconds after it is shown the old map
	/// is destroyed and tips are shown. The old object arrives as a parameter because Map is
	/// reassigned to the new map during the build.
	/// </summary>
	private IEnumerator DelayDestroy(GameObject Obj, int level)
	{
		bool isComingSoon = false;
		yield return new WaitForSeconds(0.4f);
		Obj.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		if (!GameSetting.instance.isClickChanllenger)
		{
			if (level <= totalMapPlay)
			{
				string text = LoadJsonData.instance.GetText("Level " + level, "1")["Type"].ToString();
				if (text.IndexOf("cheo") != -1)
				{
					isLat = (text.IndexOf("lat") != -1);
					isCheo = true;
					Map = UnityEngine.Object.Instantiate(MapCheo);
					scriptMap = Map.GetComponent<Map>();
					strHints = LoadJsonData.instance.GetText("Level " + level, "1")["Hint"].ToString().Replace(" ", string.Empty);
					scaleValue = float.Parse(LoadJsonData.instance.GetText("Level " + level, "1")["Scale"].ToString());
					SinhMap(LoadJsonData.instance.GetText("Level " + level, "1")["Map"].ToString().Replace(" ", string.Empty), 2);
					strPadding = LoadJsonData.instance.GetText("Level " + level, "1")["Padding"].ToString().Replace(" ", string.Empty);
				}
				else
				{
					isCheo = false;
					Map = UnityEngine.Object.Instantiate(MapThang);
					scriptMap = Map.GetComponent<Map>();
					strHints = LoadJsonData.instance.GetText("Level " + level, "1")["Hint"].ToString().Replace(" ", string.Empty);
					scaleValue = float.Parse(LoadJsonData.instance.GetText("Level " + level, "1")["Scale"].ToString());
					SinhMap(LoadJsonData.instance.GetText("Level " + level, "1")["Map"].ToString().Replace(" ", string.Empty), 1);
					strPadding = LoadJsonData.instance.GetText("Level " + level, "1")["Padding"].ToString().Replace(" ", string.Empty);
				}
			}
			else
			{
				isComingSoon = true;
			}
		}
		else if (list_AttackChallenger.Count >= level)
		{
			Map = UnityEngine.Object.Instantiate(list_AttackChallenger[level - 1].Level, list_AttackChallenger[level - 1].Level.transform.position, Quaternion.identity);
		}
		else
		{
			isComingSoon = true;
		}
		if (!isComingSoon)
		{
			CanvasMap = Map.GetComponent<Canvas>();
			TweenScale TwS = Map.GetComponent<TweenScale>();
			TwS.to = Vector3.one * 0.01f;
			TwS.from = Vector3.zero * 0.006f;
			TwS.duration = 0.5f;
			TweenRotation TwR = Map.GetComponent<TweenRotation>();
			TwR.to.z = 0f;
			TwR.from.z = 180f;
			TwR.duration = 0.5f;
			Map.SetActive(true);
			if (level <= totalMapPlay && !GameSetting.instance.isClickChanllenger)
			{
				StartCoroutine(ReActiveGrid());
			}
			mLevel.text = "LEVEL " + level;
			flag_makeLevel = false;
			UIInGameController.instance.ButtonHint.SetActive(true);
			// The old map is destroyed only after the new map's 0.5-second tween has long
			// finished; DestroyImmediate removes it within this frame.
			yield return new WaitForSeconds(1.5f);
			UnityEngine.Object.DestroyImmediate(Obj);
			Tips(level);
		}
		else
		{
			TwAComingSoon.PlayForward();
			TwAComingSoon.ResetToBeginning();
			mLevel.text = "LEVEL " + level;
			UIInGameController.instance.ButtonHint.SetActive(false);
		}
		// For a built level this runs after the 1.5-second wait, so slide targets and GcTrll
		// listeners are set up only then.
		if (level <= totalMapPlay && scriptMap != null)
		{
			scriptMap.GcTrll._AddListener();
			AddSlideTo();
		}
	}

	/// <summary>
	/// Shows at most one tip for the level, and each kind at most 3 times across sessions, because
	/// the count is saved in PlayerPrefs as well as in the current_numTips fields. With
	/// GameSetting.instance.isClickTaptoPlay set, the level ranges are 28-30, 72-74, 93-95 and
	/// 112-114; otherwise they are 1-3, 4-6, 7-9 and 18-20. For example, level 5 with a mix count
	/// of 1 shows the mix tip and stores 2.
	/// </summary>
	private void Tips(int level)
	{
		if (GameSetting.instance.isClickTaptoPlay)
		{
			if (current_numTipsAgain < 3 && level >= 28 && level <= 30)
			{
				TipsTrsf.position = new Vector3(-0.29f, -19.3f, 0f);
				TwATips.PlayForward();
				TipsText.text = "Let's go through it 2 times";
				TipsSprite.spriteName = Again_Spr;
				PlayerPrefs.SetInt("numTipsAgain", PlayerPrefs.GetInt("numTipsAgain") + 1);
				current_numTipsAgain++;
			}
			else if (current_numTipsMix < 3 && level >= 72 && level <= 74)
			{
				TipsTrsf.position = new Vector3(-0.34f, -19.3f, 0f);
				TwATips.PlayForward();
				TipsText.text = "Mix 2 colors to create new color";
				TipsSprite.spriteName = Mix_Spr;
				PlayerPrefs.SetInt("numTipsMix", PlayerPrefs.GetInt("numTipsMix") + 1);
				current_numTipsMix++;
			}
			else if (current_numTipsSlide < 3 && level >= 93 && level <= 95)
			{
				TipsTrsf.position = new Vector3(-0.36f, -19.3f, 0f);
				TwATips.PlayForward();
				TipsText.text = "Slide in the direction of the arrow";
				TipsSprite.spriteName = Slide_Spr;
				PlayerPrefs.SetInt("numTipsSlide", PlayerPrefs.GetInt("numTipsSlide") + 1);
				current_numTipsSlide++;
			}
			else if (current_numTipsJump < 3 && level >= 112 && level <= 114)
			{
				TipsTrsf.position = new Vector3(-0.25f, -19.3f, 0f);
				TwATips.PlayForward();
				TipsText.text = "Move to another location";
				TipsSprite.spriteName = Jump_Spr;
				PlayerPrefs.SetInt("numTipsJump", PlayerPrefs.GetInt("numTipsJump") + 1);
				current_numTipsJump++;
			}
		}
		else if (current_numTipsAgain < 3 && level <= 3)
		{
			TipsTrsf.position = new Vector3(-0.29f, -19.3f, 0f);
			TwATips.PlayForward();
			TipsText.text = "Let's go through it 2 times";
			TipsSprite.spriteName = Again_Spr;
			PlayerPrefs.SetInt("numTipsAgain", PlayerPrefs.GetInt("numTipsAgain") + 1);
			current_numTipsAgain++;
		}
		else if (current_numTipsMix < 3 && level >= 4 && level <= 6)
		{
			TipsTrsf.position = new Vector3(-0.34f, -19.3f, 0f);
			TwATips.PlayForward();
			TipsText.text = "Mix 2 colors to create new color";
			TipsSprite.spriteName = Mix_Spr;
			PlayerPrefs.SetInt("numTipsMix", PlayerPrefs.GetInt("numTipsMix") + 1);
			current_numTipsMix++;
		}
		else if (current_numTipsSlide < 3 && level >= 7 && level <= 9)
		{
			TipsTrsf.position = new Vector3(-0.36f, -19.3f, 0f);
			TwATips.PlayForward();
			TipsText.text = "Slide in the direction of the arrow";
			TipsSprite.spriteName = Slide_Spr;
			PlayerPrefs.SetInt("numTipsSlide", PlayerPrefs.GetInt("numTipsSlide") + 1);
			current_numTipsSlide++;
		}
		else if (current_numTipsJump < 3 && level >= 18 && level <= 20)
		{
			TipsTrsf.position = new Vector3(-0.25f, -19.3f, 0f);
			TwATips.PlayForward();
			TipsText.text = "Move to another location";
			TipsSprite.spriteName = Jump_Spr;
			PlayerPrefs.SetInt("numTipsJump", PlayerPrefs.GetInt("numTipsJump") + 1);
			current_numTipsJump++;
		}
	}

	/// <summary>
	/// Clears the per-map state before a rebuild so ObjsDot cell numbers, hints and slide targets
	/// start from zero again; jump slots 1 to 3 are emptied as well.
	/// </summary>
	public void ResetInformationMakeMapJson()
	{
		scriptMap = null;
		ObjsDot.Clear();
		ObjsHint.Clear();
		ObjsColor.Clear();
		ScriptsSlideDot.Clear();
		isLat = false;
		isCheo = false;
		_Jump1 = (_Jump2 = (_Jump3 = null));
	}

	/// <summary>
	/// Resets the active track to level 1, records the reset under "resetChallenge" or "resetPlay",
	/// reverses the coming-soon panel and rebuilds level 1 through MakeLevel1.
	/// </summary>
	public void _click_Reset()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		TwAComingSoon.PlayReverse();
		if (GameSetting.instance.isClickChanllenger)
		{
			PlayerPrefs.SetInt("resetChallenge", 1);
			currentLevelChallenger = (highLevelChallenger = 1);
			PlayerPrefs.SetInt("LevelChallenger", 1);
			StartCoroutine(MakeLevel1());
		}
		else
		{
			PlayerPrefs.SetInt("resetPlay", 1);
			currentLevel = (highLevel = 1);
			PlayerPrefs.SetInt("Level", 1);
			StartCoroutine(MakeLevel1());
		}
	}

	/// <summary>
	/// Builds level 1 one second after the reset is recorded.
	/// </summary>
	private IEnumerator MakeLevel1()
	{
		yield return new WaitForSeconds(1f);
		Make_Level(1);
	}
}
