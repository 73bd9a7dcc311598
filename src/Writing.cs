/*
 * Clicking opens the on-screen keyboard preloaded with the current text. Nothing is written until
 * input is done; the text is then stored according to tipe: twitter gets a leading '@' if missing,
 * soal is word-wrapped, and any other type is copied as typed.
 */
using UnityEngine;

public class Writing : MonoBehaviour {

    [SerializeField]private TextMesh text;
    [SerializeField]private InputType tipe;

    TouchScreenKeyboard keyboard;

    private enum InputType
    {
        twitter=0,soal,jawaban
    }

	void Start () {
	
	}
	
	void Update () {
        if (keyboard != null)
        {
            if (keyboard.done)
            {
                if (tipe == InputType.twitter)
                {
                    // An empty entry becomes just "@".
                    if (keyboard.text.Length > 0 && keyboard.text[0] == '@') { text.text = keyboard.text; }
                    else { text.text = "@" + keyboard.text; }
                }
                else if (tipe == InputType.soal)
                {
                    string befReSplit = keyboard.text;
                    // Splits on spaces and starts a new line before a word when the current line,
                    // counting its trailing space, plus that word exceeds 25. For example, three
                    // 10-letter words give 11, then 22, then 22+10=32, so the third word moves to
                    // line two.
                    int maks = 25;

                    string[] splitted = befReSplit.Split(' ');
                    befReSplit = string.Empty;

                    string befAppend = string.Empty;
                    for (int i = 0; i < splitted.Length - 1; i++)
                    {
                        if (befAppend.Length + splitted[i].Length > maks)
                        {
                            befReSplit = befReSplit + befAppend + "\n";
                            befAppend = splitted[i] + " ";
                        }
                        else { befAppend = befAppend + splitted[i] + " "; }
                    }
                    // The last word is handled outside the loop so no trailing space follows it.
                    if (befAppend.Length + splitted[splitted.Length - 1].Length > maks) { befReSplit = befReSplit + befAppend + "\n" + splitted[splitted.Length - 1]; }
                    else { befReSplit = befReSplit + befAppend + splitted[splitted.Length - 1]; }
                    text.text = befReSplit;
                }
                else { text.text = keyboard.text; }
                // Releasing the keyboard stops the finished input from being processed again next
                // frame.
                keyboard.active = false;
                keyboard = null;
            }
        }
	}

    void OnMouseUp()
    {
        keyboard = TouchScreenKeyboard.Open(text.text);
    }
}
