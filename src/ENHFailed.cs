/*
 * Shows the end screen of a lost level, labelled with the level number read from "TrenutniNivo",
 * and lets the player go home or retry. Button clicks play the click sound only when the stored
 * sound flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ENHFailed : MonoBehaviour {

	public Text currentLvl;
	GameObject muzika;
    int ukljucenaMuzika, ukljucenZvuk;
    int nivo;
    // Use this for initialization
    void Start () {
		nivo = PlayerPrefs.GetInt ("TrenutniNivo");
		currentLvl.text = "level " + nivo.ToString () + " failed";

        muzika = GameObject.Find("Muzika");
        //pritup stateu zvuka
        ukljucenaMuzika = PlayerPrefs.GetInt("playMusic", 1);
        ukljucenZvuk = PlayerPrefs.GetInt("playSounds", 1);
    }

	public void HomeButton(){

        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        SceneManager.LoadScene (1);
	}

	public void RestartButton(){
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        // Retry reloads the same level's scene by name, e.g. level 3 loads "Play Time 3".
        SceneManager.LoadScene ("Play Time " + nivo);
	}
}
