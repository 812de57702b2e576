using UnityEngine;

public class destroytimeskid : MonoBehaviour {
	public float destryAfter;
	private float timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		// Once destryAfter seconds have passed, destruction is scheduled 3 s later, so the object
		// lives about destryAfter + 3 seconds.
		if(destryAfter <=timer)
		{
			Destroy(this.gameObject,3);
		}
	}	
}
