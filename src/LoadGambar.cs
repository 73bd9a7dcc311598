/*
 * Fetches an XML list of entries for an id, picks one at random and downloads its image, keeping
 * the results in static fields. A caller runs load as a coroutine, polls hasGambar and takes the
 * texture with getGambar, which clears it so each download is handed out once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.IO;

public class LoadGambar : MonoBehaviour {

	private static Texture2D gambar;
	private static string url;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public static bool hasGambar(){
		if(gambar==null)return false;
		else return true;
	}
	public static Texture2D getGambar(){
		Texture2D result=gambar;
		gambar=null;
		return result;
	}
	public static string getURL(){
		return url;
	}

	public static IEnumerator load(string id) {
		WWW www = new WWW("https://banners.example/area51/traffic/banner.php?id="+WWW.EscapeURL(id));
		yield return www; 
		// When the list request fails or the list is empty, url and gambar keep their previous values.
		if (www.error != null) yield break;	

		TextReader tr=new StringReader(www.text);
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(tr);
		
		XmlNodeList xnl=xmlDoc.FirstChild.SelectNodes("list");
		if (xnl.Count == 0) yield break;
		
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Count-1.
		int acak= UnityEngine.Random.Range(0,xnl.Count);
		url=xnl[acak].SelectSingleNode("url").InnerText;
		// Clearing gambar here stops a caller from pairing the old texture with the newly chosen
		// url.
		gambar=null;
		WWW wwwGambar = new WWW(xnl[acak].SelectSingleNode("gambar").InnerText);
		yield return wwwGambar; 
		if(wwwGambar.error==null)gambar=wwwGambar.texture;
		else url="gagal Gambar";
	}
}
