/*
 * Signs a user in through an OAuth page in a web view, keeps the profile in PlayerPrefs across
 * runs, and posts messages with the stored token. Auth opens the login page, and Update then
 * watches the web view until it reaches the callback URL with a code. loadProfile trades that code
 * for a token and fetches the profile, showing goCover while it works and hiding it on every exit.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using System.Text;

public class MigmeUser : MonoBehaviour {

	public UniWebView webview;
	public bool isAuth;
	public string id;
	public string username;
	public string email;
	private bool show;
	private string token;
	public GameObject goCover;

	void Start () {
		show=false;
		webview=gameObject.AddComponent<UniWebView>();
		
		// A saved profile JSON means an earlier sign-in succeeded; the token is read from its own
		// key.
		if(PlayerPrefs.HasKey("migmeAuth")){
			isAuth=true;
			string code=PlayerPrefs.GetString("migmeAuth");
			JSONNode node=JSONNode.Parse(code);
			id=node["data"]["id"];
			username=node["data"]["username"];
			email=node["data"]["externalEmail"];
			token=PlayerPrefs.GetString("migmeToken");
		}
		else{
			isAuth=false;
			id="";
			username="";
			email="";
		}
	}

	public void Auth(){
		if(!isAuth){
			webview.Load("https://oauth.mig.me/oauth/auth?"+
			             "client_id="+MigmeManager.id+
			             "&redirect_uri="+MigmeManager.callback+
			             "&scope=profile%20miniblog&response_type=code");
			webview.Show();
			show=true;
		}
	}
	public void SignOut(){
		if(isAuth){	
			isAuth=false;
			id="";
			username="";
			email="";
			// Only the profile key is removed, and migmeToken stays in PlayerPrefs.
			PlayerPrefs.DeleteKey("migmeAuth");
		}
	}
	void Update(){
		if(show){
			string link=webview.currentUrl;
			string code=getParameter(link,"code");
			// Both checks are needed, so a code parameter on any URL other than the callback does
			// not end the flow.
			if(webview.currentUrl.Contains(MigmeManager.callback)&&code!=null){
				webview.Hide();
				show=false;
				goCover.SetActive(true);
				StartCoroutine(loadProfile(code));
			}
		}
	}
	private IEnumerator loadProfile(string code){
		WWWForm form=new WWWForm();
		form.AddField("code",code);
		form.AddField("client_id","YOUR_MIGME_CLIENT_ID");
		form.AddField("redirect_uri","quizapp://migme/oauth/callback");
		form.AddField("grant_type","authorization_code");
		
		WWW data=new WWW("https://oauth.mig.me/oauth/token",form);
		yield return data;
		// On a failed exchange token stays empty and PlayerPrefs is left unchanged.
		token="";
		if(data.error==null){
			token=JSONNode.Parse(data.text)["access_token"];
		}
		else{
			isAuth=false;
			id="";
			username="";
			email="";
			goCover.SetActive(false);
			yield break;
		}
		PlayerPrefs.SetString("migmeToken",token);

		form=new WWWForm();

		Dictionary<string, string> header= form.headers;
		header["Authorization"]="Bearer "+token;
		header["Content-Type"]="application/json";
		
		// Passing null as post data makes WWW send a GET request with the bearer header.
		data=new WWW("https://mig.me/datasvc/API/user/profile",null,header);

		yield return data;
		if(data.error==null){
			string jsonData=data.text;

			PlayerPrefs.SetString("migmeAuth",jsonData);
			
			JSONNode node=JSONNode.Parse(jsonData);
			isAuth=true;
			id=node["data"]["id"];
			username=node["data"]["username"];
			email=node["data"]["externalEmail"];
		}
		else{
			isAuth=false;
			id="";
			username="";
			email="";
			goCover.SetActive(false);
			yield break;
		}
		goCover.SetActive(false);
	}
	private string getParameter(string link,string param){
		string[] parts=link.Split ('?');
		if(parts.Length<2)return null;
		string s1=parts[1];
		string[] s2=s1.Split('&');
		foreach( string s in s2){
			if(s.StartsWith(param)){
				// Example: for a URL ending in ?code=abc&state=1 and param code, this returns abc.
				// The match is by prefix, so a key such as codeX would also match.
				return s.Substring(s.IndexOf('=')+1);
			}
		}
		return null;
	}

	public void share(string message){
		StartCoroutine (shareProcess (message));
	}

	private IEnumerator shareProcess(string message){

		WWWForm form=new WWWForm();
		// Backslashes are doubled before quotes are escaped, so the backslash added in front of a
		// quote is not doubled again.
		string safeMessage=message==null?"":message.Replace("\\","\\\\").Replace("'","\\'");
		string data="{'body':'"+safeMessage+"','privacy':0,'originality':1,'reply_permission':0,'_version':'1.0'}";

		Dictionary<string, string> header= form.headers;
		// The default Content-Type is removed first because Dictionary.Add throws on an existing
		// key.
		header.Remove ("Content-Type");
	

		header.Add ("Authorization", "Bearer " + token);
		header.Add ("Content-Type", "application/json");
	
		var bytes =Encoding.UTF8.GetBytes(data);
		 
		
		WWW www = new WWW("https://mig.me/datasvc/API/post/create",bytes,header);
		
		yield return www;
	}
}
