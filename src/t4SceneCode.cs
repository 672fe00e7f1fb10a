/*
 * Runs a timed spelling round: the target word's recording plays, and the four options are the
 * real spelling plus misspellings built from it. Control follows the same path as t3SceneCode.
 * Start resets the counters and gets the first item from pubvar.GenItems, X4test builds the
 * options and the pick record, OnGUI sends clicks and number keys to modifyoxs, and Update ends
 * the round on timeout. genfakewords fills fakestr by swapping one letter at a time through
 * faketable, then copies three variants into selectedfakestr. For a target with spaces, only the
 * longest word is altered, using rntstr and whichrnt set by getLongestWord.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class t4SceneCode : MonoBehaviour
{
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t3Icon;
	public Texture2D btnTexture;
	public Texture2D btn2Texture;

	public GUISkin testGUIskin;
	public string stringOfKeyin;

	private string xy1;
	private string xy2;

	/// <summary>
	/// True when the current target contains a space; each fake is then rebuilt into the full
	/// phrase by addPrePost.
	/// </summary>
	public bool xxflag = false;
	/// <summary>
	/// Pieces of a multi-word target, set by getLongestWord; genfakewords appends a space to every
	/// piece but the last, and addPrePost joins them back.
	/// </summary>
	public string[] rntstr;
	/// <summary>
	/// Index in rntstr of the piece the fakes replace; getLongestWord sets it to -1 before
	/// scanning.
	/// </summary>
	public int whichrnt;
	/// <summary>
	/// The row is the letter's offset from 'a', so row 0 is a and row 25 is z. Column 0 repeats the
	/// letter and columns 1 to 3 are its swaps; for example, d becomes "t", "de" or "q".
	/// </summary>
	public string[,] faketable = new string[,] {
		{ "a", "e", "i", "o" },	//a
		{ "b", "d", "p", "g" },
		{ "c", "k", "ch", "ci" },
		{ "d", "t", "de", "q" },
		{ "e", "a", "i", "ea" },

		{ "f", "v", "e", "h" },
		{ "g", "k", "i", "p" },
		{ "h", "f", "p", "n" },
		{ "i", "a", "e", "l" },
		{ "j", "l", "i", "g" },	//j

		{ "k", "c", "ch", "e" },
		{ "l", "r", "ll", "rl" },
		{ "m", "n", "mn", "nm" },
		{ "n", "m", "mn", "nm" },
		{ "o", "u", "d", "oa" },

		{ "p", "b", "ph", "pr" },
		{ "q", "d", "p", "k" },
		{ "r", "l", "er", "e" },
		{ "s", "z", "es", "se" },
		{ "t", "d", "b", "te" },

		{ "u", "ue", "ur", "ir" },
		{ "v", "f", "vr", "ve" },
		{ "w", "u", "wr", "wh" },
		{ "x", "s", "eks", "aks" },
		{ "y", "i", "j", "ry" },
		{ "z", "s", "zr", "zl" }	//z 
	};
	/// <summary>
	/// Holds up to nine candidates, three per letter, in slots 0 to 8; slot 9 only gets text from
	/// the last-resort branch of the selection loop.
	/// </summary>
	public string[] fakestr = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
											string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	/// <summary>
	/// The three fakes that X4test places, in order, on the options that are not the target.
	/// </summary>
	public string[] selectedfakestr = new string[] { string.Empty, string.Empty, string.Empty };

	pubvar xxx = new pubvar ();
	HHFtimer myTimer = new HHFtimer ();
	int testnum = 4;
	/// <summary>
	/// Offset into the pubvar.mypick arrays, 3 * (mypicknum - 1), read once when the component is
	/// created.
	/// </summary>
	int xitembase = 3 * (pubvar.mypicknum - 1);

	GUIStyle guiStyle = new GUIStyle ();
	GUIStyle guiStyle2 = new GUIStyle ();
	GUIStyle guiStyle3 = new GUIStyle ();

	// Use this for initialization

	void Start ()
	{
		pubvar.myScreenW = Screen.width;
		xxx.AdjScale ();

		if (pubvar.xmode == 2) {
			pubvar.PreventRemoteControl ();
		}

		// Reset this test's counters and the end flag before the first item, as in t3SceneCode.
		pubvar.xitem = 0;
		pubvar.oxs [0, testnum] = 0;
		pubvar.oxs [1, testnum] = 0;
		pubvar.oxs [2, testnum] = 0;
		pubvar.xEnd = false;

		if (xxx.GenItems (false, testnum)) {
			X4test ();
		}
		
		pubvar.timeRemaining = pubvar.timeLimit [testnum];
		pubvar.MyMsgBox = true;
	}
	void OnApplicationQuit ()
	{
		// Asks Unity to cancel each quit request made while this component is active.
		Application.CancelQuit ();
	}

	void Update ()
	{
		if (!pubvar.xEnd) {
			if (myTimer.TestXOver ()) {
				pubvar.xEnd = true;

				xxx.EndofTestX (testnum);
			}
		}
	}

	void  Awake ()
	{
		
	}

	void OnGUI ()
	{
		GUI.skin = testGUIskin;
		GUIUtility.ScaleAroundPivot (pubvar.scale, pubvar.pivotPoint);

		GUI.DrawTexture (new Rect (pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture (new Rect (pubvar.deltaW + 910, 70, 60, 60), specIcon);

		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 24;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect (pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable [57], guiStyle);

		GUI.DrawTexture (new Rect (pubvar.deltaW + 300, 105, 40, 40), t3Icon);
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (pubvar.deltaW + 350, 105, 550, 40), pubvar.testTitles[4], guiStyle);

		guiStyle.fontSize = 32;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		Event e = Event.current;

		//Aplay word 
		if (GUI.Button (new Rect (pubvar.deltaW + 100, 202, 300, 80), btnTexture)  || 
			(e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)) {
			StartCoroutine (PlaySingleSound (0));
		}


		//# of questions
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label (new Rect (pubvar.deltaW + 40, 160, pubvar.baseW - 200, 36), "Question:", guiStyle);

		guiStyle.normal.textColor = pubvar.mycolor6;
		if (GUI.Button (new Rect (pubvar.deltaW + pubvar.baseW - 100, 300, 60, 40), btn2Texture, testGUIskin.customStyles [1])) {
			xxx.ResetAllmyWin (1);
		}
		if (GUI.Button (new Rect (pubvar.deltaW + pubvar.baseW - 100, 345, 60, 40), btn2Texture, testGUIskin.customStyles [1])) {
			xxx.ResetAllmyWin (2);
		}
		if (GUI.Button (new Rect (pubvar.deltaW + pubvar.baseW - 100, 390, 60, 40), btn2Texture, testGUIskin.customStyles [1])) {
			xxx.ResetAllmyWin (3);
		}
		if (GUI.Button (new Rect (pubvar.deltaW + pubvar.baseW - 100, 435, 60, 40), btn2Texture, testGUIskin.customStyles [1])) {
			xxx.ResetAllmyWin (4);
		}

		//display 4 options
		guiStyle.fontSize = 36;
		GUI.Label (new Rect (pubvar.deltaW + 35, 300, 65, 40), "1.", guiStyle);
		if (GUI.Button (new Rect (pubvar.deltaW + 65, 300, pubvar.baseW - 170, 40), pubvar.xoopt1, testGUIskin.customStyles [1]) || 
			(e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1))) {
			if (!pubvar.xEnd) {
				modifyoxs (testnum, 1, pubvar.xoopt1);
			}
		}
		GUI.Label (new Rect (pubvar.deltaW + 35, 345, 65, 40), "2.", guiStyle);
		if (GUI.Button (new Rect (pubvar.deltaW + 65, 345, pubvar.baseW - 170, 40), pubvar.xoopt2, testGUIskin.customStyles [1]) || 
			(e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha2 || e.keyCode == KeyCode.Keypad2))) {
			if (!pubvar.xEnd) {
				modifyoxs (testnum, 2, pubvar.xoopt2);
			}
		}
		GUI.Label (new Rect (pubvar.deltaW + 35, 390, 65, 40), "3.", guiStyle);
		if (GUI.Button (new Rect (pubvar.deltaW + 65, 390, pubvar.baseW - 170, 40), pubvar.xoopt3, testGUIskin.customStyles [1]) || 
			(e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha3 || e.keyCode == KeyCode.Keypad3))) {
			if (!pubvar.xEnd) {
				modifyoxs (testnum, 3, pubvar.xoopt3);
			}
		}
		GUI.Label (new Rect (pubvar.deltaW + 35, 435, 65, 40), "4.", guiStyle);
		if (GUI.Button (new Rect (pubvar.deltaW + 65, 435, pubvar.baseW - 170, 40), pubvar.xoopt4, testGUIskin.customStyles [1]) || 
			(e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha4 || e.keyCode == KeyCode.Keypad4))) {
			if (!pubvar.xEnd) {
				modifyoxs (testnum, 4, pubvar.xoopt4);
			}
		}



		//time remaining
		guiStyle.fontSize = 32;
		GUI.Label (new Rect (pubvar.deltaW + 730, 160, 250, 32), pubvar.StrTable[1] + myTimer.timeStr (pubvar.timeRemaining), guiStyle);


		xxx.showRightWrong (600, 500, testnum, guiStyle);

		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		xy2 = xxx.CngBtnTxt (testnum);
		if (GUI.Button (new Rect (pubvar.deltaW + 208, 625, 200, 50), xy2, guiStyle2)) {
			if (!pubvar.xEnd && !pubvar.MyYNdiag) {
				pubvar.MyYNdiag = true;
			}
			xxx.JmpNxtTstScn (testnum, guiStyle2);
		}

		if (!pubvar.xEnd && pubvar.MyYNdiag) {
			pubvar.myMsg = pubvar.StrTable [155];
			xxx.myDrawYNWin ();
		}
		if (pubvar.MyYesBtn) {
			xxx.JmpNxtTstScn (testnum, guiStyle2);
		}

		pubvar.LowTitle2 (guiStyle);
	}

	void X4test ()
	{
		// Counts the fakes used so far; it also gives the next selectedfakestr index.
		int sno = 0;	//selected fakestr#

		pubvar.xoopt1 = string.Empty;
		pubvar.xoopt2 = string.Empty;
		pubvar.xoopt3 = string.Empty;
		pubvar.xoopt4 = string.Empty;

		pubvar.xtarget = pubvar.mydic.engword [pubvar.myoptions [0]];

		//generate a set of fake words
		genfakewords (pubvar.xtarget);

		// An option equal to myoptions[0] shows the real spelling, and every other option takes
		// the next fake. With exactly one match, sno ends at 3.
		if (pubvar.myoptions [1] == pubvar.myoptions [0]) {
			pubvar.xoopt1 = pubvar.xtarget;
		} else {
			pubvar.xoopt1 = selectedfakestr [sno++];
		}

		if (pubvar.myoptions [2] == pubvar.myoptions [0]) {
			pubvar.xoopt2 = pubvar.xtarget;
		} else {
			pubvar.xoopt2 = selectedfakestr [sno++];
		}

		if (pubvar.myoptions [3] == pubvar.myoptions [0]) {
			pubvar.xoopt3 = pubvar.xtarget;
		} else {
			pubvar.xoopt3 = selectedfakestr [sno++];
		}

		if (pubvar.myoptions [4] == pubvar.myoptions [0]) {
			pubvar.xoopt4 = pubvar.xtarget;
		} else {
			pubvar.xoopt4 = selectedfakestr [sno++];
		}

		// The pick record keeps the dictionary index of each option beside the text actually
		// shown, which for non-target options is a generated fake.
		int xi = pubvar.xitem + xitembase;
		pubvar.mypick.tx [xi] = pubvar.myoptions [5];
		pubvar.mypick.pwid [xi] = pubvar.myoptions [0];

		pubvar.mypick.myopt1num [xi] = pubvar.myoptions [1];
		pubvar.mypick.myopt1 [xi] = pubvar.xoopt1;
		pubvar.mypick.myopt2num [xi] = pubvar.myoptions [2];
		pubvar.mypick.myopt2 [xi] = pubvar.xoopt2;
		pubvar.mypick.myopt3num [xi] = pubvar.myoptions [3];
		pubvar.mypick.myopt3 [xi] = pubvar.xoopt3;
		pubvar.mypick.myopt4num [xi] = pubvar.myoptions [4];
		pubvar.mypick.myopt4 [xi] = pubvar.xoopt4;

		xxx.myCloseWin ();
		StartCoroutine (PlaySingleSound (0));
	}

	void modifyoxs (int tt, int x1, string y1)
	{
		int xi = pubvar.xitem + xitembase;
		// Stopping coroutines first keeps a pending PlaySingleSound from acting on a source that
		// is destroyed here anyway.
		StopAllCoroutines ();//stop previous proc
		foreach (AudioSource a in GetComponents<AudioSource> ()) Destroy (a);	// 停掉未播完的聲音
		
		// Scoring compares dictionary indices, not the displayed strings.
		if (pubvar.myoptions [0] == pubvar.myoptions [x1]) {
			pubvar.oxs [0, tt]++;
			pubvar.mypick.rightwrong [xi] = true;
		} else {
			pubvar.oxs [1, tt]++;
			pubvar.mypick.rightwrong [xi] = false;
		}
		pubvar.mypick.youranswer [xi] = x1.ToString ();

		if (xxx.GenItems (false, testnum)) {
			X4test ();
		} else {
			pubvar.xEnd = true;
			xxx.EndofTestX (tt);
		}
	}

	IEnumerator PlaySingleSound (int whx)
	{
		AudioSource yaudio = GetComponent<AudioSource> ();
		yaudio = gameObject.AddComponent<AudioSource> ();

		string xy = pubvar.mydic.fn [pubvar.myoptions [whx]];
		yaudio.clip = Resources.Load ("voices/" + xy) as AudioClip;

		yaudio.Play ();
		yield return new WaitForSeconds (yaudio.clip.length);
		Destroy (yaudio);
	}

	//fakestr
	void genfakewords (string org)
	{
		string str1 = string.Empty;
		int mycol = 0;
		int cnt1;
		int cnt3 = 0;
		// Clear every slot so that candidates from the previous question cannot be picked.
		for (int ix = 0; ix <= 9; ix++) {
			fakestr [ix] = string.Empty;
		}
		xxflag = false;
		// For a phrase, only the longest piece is varied; xxflag tells the rest of this method to
		// rebuild full phrases.
		if (org.Contains (" ")) {
			str1 = getLongestWord (org);
			xxflag = true;
		} else {
			str1 = org;
		}
		int mylen = str1.Length;
		cnt3 = 0;
		// Each letter yields three variants with only that letter replaced. For "cat", c gives
		// "kat", "chat", "ciat", then a gives "cet", "cit", "cot", then t gives "cad", "cab",
		// "cate".
		for (int ix = 0; ix < mylen; ix++) {
			mycol = str1 [ix];
			// Characters outside a to z and A to Z add no candidates, so short words or words with
			// other characters leave later slots empty.
			if (mycol <= 122 && mycol >= 97) {	//lower case
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 97, 1] 
						+ str1.Substring (ix + 1, mylen - ix - 1);
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 97, 2] 
						+ str1.Substring (ix + 1, mylen - ix - 1);
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 97, 3] 
						+ str1.Substring (ix + 1, mylen - ix - 1);
			}
			if (mycol <= 90 && mycol >= 65) {	//Upper case
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 65, 1].ToUpper() 
						+ str1.Substring (ix + 1, mylen - ix - 1);
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 65, 2].ToUpper() 
						+ str1.Substring (ix + 1, mylen - ix - 1);
				fakestr [cnt3++] = str1.Substring (0, ix) + faketable [mycol - 65, 3].ToUpper() 
						+ str1.Substring (ix + 1, mylen - ix - 1);
			}
			// After three letters cnt3 reaches 9 and scanning stops, so only the first three
			// letters are ever varied.
			if (cnt3 >= 9) {
				break;
			}
		}
		// The trailing spaces let addPrePost join pieces by plain concatenation.
		if (xxflag) {
			for(int sno=0;sno<rntstr.Length-1;sno++){	//except the last one
				rntstr[sno] = rntstr[sno] + " ";
			}
		}
		cnt3 = 0;
		// The integer Range excludes its upper bound, so the start slot is 1, 2 or 3. With "cat"
		// and a start of 2, the picks are "ciat", "cet" and "cit".
		cnt1 = UnityEngine.Random.Range (1, 4);
		for (int ix = cnt1; ix <= 9; ix++) {	//random
			// Each candidate is compared with the fakes already chosen. On a match, ix moves one
			// slot on and checking continues with the remaining chosen entries.
			for (int iy = 0; iy < cnt3; iy++) {
				string str2 = string.Empty;
				if (!xxflag) {
					str2 = fakestr [ix];
				} else {
					str2 = addPrePost (fakestr [ix]);
				}
				if (str2 == selectedfakestr[iy]) {
					if (ix < 9) {
						ix++;
					} else {
						// A clash at the last slot sets fakestr[9] to "computer", so that text
						// becomes the pick.
						fakestr [9] = "computer";
					}
				}
			}
			if (!xxflag) {
				selectedfakestr [cnt3] = fakestr [ix];
			} else {
				selectedfakestr [cnt3] = addPrePost (fakestr [ix]);
			}
			cnt3++;
			// Exactly three fakes are taken, matching the three non-target options X4test fills.
			if (cnt3 >= 3) {
				break;
			}
		}
	}

	public string getLongestWord (string inx)
	{
		string xy = string.Empty;
		whichrnt = -1;
		int mycnt = 0;
		// Splitting on single spaces turns a double space into an empty piece of length 0, which
		// is never chosen.
		rntstr = inx.Split (' ');
		for (int ix = 0; ix < rntstr.Length; ix++) {
			// The strict comparison keeps the first of equally long pieces; for example, "big red
			// box" returns "big" with whichrnt 0.
			if (rntstr [ix].Length > mycnt) {
				xy = rntstr [ix];
				mycnt = xy.Length;
				if (ix >= 0) {
					whichrnt = ix;
				}
			}
		}
		return xy;
	}
	string addPrePost (string inx)
	{
		string xy = string.Empty;
		for (int ix = 0; ix < rntstr.Length; ix++) {
			if (ix == whichrnt) {
				// The fake always gets a space after it, while other pieces use the spaces
				// genfakewords added. For "ice cream" and the fake "kream", the result is "ice
				// kream " with a trailing space.
				xy = xy + inx + " ";
			} else {
				xy += rntstr [ix];
			}
		}
		return xy;
	}
}
