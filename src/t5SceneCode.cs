/*
 * Runs one timed four-choice listening quiz screen with Unity's immediate-mode GUI. It shows a
 * prompt from pubvar.xtarget, four speaker buttons that play the option clips, and four answer
 * buttons (or keys 1–4). Start resets this test's counters in the static pubvar state and asks
 * GenItems for the first item. Each true result from GenItems feeds X5test, which copies myoptions
 * into the prompt, the option file names and a mypick record slot, then plays all four clips in
 * turn. modifyoxs scores an answer and loops back to GenItems until it returns false; Update also
 * ends the test when the timer runs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class t5SceneCode : MonoBehaviour {
  public Texture2D specIcon;
  public Texture2D p2Texture;
  public Texture2D t3Icon;

  public Texture2D btn2Texture;

  public GUISkin testGUIskin;
  public string stringOfKeyin;
  private string xy1, xy2;    //用來儲存動態changetxt內容

  public Texture2D btnTexture;
  /// <summary>
  /// xtmp is the unhighlighted background of option style 2, captured in Start and used to restore
  /// all four speaker buttons; ytmp is the highlight background shown while a clip plays.
  /// </summary>
  private Texture2D xtmp, ytmp;

  /// <summary>
  /// Instance used for pubvar's instance helpers, while its static members are reached through the
  /// type name.
  /// </summary>
  pubvar xxx = new pubvar();

  HHFtimer myTimer = new HHFtimer();
  /// <summary>
  /// testnum indexes the per-test arrays (oxs, timeLimit, testTitles); xitembase offsets this
  /// test's items in the mypick arrays, e.g. mypicknum 3 gives 4*(3-1) = 8, so item 0 is stored in
  /// slot 8.
  /// </summary>
  int testnum = 5, xitembase= 4*(pubvar.mypicknum-1);
  GUIStyle guiStyle = new GUIStyle();
  /// <summary>
  /// guiStyle2 starts as an empty style, so the answer buttons use it only on the first OnGUI pass
  /// before it is replaced by the skin's button style.
  /// </summary>
  GUIStyle guiStyle2   = new GUIStyle();

  void Start(){
      pubvar.myScreenW = Screen.width;      // 知道是跑在何種解析度
      xxx.AdjScale();                       // 知道要調整比例因子
      if (pubvar.xmode == 2) pubvar.PreventRemoteControl();
      pubvar.xitem= 0;                   // 必初始化啊
      // Rows 0 and 1 hold this test's right and wrong counts (incremented in modifyoxs); all three
      // rows start from zero.
      pubvar.oxs[0,testnum]=0;pubvar.oxs[1,testnum]=0; pubvar.oxs[2,testnum]=0;
      pubvar.xEnd= false;
      // Captured before Play4Sound swaps any background, so it is the plain look that rePaintBtn
      // restores.
      xtmp= testGUIskin.customStyles[2].normal.background;
      ytmp= pubvar.aa6;
      // If GenItems returns false here, no item is loaded and the prompt and options keep whatever
      // pubvar already held.
      if (xxx.GenItems(false, testnum))    X5test();   // 傳回false代表完全隨機取
      // 限時處理

      pubvar.timeRemaining = pubvar.timeLimit[testnum];
      pubvar.MyMsgBox= true;  // 直接跳出訊息視窗
  }
  
  void OnApplicationQuit() {
      Application.CancelQuit();  // 取消關閉，為了讓 Monoscript可以開啟速查資料
  }
  
  void Update(){
      // -------------- 檢查是否時間到
      if ( ! pubvar.xEnd) if ( myTimer.TestXOver() ) {
        pubvar.xEnd= true;  // 開放咧
        xxx.EndofTestX(testnum);
      }
  } 		// End of Update

  void Awake() {
  }
  
  void OnGUI() {  // 0921
    // Scaling first lets every fixed coordinate below, offset by deltaW, be laid out for the baseW
    // by baseH design size.
    GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);  // 為了解決不同解析度的比例問題(0921加入)
   
    // ----  優先進行以下 GUI 介面
    GUI.skin = testGUIskin;
    GUI.DrawTexture(new Rect(pubvar.deltaW, 0f, pubvar.baseW, pubvar.baseH), p2Texture);  // p2Texture 就是黃色區塊。
    GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon);  // specIcon 是校的 logo及其下文字區塊。

    guiStyle.richText=true;
    guiStyle.alignment = TextAnchor.MiddleCenter;
    guiStyle.fontSize = 24; 
    guiStyle.normal.textColor= pubvar.myBlue;
    GUI.Label(new Rect(pubvar.deltaW+250, 55, 600, 40), pubvar.myTitle+ pubvar.StrTable[57] , guiStyle);

    GUI.DrawTexture(new Rect(pubvar.deltaW+300, 105, 40, 40), t3Icon);
    guiStyle.fontSize = 36; 
    guiStyle.alignment = TextAnchor.MiddleLeft;
    GUI.Label( new Rect(pubvar.deltaW+350, 105, 550, 40), pubvar.testTitles[5], guiStyle); //--

	  // OnGUI runs once per GUI event, so the key tests below require EventType.keyDown to count a
	  // key press once rather than on every pass.
	  Event e = Event.current;

	  // -------------------- 按鈕
	  guiStyle.alignment = TextAnchor.UpperLeft;
	  guiStyle.normal.textColor= pubvar.mycolor2;
    GUI.Label(new Rect(pubvar.deltaW+40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);
    guiStyle.normal.textColor= pubvar.mycolor6;
    guiStyle.fontSize = 32;
    GUI.Label(new Rect(pubvar.deltaW+40, 200+2, pubvar.baseW-200, 100), pubvar.xtarget, guiStyle);  // 0921: Y座標多+2
    
    if (GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100, 200, 60, 40), btn2Texture, testGUIskin.customStyles[1]))    // last customStyles can be customized as preferred
      xxx.ResetAllmyWin(0);
    
    // ----- 四個選項 ---------------
    int bufW=100;
    GUI.Label(new Rect(pubvar.deltaW+35, 300, 65,40), "1.", guiStyle); // 原為65, 0921為35
    // Speaker buttons 1–4 use customStyles[2]–[5]; these are the styles whose backgrounds
    // Play4Sound and rePaintBtn swap.
    if (GUI.Button(new Rect(pubvar.deltaW+80, 300, bufW, 50), btnTexture, testGUIskin.customStyles[2])) 
      StartCoroutine(PlaySingleSound(1));
    // Clicking or pressing 1 submits option 1; the xEnd check stops scoring once the test has
    // ended by timeout or by running out of items.
    if (GUI.Button(new Rect(pubvar.deltaW+85+bufW, 300, bufW, 50),   "1", guiStyle2 ) || ((e.type==EventType.keyDown) && (e.keyCode==KeyCode.Alpha1 || e.keyCode==KeyCode.Keypad1))) {	if ( ! pubvar.xEnd)  modifyoxs(testnum,1,pubvar.xoopt1);  } // 0427: 20140428改掉"1" 即利用剛剛宣告的 guiStyle2

    GUI.Label(new Rect(pubvar.deltaW+35, 360, 65,40), "2.", guiStyle); // 原為65, 0921為35
    if (GUI.Button(new Rect(pubvar.deltaW+80, 360, bufW, 50), btnTexture, testGUIskin.customStyles[3])) 
      StartCoroutine(PlaySingleSound(2));
    if (GUI.Button(new Rect(pubvar.deltaW+85+bufW, 360, bufW, 50), "2", guiStyle2) || ((e.type==EventType.keyDown) && (e.keyCode==KeyCode.Alpha2 || e.keyCode==KeyCode.Keypad2))) {  	if ( ! pubvar.xEnd)  modifyoxs(testnum,2,pubvar.xoopt2);  } // 0427
      
    GUI.Label(new Rect(pubvar.deltaW+35, 420, 65,40), "3.", guiStyle); // 原為65, 0921為35
    if (GUI.Button(new Rect(pubvar.deltaW+80, 420, bufW, 50), btnTexture, testGUIskin.customStyles[4])) 
      StartCoroutine(PlaySingleSound(3));
    if (GUI.Button(new Rect(pubvar.deltaW+85+bufW, 420, bufW, 50), "3", guiStyle2 ) || ((e.type==EventType.keyDown) && (e.keyCode==KeyCode.Alpha3 || e.keyCode==KeyCode.Keypad3))) {  	if ( ! pubvar.xEnd)  modifyoxs(testnum,3,pubvar.xoopt3);  } // xoopt 由 1,2,3,4存於mydic.fn[]

    GUI.Label(new Rect(pubvar.deltaW+35, 480, 65,40), "4.", guiStyle); // 原為65, 0921為35
    if (GUI.Button(new Rect(pubvar.deltaW+80, 480, bufW, 50), btnTexture, testGUIskin.customStyles[5])) 
      StartCoroutine(PlaySingleSound(4));
    if (GUI.Button(new Rect(pubvar.deltaW+85+bufW, 480, bufW, 50), "4", guiStyle2 ) || ((e.type==EventType.keyDown) && (e.keyCode==KeyCode.Alpha4 || e.keyCode==KeyCode.Keypad4))) {  	if ( ! pubvar.xEnd)  modifyoxs(testnum,4,pubvar.xoopt4);  } // 0427

    guiStyle.fontSize = 32;
    GUI.Label(new Rect(pubvar.deltaW+730,160, 250, 32), pubvar.StrTable[1]+ myTimer.timeStr(pubvar.timeRemaining), guiStyle);
    
    // 之前屬中間文字顯示
    xxx.showRightWrong(600, 500, testnum, guiStyle);

    // 下方按鈕文字顯示
    guiStyle2 = GUI.skin.button;   // 因為原 GUI.skin= testGUIskin
    guiStyle2.fontSize = 32;

    xy2 = xxx.CngBtnTxt(testnum);
    // While the test runs, pressing the bottom button raises the yes/no dialog flag; JmpNxtTstScn
    // is called either way.
    if (GUI.Button(new Rect(pubvar.deltaW+208,625,200, 50), xy2, guiStyle2 )) {
      rePaintBtn();
      if (( ! pubvar.xEnd) && (! pubvar.MyYNdiag)) 	pubvar.MyYNdiag = true;
      xxx.JmpNxtTstScn(testnum, guiStyle2);
    }
    
      // The dialog has to be drawn on every pass while the flag stays set, because immediate-mode
      // GUI keeps nothing between passes.
      if (( ! pubvar.xEnd) && pubvar.MyYNdiag) {
          pubvar.myMsg = pubvar.StrTable[155];
          xxx.myDrawYNWin();
      }

    if (pubvar.MyYesBtn)  xxx.JmpNxtTstScn(testnum, guiStyle2);

    // 20140415: 一大堆諸如要答題十題之類之訊息
    pubvar.LowTitle2(guiStyle);

  }		// End of OnGUI


  // ----------------------  5 Functions

  void X5test() {
    // 313 change: first to X-option
    pubvar.xtarget = pubvar.mydic.chnword[ pubvar.myoptions[0] ];
    // myoptions[0] is the target entry; slots 1–4 are the four option entries, whose audio file
    // names come from mydic.fn.
    pubvar.xoopt1 = pubvar.mydic.fn[ pubvar.myoptions[1] ];
    pubvar.xoopt2 = pubvar.mydic.fn[ pubvar.myoptions[2] ];
    pubvar.xoopt3 = pubvar.mydic.fn[ pubvar.myoptions[3] ];
    pubvar.xoopt4 = pubvar.mydic.fn[ pubvar.myoptions[4] ];
    // xitem is reset to 0 in Start and is not changed in this file; e.g. xitem 2 with base 8
    // writes slot 10.
    int myitem= pubvar.xitem+xitembase;
    pubvar.mypick.tx[myitem]= pubvar.myoptions[5];  // value phase
    pubvar.mypick.pwid[myitem]= pubvar.myoptions[0];
    pubvar.mypick.myopt1num[myitem]= pubvar.myoptions[1];
    pubvar.mypick.myopt1[myitem] = pubvar.xoopt1; // 20140416
    //  given-options
    pubvar.mypick.myopt2num[myitem]= pubvar.myoptions[2];
    pubvar.mypick.myopt2[myitem] = pubvar.xoopt2;
    pubvar.mypick.myopt3num[myitem]= pubvar.myoptions[3];
    pubvar.mypick.myopt3[myitem] = pubvar.xoopt3;

    pubvar.mypick.myopt4num[myitem]= pubvar.myoptions[4];
    pubvar.mypick.myopt4[myitem] = pubvar.xoopt4;

    xxx.myCloseWin();
    // Plays the four option clips one after another, so the learner hears every choice before
    // answering.
    StartCoroutine(Play4Sound());
  }
  
  /// <summary>
  /// tt is the test number and x1 the chosen option 1–4. The answer is right when that option's
  /// entry equals the target entry, e.g. myoptions {17, 3, 17, 8, 22} with x1 = 2 is right.
  /// </summary>
  void modifyoxs(int tt, int x1, string y1) {
    int myitem= pubvar.xitem+xitembase;
    // Halts a running Play4Sound or PlaySingleSound and silences its sources, which can leave a
    // button highlighted; rePaintBtn then restores all four.
    StopAllCoroutines();
    foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);  // 停掉未播完的聲音
    rePaintBtn();
    if (pubvar.myoptions[0]== pubvar.myoptions[x1]) {
      pubvar.oxs[0, tt]++ ;   // 答題數
      pubvar.mypick.rightwrong[myitem] =true;
    } else {
      pubvar.oxs[1, tt]++;	// 答錯題
      pubvar.mypick.rightwrong[myitem] =false;    
    }

    //--------------
    pubvar.mypick.youranswer[myitem]= x1.ToString();

    // Loads the next item, or marks the test ended before EndofTestX so no further answers or
    // timeouts are processed.
    if (xxx.GenItems(false, testnum))  X5test();
      else {    // end of test ===> EndofTestX()

	pubvar.xEnd= true;
	xxx.EndofTestX(tt);   // GotoResultPage
      }
  } 		// End of modifyoxs
   
  IEnumerator Play4Sound() {  // play xoopt(1,2,3,4) four times
    AudioSource yaudio = GetComponent<AudioSource>();
    // Each coroutine adds its own AudioSource, which it destroys when finished; modifyoxs destroys
    // every source on the object to cut playback short.
    yaudio = (AudioSource) gameObject.AddComponent("AudioSource");

    for (int i= 1; i <=4; i++) {
      string soundFile= pubvar.mydic.fn[ pubvar.myoptions[i] ];  //  根據 myoptions 取  fn[] 而出聲
      yaudio.clip= (AudioClip)Resources.Load("voices/" + soundFile);
      yaudio.Play();

      // Step i highlights button i (style i+1) and restores the previous one, so exactly one
      // button is lit per clip.
      switch (i) {
      case 1: 
          testGUIskin.customStyles[2].normal.background = ytmp; 
          break;
      case 2: 
          testGUIskin.customStyles[2].normal.background = xtmp;
          testGUIskin.customStyles[3].normal.background = ytmp;
        break;
      case 3: 
          testGUIskin.customStyles[3].normal.background = xtmp; 
          testGUIskin.customStyles[4].normal.background = ytmp;
          break;
      case 4: 
          testGUIskin.customStyles[4].normal.background = xtmp; 
          testGUIskin.customStyles[5].normal.background = ytmp;
          break;      
      }             
      
      // Waiting for the clip's length keeps the next clip and highlight from starting until this
      // one ends.
      yield return new WaitForSeconds(yaudio.clip.length);
    } 
    
    // Restores the fourth button, which the loop leaves highlighted.
    testGUIskin.customStyles[5].normal.background = xtmp;
    Destroy(yaudio);
  }

	/// <summary>
	/// whx is the option 1–4; a separate source lets this clip play over a running Play4Sound.
	/// </summary>
	IEnumerator PlaySingleSound(int whx) {
		AudioSource yaudio = GetComponent<AudioSource>();
		yaudio = (AudioSource) gameObject.AddComponent("AudioSource");
		string soundFile= pubvar.mydic.fn[ pubvar.myoptions[whx] ];  //  根據 myoptions 取  fn[] 而出聲
		yaudio.clip= (AudioClip)Resources.Load("voices/" + soundFile);
		yaudio.Play();

		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
	}

  /// <summary>
  /// Restores customStyles[2]–[5] to the plain background captured in Start.
  /// </summary>
  void rePaintBtn() {   // 重畫按鈕功能
      for (int i= 2; i<=5; i++)
          testGUIskin.customStyles[i].normal.background = xtmp; 

  }

}		// End of class
