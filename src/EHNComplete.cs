/*
 * Shows the end screen of a won level: Start reads the time left and the level number from
 * PlayerPrefs into the two labels, and the buttons send the player home or replay the level. Each
 * button plays the click sound under the "Muzika" object only when the stored sound flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EHNComplete : MonoBehaviour
{

	public Text timeLeft, currentLvl;
	int vreme, nivo;
    GameObject muzika;
    int ukljucenaMuzika, ukljucenZvuk;


    // Use this for initialization
    void Start () {

		//pristup trenutnom vremenu
		vreme = PlayerPrefs.GetInt("prenesiVreme");
        timeLeft.text = "time left " + vreme.ToString();

		// prikazuje trenutan nivo koji korisnik igra
		nivo = PlayerPrefs.GetInt ("TrenutniNivo");
		currentLvl.text = "level " + nivo.ToString() + " completed";
        
        muzika = GameObject.Find("Muzika");

        //pristup stateu zvuka
        ukljucenaMuzika = PlayerPrefs.GetInt("playMusic", 1);
        // A missing key reads as 1, so sounds count as on until a setting is stored.
        ukljucenZvuk = PlayerPrefs.GetInt("playSounds", 1);
    }

	public void HomeButton(){

        if(this.ukljucenZvuk == 1)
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
        
        SceneManager.LoadScene ("Play Time " + nivo);
    }
}
