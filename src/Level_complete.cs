using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Win screen for the moves mode: awards stars from moves left, keeps the level's best count and
/// decides if Next is enabled.
/// </summary>
public class Level_complete : MonoBehaviour
{

    public Text movesLeft, currentLvl;
    public Image z1, z2, z3;
    public Sprite zuta;

    public GameObject loadingImage;

    public Animation Z1Animation;
    public Animation Z2Animation;
    public Animation Z3Animation;

    int muvz, nivo, brojZvezdi, max;
    public Button NextButtonObj;

    GameObject muzika;
    int ukljucenaMuzika, ukljucenZvuk;

    int Zvezde3, Zvezde2, Zvezde1;
    // Use this for initialization
    void Start()
    {

        //pristup prenesenim potezima
        muvz = PlayerPrefs.GetInt("potezi");
        movesLeft.text = "moves left " + muvz.ToString();


        //pristup trenutnom levelu
        nivo = PlayerPrefs.GetInt("CurrentLvlIndex");
        print(nivo);
        currentLvl.text = "level " + nivo.ToString() + " completed";


        brojZvezdi = 0;
        

        muzika = GameObject.Find("Muzika");

        //pritup stateu zvuka
        ukljucenaMuzika = PlayerPrefs.GetInt("playMusic", 1);
        ukljucenZvuk = PlayerPrefs.GetInt("playSounds", 1);

        Zvezde3 = PlayerPrefs.GetInt("Zvezde3");
        Zvezde2 = PlayerPrefs.GetInt("Zvezde2");
        Zvezde1 = PlayerPrefs.GetInt("Zvezde1");

        // Thresholds are checked from the highest down. With 10, 5 and 1, 7 moves left gives 2
        // stars. Unsaved thresholds read 0, so any non-negative count gets 3.
        if (muvz >= Zvezde3)
        {
            
            z1.sprite = zuta;
            Z1Animation.Play();

            // Stars two and three light at 0.5 s and 1 s so they appear one after another.
            Invoke("PlayZ2", 0.5f);
            Invoke("PlayZ3", 1);
            brojZvezdi = 3;
        }
        else if (muvz >= Zvezde2)
        {
            
            z1.sprite = zuta;
            Z1Animation.Play();

            brojZvezdi = 2;
            Invoke("PlayZ2", 0.5f);
        }
        else if (muvz >= Zvezde1)
        {
            
            z1.sprite = zuta;
            Z1Animation.Play();

            brojZvezdi = 1;
        }

        //Pristup vrenosti u playerpefs da vidimo koliko je  bio dosadsa najveci broj zvezdica

        int stara = PlayerPrefs.GetInt("LVL_star_count" + nivo.ToString(), 0);
        // Only a better count is saved. Otherwise brojZvezdi takes the stored best, so the unlock
        // check and Next both use the best count, not this run's.
        if (stara < brojZvezdi)
            // Cuvaj samo najboljeg score
            PlayerPrefs.SetInt("LVL_star_count" + nivo.ToString(), brojZvezdi);
        else
            brojZvezdi = PlayerPrefs.GetInt("LVL_star_count" + nivo.ToString(), 0);
        
            setNextLevelButtonActive();
    }

    private void setNextLevelButtonActive()
    {

        // Without a saved requirement the default 12000 keeps Next disabled.
        int potrebanBrojZvezdica = PlayerPrefs.GetInt("PotrebanBrojZvezdica" + nivo.ToString(), 12000);
        //kolko sam zvezdica do sad dobila
        int zbirZvezdica = PlayerPrefs.GetInt("ZBIR_ZVEZDICA", 0);
        // Example: 10 stars banked plus 2 now, against 12 needed, gives true. Stars that an earlier
        // Next banked for this level are in the total already, so they count once.
        bool bpom = zbirZvezdica + brojZvezdi - PlayerPrefs.GetInt("LVL_banked_stars" + nivo.ToString(), 0) >= potrebanBrojZvezdica;
        Debug.Log("bpom: " + bpom);
        Debug.Log("zbir: " + zbirZvezdica);
        Debug.Log("brojZvezdi: " + brojZvezdi);
        Debug.Log("minBrojzvezdi: " + potrebanBrojZvezdica);
        NextButtonObj.interactable = Application.CanStreamedLevelBeLoaded("Play " + (nivo + 1).ToString()) && bpom;
    }



	void PlayZ2(){

		z2.sprite = zuta;
        Z2Animation.Play();

	}

	void PlayZ3(){
		z3.sprite = zuta;
        Z3Animation.Play();

    }

	public void HomeButton(){

        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        SceneManager.LoadScene (1);

	}

	IEnumerator LoadingScreen(string  ime){
		

		AsyncOperation async = SceneManager.LoadSceneAsync (ime);


			while (!async.isDone) {
			
			loadingImage.GetComponentInChildren<Slider>().value = async.progress;
				yield return null;
			}


	
		}

	public void RestartButton(){

        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        loadingImage.SetActive(true);
		StartCoroutine (LoadingScreen ("Play " + nivo.ToString ()));
	}

	public void NextButton(){

        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }
        
        //dodaj kolko si zvezdica dobila
        int zbirZvezdica= PlayerPrefs.GetInt("ZBIR_ZVEZDICA", 0);

        // The total grows by this level's best count, less what an earlier press banked for it.
        PlayerPrefs.SetInt("ZBIR_ZVEZDICA", zbirZvezdica+brojZvezdi - PlayerPrefs.GetInt("LVL_banked_stars" + nivo.ToString(), 0));
        PlayerPrefs.SetInt("LVL_banked_stars" + nivo.ToString(), brojZvezdi);

        //da znamo sledeci put kada udjemo u scenu ucitacemo sledeci level, tacnije taj broj
        PlayerPrefs.SetInt("CurrentLvlIndex", nivo+1);

        loadingImage.SetActive (true);
		// Level 4 loads "Play 5".
		StartCoroutine (LoadingScreen ("Play " + (nivo + 1).ToString ()));
	}

}
