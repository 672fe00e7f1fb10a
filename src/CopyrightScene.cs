using UnityEngine;
using System.Collections;

public class CopyrightScene : MonoBehaviour {
	
	
	string myMsg3;
	int ttflag;
	public Texture2D gladTexture;
	public Texture2D PVQCTexture;
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D QRpub;
	public Texture2D QRWeChat;
	public GUISkin testGUIskin;
	
	pubvar xxx = new pubvar();
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	
	// Use this for initialization
	void Start (){	

		xxx.AdjScale();
		
		myMsg3 = string.Empty;
		pubvar.myMsg = pubvar.myTitle + pubvar.StrTable[57] +"\n"+ pubvar.myTitle2 + "\nhttp://www.northwind-edu.example\nNorthwind WeChat ID:Northwind-Support";
		pubvar.myMsg += "\nEmail: service@northwind-edu.example";
		
		// Substring(8,4) takes the four characters from index 8 of VerStr, so VerStr needs at
		// least 12 characters or this throws.
		myMsg3 = "Copyright © 2013~" + pubvar.VerStr.Substring(8,4) + " All rights reserved.\n"
			+ pubvar.myCmpNm + "(Northwind Education Services) Inc.\n"
			+ pubvar.VerStr;
				
		ttflag = 1;
	}
	void OnApplicationQuit (){
		if(pubvar.LoginSuccessFlag==1){	//成功登入後，強制下線後結束APP
			Application.CancelQuit ();
		}
	}
	// Update is called once per frame
	void Update () {
	}
	void Awake ()
	{
	}	
	void OnGUI ()
	{
	    // Scaling comes before any drawing, so every rect below, laid out in base units offset by
	    // deltaW, maps to the screen.
	    GUIUtility.ScaleAroundPivot (pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(pubvar.deltaW,0,pubvar.baseW,pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(pubvar.deltaW+910,70,60,60), specIcon);
		GUI.DrawTexture( new Rect(pubvar.deltaW+800, 170,134,72), PVQCTexture, ScaleMode.ScaleToFit );
		GUI.DrawTexture( new Rect(pubvar.deltaW+640, 280,130,140), QRpub, ScaleMode.ScaleToFit );
		GUI.DrawTexture( new Rect(pubvar.deltaW+800, 280,130,140), QRWeChat, ScaleMode.ScaleToFit );
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myBlue;
		guiStyle.wordWrap = false;
		GUI.Label( new Rect(pubvar.deltaW+240,50, 600, 100) , pubvar.myTitle + pubvar.StrTable[57], guiStyle  );

		
		guiStyle.fontSize = 30;
		guiStyle.alignment = TextAnchor.UpperLeft;	//靠左上
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.wordWrap = true;
		GUI.Label( new Rect(pubvar.deltaW+70,160, pubvar.baseW-80, 610) , pubvar.myMsg, guiStyle  );
		
		guiStyle.fontSize = 28;
		GUI.Label( new Rect(pubvar.deltaW+70,495, pubvar.baseW-80, 610) , myMsg3, guiStyle  );
		
		// GUIStyle is a class, so this shares the skin's button style, and the font size change
		// applies to that style itself.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		// While ttflag is 0, a logout is pending and neither button is drawn.
		if (ttflag==1){
			if(GUI.Button(new Rect(pubvar.deltaW+208,625,200,50), pubvar.StrTable[0],guiStyle2)){
				pubvar.myMsg  = string.Empty;
				if(pubvar.LoginSuccessFlag==1){	//已登入
					Application.LoadLevel("selecttestScene");
				}else{
					Application.LoadLevel("MainScene");
				}
			}
		}
		if( ttflag == 1 && GUI.Button(new Rect(pubvar.deltaW+616,625,200,50), pubvar.StrTable[33],guiStyle2) ){
			if(pubvar.LoginSuccessFlag==1){	//已登入
				ttflag = 0;
				pubvar.WantToLogut = true;
				// This check keeps the online count from going below zero.
				if(pubvar.numOnLine>0){
					pubvar.numOnLine--;
				}
				StartCoroutine(myWait(xxx.LoginOnline(pubvar.numOnLine.ToString())));
			}else{
				Application.Quit();	//退出系統					
			}
		}
		
		pubvar.LowTitle2(guiStyle);
	}
	/// <summary>
	/// Steps the request by hand and yields each value, so Unity waits on it. Afterwards
	/// WantToLogut decides whether the login flag is cleared.
	/// </summary>
	IEnumerator myWait(IEnumerator online){
		while(online.MoveNext())	//等登出的回應
			yield return online.Current;
		if(!pubvar.WantToLogut){
			pubvar.myMsg = pubvar.StrTable[138];
		}else{
			pubvar.LoginSuccessFlag = 0;
			pubvar.myMsg = pubvar.StrTable[17];
		}
		// The message stays up five seconds before the buttons come back.
		yield return new WaitForSeconds(5);
		ttflag = 1;
	}

}
