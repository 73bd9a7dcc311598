/*
 * Clicking opens the redeem pop-up when the saved stars cover the current prize's cost (for
 * example, 30 stars for a 30-star prize); otherwise it shows the not-enough warning.
 */
using UnityEngine;

public class KlikToRedeem : MonoBehaviour {

    [SerializeField]private RedeemController control;
    [SerializeField]private GameObject popUp;
    [SerializeField]private GameObject tidakCukup;

	void Start () {
        
	}
	
	void OnMouseUp () {
        if (PlayerPrefs.GetInt("bintang", 0) >= control.getCurrentBintang()) { 
            popUp.SetActive(true);
        }
        else
        {
            tidakCukup.SetActive(true);
        }
	}
}
