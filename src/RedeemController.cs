/*
 * Runs a three-slot carousel of prizes read from an XML asset, listing only prizes not yet marked
 * redeemed in PlayerPrefs. Slot 1 is the visible card. A swipe or a tap on "kanan"/"kiri" fills
 * slot 2 or 0 with the neighbouring prize, slides the cards, then rewrites slot 1 and snaps every
 * card back. currID indexes availableIdx, whose values index both the XML "list" nodes and
 * spriteHadiah, so the two must be in the same order. Other scripts read the current cost and URL
 * and call redeemSuccess after a successful request.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class RedeemController : MonoBehaviour {

    [SerializeField]private TextMesh jumKoin;
    [SerializeField]private GameObject peringatanHabis;

    [SerializeField]private GameObject popUpNamaEmail;
    [SerializeField]private GameObject popUpCheckInput;

    /// <summary>
    /// Card objects by slot: 0 is left, 1 is centre, 2 is right. Slots 0 to 2 are indexed directly,
    /// so at least three entries are needed.
    /// </summary>
    [SerializeField]private GameObject[] dealsList;
    /// <summary>
    /// Resting card positions captured in Start. They serve as slide targets and as snap-back
    /// positions after each slide, and are only filled when some prize is available.
    /// </summary>
    Vector3[] dealsListPos;

    /// <summary>
    /// The "list" children of the XML root. Each is read through its child nodes bintang, nama,
    /// penjelasan, diskon and url.
    /// </summary>
    XmlNodeList listData;
    [SerializeField]private TextAsset dataXML;


    [SerializeField]private Sprite[] spriteHadiah;

    /// <summary>
    /// Indices of prizes not yet redeemed, kept in ascending order.
    /// </summary>
    private System.Collections.ArrayList availableIdx;
    /// <summary>
    /// Position within availableIdx of the shown prize, or -1 when none remain.
    /// </summary>
    private int currID;

    /// <summary>
    /// Screen position of the last press, compared on release to measure the swipe.
    /// </summary>
    private Vector3 firstMousePos;

    /// <summary>
    /// next and prev mark a slide in progress; both are cleared together when any card reaches its
    /// target.
    /// </summary>
    private bool next;
    private bool prev;

    [SerializeField]private GameObject nextButt;
    [SerializeField]private GameObject prevButt;

	void Start () {
        
        #region gridInit
        availableIdx = new System.Collections.ArrayList();
        // A prize counts as available while its saved flag is 0, and a missing key also reads as
        // 0. The sprite count decides how many prizes are checked: 4 sprites with only "hadiah2"
        // set gives [0,1,3].
        for (int i = 0; i < spriteHadiah.Length; i++) { if(PlayerPrefs.GetInt("hadiah"+i,0)==0)availableIdx.Add(i); }

        if(availableIdx.Count>0){
            currID=0;

            System.IO.TextReader sr = new System.IO.StringReader(dataXML.text);

            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(sr);

            // The XML is parsed only when some prize is available, so listData stays null
            // otherwise.
            listData = xmlDoc.FirstChild.SelectNodes("list");

            dealsList[1].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("bintang").InnerText;
            dealsList[1].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("nama").InnerText;
            dealsList[1].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("penjelasan").InnerText;
            // An empty diskon hides the discount badge and blanks its text; otherwise the badge
            // shows with the value.
            if (listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText == string.Empty)
            {
                dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
            }
            else
            {
                dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText;
            }
            dealsList[1].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID]];

            dealsListPos = new Vector3[dealsList.Length];
            // Recorded before any movement, so these are the cards' scene-placed resting spots.
            for (int i = 0; i < dealsList.Length; i++) { dealsListPos[i] = dealsList[i].transform.position; }
        }
        else
        {
            // -1 makes buttonControl hide both arrows.
            currID = -1;
            for (int i = 0; i < dealsList.Length; i++)
            {
                dealsList[i].SetActive(false);
            }

            peringatanHabis.SetActive(true);
        }

        #endregion

        jumKoin.text = PlayerPrefs.GetInt("bintang", 0).ToString();
        buttonControl();

        // Pins the arrow buttons to the right and left edges of the main camera's view, keeping
        // their y and z.
        Vector3 pos = nextButt.transform.position;
        pos.x = Camera.main.ViewportToWorldPoint(new Vector3(1, 0)).x;
        nextButt.transform.position = pos;

        pos = prevButt.transform.position;
        pos.x = Camera.main.ViewportToWorldPoint(new Vector3(0, 0)).x;
        prevButt.transform.position = pos;

    }

    // Update is called once per frame
    void Update()
    {
        #region inputChanges
        
        // The press is recorded even while a pop-up is open; only the release is filtered below.
        if(Input.GetMouseButtonDown(0)) {firstMousePos = Input.mousePosition;}
        // Releases are ignored while the name/email or input-check pop-up is showing.
        if (Input.GetMouseButtonUp(0) && !popUpNamaEmail.activeSelf && !popUpCheckInput.activeSelf)
        {
            Vector3 nowPos = Input.mousePosition;
            float jarakGeser = nowPos.x - firstMousePos.x;
            // A drag more than 3 pixels to the left, or a release over a collider named "kanan",
            // asks for the next prize.
            if (jarakGeser < -3 || (Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition))!=null && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)).name=="kanan"))
            {
                // Only when a following prize exists: the right card is filled with it before the
                // slide starts.
                if (currID < availableIdx.Count-1)
                {
                    dealsList[2].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID + 1]].SelectSingleNode("bintang").InnerText;
                    dealsList[2].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID + 1]].SelectSingleNode("nama").InnerText;
                    dealsList[2].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID + 1]].SelectSingleNode("penjelasan").InnerText;
                    if (listData[(int)availableIdx[currID + 1]].SelectSingleNode("diskon").InnerText == string.Empty)
                    {
                        dealsList[2].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                        dealsList[2].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
                    }
                    else
                    {
                        dealsList[2].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                        dealsList[2].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID + 1]].SelectSingleNode("diskon").InnerText;
                    }

                    dealsList[2].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID + 1]];

                    next = true;
                }
            }
            // Mirror of the case above: a drag more than 3 pixels to the right, or a release over
            // "kiri", asks for the previous prize.
            if (jarakGeser > 3 || (Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) != null && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)).name == "kiri"))
            {
                if (currID > 0)
                {

                    dealsList[0].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID - 1]].SelectSingleNode("bintang").InnerText;
                    dealsList[0].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID - 1]].SelectSingleNode("nama").InnerText;
                    dealsList[0].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID - 1]].SelectSingleNode("penjelasan").InnerText;
                    if (listData[(int)availableIdx[currID - 1]].SelectSingleNode("diskon").InnerText == string.Empty)
                    {
                        dealsList[0].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                        dealsList[0].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
                    }
                    else
                    {
                        dealsList[0].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                        dealsList[0].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID - 1]].SelectSingleNode("diskon").InnerText;
                    }
                    dealsList[0].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID - 1]];

                    prev = true;
                }
            }
        }
        #endregion

        #region gerakInput
        // Slots 1 and 2 move left at 10 units per second toward the resting spots of slots 0 and
        // 1. The next branch is checked first, so it wins if both flags are set.
        if (next)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = dealsList[i + 1].transform.position;
                pos.x -= 10f * Time.deltaTime;
                if (pos.x <= dealsListPos[i].x)
                {
                    next = false;
                    prev = false;
                    pos.x = dealsListPos[i].x;
                }
                dealsList[i + 1].transform.position = pos;
            }
            // On arrival currID advances and the centre card takes the new prize. All cards then
            // snap back to their resting spots, so the centre again shows the current prize.
            if (!next)
            {
                currID++;
                dealsList[1].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("bintang").InnerText;
                dealsList[1].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("nama").InnerText;
                dealsList[1].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("penjelasan").InnerText;
                if (listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText == string.Empty)
                {
                    dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                    dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
                }
                else
                {
                    dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                    dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText;
                }

                dealsList[1].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID]];
                for (int i = 0; i < 2; i++)
                {
                    dealsList[i + 1].transform.position = dealsListPos[i + 1];
                }


                buttonControl();

            }
        }
        else if (prev)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = dealsList[i].transform.position;
                pos.x += 10f * Time.deltaTime;
                if (pos.x >= dealsListPos[i + 1].x)
                {
                    next = false;
                    prev = false;
                    pos.x = dealsListPos[i + 1].x;
                }
                dealsList[i].transform.position = pos;
            }
            if (!prev)
            {
                currID--;
                dealsList[1].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("bintang").InnerText;
                dealsList[1].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("nama").InnerText;
                dealsList[1].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("penjelasan").InnerText;
                if (listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText == string.Empty)
                {
                    dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                    dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
                }
                else
                {
                    dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                    dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText;
                }
                dealsList[1].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID]];
                for (int i = 0; i < 2; i++)
                {
                    dealsList[i].transform.position = dealsListPos[i];
                }

                buttonControl();
            }
        }
        #endregion
    }

    /// <summary>
    /// Marks the shown prize redeemed and removes it from availableIdx. The prize that moves into
    /// the same position is shown, or the previous one if the last was removed: with 3 left and
    /// currID 2, currID becomes 1. With none left, the cards are hidden and the all-gone warning
    /// shows. The star text is refreshed from the balance the caller already reduced.
    /// </summary>
    public void redeemSuccess()
    {
        // The key uses the listData index rather than currID, matching the check in Start.
        PlayerPrefs.SetInt("hadiah" + availableIdx[currID].ToString(), 1);
        availableIdx.RemoveAt(currID);
        if (availableIdx.Count > 0)
        {
            if (currID >= availableIdx.Count) { currID = currID - 1; }
            dealsList[1].transform.FindChild("Bintang").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("bintang").InnerText;
            dealsList[1].transform.FindChild("Nama").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("nama").InnerText;
            dealsList[1].transform.FindChild("Penjelasan").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("penjelasan").InnerText;
            if (listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText == string.Empty)
            {
                dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = false;
                dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = string.Empty;
            }
            else
            {
                dealsList[1].transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled = true;
                dealsList[1].transform.FindChild("Diskon").GetComponent<TextMesh>().text = listData[(int)availableIdx[currID]].SelectSingleNode("diskon").InnerText;
            }
            dealsList[1].transform.FindChild("foto").GetComponent<SpriteRenderer>().sprite = spriteHadiah[(int)availableIdx[currID]];
        }
        else
        {

            currID = -1;
            for (int i = 0; i < dealsList.Length; i++)
            {
                dealsList[i].SetActive(false);
            }

            peringatanHabis.SetActive(true);
        }

        jumKoin.text = PlayerPrefs.GetInt("bintang", 0).ToString();

        buttonControl();
    }

    /// <summary>
    /// Parses the shown prize's bintang text as an int; it needs currID to be 0 or more.
    /// </summary>
    public int getCurrentBintang()
    {
        return int.Parse(listData[(int)availableIdx[currID]].SelectSingleNode("bintang").InnerText);
    }

    /// <summary>
    /// Returns the shown prize's url text; it also needs currID to be 0 or more.
    /// </summary>
    public string getCurrentURL()
    {
        return listData[(int)availableIdx[currID]].SelectSingleNode("url").InnerText;
    }

    public void redeemSave()
    {
    }

    /// <summary>
    /// Shows the previous arrow only when a prize precedes the current one, and the next arrow only
    /// when one follows. With 3 available and currID 2, previous shows and next hides; with -1 both
    /// hide.
    /// </summary>
    void buttonControl()
    {
        if (currID > 0) { prevButt.SetActive(true); }
        else { prevButt.SetActive(false); }

        if (currID >= 0 && currID < availableIdx.Count - 1)
        {
            nextButt.SetActive(true);
        }
        else { nextButt.SetActive(false); }
    }
}
