using UnityEngine;

public class barelExplosion : MonoBehaviour 
{
	//range of the explosion
	public float damage_radius;
	
	//effect object
	public GameObject effect_point;
	
	//the explosion sound
	public AudioClip ref_explos;
	
	void OnEnable ()
	{
		GetComponent<MeshRenderer>().enabled = false ;
	}
	// Use this for initialization
	void Start () 
	{
		Instantiate(Singleton<Game_Controller>.Instance.ref_gameController.barell_effect,new Vector3(transform.position.x,transform.position.y-1,transform.position.z),Quaternion.identity) ; 	
		// Destruction waits one second, so the damage pass below still runs this frame.
		Destroy(this.gameObject , 1f);
		
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, damage_radius);
		// Tags are read from the root, so child colliders count, and an object with several
		// colliders in range is hit once per collider.
		foreach(Collider col in hitColliders)
		{
			//apply damage to enmey
			
			if(col.transform.root.CompareTag("Enemy"))
			{
				col.transform.root.GetComponent<Enemy_AI_Human>().ApplyDamage(100);
			}
			else if(col.transform.root.CompareTag("Player"))
			{
				Singleton<Game_Controller>.Instance.ref_gameController.updatePlayerHealthBar("barell");
			}
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
