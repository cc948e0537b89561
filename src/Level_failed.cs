/*
 * Shows the lost-level screen for the level stored under "CurrentLvlIndex" and lets the player go
 * home or retry. Button clicks play the click sound only when the stored sound flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level_failed : MonoBehaviour {

	public Text currentLvl;
	int nivo;
    
    GameObject muzika;
    int ukljucenaMuzika, ukljucenZvuk;
    // Use this for initialization
    void Start () {
		nivo = PlayerPrefs.GetInt ("CurrentLvlIndex");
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

        // Retry reloads the level's scene by name, e.g. level 4 loads "Play 4".
        SceneManager.LoadScene ("Play " + nivo);
	}
}
