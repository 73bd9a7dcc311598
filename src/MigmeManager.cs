using UnityEngine;

public class MigmeManager : MonoBehaviour {
	public static MigmeUser instance;
	public static string id;
	public static string callback;

	public static void init(){
		// Only the first call makes the object and attaches a MigmeUser; later calls keep the existing instance.
		if(instance!=null)return;
		GameObject gm=new GameObject("MigmeInstance");
		DontDestroyOnLoad(gm);
		instance=gm.AddComponent<MigmeUser>();
	}
}
