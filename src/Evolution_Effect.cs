/*
 * Turns effect1 on at Start. Once the countdown from 4 seconds runs out, it hides effect1 and
 * effect3 and shows effect2 and effect4 every frame from then on.
 */
using UnityEngine;

public class Evolution_Effect : MonoBehaviour 
{
		public GameObject effect1;
		public GameObject effect2;
		public GameObject effect3;
		public GameObject effect4;
		float timeEffect1;
		float timeEffect2;

		// Use this for initialization
		void Start ()
		{
				timeEffect1 = 3;
				timeEffect1 = 4;
				effect1.SetActive (true);
		}
		
		// Update is called once per frame
		void Update ()
		{
				timeEffect1 -= Time.deltaTime;
				timeEffect2 -= Time.deltaTime;
		
				if (timeEffect1 < 0) {
						effect1.SetActive (false);
						effect3.SetActive (false);
						effect2.SetActive (true);
						effect4.SetActive (true);
				}
		}

}
