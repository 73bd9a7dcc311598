using UnityEngine;

public class HilangEffect : MonoBehaviour {

    float time;
	void Start () {
        time = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Destroys the object once more than 0.3 seconds have accumulated since Start.
        if (time > 0.3f) { Destroy(gameObject); }
        time += Time.deltaTime;
	}
}
