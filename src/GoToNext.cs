/*
 * Loads the scene with build index i through the older Application.LoadLevel call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToNext : MonoBehaviour {

	public void LoadLvl(int i){

		Application.LoadLevel (i);

	} 


}
