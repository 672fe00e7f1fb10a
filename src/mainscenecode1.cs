/*
 * Draws a login screen with Unity's immediate-mode GUI where the user types a 20-digit access code
 * instead of an email and password. Start fills shared settings and background textures on the
 * pubvar instance and its static fields, and OnGUI redraws the screen and handles its buttons. On
 * the login button, chkAutoLoginCode checks the code locally and derives an email and password
 * from it. Only if that passes does ChkAutoAuthToDB post them to the server, and on a reply of 1
 * or 2 it starts myLogin.LoginToDB with the email.
 */
using UnityEngine;
using System.Collections;

public class mainscenecode1 : MonoBehaviour
{
    myLogin xlogin = new myLogin();
    pubvar xxx = new pubvar();

    public GUISkin testGUIskin;
    public Texture2D gladTexture;
    public Texture2D specIcon;
    public Texture2D p2Texture;
    public Texture2D emailTexture;
    public Texture2D pwdTexture;


    /// <summary>
    /// Set to 0 in Start and not read anywhere else in this class.
    /// </summary>
    int tmpTogg;

    /******** GUI 上版 *******/
    GUIStyle guiStyle = new GUIStyle();
    GUIStyle guiStyle2 = new GUIStyle();
    GUIStyle guiStyle3 = new GUIStyle();
    GUIStyle guiStyle4 = new GUIStyle();
    /******************************/



    // Use this for initialization
    void Start() {

        Input.imeCompositionMode = IMECompositionMode.Off;
        Application.runInBackground = true;
        /*****   設定全域變數  ********/
        pubvar.myinttmp = pubvar.myint;
        pubvar.myScreenW = Screen.width;

        xxx.AdjScale();
        pubvar.xmode = 0;
        // PlayerPrefs returns an empty string for a missing key; chkAutoLoginCode later overwrites
        // or clears both values.
        pubvar.stringOfEmail = PlayerPrefs.GetString("PlayerEmail");
        pubvar.stringOfPwd = PlayerPrefs.GetString("stringOfPwd");
        tmpTogg = 0;

        /******** 背景顏色 ********/
        pubvar.aa1 = xxx.MakeTex(2, 2, new Color32(200, 200, 200, 255));// 暗灰
        pubvar.aa2 = xxx.MakeTex(2, 2, new Color32(243, 246, 250, 255));// 淡藍
        pubvar.aa3 = xxx.MakeTex(2, 2, new Color32(227, 238, 252, 255));// 淡藍2 
        pubvar.aa4 = xxx.MakeTex(2, 2, new Color32(236, 230, 222, 255));// 淡灰 
        pubvar.aa5 = xxx.MakeTex(2, 2, new Color32(242, 242, 242, 255)); // 淡灰2

        pubvar.aa6 = xxx.MakeTex(2, 2, new Color(0, 1, 0, 0.5f));//綠alpha
        /******* GUIStyle 設定 *******/
        guiStyle4.normal.background = pubvar.aa4;    // 方塊下外框Color(Ａ背景)   
        guiStyle4.hover.background = pubvar.aa5;     // 方塊下外框Color(Ｂ背景)  
        guiStyle4.active.background = pubvar.aa3;   // 方塊下外框Color(Ｃ背景)        

        /////
        Vector2 v2 = testGUIskin.customStyles[0].contentOffset;
        v2.x = 50.0f;
        testGUIskin.customStyles[0].contentOffset = v2;
    }

    void OnApplicationQuit()
    {
        // Cancels the quit request, so this handler keeps the application from closing.
        Application.CancelQuit();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
    }

