/*
 * Shows a downloaded banner across the bottom tenth of the screen while Show is in effect, and
 * opens its link when it is tapped. Start launches the LoadGambar download, and Update picks up
 * the texture.
 */
using UnityEngine;
public class GarroTecAds : MonoBehaviour {

	private Texture2D sp;
	[SerializeField] private string  id;
	private bool showing;
	
	void Start(){
		DontDestroyOnLoad(gameObject);
		sp=null;
		showing=false;
		StartCoroutine(LoadGambar.load (id));
	}
	void Update(){
		if (LoadGambar.hasGambar ()) {
			// getGambar clears the stored texture, so sp is set once per download.
			sp=LoadGambar.getGambar ();
		}
	}
	void OnGUI(){

		if (showing) {
			Rect r=new Rect(0.0f,0.9f*Screen.height,Screen.width,0.1f*Screen.height);
			if(sp!=null){
				GUIStyle gs=GUI.skin.label;
				gs.alignment=TextAnchor.LowerCenter;
				GUI.DrawTexture(r,sp);
				if(GUI.Button(r,string.Empty,gs)){
					print(LoadGambar.getURL());
					Application.OpenURL(LoadGambar.getURL());
				}
			}
		}
	}
	
	public void Show(){
		showing=true;
	}
	public void Hide(){
		showing=false;
	}
}
