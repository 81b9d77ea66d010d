/*
 * Moves and animates the pet on the home screen. While isActiveMove is set, the pet wanders
 * between random points in x -3 to 3.3 and y -4 to 5. It chases targetFood when one is set and
 * faces its heading by turning 180° around Y. On "Evolution", a coroutine halts wandering and
 * walks the pet to (0, 0.75). It then fades the pet and background out, swaps the sprite, fades
 * back and hands control to the game controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlienMove : MonoBehaviour 
{

		public AudioClip Evolution1_sound;
		public AudioClip Evolution2_sound;
		public AudioClip boil_sound;
		public AudioClip yahoo_sound;
		public Sprite[] monsters;
		public Image background;
		public GameObject Evolution_Effect;
		public GameObject MyGameController;
		GameObject targetFood;
		Vector3 target;
		int indexMonster;
		bool isActiveMove;
		bool isActiveEvolution;
		/// <summary>
		/// 0.8 while wandering; SetTargetFood raises it to 2, and reaching a target resets it.
		/// </summary>
		float speed = 0.8f;

		Vector4 targetColorBackground;
		bool isChangeColorBackground;

		Vector4 targetColorPlayer;
		bool isChangeColorPlayer;

		bool isJiggle;
		float jiggleTime;


		void Awake ()
		{
				
		}

		// Use this for initialization
		void Start ()
		{
				isActiveMove = true;
				indexMonster = PlayerPrefs.GetInt ("NowAlien");
				// monsters needs an entry for every stored stage from 0 to 14.
				gameObject.GetComponent<SpriteRenderer> ().sprite = monsters [indexMonster];
		}
		
		// Update is called once per frame
		void Update ()
		{

				if (isActiveMove) {
						Jiggle ();

						// On arrival a random point is picked; if food is still set, the next
						// frame's else branch retargets it.
						if (Vector3.Distance (transform.position, target) < 0.1f) {
								target = new Vector3 (Random.Range (-3f, 3.3f), Random.Range (-4f, 5f), 0);
								speed = 0.8f;

								if (target.x > transform.position.x) {
										transform.eulerAngles = new Vector3 (0, 180, 0);
								} else {
										transform.eulerAngles = Vector3.zero;
								}
						} else {
								// A destroyed food compares equal to null, so the pet finishes the
								// trip to the food's last position and then wanders.
								if (targetFood != null) {
										target = targetFood.transform.position;

										if (target.x > transform.position.x) {
												transform.eulerAngles = new Vector3 (0, 180, 0);
										} else {
												transform.eulerAngles = Vector3.zero;
										}
								}

								transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
						}
				}

				if (isActiveEvolution) {
						if (Vector3.Distance (transform.position, new Vector3 (0, 0.75f, 0)) < 0.1f) {
								transform.eulerAngles = Vector3.zero;
						} else {
								if (0 > transform.position.x) {
										transform.eulerAngles = new Vector3 (0, 180, 0);
								} else {
										transform.eulerAngles = Vector3.zero;
								}

								transform.position = Vector3.MoveTowards (transform.position, new Vector3 (0, 0.75f, 0), speed * Time.deltaTime);
						}
				}

				if (isChangeColorPlayer) {
						if (Vector4.Distance (gameObject.GetComponent<SpriteRenderer> ().color, targetColorPlayer) < 0.01f) {
								isChangeColorPlayer = false;
								gameObject.GetComponent<SpriteRenderer> ().color = targetColorPlayer;
						} else {
								// Lerp by 3 × deltaTime slows the fade as it nears the target; the
								// 0.01 check snaps it to the target and ends the fade.
								gameObject.GetComponent<SpriteRenderer> ().color = Vector4.Lerp (gameObject.GetComponent<SpriteRenderer> ().color, targetColorPlayer, 3f * Time.deltaTime);
						}
				}

				if (isChangeColorBackground) {
						if (Vector4.Distance (background.color, targetColorBackground) < 0.01f) {
								isChangeColorBackground = false;
								background.color = targetColorBackground;
						} else {
								background.color = Vector4.Lerp (background.color, targetColorBackground, 3f * Time.deltaTime);
						}
				}

		}

		void Jiggle ()
		{
				if (isJiggle) {
						// Shakes sideways by a new random offset each frame for the 0.5 s set by
						// ActiveJiggle, and only while wandering.
						transform.position += new Vector3 (Random.Range (-0.13f, 0.13f), 0, 0);
						jiggleTime -= Time.deltaTime;

						if (jiggleTime < 0) {
								isJiggle = false;
						}
				}
		}

		void ActiveJiggle ()
		{
				isJiggle = true;
				jiggleTime = 0.5f;
		}

		void SetTargetFood (GameObject food)
		{
				targetFood = food;
				speed = 2;
		}

		void ChangeColorPlayer (Vector4 color)
		{
				targetColorPlayer = color;
				isChangeColorPlayer = true;
		}

		void ChangeColorBackground (Vector4 color)
		{
				targetColorBackground = color;
				isChangeColorBackground = true;
		}

		void Evolution (int newMonster)
		{
				// The controller can pass 15; returning here keeps monsters[newMonster] in range.
				if (newMonster >= 15) {
						return;
				}

				StartCoroutine ("EvolEffect", newMonster);
		}

		IEnumerator EvolEffect (int newMonster)
		{
				if (GameObject.Find ("BGSoundPlay")) {
						GameObject.Find ("BGSoundPlay").GetComponent<AudioSource> ().mute = true;
				}

				isActiveEvolution = true;
				isActiveMove = false;
		
				// Vector4.zero is black with zero alpha, so both the pet and the background fade
				// out.
				ChangeColorPlayer (Vector4.zero);
				ChangeColorBackground (Vector4.zero);
		
				// Timeline: the sprite swaps at 2.5 s while faded, more sounds play at 6 s, the
				// pet returns at 7.5 s, yahoo_sound plays at 9.5 s, and the background and
				// wandering resume at 11.5 s.
				yield return new WaitForSeconds (2.5f);

				AudioSource.PlayClipAtPoint (Evolution1_sound, transform.position);
				GameObject effect = (GameObject)Instantiate (Evolution_Effect, Evolution_Effect.transform.position, Evolution_Effect.transform.rotation);
				gameObject.GetComponent<SpriteRenderer> ().sprite = monsters [newMonster];
		
				yield return new WaitForSeconds (3.5f);
		
				AudioSource.PlayClipAtPoint (Evolution2_sound, transform.position);
				AudioSource.PlayClipAtPoint (boil_sound, transform.position);
		
				yield return new WaitForSeconds (1.5f);
		
				ChangeColorPlayer (Vector4.one);
		
				yield return new WaitForSeconds (2);
		
				AudioSource.PlayClipAtPoint (yahoo_sound, transform.position);
		
				yield return new WaitForSeconds (2);
		
				ChangeColorBackground (Vector4.one);

				if (target.x > transform.position.x) {
						transform.eulerAngles = new Vector3 (0, 180, 0);
				} else {
						transform.eulerAngles = Vector3.zero;
				}
		
				isActiveEvolution = false;
				isActiveMove = true;
				// Makes the next Update pick a new random point at once.
				target = transform.position;

				MyGameController.SendMessage ("ActiveFeed");
				MyGameController.SendMessage ("ShowDescriptionEvol");
				
				if (GameObject.Find ("BGSoundPlay")) {
						GameObject.Find ("BGSoundPlay").GetComponent<AudioSource> ().mute = false;
				}

				Destroy (effect);
		
		}
}
