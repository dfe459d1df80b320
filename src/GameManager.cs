/*
 * Backs restart, pause and quit buttons. Restart sets timeScale back to 1 before reloading the
 * active scene, so a paused run resumes. Flags let restart and quit act once per instance, while
 * pause toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	bool gameReset = false;
	bool gamePause = false;
	bool gameQuit = false;

	public void Restart() {
		if(gameReset == false) {
			gameReset = true;
			Debug.Log("GAME RESET");
			Time.timeScale = 1f;
			Scene scene = SceneManager.GetActiveScene();
			SceneManager.LoadScene(scene.name);
		}
	}


	public void PauseSim() {
		if(gamePause == false) {
			gamePause = true;
			Debug.Log("GAME PAUSED");
			Time.timeScale = 0f;
		} 
		else {
			gamePause = false;
			Time.timeScale = 1f;
		}
	}

	public void QuitSim() {
		if(gameQuit == false) {
			gameQuit = true;
			Application.Quit();
		}
	}
}
