/*
 * Runs one timed multiple-choice round. Each question plays a word's recording and offers four
 * options; picking one scores it, records the answer and builds the next question. Start resets
 * this test's counters and asks pubvar.GenItems for the first item, whose indices land in
 * pubvar.myoptions. X3test turns those indices into option text and a pick record. OnGUI draws the
 * page and sends clicks and number keys to modifyoxs, which loops back through GenItems until it
 * returns false, while Update ends the round when the timer runs out. Nearly all state lives in
 * static pubvar fields that t4SceneCode also uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class t3SceneCode : MonoBehaviour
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
	/// This instance is used only to call pubvar's instance methods; question data is read and
	/// written through pubvar's static members.
	/// </summary>
	pubvar xxx = new pubvar ();
	HHFtimer myTimer = new HHFtimer ();
	/// <summary>
	/// Index of this test: it selects this test's column in pubvar.oxs and its entry in
	/// pubvar.timeLimit, and tells GenItems and EndofTestX which test is running.
	/// </summary>
	int testnum = 3;
	/// <summary>
	/// Offset of this test's first slot in the pubvar.mypick arrays, where slot = pubvar.xitem +
	/// xitembase. Field initializers run when the component is created, so mypicknum is read only
	/// once; for example, 5 gives 2 * 4 = 8.
	/// </summary>
	int xitembase = 2 * (pubvar.mypicknum - 1);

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

		// Clear the item counter, the three oxs counters for this test and the end flag before the
		// first GenItems call, so no earlier score carries over.
		pubvar.xitem = 0;
		pubvar.oxs [0, testnum] = 0;
		pubvar.oxs [1, testnum] = 0;
		pubvar.oxs [2, testnum] = 0;
		pubvar.xEnd = false;

		// X3test is only reached when GenItems returns true; otherwise no question is built here.
		if (xxx.GenItems (false, testnum)) {
			X3test ();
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
		// The xEnd guard lets EndofTestX run at most once from here; modifyoxs sets the same flag
		// when items run out, which also stops this check.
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
		// Every later GUI call is scaled by pubvar.scale around pubvar.pivotPoint, so the
		// rectangles below use a fixed base layout shifted right by pubvar.deltaW.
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
		GUI.Label (new Rect (pubvar.deltaW + 350, 105, 550, 40), pubvar.testTitles[3], guiStyle);

		guiStyle.fontSize = 32;
		Event e = Event.current;

		//Aplay word 
		if (GUI.Button (new Rect (pubvar.deltaW + 100, 202, 300, 80), btnTexture) || 
			(e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)) {
			// OnGUI runs several times per frame, but the KeyDown test is only true in the key
			// event's own pass, so F10 replays the word once per press.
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
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect (pubvar.deltaW + 35, 300, 65, 40), "1.", guiStyle);
		// The xEnd check keeps a click or digit key from being counted after the round is over.
		if (GUI.Button (new Rect (pubvar.deltaW + 65, 300, pubvar.baseW - 170, 40), pubvar.xoopt1, testGUIskin.customStyles [1]) || 
			(e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1)) ) {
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

		// GUIStyle is a reference type, so this points at the skin's own button style, and the
		// size and alignment set next change that style itself.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		xy2 = xxx.CngBtnTxt (testnum);
		// Before the round ends, the first press raises the yes/no dialog flag; JmpNxtTstScn is
		// called either way.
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

	void X3test ()
	{
		pubvar.xtarget = pubvar.mydic.engword [pubvar.myoptions [0]];
		pubvar.xoopt1 = pubvar.mydic.chnword [pubvar.myoptions [1]];
		pubvar.xoopt2 = pubvar.mydic.chnword [pubvar.myoptions [2]];
		pubvar.xoopt3 = pubvar.mydic.chnword [pubvar.myoptions [3]];
		pubvar.xoopt4 = pubvar.mydic.chnword [pubvar.myoptions [4]];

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
		StopAllCoroutines ();//stop previous proc
		foreach (AudioSource a in GetComponents<AudioSource> ()) Destroy (a);	// 停掉未播完的聲音
		
		// An answer is right when the chosen option's index equals the target's. For example,
		// myoptions {7, 3, 7, 9, 12} with x1 = 2 is right: oxs row 0 counts right answers and row
		// 1 wrong ones.
		if (pubvar.myoptions [0] == pubvar.myoptions [x1]) {
			pubvar.oxs [0, tt]++;
			pubvar.mypick.rightwrong [xi] = true;
		} else {
			pubvar.oxs [1, tt]++;
			pubvar.mypick.rightwrong [xi] = false;
		}
		// The stored answer is the option number, "1" to "4", not the option's text.
		pubvar.mypick.youranswer [xi] = x1.ToString ();

		if (xxx.GenItems (false, testnum)) {
			X3test ();
		} else {
			pubvar.xEnd = true;
			xxx.EndofTestX (tt);
		}
	}

	IEnumerator PlaySingleSound (int whx)
	{
		AudioSource yaudio = GetComponent<AudioSource> ();
		// Each call adds its own AudioSource, so repeated plays can overlap; each source is
		// destroyed after its clip's length.
		yaudio = gameObject.AddComponent<AudioSource> ();

		string xy = pubvar.mydic.fn [pubvar.myoptions [whx]];
		yaudio.clip = Resources.Load ("voices/" + xy) as AudioClip;
		yaudio.Play ();
		yield return new WaitForSeconds (yaudio.clip.length);
		Destroy (yaudio);
	}
}
