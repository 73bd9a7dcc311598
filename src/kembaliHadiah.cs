/*
 * Clicking this object only hides the assigned warning object again.
 */
using UnityEngine;

public class kembaliHadiah : MonoBehaviour {

    [SerializeField]private GameObject warning;
	void OnMouseUp () {
        warning.SetActive(false);
    }

    void Update()
    {
    }
}
