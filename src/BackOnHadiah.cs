/*
 * Escape closes the topmost open layer: first the not-enough warning, then the email pop-up; only
 * when neither is active does it load the "Home" scene.
 */
using UnityEngine;

public class BackOnHadiah : MonoBehaviour {

    [SerializeField]private GameObject peringatanTidakCukup;
    [SerializeField]private GameObject popUpEmail;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (peringatanTidakCukup.activeSelf)
            {
                peringatanTidakCukup.SetActive(false);
            }
            else if (popUpEmail.activeSelf)
            {
                popUpEmail.SetActive(false);
            }
            else
            {
                Application.LoadLevel("Home");
            }
        }
	}
}
