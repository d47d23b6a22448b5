/*
 * Runs a preload screen that sizes its sprite to the screen and shows an image loaded from a file
 * URL, moving to the next step every three seconds. Holding the mouse button also triggers the
 * next step. TakeXML looks up a per-step image reference in an XML file, and a missing file sends
 * the game to LoaderScene.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;

public class PreloadScene : MonoBehaviour {
	
	private int curLvl;
	
	string path;
		
	string pathP;
	
	private string pathPreFix;
	
	private string picName = string.Empty;
	
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		curLvl = 0;
		Cursor.visible = false;
		pathPreFix = "file://";
		LoadNext();
	}
	
	void LoadNext()
	{
		if (picName == string.Empty)
			LoadLoader();

        gameObject.GetComponent<SpriteBase>().width = Screen.currentResolution.width;
        gameObject.GetComponent<SpriteBase>().height = Screen.currentResolution.height;

        // Each LoadNext call starts its own UpdateImages chain, so the mouse-held path in Update
        // starts a new chain every frame.
        StartCoroutine(UpdateImages());
	}
	
	void Update()
	{
		if (Input.GetMouseButton(0))
			LoadNext();
	}
	
	IEnumerator UpdateImages()
	{
        StartCoroutine(LoadImages());
		yield return new WaitForSeconds(3);
		curLvl ++;
		LoadNext();
	}
	
	string TakeXML()
	{		
		string ret = string.Empty;
		try {
			StreamReader streamReader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
			XmlTextReader reader = new XmlTextReader(streamReader);
			reader.XmlResolver = null;
				while (reader.Read()) {
				// Matches elements named ref0, ref1 and so on by curLvl; when several match, the
				// last one read wins.
				if (reader.Name == "ref" + curLvl.ToString()) {
					ret = reader.ReadString();
				}
			}
		}
		catch(FileNotFoundException) {
			LoadLoader();
		}
		return ret;
	}
	
	void LoadLoader()
	{
		Cursor.visible = true;
		Application.LoadLevel("LoaderScene");
		Debug.Log("file not found");
	}
	
	IEnumerator LoadImages()
	{
		string pathTemp = pathPreFix + pathP;
        
        
        WWW www = new WWW(pathTemp);
        yield return www;

        // The starting size does not last, because LoadImageIntoTexture resizes the texture to the
        // decoded image's dimensions.
        Texture2D tempT = new Texture2D(1024, 1024, TextureFormat.RGBA32, false);
        www.LoadImageIntoTexture(tempT);
        Debug.Log(tempT.width);
        Debug.Log(tempT.height);
        gameObject.GetComponent<SpriteBase>().SetTexture(tempT);
	}
	
	string TakePath() {
		string dataPath = Application.dataPath;
		
		StringBuilder sb = new StringBuilder(dataPath);
		for (int i = 0; i < sb.Length; i++) {
			if(sb[i] == '/')
				sb[i] = '\\';		
		}
		return sb.ToString();
	}	
}
