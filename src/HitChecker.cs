/*
 * Flags the level's StarController as hit when the vehicle currently targeted by
 * VehicleStandardInput touches anything other than an object named Ground.
 */
using UnityEngine;
using EVP;

public class HitChecker : MonoBehaviour 
{

	public GameObject LevelObject;
	public GameObject vehicleManagerObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnCollisionEnter(Collision col)
	{
		// For an object tagged Crane, contacts with a Car or CrusherTrayArea tag return early and
		// never count as hits.
		if (this.gameObject.tag == "Crane") {
			if(col.gameObject.tag == "Car" || col.gameObject.tag == "CrusherTrayArea") return;
		}
				
		if (vehicleManagerObject != null) {
			if(vehicleManagerObject.GetComponent<VehicleStandardInput>().target != null && this.gameObject == vehicleManagerObject.GetComponent<VehicleStandardInput>().target.gameObject && col.gameObject.name != "Ground")
			{
				Debug.Log(this.gameObject.name + " collided with " + col.gameObject.name);
				LevelObject.GetComponent<StarController>().hasHit = true;
			}
		}
	}
}
