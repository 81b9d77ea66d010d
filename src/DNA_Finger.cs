/*
 * While mouse button 0 is held, moves this object to the pointer's world position at z 0,
 * effectively jumping there.
 */
using UnityEngine;

public class DNA_Finger : MonoBehaviour 
{

		// Use this for initialization
		void Start ()
		{
				
		}

		void FixedUpdate ()
		{
				if (Input.GetMouseButton (0)) {
						Vector3 mousePos = Input.mousePosition;
						mousePos = Camera.main.ScreenToWorldPoint (mousePos);
						mousePos.z = 0;
						transform.position = Vector3.MoveTowards (transform.position, mousePos, Time.deltaTime * 100);
				}
		}

}