    void OnGUI()
    {

        // Every rectangle below uses base-layout coordinates: deltaW offsets them horizontally,
        // and the whole GUI is scaled around pivotPoint.
        GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

        GUI.skin = testGUIskin;
        // OnGUI runs several times per frame, so this load repeats on each pass.
        p2Texture = Resources.Load("background_Small2") as Texture2D;
        GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
        /************/
        GUI.DrawTexture(new Rect(pubvar.deltaW + 865, 107, 60, 60), specIcon);

        Event e = Event.current;
        // Pressing F10 plays a fixed voice clip. Each press starts its own coroutine and adds its
        // own AudioSource.
        if (e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)
        {
            StartCoroutine(PlaySingleSound());
        }

        guiStyle.fontSize = 24;
        guiStyle.alignment = TextAnchor.MiddleCenter;
        guiStyle.wordWrap = true;
        guiStyle.normal.textColor = pubvar.myBlue;

        GUI.Label(new Rect(pubvar.deltaW + 270, 90, 600, 100), pubvar.myTitle + pubvar.StrTable[57], guiStyle);
        guiStyle.fontSize = 30;
        guiStyle.alignment = TextAnchor.MiddleRight;

        // Assigns the skin's own textField style by reference, so the size, alignment and hover
        // colour changes apply to the skin.
        guiStyle4 = GUI.skin.textField;
        guiStyle4.fontSize = 30;
        guiStyle4.alignment = TextAnchor.MiddleLeft;
        guiStyle4.hover.textColor = pubvar.mycolor6;
        GUI.Label(new Rect(pubvar.deltaW + 280, 280, 400, 90), pubvar.StrTable[195], guiStyle);
        pubvar.stringOfAutoLogin = GUI.TextField(new Rect(pubvar.deltaW + 345, 370, 404, 60), pubvar.stringOfAutoLogin, guiStyle4);

        guiStyle.fontSize = 18;
        guiStyle.wordWrap = true;
        guiStyle.alignment = TextAnchor.MiddleCenter;
        guiStyle.normal.textColor = pubvar.myBlue;
        GUI.Label(new Rect(pubvar.deltaW, 438, pubvar.baseW, 35), pubvar.myMsg, guiStyle);

        guiStyle.fontSize = 30;
        guiStyle.normal.textColor = pubvar.mycolor6;
        guiStyle.alignment = TextAnchor.MiddleLeft;


        guiStyle3 = GUI.skin.button;

        guiStyle3.fontSize = 30;
        guiStyle3.alignment = TextAnchor.MiddleCenter;
        if (GUI.Button(new Rect(pubvar.deltaW + 90, 600, 200, 50), pubvar.StrTable[8], guiStyle3))  //登入
        {
            pubvar.xmode = 0;  //0:一般 ; 1:受測者

            // Only a code that passes the local checksum reaches the server; otherwise a message
            // is shown and nothing is sent.
            if (chkAutoLoginCode() == 0)
            {
                pubvar.myMsg = pubvar.StrTable[7];
                // Cleared before the server check so a result from an earlier attempt is not
                // carried over.
                pubvar.LoginSuccessFlag = 0;
                StartCoroutine(ChkAutoAuthToDB());//先確認費通信碼是否有效
                pubvar.upLoadFlag = false;
            }
            else
            {
                pubvar.myMsg = pubvar.StrTable[196];//無效之通信碼
            }
        }
        guiStyle3.fontSize = 22;
        if (GUI.Button(new Rect(pubvar.deltaW + 305, 600, 200, 50), pubvar.StrTable[171], guiStyle3))  //help
        {
            Application.OpenURL(pubvar.HelpBaseAddr);
        }

        guiStyle3.fontSize = 30;

        if (GUI.Button(new Rect(pubvar.deltaW + 519, 600, 200, 50), pubvar.StrTable[9], guiStyle3))  //copyright
        {
            Application.LoadLevel("CopyrightScene");
        }
        if (GUI.Button(new Rect(pubvar.deltaW + 734, 600, 200, 50), pubvar.StrTable[10], guiStyle3))  //greeting
        {
            Application.OpenURL(pubvar.serverBaseAddr);
        }


        // Substring(8, 4) needs VerStr to be at least 12 characters long, or it throws.
        string tmp = "Copyright © 2013~" + pubvar.VerStr.Substring(8, 4) + " All rights reserved.\n" + pubvar.myCmpNm + "(Example Education Systems) Inc." + "\n" + pubvar.VerStr;
        guiStyle.normal.textColor = pubvar.mycolor7;
        guiStyle.fontSize = 20;
        guiStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect(0, 680, pubvar.myScreenW, 90), tmp, guiStyle);
    }

    int chkAutoLoginCode()
    {
        int rc = -1;
        long tagid1, tagid2, batchNo, chkcode;
        string strTagId1, strTagId2, strBatchNo;

        string incode = pubvar.stringOfAutoLogin;

        // myIsNumeric accepts '.', so the IndexOf check is what limits the code to digits only.
        if (incode.Length != 20 || myIsNumeric(incode) == false || incode.IndexOf('.') >= 0)
        {
            rc = -2;//代表通信碼格式不合法
        }
        else
        {
            tagid1 = long.Parse(incode.Substring(0, 3));
            // Worked code 12310203040506075850: tagid1 = 123 and the 13 middle digits are
            // 1020304050607.
            strTagId1 = incode.Substring(3, 13); strTagId2 = "";
            // The even positions 0 through 12 give seven digits, here 1234567.
            for (int k = 0; k <= 12; k = k + 2)
            {
                strTagId2 = strTagId2 + strTagId1.Substring(k, 1);
            }

            strBatchNo = "";
            // The odd positions 1 through 11 give six digits, here 000000, so batchNo is 0.
            for (int k = 1; k <= 11; k = k + 2)
            {
                strBatchNo = strBatchNo + strTagId1.Substring(k, 1);
            }

            tagid2 = long.Parse(strTagId2); batchNo = long.Parse(strBatchNo);
            string tmpc = incode.Substring(16, 4);
            string tmpb = "";
            // The last four digits are read in reverse: 5850 becomes 0585, so chkcode is 585.
            for (int k = 0; k <= 3; k++)
            {
                tmpb = tmpb + tmpc.Substring(3 - k, 1);
            }
            chkcode = long.Parse(tmpb);

            if (tagid1 == 0L || tagid2 == 0L)
            {
                rc = -2;//代表通信碼格式不合法
            }
            else if (chkcode == (tagid1 + tagid2 + batchNo) % 4657L)
            {
                rc = 0;

                // The email is built from the first 10 digits and the password from digits 10 to
                // 17, so a valid code fills both values.
                pubvar.stringOfEmail = "a" + incode.Substring(0, 10) + "@pelvovia.example";

                pubvar.stringOfPwd = "glad" + incode.Substring(10, 8);
            }
            else
            {
                rc = -2;//代表通信碼格式不合法
            }
        }
        //無效則將兩個字串清空
        if (rc != 0)
        {
            pubvar.stringOfEmail = "";
            pubvar.stringOfPwd = "";
        }

        return rc;
    }
    bool myIsNumeric(string s)
    {
        char[] myCharArray = s.ToCharArray();

        for (int j = 0; j < (myCharArray.Length); j++)
            if (!char.IsDigit(myCharArray[j]) && (myCharArray[j] != '.'))
                return false;
        return true;
    }
    IEnumerator ChkAutoAuthToDB()
    {
        WWWForm form = new WWWForm();

        form.AddField("email", pubvar.stringOfEmail);
        form.AddField("auth_ID", pubvar.stringOfAutoLogin);       
        form.AddField("password", pubvar.stringOfPwd);
        WWW www = new WWW(pubvar.SetAutoAuthURL, form);
        // Suspends until the request finishes; the lines after it run on a later frame.
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            pubvar.myMsg = pubvar.StrTable[71];   //通訊錯誤，請確定網路通暢
        }
        else
        {
            string tmp = www.text;
            // Any reply starting with '-' is an error: "-1" gets its own message and every other
            // negative reply gets a generic one.
            if (tmp.Length > 0 && tmp[0] == '-')
            {
                if (tmp == "-1")
                {
                    pubvar.myMsg = pubvar.StrTable[197];   //通訊碼無法解碼
                }
                else
                {
                    pubvar.myMsg = pubvar.StrTable[15];
                }
            }
            // Any other reply leaves the message as set before the request, and no login starts.
            if (tmp == "1" || tmp == "2")
            {
                pubvar.myMsg = pubvar.StrTable[7];
                pubvar.LoginSuccessFlag = 0;
                // LoginSuccessFlag is reset again before the real login coroutine runs with the
                // derived email.
                StartCoroutine(xlogin.LoginToDB(pubvar.stringOfEmail));
            }
        }
    }

    IEnumerator PlaySingleSound()
    {
        AudioSource yaudio = GetComponent<AudioSource>();
        // Adds a new AudioSource each time, replacing the one just fetched, so overlapping presses
        // play at the same time.
        yaudio = gameObject.AddComponent<AudioSource>();
        string soundFile = "How are you doing today";
        yaudio.clip = (AudioClip)Resources.Load("voices/" + soundFile);
        yaudio.Play();
        yield return new WaitForSeconds(yaudio.clip.length);
        // Removes the added source once the clip's length has passed.
        Destroy(yaudio);
    }
}
