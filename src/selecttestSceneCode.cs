using UnityEngine;
using System.Collections;

public class selecttestSceneCode : MonoBehaviour {

	public Texture2D specIcon;
	public Texture2D p2Texture;
	public GUISkin testGUIskin;

	pubvar xxx = new pubvar();
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();

	void Start () {
		pubvar.myScreenW = Screen.width;
		xxx.AdjScale ();
	}

	void OnGUI () {
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(pubvar.deltaW,0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon);

		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 24;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect(pubvar.deltaW+250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57],guiStyle);

		// This takes the skin's button style itself, not a copy, so the font size and alignment
		// set here stay on GUI.skin.button.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleLeft;
		// Buttons k = 1..6 show testTitles[k] and sit 70 apart, so k = 3 is drawn at y 300 and
		// loads t3Scene.
		for(int k=1; k<=6; k++){
			if(GUI.Button (new Rect(pubvar.deltaW+212, 90+k*70, 600, 50), pubvar.testTitles[k], guiStyle2)){
				pubvar.myMsg = pubvar.StrTable[2];
				Application.LoadLevel("t"+k+"Scene");
			}
		}
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		if(GUI.Button (new Rect(pubvar.deltaW+412, 625, 200, 50), pubvar.StrTable[9], guiStyle2))
			Application.LoadLevel("CopyrightScene");

		pubvar.LowTitle2 (guiStyle);
	}
}
