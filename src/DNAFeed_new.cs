/*
 * Food spawned by FeedDNA_new. It drifts toward a random point (x -3 to 3.3, y -3 to 5) and can be
 * dragged by touch. Within 0.6 units of the player it leaves DNAFood_List and has
 * "MyGameController" count it through EatDNA. It then plays effects and sounds, jiggles the pet
 * and destroys itself.
 */
using UnityEngine;

public class DNAFeed_new : MonoBehaviour 
{
		public GameObject effect1;
		public GameObject effect2;
		public AudioClip sound1;
		public AudioClip sound2;
		public AudioClip sound3;
		GameObject player;
		Vector3 target;
		bool  isActive;

		// Use this for initialization
		void Start ()
		{
				isActive = true;
				target = new Vector3 (Random.Range (-3f, 3.3f), Random.Range (-3f, 5f), 0);
		}
		
		// Update is called once per frame
		void Update ()
		{
		if(isActive){
			// CheckEat reads player, so SetTarget must arrive before the first Update; FeedDNA_new
			// sends it right after Instantiate.
			CheckEat();
			if (Vector3.Distance(transform.position,target)>=0.6f){
			transform.position = Vector3.Lerp(transform.position,target,3*Time.deltaTime);
			}
		}
		}

		void CheckEat ()
		{
				if (Vector3.Distance (transform.position, player.transform.position) < 0.6f) {//is eated
						// Removing it first lets the list point the pet at the next oldest food.
						GameObject.Find ("DNAFood_List").SendMessage ("RemoveFood", gameObject);

						GameObject.Find ("MyGameController").SendMessage ("EatDNA");

						Destroy (Instantiate (effect1, player.transform.position, effect1.transform.rotation), 2);
						Destroy (Instantiate (effect2, player.transform.position, effect2.transform.rotation), 2);
						AudioSource.PlayClipAtPoint (sound1, transform.position);
						
						AudioSource.PlayClipAtPoint (sound2, transform.position);
						player.SendMessage ("ActiveJiggle");
			Destroy (gameObject);

				}
		}

	void OnMouseDown ()
		{
				if (Input.GetMouseButton (0)) {
						MoveByFinger ();
				}
		}

		void OnMouseDrag ()
		{
				if (Input.GetMouseButton (0)) {
						MoveByFinger ();
				}
		}

		void MoveByFinger ()
		{
				if (Input.touchCount > 0) {
						Touch touch = Input.GetTouch (0);

						// Only a moving first touch drags; the point is clamped to x -3 to 3.3 and
						// y -4 to 5 and becomes the drift target.
						if (touch.phase == TouchPhase.Moved && touch.phase != TouchPhase.Stationary) {
								Vector3 fingerPosition = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 0));
								fingerPosition.z = 0;

								if (fingerPosition.x < -3) {
										fingerPosition.x = -3;
								} else if (fingerPosition.x > 3.3f) {
										fingerPosition.x = 3.3f;
								}

								if (fingerPosition.y > 5) {
										fingerPosition.y = 5;
								} else if (fingerPosition.y < -4) {
										fingerPosition.y = -4;
								}

								target = fingerPosition;

								// A step of 100 × deltaTime effectively jumps straight to the
								// finger.
								transform.position = Vector3.MoveTowards (transform.position, target, Time.deltaTime * 100);


						}
				}
		}

		void SetTarget (GameObject targetPlayer)
		{
				player = targetPlayer;
				isActive = true;
		}

}
