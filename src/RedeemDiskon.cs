/*
 * Clicking shows a text field and a "send" button drawn by OnGUI. Pressing send hides them and
 * requests a fixed endpoint with this object's idDiskon and the escaped email; the response is
 * never read.
 */
using UnityEngine;
using System.Collections;

public class RedeemDiskon : MonoBehaviour {

    [SerializeField]private string idDiskon;
    private string textEmail;
    private bool select;

	// Use this for initialization
	void Start () {
        select = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (select)
        {
            // Sizes are fractions of the screen. On a 1000x600 screen the field spans x 100 to 900
            // at y 240 and is 60 high.
            textEmail = GUI.TextField(new Rect(0.1f*Screen.width,0.4f*Screen.height,0.8f*Screen.width,0.1f*Screen.height), textEmail);
            if (GUI.Button(new Rect(0.3f*Screen.width,0.5f*Screen.height,0.4f*Screen.width,0.1f*Screen.height), "send"))
            {
                StartCoroutine(getReedem(textEmail));
                select = false;
            }
        }
    }

	void OnMouseUp()
    {
        select = true;
    }

    IEnumerator getReedem(string email)
    {
        WWW communic = new WWW("https://quiz.example/area51/Galau/sseeee.php?idDiskon=" + idDiskon + "&emailPeserta=" + WWW.EscapeURL(email ?? string.Empty));
        yield return communic;
    }
}
