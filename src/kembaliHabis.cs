/*
 * Clicking this object leaves the current screen by loading the "Home" scene.
 */
using UnityEngine;

public class kembaliHabis : MonoBehaviour {

	void OnMouseUp () {
        Application.LoadLevel("Home");
    }
}
