using UnityEngine;
using System.Collections;

public class myLogin {

	pubvar xxx = new pubvar();

	public IEnumerator LoginToDB(string email){	//登入: email + pubvar.stringOfPwd
		WWWForm form = new WWWForm();
		form.AddField("email", email);
		form.AddField("password", pubvar.stringOfPwd);
		WWW www = new WWW(pubvar.LoginURL, form);
		yield return www;

		if(!string.IsNullOrEmpty(www.error)){
			pubvar.myMsg = pubvar.StrTable[71];	//通訊錯誤，請確定網路通暢
		}else if(www.text.Length == 0 || www.text[0] == '-'){
			pubvar.myMsg = pubvar.StrTable[15];
		}else{
			pubvar.LoginSuccessFlag = 1;
			pubvar.stringOfEmail = email;
			PlayerPrefs.SetString("PlayerEmail", email);	//the password is not kept on the device
			// An answer of "2" gives numOnLine 3, so this device is counted in.
			pubvar.numOnLine = int.Parse(www.text) + 1;	//the answer: devices of this account online
			IEnumerator online = xxx.LoginOnline(pubvar.numOnLine.ToString());
			// Runs LoginOnline inside this coroutine, so the scene loads only after its answer has
			// come.
			while(online.MoveNext())
				yield return online.Current;
			Application.LoadLevel("selecttestScene");
		}
	}
}
