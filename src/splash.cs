/*
 * Turns sound on in PlayerPrefs, then loads the main menu after four seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour {

	void Start () {
        PlayerPrefs.SetInt("sound", 1);
        Invoke("next", 4);
	}
    void next()
    {
        SceneManager.LoadScene("Mainmenu");
    }
	void Update () {
		
	}
}
