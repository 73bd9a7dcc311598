using UnityEngine;

public class MigmeManager : MonoBehaviour {
	public static MigmeUser instance;
	public static string id;
	public static string callback;

	public static void init(){
		GameObject gm=new GameObject("MigmeInstance");
		DontDestroyOnLoad(gm);
		// Only the first call attaches a MigmeUser; later calls keep the existing instance.
		if(instance==null)instance=gm.AddComponent<MigmeUser>();
	}
}
