/*
 * Cancelling the confirmation copies the confirmed name and email back into the entry fields so
 * they can be edited, then reopens the entry panel and hides the confirmation.
 */
using UnityEngine;

public class BatalConfirm : MonoBehaviour {

    [SerializeField]private GameObject emailEntry;
    [SerializeField]private GameObject confirm;

    [SerializeField]private TextMesh namatext;
    [SerializeField]private TextMesh emailtext;
    [SerializeField]private TextMesh namaConfirmtext;
    [SerializeField]private TextMesh emailConfirmtext;

	void Start () {
	
	}
	
	void OnMouseUp () {
        namatext.text = namaConfirmtext.text;
        emailtext.text = emailConfirmtext.text;
        emailEntry.SetActive(true);
        confirm.SetActive(false);
	}
}
