/*
 * Runs a four-choice vocabulary test: the prompt is the engword for myoptions[0], and the choices
 * are chnword entries for myoptions[1] through myoptions[4]. Start zeroes this test's counters and
 * asks GenItems for the first item, which X2test copies into pubvar and into mypick at an offset
 * of xitembase. OnGUI draws the prompt and the choices, and a click or a digit key sends the
 * chosen number to modifyoxs. modifyoxs scores by comparing word indices, then loads the next item
 * or ends the test. Update ends the test on timeout, and the static pubvar.xEnd then blocks
 * further scoring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class t2SceneCode : MonoBehaviour {
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t2Icon;
	public Texture2D btn2Texture; 

  	public GUISkin testGUIskin;   
	pubvar xxx = new pubvar();
	HHFtimer myTimer = new HHFtimer();

 	/// <summary>
 	/// Index 2 picks this test's column of oxs and its timeLimit entry, and it is the argument to
 	/// GenItems, EndofTestX and the other pubvar helpers.
 	/// </summary>
 	int testnum = 2;
	/// <summary>
	/// This offset places this test's items in the mypick arrays and is computed once from
	/// mypicknum. For example, a mypicknum of 11 gives 10, so item 0 writes slot 10 and item 3
	/// writes slot 13.
	/// </summary>
	int xitembase = 1*(pubvar.mypicknum-1);
	string xy1,xy2;
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	GUIStyle guiStyle3 = new GUIStyle();

	public string stringOfKeyin;
	public Texture2D btnTexture;
	void Start () {				
		
		pubvar.myScreenW = Screen.width;
		xxx.AdjScale ();		

		if(pubvar.xmode==2) pubvar.PreventRemoteControl();

		// These are zeroed because static pubvar fields would otherwise carry counts from earlier
		// runs of the scene.
		pubvar.xitem = 0;
		pubvar.oxs[0,testnum]=0;
		pubvar.oxs[1,testnum]=0;
		pubvar.oxs[2,testnum]=0;


		pubvar.xEnd = false;
		// Only a true result fills the prompt and the choice fields.
		if(xxx.GenItems(false,testnum))
			X2test ();		

		pubvar.timeRemaining = pubvar.timeLimit[testnum];				
		pubvar.MyMsgBox = true;
	}	// end of Start
 

	    /// <summary>
	    /// Application.CancelQuit cancels the quit request that raised this callback.
	    /// </summary>
	    void OnApplicationQuit() {
        Application.CancelQuit();
    }

	// Update is called once per frame
	void Update () {

		// The xEnd guard makes the timeout end the test once, and not at all when modifyoxs
		// already ended it.
		if(!pubvar.xEnd && myTimer.TestXOver())
		{
			pubvar.xEnd = true;
			xxx.EndofTestX (testnum);			
		}

	}	// end of Update
	

	void Awake() {
		
	}	// end of Awake

	void OnGUI () {		
		
		// The matrix must be set before any drawing, so every rectangle below is scaled around
		// pivotPoint, with deltaW added to each x position.
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);	
		GUI.skin = testGUIskin;		
		GUI.DrawTexture(new Rect(pubvar.deltaW,0, pubvar.baseW, pubvar.baseH), p2Texture);    
		GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon); 

		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 24;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect(pubvar.deltaW+250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57],guiStyle);

		GUI.DrawTexture(new Rect(pubvar.deltaW+300, 105, 40, 40), t2Icon);
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;			
		GUI.Label (new Rect(pubvar.deltaW+350, 105, 550, 40), pubvar.testTitles[2],guiStyle);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.wordWrap = true;
		guiStyle.fontSize = 32;

		Event  d = Event.current;				
		// The sound button or an F10 key-down plays the prompt word's clip through
		// PlaySingleSound(0).
		if(GUI.Button (new Rect(pubvar.deltaW+616, 625, 200, 50), btnTexture)||((d.type == EventType.KeyDown)&&(d.keyCode==KeyCode.F10)))
		{			
			StartCoroutine(PlaySingleSound(0));
		}	// end of GUI.Button			
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label (new Rect(pubvar.deltaW+40, 160, pubvar.baseW-200, 36), "Question:",guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.fontSize = 32;
		GUI.Label (new Rect(pubvar.deltaW+40, 202, pubvar.baseW-200, 100), pubvar.xtarget,guiStyle);

		// The button beside the prompt passes 0 to ResetAllmyWin, and those beside the choices
		// pass 1 to 4 in the order the choices are shown.
		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-100, 200, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
					xxx.ResetAllmyWin (0);

		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-100, 300, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
					xxx.ResetAllmyWin (1);
		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-100, 345, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
					xxx.ResetAllmyWin (2);
		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-100, 390, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
					xxx.ResetAllmyWin (3);
		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-100, 435, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
					xxx.ResetAllmyWin (4);
		guiStyle3 = GUI.skin.button;
		guiStyle3.fontSize = 36;			
		guiStyle3.alignment = TextAnchor.MiddleLeft;		
		guiStyle.wordWrap = false;
		GUI.Label(new Rect(pubvar.deltaW+35,300, 65, 40), "1.",guiStyle);
		// A choice is picked by its button or by a key-down of the matching top-row or keypad
		// digit; for example, Keypad3 sends x1 = 3 with xoopt3. The inner xEnd check stops late
		// picks from being scored.
		if((GUI.Button(new Rect(pubvar.deltaW+65,300, pubvar.baseW-170, 40), pubvar.xoopt1, testGUIskin.customStyles[1]))||((d.type == EventType.KeyDown)&&((d.keyCode==KeyCode.Alpha1)||(d.keyCode==KeyCode.Keypad1))))
			{	if(!pubvar.xEnd) modifyoxs (testnum,1,pubvar.xoopt1);			}
		GUI.Label(new Rect(pubvar.deltaW+35,345, 65, 40), "2.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,345, pubvar.baseW-170, 40), pubvar.xoopt2, testGUIskin.customStyles[1])||((d.type == EventType.KeyDown)&&((d.keyCode==KeyCode.Alpha2)||(d.keyCode==KeyCode.Keypad2))))
			{	if(!pubvar.xEnd) modifyoxs (testnum,2,pubvar.xoopt2);			}
		GUI.Label(new Rect(pubvar.deltaW+35,390, 65, 40), "3.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,390, pubvar.baseW-170, 40), pubvar.xoopt3, testGUIskin.customStyles[1])||((d.type == EventType.KeyDown)&&((d.keyCode==KeyCode.Alpha3)||(d.keyCode==KeyCode.Keypad3))))
			{	if(!pubvar.xEnd) modifyoxs (testnum,3,pubvar.xoopt3);			}
		GUI.Label(new Rect(pubvar.deltaW+35,435, 65, 40), "4.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,435, pubvar.baseW-170, 40), pubvar.xoopt4, testGUIskin.customStyles[1])||((d.type == EventType.KeyDown)&&((d.keyCode==KeyCode.Alpha4)||(d.keyCode==KeyCode.Keypad4))))
			{	if(!pubvar.xEnd) modifyoxs (testnum,4,pubvar.xoopt4);			}


		// The timer label shares guiStyle, whose wordWrap was just turned off for the number
		// labels.
		GUI.Label (new Rect(pubvar.deltaW+730, 160, 250, 32), pubvar.StrTable[1]+myTimer.timeStr(pubvar.timeRemaining),guiStyle);


		// GUI shows right or wrong message
		xxx.showRightWrong (600,500,testnum,guiStyle);
		xy2 = xxx.CngBtnTxt (testnum);
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		if(GUI.Button (new Rect(pubvar.deltaW+208, 625, 200, 50), xy2, guiStyle2))
		{
			// The first press before the end raises the yes/no dialog, and JmpNxtTstScn runs on
			// every press.
			if(!pubvar.xEnd && !pubvar.MyYNdiag){ pubvar.MyYNdiag = true;	}
			xxx.JmpNxtTstScn(testnum,guiStyle2);			
		}	// end of GUI.Button
		
		if(!pubvar.xEnd && pubvar.MyYNdiag)
		{	
			pubvar.myMsg = pubvar.StrTable[155];
			xxx.myDrawYNWin ();	
		}	
		// While MyYesBtn stays set, JmpNxtTstScn is called on each OnGUI pass.
		if(pubvar.MyYesBtn)
		{
			xxx.JmpNxtTstScn(testnum,guiStyle2);			
		}
		pubvar.LowTitle2 (guiStyle);
	}	// end of OnGUI  


	/// <summary>
	/// Fills the prompt and the four choice texts, then records the word indices, the choice texts
	/// and myoptions[5] as tx in mypick slot xitem + xitembase.
	/// </summary>
	void X2test()
	{			
		pubvar.xtarget = pubvar.mydic.engword[pubvar.myoptions[0]];

		pubvar.xoopt1 = pubvar.mydic.chnword[pubvar.myoptions[1]];
		pubvar.xoopt2 = pubvar.mydic.chnword[pubvar.myoptions[2]];
		pubvar.xoopt3 = pubvar.mydic.chnword[pubvar.myoptions[3]];
		pubvar.xoopt4 = pubvar.mydic.chnword[pubvar.myoptions[4]];
		
		// Adding xitembase keeps this test's records from overwriting slots written by earlier
		// tests.
		int fdx = pubvar.xitem + xitembase;
		pubvar.mypick.tx[fdx] = pubvar.myoptions[5];
		pubvar.mypick.pwid[fdx] = pubvar.myoptions[0];
		pubvar.mypick.myopt1num[fdx] = pubvar.myoptions[1];
		pubvar.mypick.myopt1[fdx] = pubvar.xoopt1;
		pubvar.mypick.myopt2num[fdx] = pubvar.myoptions[2];
		pubvar.mypick.myopt2[fdx] = pubvar.xoopt2;
		pubvar.mypick.myopt3num[fdx] = pubvar.myoptions[3];
		pubvar.mypick.myopt3[fdx] = pubvar.xoopt3;
		pubvar.mypick.myopt4num[fdx] = pubvar.myoptions[4];
		pubvar.mypick.myopt4[fdx] = pubvar.xoopt4;
	}	// end of X2test


	/// <summary>
	/// Scores choice x1, from 1 to 4, for test tt, and the shown text y1 is not read.
	/// </summary>
	void modifyoxs(int tt, int x1,string y1)
	{	
		int fdx = pubvar.xitem + xitembase;
		// Coroutines are stopped before the sources are destroyed, so no PlaySingleSound resumes
		// to act on a source removed here.
		StopAllCoroutines();
		foreach(AudioSource a in GetComponents<AudioSource>()) Destroy(a);	// 停掉未播完的聲音
		// Correctness compares word indices, not text. With myoptions {42, 7, 42, 9, 13}, choosing
		// 2 matches 42 and increments oxs[0,tt], while choosing 3 gives 9 and increments
		// oxs[1,tt].
		if(pubvar.myoptions[0]== pubvar.myoptions[x1])
		{	pubvar.oxs[0,tt]++; 	pubvar.mypick.rightwrong[fdx] = true;		}
		else {	pubvar.oxs[1,tt]++;	pubvar.mypick.rightwrong[fdx] = false;		}
        // The stored answer is the choice number as text, such as "2", not the chnword shown.
        pubvar.mypick.youranswer[fdx] = x1.ToString();

		// A false result means no further item, so xEnd is set and the test ends immediately.
		if(xxx.GenItems(false,testnum))
			X2test ();
		else
		{	
			pubvar.xEnd = true;
			xxx.EndofTestX (tt);
		}
	}	// end of modifyoxs
	
	/// <summary>
	/// Adds a new AudioSource for each call, plays the clip loaded from voices/ plus the fn entry
	/// of myoptions[whx], and destroys that source after the clip's length has passed.
	/// </summary>
	IEnumerator PlaySingleSound(int whx)
    {	
		
        AudioSource yaudio = GetComponent<AudioSource>();
        yaudio = gameObject.AddComponent<AudioSource>();
		
        string soundFile = pubvar.mydic.fn[pubvar.myoptions[whx]];
        yaudio.clip = (AudioClip)Resources.Load("voices/" + soundFile);
        yaudio.Play();
        yield return new WaitForSeconds(yaudio.clip.length);
        Destroy(yaudio);
    }	// end of PlaySingleSound

}	// end of t2SceneCode
