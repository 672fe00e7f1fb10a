/*
 * Runs a typed-answer vocabulary test: each item shows the chnword entry for myoptions[0], and the
 * player must type the matching engword. Start zeroes this test's counters and asks GenItems for
 * the first item, which X1test copies into pubvar and mypick. OnGUI draws the screen and passes
 * each non-empty submission to modifyoxs, which scores it and requests the next item. State is
 * shared through static pubvar fields, and pubvar.xEnd, set by modifyoxs or by the timer check in
 * Update, stops further input and scoring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class t1SceneCode : MonoBehaviour {

	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t1Icon;
	public Texture2D btn2Texture; 

  	public GUISkin testGUIskin;   
	
	pubvar xxx = new pubvar();
	HHFtimer myTimer = new HHFtimer();

	/// <summary>
	/// This index picks the column of pubvar.oxs cleared in Start and the timeLimit entry, and it
	/// is the value passed to GenItems, EndofTestX and the other pubvar helpers.
	/// </summary>
	int testnum = 1;	
	string xy1,xy2,xy3;
	public string stringOfKeyin;
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	GUIStyle guiStyle4 = new GUIStyle();
	public Texture2D btnTexture;
    		
	void Start () { 			
		
		pubvar.myScreenW = Screen.width;
		xxx.AdjScale ();			

		if(pubvar.xmode==2)
			pubvar.PreventRemoteControl();

		// The item counter and this column of oxs are zeroed before the first GenItems call,
		// because static pubvar fields keep their values from earlier visits to the scene.
		pubvar.xitem = 0;
		pubvar.oxs[0,testnum]=0;
		pubvar.oxs[1,testnum]=0;
		pubvar.oxs[2,testnum]=0;


		pubvar.xEnd = false;
		// Only a true result loads an item; on false, xtarget and xoopt1 keep their previous
		// contents.
		if(xxx.GenItems(false,testnum))
			X1test ();
		pubvar.timeRemaining = pubvar.timeLimit[testnum];	
		pubvar.MyMsgBox = true;		

		guiStyle4.normal.background = pubvar.aa1; 
		guiStyle4.hover.background = pubvar.aa2; 
		guiStyle4.active.background = pubvar.aa3; 
	}	// end of Start

	/// <summary>
	/// Application.CancelQuit cancels the quit request that raised this callback, so the
	/// application keeps running.
	/// </summary>
	void OnApplicationQuit() {
        Application.CancelQuit();
    }

	// Update is called once per frame
	void Update () {

		// The xEnd guard makes the timeout call EndofTestX once, and not at all if modifyoxs
		// already ended the test.
		if(!pubvar.xEnd && myTimer.TestXOver())
		{
			pubvar.xEnd = true;
			xxx.EndofTestX (testnum);			
		}	

	}	//  end of Update

	void Awake() {
		
	}

	void OnGUI () {			
		
		// The scaling matrix must be set before any drawing, so every rectangle below is laid out
		// in base units and scaled around pivotPoint, with deltaW added to each x position.
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);	
		GUI.skin = testGUIskin;		
		GUI.DrawTexture(new Rect(pubvar.deltaW,0, pubvar.baseW, pubvar.baseH), p2Texture);    
		GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon); 

		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 24;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect(pubvar.deltaW+250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57],guiStyle);
		GUI.DrawTexture(new Rect(pubvar.deltaW+300, 105, 40, 40), t1Icon);
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;			
		GUI.Label (new Rect(pubvar.deltaW+350, 105, 550, 40), pubvar.testTitles[1],guiStyle);

		guiStyle.fontSize = 22;
		guiStyle.richText = true;		
		if(pubvar.xitem ==1) GUI.Label (new Rect(pubvar.deltaW+40, 450, 900, 100), pubvar.StrTable[158],guiStyle);

		Event  e = Event.current;	
		// The sound button or an F10 key-down replays the target word's clip, and each press
		// starts a separate PlaySingleSound.
		if(GUI.Button (new Rect(pubvar.deltaW+718, 625, 200, 50), btnTexture)||((e.type == EventType.KeyDown)&&(e.keyCode==KeyCode.F10)))
		{
			StartCoroutine(PlaySingleSound(0));			
		}	// end of GUI.Button		

		guiStyle.wordWrap = true;
		guiStyle.normal.textColor = pubvar.mycolor2;
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.fontSize = 32;
		GUI.Label (new Rect(pubvar.deltaW+40, 160, pubvar.baseW-200, 36), "Question:",guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.fontSize = 32;
		GUI.Label (new Rect(pubvar.deltaW+40, 202, pubvar.baseW-200, 200), pubvar.xtarget,guiStyle);
		guiStyle.wordWrap = false;

		guiStyle.alignment = TextAnchor.MiddleLeft;
		if(GUI.Button (new Rect(pubvar.deltaW+pubvar.baseW-105, 160, 60, 40), btn2Texture, testGUIskin.customStyles[1]))
			xxx.ResetAllmyWin (0);		

		guiStyle.fontSize = 32;
		guiStyle.normal.textColor = pubvar.mycolor6;
   			// Progress text compares typed length with answer length; for example, typing "app"
   			// for the answer "apple" gives StrTable[35] followed by "3/5)".
   			xy3 = pubvar.StrTable[35]+stringOfKeyin.Length+"/"+pubvar.xoopt1.Length+")";
		GUI.Label (new Rect(pubvar.deltaW+40, 330, pubvar.baseW, 32), xy3,guiStyle);
		GUI.Label (new Rect(pubvar.deltaW+730, 330, 100, 32), pubvar.StrTable[1]+myTimer.timeStr(pubvar.timeRemaining),guiStyle);

		// guiStyle4 refers to the skin's own textField style, so these settings change that style
		// object, and its background switches from aa1 to aa2 once anything is typed.
		guiStyle4 = GUI.skin.textField;
		guiStyle4.fontSize = 50;
		guiStyle4.alignment = TextAnchor.MiddleLeft;
		guiStyle4.hover.textColor = pubvar.mycolor6; 
		if(stringOfKeyin == string.Empty) guiStyle4.normal.background = pubvar.aa1; else guiStyle4.normal.background = pubvar.aa2;
		
		// The field is drawn only before the test ends, so typing stops once xEnd is set, and
		// holding Ctrl or Command during any event empties it.
		if(!pubvar.xEnd) 
			{
				stringOfKeyin = GUI.TextField (new Rect(pubvar.deltaW+30, 370, pubvar.baseW-60, 70), stringOfKeyin, guiStyle4);					
				if(Event.current.command ||Event.current.control)	stringOfKeyin = string.Empty;				
			}
		

		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		// Submission comes from the button or from an event whose keyCode is Return. The empty
		// check and the repeated xEnd test keep blank or late input from being scored, and the
		// field is cleared in either case.
		if(!pubvar.xEnd && (GUI.Button (new Rect(pubvar.deltaW+412, 625, 200, 50), pubvar.StrTable[36], guiStyle2) || e.keyCode == KeyCode.Return))
			{				
				if(stringOfKeyin!= string.Empty && !pubvar.xEnd)
				{
					modifyoxs(testnum,1,stringOfKeyin);	
				}
				stringOfKeyin = string.Empty;
			}	// end of GUI.Button
		
		// GUI shows right or wrong message
		xxx.showRightWrong (600,550,testnum,guiStyle);

		xy2 = xxx.CngBtnTxt (testnum);
		if(GUI.Button (new Rect(pubvar.deltaW+106, 625, 200, 50), xy2, guiStyle2))
		{	
			// The first press before the end raises the yes/no dialog through MyYNdiag, and
			// JmpNxtTstScn is called on every press.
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
	/// The prompt and the expected answer come from the same index, myoptions[0]. The item is
	/// logged into mypick at slot xitem, with testnum stored as its tx value.
	/// </summary>
	void X1test()
	{	
		pubvar.xtarget = pubvar.mydic.chnword[pubvar.myoptions[0]];
		pubvar.xoopt1 = pubvar.mydic.engword[pubvar.myoptions[0]];
		
		pubvar.mypick.tx[pubvar.xitem] = testnum;
		pubvar.mypick.pwid[pubvar.xitem] = pubvar.myoptions[0];
		pubvar.mypick.myopt1num[pubvar.xitem] = pubvar.myoptions[1];
		pubvar.mypick.myopt1[pubvar.xitem] = pubvar.xoopt1;
		xxx.myCloseWin();
	}	// end of X1test

	/// <summary>
	/// Scores the typed answer y1 for test tt, and x1 is not read.
	/// </summary>
	void modifyoxs(int tt, int x1,string y1)
	{		
		// Coroutines are stopped before the sources are destroyed, so no PlaySingleSound resumes
		// later to act on a source removed here.
		StopAllCoroutines();
		foreach(AudioSource a in GetComponents<AudioSource>()) Destroy(a);	// 停掉未播完的聲音
		// The check uses exact string equality, so case and spaces count; "Apple" typed for
		// "apple" increments oxs[1,tt].
		if(pubvar.mydic.engword[pubvar.myoptions[0]] == y1)
		{	pubvar.oxs[0,tt]++; 	pubvar.mypick.rightwrong[pubvar.xitem] = true;	}
		else 
		{
			pubvar.oxs[1,tt]++;
			pubvar.mypick.rightwrong[pubvar.xitem] = false;
		}
		pubvar.mypick.youranswer[pubvar.xitem] = y1;

		// A false result means no further item, so the test ends here instead of waiting for the
		// timer.
		if(xxx.GenItems(false,testnum))
			X1test ();
		else
		{	
			pubvar.xEnd = true;
			xxx.EndofTestX (tt);			
		}
	}	//  end of modifyoxs
	

	/// <summary>
	/// Plays the clip for myoptions[whx] on a newly added AudioSource, loaded from Resources under
	/// voices/ plus the fn entry, and destroys that source after the clip's length has elapsed.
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
    }

}	// end of t1SceneCode
