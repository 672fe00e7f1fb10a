/*
 * Holds the state all scenes share in static fields: the string table, colours and layout scale,
 * sign-in data, and the running test's item number, options, counts and timer. GenItems draws each
 * item's word and four options into myoptions, skipping words already stored in mypick.pwid for
 * that test. EndofTestX turns the counts in oxs into the closing message, and CngBtnTxt and
 * JmpNxtTstScn then label and perform the move to the next test. LowTitle2, drawn last in a pass,
 * shows the footer, the message box that MyMsgBox opens and the lookup window that mywin opens.
 */
using UnityEngine;
using System.Collections;

public class pubvar {

	/******** 字串 ********/
	public static string myTitle = "Northwind ";
	public static string myTitle2 = "北風英語單字測驗";
	public static string myCmpNm = "北風教育";
	public static string VerStr = "Ver 3.0 2014.04.28";	//chars 8..11: the year
	public static string myMsg = string.Empty;
	public static string[] testTitles = { "", "1. Chinese to English spelling", "2. English to Chinese", "3. Listen and choose the meaning",
		"4. Listen and choose the spelling", "5. Chinese to pronunciation", "6. English to pronunciation" };
	/// <summary>
	/// Indices 0..197, but the static constructor fills only the entries in use; every other slot
	/// stays null.
	/// </summary>
	public static string[] StrTable = new string[198];

	/******** 顏色, 版面 ********/
	public static Color myBlue = new Color(0.1f, 0.2f, 0.6f, 1);
	public static Color mycolor2 = new Color(0.6f, 0.3f, 0, 1);
	public static Color mycolor6 = new Color(0.2f, 0.2f, 0.2f, 1);
	public static Color mycolor7 = new Color(0.5f, 0.5f, 0.5f, 1);
	public static Texture2D aa1, aa2, aa3, aa4, aa5, aa6;
	public static float baseW = 1024, baseH = 768;	//the layout's own size
	/// <summary>
	/// deltaW is the layout x offset that each drawn rect adds to its x, so the layout sits centred
	/// when the screen is wider than baseW.
	/// </summary>
	public static float deltaW, myScreenW;
	public static Vector2 scale = new Vector2(1, 1), pivotPoint;
	public static int myint, myinttmp;

	/******** 登入 ********/
	public static string stringOfEmail = "", stringOfPwd = "", stringOfAutoLogin = "";
	public static int LoginSuccessFlag, numOnLine;
	public static int xmode;	//0:一般 ; 1:受測者 ; 2:防遠端操控
	public static bool WantToLogut, upLoadFlag;
	public static string serverBaseAddr = "http://www.northwind-edu.example/";
	public static string HelpBaseAddr = serverBaseAddr + "help/";
	public static string SetAutoAuthURL = serverBaseAddr + "SetAutoAuth.php";
	public static string LoginURL = "https://www.northwind-edu.example/Login.php";	//posts email + password: https
	public static string OnLineURL = "https://www.northwind-edu.example/LoginOnline.php";

	/******** 測驗 ********/
	public const int mypicknum = 11;	//items 1..mypicknum-1 in each test
	public static int xitem;
	/// <summary>
	/// Column 0 goes unused, because tests are numbered 1..6.
	/// </summary>
	public static int[,] oxs = new int[3, 7];	//[0,k] right, [1,k] wrong, [2,k] not answered in test k
	public static bool xEnd, MyMsgBox, MyYNdiag, MyYesBtn;
	public static float timeRemaining;
	/// <summary>
	/// Seconds allowed, indexed by test number with slot 0 unused; test 1 gets 180 and test 5 gets
	/// 150.
	/// </summary>
	public static float[] timeLimit = { 0, 180, 120, 120, 120, 150, 150 };
	public static string xtarget, xoopt1, xoopt2, xoopt3, xoopt4;
	public static int[] myoptions = new int[6];	//[0] the word asked, [1]..[4] the options, [5] the test
	public static int mywin = -1;	//lookup of myoptions[mywin], -1 closed
	public static myDic mydic = new myDic();
	public static myPick mypick = new myPick();
	GUIStyle myStyle = new GUIStyle();	//for myDrawYNWin

