/*
 * Handles the player's shooting: pressing F fires the gun, plays a one-shot fire animation and
 * casts a ray from the screen centre at whatever lies under the crosshair. A hit on an object
 * whose root is tagged Enemy spawns blood, deals 50 damage through Enemy_Body and may play a death
 * voice, while an Obstacle-tagged collider gets its barelExplosion component enabled. Animations
 * return to the aiming idle through delayed Invoke calls, and the blast effect is hidden one
 * second after being shown.
 */
using UnityEngine;

public class Player_Controller : MonoBehaviour {
    public GameObject MainPlayer_animation;
    public BasicInputExample gun;
    public GameObject ref_blood;
    public GameObject blast_effect;
    [HideInInspector]
    public bool is_moving;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.F))
        {
            gun.Gun_Fire();
            Btn_Fire_Anim();
            fakeFire();
        }
         

	}
    
    public void  Btn_Fire_Anim()
    {
        // Only the animation is skipped while moving or after the game event completes; Update
        // still fires the gun and casts the ray.
        if (is_moving || Singleton<Game_Controller>.Instance.ref_gameController.is_GameEventComplete)
        {
            return;
        }
        MainPlayer_animation.GetComponent<Animation>().Play("Standing_Fire_One_Shot1");
        // After 0.3 s the animation cross-fades back to the aim idle.
        Invoke("Become_Idle", 0.3f);       
    }


    public void Btn_FireGernade()
    {
        MainPlayer_animation.GetComponent<Animation>().CrossFade("Granade_Tos");
        // The grenade toss gets 2.5 s before returning to idle.
        Invoke("Become_Idle", 2.5f);
       
    }

 
    void Become_Idle()
    {
        MainPlayer_animation.GetComponent<Animation>().CrossFade("Standing_Aim_Idle");       
    }

    void commmonDamage(GameObject target)
    {
        Debug.Log("JANAB name is" + target.name);
        // The hit object itself is checked, not its root, so a child collider without Enemy_Body
        // takes no damage even though the tag test used the root.
        if (target.GetComponent<Enemy_Body>() != null)
        {
            target.GetComponent<Enemy_Body>().Damage_Enemey(50);
        }
      
    }

    public void fakeFire()
    {
        // Viewport point (0.5, 0.5) is the centre of the main camera's view, and the raycast has
        // no distance limit.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
        
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))

        {
            
            Debug.Log("hit " + hit.transform.gameObject.name);
            if (hit.transform.root.CompareTag("Enemy"))
            {
                Instantiate(ref_blood, hit.transform.position, Quaternion.identity);
                commmonDamage(hit.transform.gameObject);
                if (Singleton<Game_Controller>.Instance.ref_soundController != null)
                {
                    Singleton<Game_Controller>.Instance.ref_soundController.playDeathVoice();
                }
                
            }
            else if (hit.collider.gameObject.CompareTag("Obstacle"))
            {
                hit.collider.gameObject.GetComponent<barelExplosion>().enabled = true;
            }
            
           
        }
    }
    public void Bazooka_blast() {
        blast_effect.SetActive(true);
        // The string must match the Stop_Blast method name for Invoke to find it.
        Invoke("Stop_Blast", 1f);


    }

    public void Stop_Blast() {
        blast_effect.SetActive(false);


    }

}
