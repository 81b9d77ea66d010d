/*
 * Game-over buttons: each plays the click sound, then reloads this scene or the home scene after a
 * fade, shows the leaderboard, or opens a store link.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_ButtonController : MonoBehaviour
{
		public AudioSource ClickSound;
		public string HomeSceneName;

		public  void GameOver_Retry ()
		{	
				ClickSound.Play ();
				StartCoroutine ("LoadScene",Application.loadedLevelName);
		}
		
		public void GameOver_Home ()
		{
				ClickSound.Play ();
				StartCoroutine ("LoadScene",HomeSceneName);
		}
		
		public void GameOver_LeaderBoard ()
		{
				ClickSound.Play ();
				MyGooglePlayServiceUtil.ShowLeaderboard ();
		}

	public void GameOver_Rate ()
		{		
				//OpenURL		
				ClickSound.Play ();
				Application.OpenURL (StaticWord.androidMarket);
		}
		
		public void GameOver_MoreGame ()
		{		
				//OpenURL		
				ClickSound.Play ();
				Application.OpenURL ("market://search?q=pub:alreVan");
		}

	IEnumerator LoadScene(string sceneName){
		// Needs a Fading component on this object; BeginFade returns how long to wait before
		// loading.
		float waitTime = gameObject.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(sceneName);
	}
}
