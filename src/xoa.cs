using UnityEngine;

public class xoa : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Erases every PlayerPrefs key on every frame while this component is enabled.
        PlayerPrefs.DeleteAll();
    }
}
