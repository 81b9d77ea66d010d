/*
 * After SetTarget, trails the player, closing 3 × deltaTime of the gap each frame. Within 0.6
 * units it plays its sound, leaves a 2-second effect and destroys itself, changing no DNA totals.
 */
using UnityEngine;

public class DNAFeed : MonoBehaviour {
	public GameObject effect;
	public AudioClip sound;
	GameObject player;
	Vector3 target;
	bool isActive;

		void Update ()
		{
		if(isActive){
			target = player.transform.position;
			if (Vector3.Distance(transform.position,target)<0.6f){//is eated
			AudioSource.PlayClipAtPoint(sound,transform.position);
			Destroy(Instantiate(effect,transform.position,effect.transform.rotation),2);
			Destroy(gameObject);
			}else{
			transform.position = Vector3.Lerp(transform.position,target,3*Time.deltaTime);
			}
			}
		}

		void SetTarget (GameObject targetPlayer)
		{
				player = targetPlayer;
				isActive = true;
		}

}
