using UnityEngine;

public class CloseIklan : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Quits at start whenever the "sumbang" preference is stored as 1.
        if (PlayerPrefs.GetInt("sumbang", 0) == 1) { Application.Quit(); }
	}
	
}
