/*
 * Keeps spawned foods oldest first, and the pet is always sent Foods[0], so it eats in spawn
 * order; RemoveAllFood destroys every food without retargeting.
 */
using UnityEngine;
using System.Collections.Generic;
public class DNAFood_List : MonoBehaviour {
	public List<GameObject>Foods;
	public GameObject player;

	void Start () {
	
	}
	

	void Update () {
	
	}
	void AddFood(GameObject food){
		Foods.Add(food);
		player.SendMessage("SetTargetFood",Foods[0]);
	}
	void RemoveFood(GameObject food){
		Foods.Remove(food);

		if(Foods.Count>0){
		player.SendMessage("SetTargetFood",Foods[0]);
			}
	}
	void RemoveAllFood(){
		for(int i=0;i<Foods.Count;i++){
			Destroy(Foods[i]);
		}
		Foods.Clear();
		}
}