	/// <summary>
	/// Runs before any static member of pubvar is first used, so StrTable is filled before any
	/// scene reads a string from it.
	/// </summary>
	static pubvar(){
		StrTable[0] = "Back";
		StrTable[1] = "Time left ";
		StrTable[2] = "Answer the ten items before the time runs out.";
		StrTable[3] = "Right: ";
		StrTable[4] = "Wrong: ";
		StrTable[5] = "Not answered: ";
		StrTable[6] = "OK";
		StrTable[7] = "Checking, please wait...";
		StrTable[8] = "Login";
		StrTable[9] = "Copyright";
		StrTable[10] = "Home page";
		StrTable[11] = "Leave";
		StrTable[12] = "Next test";
		StrTable[13] = "Yes";
		StrTable[14] = "No";
		StrTable[15] = "Refused: please check your access code.";
		StrTable[16] = "Close";
		StrTable[17] = "Signed out.";
		StrTable[33] = "Quit";
		StrTable[35] = "Typed (";
		StrTable[36] = "Enter";
		StrTable[57] = "English Vocabulary Trainer";
		StrTable[71] = "Network error: please check your connection.";
		StrTable[138] = "Sign-out failed.";
		StrTable[155] = "Leave this test?";
		StrTable[158] = "Type the English for the Chinese above, then press Enter.";
		StrTable[171] = "Help";
		StrTable[195] = "Access code:";
		StrTable[196] = "Invalid access code.";
		StrTable[197] = "The access code cannot be decoded.";
	}

	public void AdjScale(){	//fit baseW x baseH to the screen, centred
		// The smaller of the two ratios keeps the whole layout on screen; on 1280x768, s =
		// min(1.25, 1) = 1 and deltaW = (1280 - 1024) / 2 = 128, while on 1024x768 deltaW is 0.
		float s = System.Math.Min(Screen.width / baseW, Screen.height / baseH);
		scale = new Vector2(s, s);
		deltaW = (Screen.width / s - baseW) / 2;
	}

	public Texture2D MakeTex(int width, int height, Color col){
		Color[] pix = new Color[width * height];
		for(int i = 0; i < pix.Length; i++)
			pix[i] = col;
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		// Apply uploads the pixels set above; without it the texture would not show the colour.
		result.Apply();
		return result;
	}

	public bool GenItems(bool xorder, int test){	//next item of the test; false: fully random
		xitem++;
		// xitem counts up from 1, so items 1..10 are produced and the eleventh call returns false.
		if(xitem >= mypicknum) return false;
		// Example: for test 3, xbase = 20, so its items occupy mypick slots 21..30.
		int n = mydic.engword.Length, xbase = (test - 1) * (mypicknum - 1);
		do{
			myoptions[0] = Random.Range(0, n);
		}while(System.Array.IndexOf(mypick.pwid, myoptions[0], xbase + 1, xitem - 1) >= 0);	//not asked yet in this test
		// Range's upper bound is exclusive, so r is 1..4.
		int r = Random.Range(1, 5);	//where the right one goes
		for(int k = 1; k <= 4; k++){
			myoptions[k] = myoptions[0];
			// Slot r keeps the asked word. Every other slot starts equal to it, finds it at index
			// 0, and is redrawn until it differs from all slots before it, which makes the four
			// options distinct; this needs at least four other words.
			while(k != r && System.Array.IndexOf(myoptions, myoptions[k], 0, k) >= 0)
				myoptions[k] = Random.Range(0, n);
		}
		// Index 5 records the test the options were drawn for.
		myoptions[5] = test;
		return true;
	}

	public void EndofTestX(int test){	//time out or last answer
		// Items not answered = 10 − right − wrong; with 1 right and 0 wrong after a timeout, that
		// gives 9.
		oxs[2, test] = mypicknum - 1 - oxs[0, test] - oxs[1, test];
		myMsg = testTitles[test] + "\n" + StrTable[3] + oxs[0, test] + "  " + StrTable[4] + oxs[1, test] + "  " + StrTable[5] + oxs[2, test];
		// The box itself is drawn by LowTitle2 while MyMsgBox is set.
		MyMsgBox = true;
	}

	public string CngBtnTxt(int test){
		if(!xEnd) return StrTable[11];
		// After the end, tests 1..5 offer the next test and test 6 offers the way back, matching
		// where JmpNxtTstScn goes.
		return test < 6 ? StrTable[12] : StrTable[0];
	}

	public void JmpNxtTstScn(int test, GUIStyle gs){	//after the end, or once the leave is confirmed
		// Does nothing until the test has ended or Yes has been pressed in the leave dialog.
		if(!xEnd && !MyYesBtn) return;
		MyYesBtn = false;
		MyYNdiag = false;
		MyMsgBox = false;
		myCloseWin();
		// Resets the message to the instruction text for the next test.
		myMsg = StrTable[2];
		if(test < 6)
			Application.LoadLevel("t" + (test + 1) + "Scene");
		else
			Application.LoadLevel("selecttestScene");
	}

