/*
 * Runs the difficulty menu: the Easy, Normal and Hard buttons each pick one of three "Play Time"
 * scenes and load it in the background behind a loading panel whose slider tracks progress. Escape
 * returns to scene index 1, and the settings button opens the "Settings" scene. Every button plays
 * the click sound under "Muzika" only when the sound flag read once in Start is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections;

public class EasyNormalHard : MonoBehaviour
{

    public GameObject loadingImage;

    GameObject muzika;
    int ukljucenaMuzika, ukljucenZvuk;

    // Use this for initialization
    void Start () {

        muzika = GameObject.Find("Muzika");
        //pritup stateu zvuka
        ukljucenaMuzika = PlayerPrefs.GetInt("playMusic", 1);
        ukljucenZvuk = PlayerPrefs.GetInt("playSounds", 1);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Loads the named scene asynchronously and, once per frame until it finishes, copies the load
    /// progress into the first Slider found under the loading panel.
    /// </summary>
    IEnumerator LoadingScreen(string ime)
    {


        AsyncOperation async = SceneManager.LoadSceneAsync(ime);


        while (!async.isDone)
        {

            loadingImage.GetComponentInChildren<Slider>().value = async.progress;
            yield return null;
        }


    }


    public void Easy()
    {
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        // The panel is shown before the coroutine starts so its slider is visible while the scene
        // loads.
        loadingImage.SetActive(true);
        StartCoroutine(LoadingScreen("Play Time 1"));

    }


    public void Normal()
    {
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        loadingImage.SetActive(true);
        StartCoroutine(LoadingScreen("Play Time 2"));
    }


    public void Hard()
    {
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        loadingImage.SetActive(true);
        StartCoroutine(LoadingScreen("Play Time 3"));
    }


    public void ShareButton()
    {
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

    }


    public void settingsButton()
    {
        if (this.ukljucenZvuk == 1)
        {
            muzika.transform.FindChild("Dugmici").gameObject.GetComponent<AudioSource>().Play();
        }

        SceneManager.LoadScene("Settings");
    }
}
