/*
 * Sends the confirmed name and email as escaped query parameters to the current prize's URL. A
 * reply containing "berhasil" deducts that prize's star cost and hands over to RedeemController to
 * retire the prize; any other reply or a network error shows the failure pop-up.
 */
using UnityEngine;
using System.Collections;

public class ConfirmHadiah : MonoBehaviour {

    [SerializeField]private TextMesh namaT;
    [SerializeField]private TextMesh emailT;
    [SerializeField]private RedeemController control;
    [SerializeField]private GameObject popUpBerhasil;
    [SerializeField]private GameObject popUpGagal;
    [SerializeField]private GameObject confirm;

    /// <summary>
    /// Blocks further clicks from starting a second request while one is pending; it is set again
    /// only after the reply is handled.
    /// </summary>
    bool check;

	void Start () {
        check = true;
	}
	
	void OnMouseUp () {
        if (check)
        {
            string url = control.getCurrentURL();
            string em = emailT.text;
            string na = namaT.text;
            // Cost and URL are read at click time, so the deduction matches the prize that was
            // shown when the request was sent.
            int bintang = control.getCurrentBintang();
            StartCoroutine(send(na,em, url,bintang));
            check = false;
        }
	}

    IEnumerator send(string nama, string email, string url, int bintang)
    {
        WWW www = new WWW(url + "?n=" + WWW.EscapeURL(nama ?? string.Empty) + "&e=" + WWW.EscapeURL(email ?? string.Empty));
        yield return www;

        if (www.error == null)
        {
            if (www.text.Contains("berhasil"))
            {
                // For example, 50 saved stars and a 30-star prize leave 20. This must happen
                // before redeemSuccess, which displays the saved balance.
                PlayerPrefs.SetInt("bintang",PlayerPrefs.GetInt("bintang", 0) - bintang);
                control.redeemSuccess();
                popUpBerhasil.SetActive(true);
            }
            else
            {
                popUpGagal.SetActive(true);
            }
        }
        else
        {
            popUpGagal.SetActive(true);
        }

        check = true;
        namaT.text = string.Empty;
        emailT.text = string.Empty;

        confirm.SetActive(false);
    }

}