	public void myDrawYNWin(){	//myMsg with Yes / No
		// Clears the message box so it cannot draw over the question.
		MyMsgBox = false;
		GUI.Label(new Rect(deltaW + 262, 250, 500, 60), myMsg, myStyle);
		if(GUI.Button(new Rect(deltaW + 312, 320, 180, 50), StrTable[13])){
			// Only Yes sets MyYesBtn, which JmpNxtTstScn needs; No just closes the dialog.
			MyYesBtn = true;
			MyYNdiag = false;
		}
		if(GUI.Button(new Rect(deltaW + 532, 320, 180, 50), StrTable[14]))
			MyYNdiag = false;
	}

	public void showRightWrong(int x, int y, int test, GUIStyle gs){
		GUI.Label(new Rect(deltaW + x, y, 400, 40), StrTable[3] + oxs[0, test] + "  " + StrTable[4] + oxs[1, test], gs);
	}

	/// <summary>
	/// LowTitle2 then shows the English and Chinese of myoptions[k].
	/// </summary>
	public void ResetAllmyWin(int k){	//lookup of word k: 0 the word asked, 1..4 the options
		mywin = k;
	}

	public void myCloseWin(){
		mywin = -1;
	}

	public static void LowTitle2(GUIStyle gs){	//drawn last: bottom line, message window, lookup window
		// Changes the caller's style in place: font size, alignment and colour stay set after the
		// call.
		gs.fontSize = 20;
		gs.alignment = TextAnchor.MiddleCenter;
		gs.normal.textColor = mycolor7;
		GUI.Label(new Rect(deltaW, 730, baseW, 30), myCmpNm + "  " + VerStr, gs);
		gs.normal.textColor = myBlue;
		if(MyMsgBox){
			GUI.Label(new Rect(deltaW + 212, 250, 600, 150), myMsg, gs);
			if(GUI.Button(new Rect(deltaW + 412, 410, 200, 50), StrTable[6]))
				MyMsgBox = false;
		}
		if(mywin >= 0){
			// mywin indexes myoptions, so values 0..4 are valid here.
			GUI.Label(new Rect(deltaW + 212, 480, 500, 50), mydic.engword[myoptions[mywin]] + "  " + mydic.chnword[myoptions[mywin]], gs);
			if(GUI.Button(new Rect(deltaW + 712, 480, 100, 50), StrTable[16]))
				mywin = -1;
		}
	}

	public static void PreventRemoteControl(){	//the test runs only while its window has the focus
		Application.runInBackground = false;
	}

	public IEnumerator LoginOnline(string num){	//how many devices of this account are online
		WWWForm form = new WWWForm();
		form.AddField("email", stringOfEmail);
		form.AddField("password", stringOfPwd);
		form.AddField("online", num);
		WWW www = new WWW(OnLineURL, form);
		yield return www;

		// Network errors and refusals both clear WantToLogut; a success leaves it as it was.
		if(!string.IsNullOrEmpty(www.error)){
			myMsg = StrTable[71];	//通訊錯誤，請確定網路通暢
			WantToLogut = false;
		}else if(www.text.Length == 0 || www.text[0] == '-'){
			WantToLogut = false;	//refused
		}
	}
}

/// <summary>
/// engword and chnword are parallel: the same index gives a word and its meaning.
/// </summary>
public class myDic {	//one index one word
	public string[] engword = { "apple", "banana", "school", "teacher", "student", "family", "friend", "water",
		"weather", "happy", "yellow", "window", "library", "kitchen", "bicycle", "doctor", "garden", "orange",
		"pencil", "summer", "good morning", "thank you", "look after", "take care", "see you later" };
	public string[] chnword = { "蘋果", "香蕉", "學校", "老師", "學生", "家庭", "朋友", "水",
		"天氣", "快樂的", "黃色", "窗戶", "圖書館", "廚房", "腳踏車", "醫生", "花園", "柳橙",
		"鉛筆", "夏天", "早安", "謝謝你", "照顧", "保重", "待會見" };
	public string[] fn;	//its clip in Resources/voices/

	public myDic(){
		// Shares the engword array rather than copying it, so each clip name is the word itself,
		// including spaces such as "good morning".
		fn = engword;	//each clip is named after its word
	}
}

public class myPick {	//per item of all six tests: test k at (k-1)*(mypicknum-1) + xitem
	/// <summary>
	/// 6 × 10 + 1 = 61 slots; slot 0 is unused, and test 6 item 10 lands on slot 60, the last.
	/// </summary>
	const int n = 6 * (pubvar.mypicknum - 1) + 1;
	public int[] tx = new int[n], pwid = new int[n];
	public int[] myopt1num = new int[n], myopt2num = new int[n], myopt3num = new int[n], myopt4num = new int[n];
	public string[] myopt1 = new string[n], myopt2 = new string[n], myopt3 = new string[n], myopt4 = new string[n];
	public bool[] rightwrong = new bool[n];
	public string[] youranswer = new string[n];
}
