/*
 * Validates the typed name and email when the object is clicked. On success it copies both into
 * the confirmation texts, clears the entry fields and swaps the email pop-up for the confirmation
 * panel.
 */
using UnityEngine;

public class Ambilhadiah : MonoBehaviour {

    [SerializeField]private TextMesh namatext;
    [SerializeField]private TextMesh emailtext;
    [SerializeField]private TextMesh namaConfirmtext;
    [SerializeField]private TextMesh emailConfirmtext;
    [SerializeField]private GameObject popUpEmail;
    [SerializeField]private GameObject confirm;

	void OnMouseUp () {
        if (checkMasukan())
        {
            namaConfirmtext.text = namatext.text;
            emailConfirmtext.text = emailtext.text;
            namatext.text = string.Empty;
            emailtext.text = string.Empty;
            confirm.SetActive(true);
            popUpEmail.SetActive(false);
        }
    }

    bool checkMasukan()
    {
        if (namatext.text == string.Empty) { return false; }

        string em = emailtext.text;
        if (em == string.Empty) { return false; }
        if (em.Split('@').Length != 2) { return false; }
        if (em.Split('@')[1].Split('.').Length == 1) { return false; }

        return true;
    }

}
