/*
 * Clicking opens the on-screen keyboard preloaded with the current text. Typing is mirrored into
 * the TextMesh every frame, and the keyboard is released once input is done.
 */
using UnityEngine;

public class WriteHadiah : MonoBehaviour {

    [SerializeField]private TextMesh text;

    TouchScreenKeyboard keyboard;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (keyboard != null)
        {
            text.text = keyboard.text;
            if (keyboard.done)
            {
                keyboard.active = false;
                keyboard = null;
            }
        }
	}

    void OnMouseUp(){
        keyboard = TouchScreenKeyboard.Open(text.text);
    }
}
