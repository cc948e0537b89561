/*
 * Plays the opening logo sequence: one second after Start the logo image is hidden, and one second
 * later the loading panel appears while scene index 1 loads in the background, its slider
 * following the load progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Logo_scene : MonoBehaviour
{
    public GameObject image, loadingImage;

    // Use this for initialization
    void Start()
    {
        Invoke("NewLogo", 1);
    }

    void NewLogo()
    {
        image.SetActive(false);

        Invoke("goToWelcome", 1);
    }

	void goToWelcome(){

		loadingImage.SetActive(true);
		StartCoroutine(LoadingScreen(1));
	}


	IEnumerator LoadingScreen(int indeks){


		AsyncOperation async = SceneManager.LoadSceneAsync (indeks);


		while (!async.isDone) {

			loadingImage.GetComponentInChildren<Slider>().value = async.progress;
			yield return null;
		}



	}

}
