/*
 * Clicking plays a sound and checks that the question, every answer and the twitter field hold
 * real input rather than empty text or their prompt text. Valid input is posted as a form. Invalid
 * input shows the failure notice. The fields return to their prompts immediately after, whether or
 * not a request was sent.
 */
using UnityEngine;
using System.Collections;

public class SubmitSoal : MonoBehaviour {

    [SerializeField]private TextMesh soal;
    [SerializeField]private TextMesh[] jawab;
    [SerializeField]private TextMesh twitter;

    [SerializeField]private AudioSource soundSour;
    [SerializeField]private AudioClip buttPress;

    [SerializeField]private GameObject notif;
    [SerializeField]private GameObject notifGagal;

	void Start () {
	
	}
	
	void OnMouseUp () {
        soundSour.clip = buttPress;
        soundSour.Play();
        if (checkVal())
        {
            string ss = soal.text;

            // Sized for three answers, so jawab must not hold more than three entries.
            string[] jjw = new string[3];
            for (int i = 0; i < jawab.Length; i++) { jjw[i] = jawab[i].text; }
            string twit = twitter.text;

            // The values are copied into locals before the coroutine starts because resetAll
            // overwrites the texts straight after.
            StartCoroutine(submit(ss, jjw, twit));
        }
        else
        {
            notifGagal.SetActive(true);
        }
        // Runs in both branches, so an invalid form is cleared as well.
        resetAll();
	}

    bool checkVal()
    {
        if (soal.text == string.Empty || soal.text == "tap disini utk mengisi soal") { return false; }
        for (int i = 0; i < jawab.Length; i++)
        {
            if (jawab[i].text == string.Empty || jawab[i].text == "tap disini utk jawaban") { return false; }
        }
        if (twitter.text == string.Empty || twitter.text == "@ <tap disini utk twittermu>") { return false; }
        return true;
    }

    /// <summary>
    /// The prompt strings here must stay identical to those checkVal rejects, or a freshly reset
    /// form would pass validation.
    /// </summary>
    void resetAll()
    {
        soal.text = "tap disini utk mengisi soal";
        for (int i = 0; i < jawab.Length; i++)
        {
            jawab[i].text = "tap disini utk jawaban";
        }
        twitter.text = "@ <tap disini utk twittermu>";
    }

    IEnumerator submit(string soal, string[] jawaban, string twitter)
    {
        WWWForm form = new WWWForm();

        form.AddField("soal", soal);
        // Answers are posted as jaw0, jaw1 and jaw2.
        for (int i = 0; i < jawaban.Length; i++) { form.AddField("jaw" + i, jawaban[i]); }
        form.AddField("twitter", twitter);

        WWW communic = new WWW("http://quiz.example/area51/KuisGalau/submitSoal.php",form);
        yield return communic;

        // Success here only means the transfer had no error. The reply text is printed but not
        // inspected.
        if (communic.error == null)
        {
            print(communic.text);
            notif.SetActive(true);
        }
        else
        {
            print(communic.error);
            notifGagal.SetActive(true);
        }
    }
}
