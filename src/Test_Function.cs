/*
 * Its one public method, KKK, only writes a fixed debug message.
 */
using UnityEngine;
public class Test_Function : MonoBehaviour {
	

	void Start () {
	
	}

	void Update () {
	
	}
	public void KKK(){
		Debug.Log("KKKKK");
	}
}
