/*
 * Runs one human enemy as a per-frame state machine on a NavMeshAgent. In happy mode it walks
 * between random reachable points around its spawn position and pauses at each. It turns
 * aggressive once it sees the player, or once damage takes its health below anger_Threshold.
 * Aggressive play loops through chasing, attacking, fake chasing to a random nearby point and fake
 * attacking, with Invoke timers moving it between stages while stop_Update pauses Update's
 * aggressive branch. Update sets current_Target, speed and can_Move, and Move_Towards_Target turns
 * them into agent commands every frame; the two enemy types share this flow but differ in
 * animation clips and in firing a raycast versus launching a rocket.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_AI_Human : MonoBehaviour
{
    public enum enemyMode
    {
        none,
        happy,
        aggressive
    }

    public enum enemyStatus
    {
        none,
        idle,
        petroling,
        chasing,
        attacking,
        fake_chasing,
        fake_attacking,
        hiding,
        death
    }

    public enum enemyType
    {
        ak47holder,
        bazookaholder
    }

    public AudioClip ref_death_sound;
    public AudioClip[] ref_alertAudio;
    public GameObject ref_rpg;
    public GameObject ref_rpg_point;
    /// <summary>
    /// Radius of the sphere get_validPOS samples for patrol and fake-chase points.
    /// </summary>
    public float range_area;
    /// <summary>
    /// Overwritten with 100 in set_BasicParams, so the Inspector value has no effect at runtime.
    /// </summary>
    public float health;
    /// <summary>
    /// ApplyDamage alerts the enemy once health falls below this; with 80 and hits of 25, the first
    /// hit (100 to 75) triggers the alert.
    /// </summary>
    public float anger_Threshold;
    [HideInInspector]
    public float damgae_per_Bullet;
    public float damgae_per_hit;
    /// <summary>
    /// Distance to current_Target at which chasing becomes attacking and fake chasing becomes fake
    /// attacking.
    /// </summary>
    public float attacking_Dist;
    public float basic_speed;
    public float player_chase_speed;
    public float fake_chase_speed;
    /// <summary>
    /// Speed handed to the agent by Move_Towards_Target; switched between basic, player-chase and
    /// fake-chase speeds as the status changes.
    /// </summary>
    private float speed;
    private Animation ref_anim;
    private CharacterController controller;
    /// <summary>
    /// Destination Move_Towards_Target passes to the agent each frame while can_Move is true.
    /// </summary>
    private Vector3 current_Target;
    public enemyStatus ref_enemyStatus = enemyStatus.none;
    public enemyMode ref_enemyMode;
    public enemyType ref_enemy_type = enemyType.ak47holder;
    [HideInInspector]
    public Transform[] ref_Petroling_POS;
    [HideInInspector]
    public Transform[] ref_Hiding_POS;
    [HideInInspector]
    public Transform[] ref_Fake_Targets_POS;
    /// <summary>
    /// Seconds left of the pause at a patrol point; refilled from default_stop_count.
    /// </summary>
    private float stop_count;
    /// <summary>
    /// Set by the first alert_Enemy call and never cleared, so the alert cry and mode switch happen
    /// once.
    /// </summary>
    private bool is_Alert = false;
    /// <summary>
    /// Last point get_validPOS found with a complete path; returned again whenever a new search
    /// fails or is skipped.
    /// </summary>
    private Vector3 ref_valid_POS;
    private Vector3 s;
    private NavMeshAgent ref_agent;
    private NavMeshPath path;
    [HideInInspector]
    public bool can_Move = true;
    private int pet_Index = 1;
    private int hid_Index = 1;
    private int fak_Index = 1;
    public float default_stop_count = 4f;
    public Vector3 ref_gameObj_origin;
    public float ref_Alert_Range;
    /// <summary>
    /// While true, Update turns the enemy to face the player each frame, and show_Muzzle fires on
    /// its ticks.
    /// </summary>
    private bool is_Shooting;
    private bool can_damage;
    public GameObject ref_muzzle;
    public GameObject ray_point;
    /// <summary>
    /// Next fake-chase destination, picked ahead of time and taken into current_pt when a fake
    /// chase starts.
    /// </summary>
    private Vector3 next_pt;
    private Vector3 current_pt;
    /// <summary>
    /// Upper bound on sampling attempts per get_validPOS call.
    /// </summary>
    public int hit_for_path = 20;
    public AudioClip[] ref_audios;
    public GameObject ref_bazooka_muzzle;
    private int counter_enemy;
    public WeaponController weaponControllr;
    /// <summary>
    /// This flag and the two below it make their fire animation or rocket play once per attack
    /// stage; fake_Target and chase_target_Again set them back to true.
    /// </summary>
    private bool is_anim_sit = true;
    private bool is_anim_stand = true;
    private bool is_bazooka = true;
    /// <summary>
    /// While true, Update skips the whole aggressive branch; start_Update clears it one second
    /// after a stage changes.
    /// </summary>
    private bool stop_Update = false;


    /// <summary>
    /// Player direction from this enemy's position, refreshed only while the player is inside
    /// ref_Alert_Range; reused by show_Muzzle for its hit ray.
    /// </summary>
    private Vector3 ray_direction;
    /// <summary>
    /// Guards get_validPOS: while true it returns the stored point without sampling.
    /// </summary>
    private bool have_Path = false;


    // Use this for initialization
    void Start()
    {
        // Spawn position used as the centre for patrol and fake-chase sampling.
        ref_gameObj_origin = this.gameObject.transform.position;
        next_pt = new Vector3(1, 1, 1);
        set_BasicParams();
    }

    private void set_BasicParams()
    {
        ref_agent = this.GetComponent<NavMeshAgent>();
        path = new NavMeshPath();
        ref_anim = this.GetComponent<Animation>();
        this.speed = basic_speed;
        this.health = 100;
        stop_count = default_stop_count;

        // The starting clip depends on enemy type; each type has its own clip set.
        if (ref_enemy_type.Equals(enemyType.ak47holder))
        {
            ref_anim.Play("Combat_mode");
        }
        else if (ref_enemy_type.Equals(enemyType.bazookaholder))
        {

            ref_anim.Play("MRG_COMBAT_mode_Standing");
        }
        // Lets the agent compute a new path when the current one becomes invalid.
        ref_agent.autoRepath = true;
    }

    public void alert_Enemy()
    {
        if (is_Alert)
        {
            return;
        }

        // Skipped once health has dropped to zero or below, so a killing hit does not also play
        // the alert cry.
        if (health > 0)
            GetComponent<AudioSource>().PlayOneShot(ref_alertAudio[(UnityEngine.Random.Range(0, 2))]);

        this.ref_enemyMode = enemyMode.aggressive;
        is_Alert = true;
        // Cleared so get_validPOS samples a new point around the spawn position.
        if (have_Path)
        {
            have_Path = false;
        }
        next_pt = get_validPOS(this.ref_gameObj_origin, this.range_area);
    }

    /// <summary>
    /// Driven by InvokeRepeating every 0.7 s from the attack start until chase_target_Again cancels
    /// it; a tick does nothing while is_Shooting is false.
    /// </summary>
    private void show_Muzzle()
    {
        if (ref_enemyStatus.Equals(enemyStatus.death))
        {
            return;
        }

        int counter_burstFire = UnityEngine.Random.Range(0, 10);
        // Stopping first makes each shot cut off the previous sound.
        GetComponent<AudioSource>().Stop();

        if (this.is_Shooting)
        {
            if (ref_enemy_type.Equals(enemyType.ak47holder))
            {
                GetComponent<AudioSource>().PlayOneShot(ref_audios[0]);
                this.ref_muzzle.SetActive(true);

                RaycastHit hit;
                // Hitscan shot toward the player along ray_direction, up to 100 units; it only
                // counts when the first collider hit belongs to the player's hierarchy.
                if (Physics.Raycast(ray_point.transform.position, ray_direction, out hit, 100f))
                {
                    if (hit.transform.root.CompareTag("Player"))
                    {

                        Singleton<Game_Controller>.Instance.ref_gameController.updatePlayerHealthBar("enemy");
                    }
                }



            }
            // is_bazooka limits the rocket to one launch per attack stage, even though this tick
            // repeats.
            if (ref_enemy_type.Equals(enemyType.bazookaholder) && is_bazooka)
            {

                Invoke("Fire_RPG", 0.2f);
            }

        }

    }

    private void start_Update()
    {
        // stop_forcefully does anything only after death, so the agent stays stopped when this
        // timer fires late.
        stop_forcefully();
        stop_Update = false;
    }

    /// <summary>
    /// Scheduled 2 to 4 s after an attack starts; it ends the attack by running to next_pt. The
    /// status check lets it act only when the enemy is still attacking, so a dead enemy is left
    /// alone.
    /// </summary>
    private void fake_Target()
    {
        is_anim_stand = true;
        is_bazooka = true;
        stop_forcefully();
        Debug.Log("I AM CALLING .......");
        is_Shooting = false;
        this.ref_muzzle.SetActive(false);
        this.ref_bazooka_muzzle.SetActive(false);
        GetComponent<AudioSource>().Stop();

        if (ref_enemyStatus.Equals(enemyStatus.attacking))
        {
            this.ref_muzzle.SetActive(false);
            this.ref_bazooka_muzzle.SetActive(false);
            // next_pt was chosen near the enemy's own position when the attack started.
            this.current_pt = next_pt;
            set_Enemy_Target(this.current_pt);
            // have_Path is still true from that choice, so this call returns the stored point
            // unchanged.
            next_pt = get_validPOS(this.ref_gameObj_origin, this.range_area);
            if (ref_enemy_type.Equals(enemyType.ak47holder))
            {
                ref_anim.Play("Run");
            }
            else if (ref_enemy_type.Equals(enemyType.bazookaholder))
            {

                ref_anim.Play("MRG_Run");
            }
            this.can_Move = true;
            ref_enemyStatus = enemyStatus.fake_chasing;
            this.speed = fake_chase_speed;
        }
        // The aggressive branch stays frozen one more second, then Update resumes and watches for
        // arrival at the fake point.
        Invoke("start_Update", 1f);

    }

    /// <summary>
    /// Sets can_damage by a fixed 25-unit distance to the player.
    /// </summary>
    private void player_in_range()
    {
        if (Vector3.Distance(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position, transform.position) < 25)
        {
            can_damage = true;
        }
        else
        {
            can_damage = false;
        }
    }

    private void lock_Player()
    {
        transform.LookAt(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position);
    }

    /// <summary>
    /// Ends a fake attack after its random delay and sends the enemy back to chasing the player at
    /// full chase speed. Cancelling show_Muzzle here stops the repeating shots started at the
    /// previous attack.
    /// </summary>
    private void chase_target_Again()
    {
        CancelInvoke("show_Muzzle");
        is_bazooka = true;
        is_anim_sit = true;
        is_anim_stand = true;
        stop_forcefully();
        this.ref_muzzle.SetActive(false);
        GetComponent<AudioSource>().Stop();
        is_Shooting = false;
        if (ref_enemyStatus.Equals(enemyStatus.fake_attacking))
        {
            this.can_Move = true;
            this.current_pt = next_pt;
            this.next_pt = get_validPOS(this.ref_gameObj_origin, this.range_area);
            if (ref_enemy_type.Equals(enemyType.ak47holder))
            {
                ref_anim.Play("Run");
            }
            else if (ref_enemy_type.Equals(enemyType.bazookaholder))
            {

                ref_anim.Play("MRG_Run");
            }
            this.speed = player_chase_speed;
            this.ref_enemyStatus = enemyStatus.chasing;
            set_Enemy_Target(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position);

        }
        Invoke("start_Update", 1f);
    }


    /// <summary>
    /// Played once per attack stage through is_anim_stand; it also shows the bazooka muzzle and
    /// plays the shot sound.
    /// </summary>
    private void Fire_stand_anim()
    {
        ref_anim.Play("MRG_Fire_standing");
        GetComponent<AudioSource>().PlayOneShot(ref_audios[0]);
        ref_bazooka_muzzle.SetActive(true);
        is_anim_stand = false;
    }

    private void Fire_sit_anim()
    {
        ref_anim.Play("MRG_Fire_squat");

        is_anim_sit = false;
    }

    /// <summary>
    /// Called through Invoke from show_Muzzle, and clears is_bazooka so the next repeating tick
    /// does not launch again.
    /// </summary>
    private void Fire_RPG()
    {
        // The launch comes 0.2 s after show_Muzzle and may fall after death.
        if (ref_enemyStatus.Equals(enemyStatus.death))
        {
            return;
        }
        weaponControllr.LaunchWeapon(0);
        GetComponent<AudioSource>().PlayOneShot(ref_audios[0]);
        ref_bazooka_muzzle.SetActive(true);
        is_bazooka = false;

    }



    private void Update()
    {
        // Sight check: only inside ref_Alert_Range, and only before the first alert, a ray from
        // ray_point toward the player must hit the player first to trigger alert_Enemy.
        if (Vector3.Distance(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position, transform.position) < ref_Alert_Range)
        {
            ray_direction = (Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position - transform.position);

            RaycastHit hit;
            if ((!is_Alert) && (Physics.Raycast(ray_point.transform.position, ray_direction, out hit, 1000f)))
            {
                if (hit.transform.root.CompareTag("Player"))
                {
                    alert_Enemy();
                }
            }
        }

        // Movement runs before the state logic, so state changes made below reach the agent on the
        // next frame.
        player_in_range();
        Move_Towards_Target();
        if (is_Shooting)
        {
            lock_Player();
        }
        if (ref_enemyMode.Equals(enemyMode.happy))
        {
            // Patrol begins only from idle; in happy mode any other status leaves the enemy where
            // it stands.
            if (this.ref_enemyStatus.Equals(enemyStatus.idle))
            {
                this.ref_enemyStatus = enemyStatus.petroling;
                if (ref_enemy_type.Equals(enemyType.ak47holder))
                {
                    ref_anim.Play("Walking");
                }
                else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                {

                    ref_anim.Play("MRG_Walking");
                }

                // have_Path is not cleared here, so if it is already true the stored point is
                // reused.
                set_Enemy_Target(get_validPOS(this.ref_gameObj_origin, this.range_area));
            }
            // Arrival within 1 unit of a patrol point starts a pause that counts down stop_count
            // each frame; with the default 4, the enemy idles about four seconds before picking a
            // new point.
            if (((Vector3.Distance(this.current_Target, this.transform.position) < 1)) && (this.ref_enemyStatus.Equals(enemyStatus.petroling)))
            {
                this.can_Move = false;
                this.stop_count -= Time.deltaTime;
                if (ref_enemy_type.Equals(enemyType.ak47holder))
                {
                    ref_anim.Play("IDLE");

                }
                else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                {

                    ref_anim.Play("MRG_IDLE");
                }
                if (this.stop_count <= 0)
                {
                    this.stop_count = default_stop_count;
                    can_Move = true;
                    ref_enemyStatus = enemyStatus.petroling;
                    if (ref_enemy_type.Equals(enemyType.ak47holder))
                    {
                        ref_anim.Play("Walking");
                    }
                    else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                    {

                        ref_anim.Play("MRG_Walking");
                    }

                    if (have_Path)
                    {
                        have_Path = false;
                    }
                    set_Enemy_Target(get_validPOS(this.ref_gameObj_origin, this.range_area));
                }
            }
        }
        else if (ref_enemyMode.Equals(enemyMode.aggressive))
        {
            if (stop_Update)
            {
                return;
            }

            // First aggressive frame after patrolling or idling: switches to chasing the player
            // and prepares a fake-chase point around the player's position.
            if (ref_enemyStatus.Equals(enemyStatus.petroling) || ref_enemyStatus.Equals(enemyStatus.idle))
            {
                can_Move = true;
                this.speed = player_chase_speed;
                if (ref_enemy_type.Equals(enemyType.ak47holder))
                {
                    ref_anim.Play("Run");
                }
                else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                {

                    ref_anim.Play("MRG_Run");
                }
                ref_enemyStatus = enemyStatus.chasing;
                set_Enemy_Target(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position);
                if (have_Path)
                {
                    have_Path = false;
                }
                next_pt = get_validPOS(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position, this.range_area);
            }

            // The distance is measured to current_Target, which is the player while chasing and
            // the fake point while fake chasing.
            if (Vector3.Distance(this.current_Target, this.transform.position) < this.attacking_Dist)
            {
                if (ref_enemyStatus.Equals(enemyStatus.chasing))
                {
                    // Freezes the aggressive branch so this transition runs once; fake_Target
                    // later restarts it through start_Update.
                    stop_Update = true;
                    this.can_Move = false;
                    ref_enemyStatus = enemyStatus.attacking;
                    if (have_Path)
                    {
                        have_Path = false;
                    }
                    // have_Path is cleared just above, so this samples a new fallback point around
                    // the enemy for fake_Target to use.
                    next_pt = get_validPOS(transform.position, this.range_area);
                    ref_muzzle.SetActive(false);
                    is_Shooting = true;
                    if (ref_enemy_type.Equals(enemyType.ak47holder))
                    {

                        ref_anim.Play("Fire_standing");
                        // The first tick fires at once, then one every 0.7 s, alongside the
                        // fake_Target timer.
                        InvokeRepeating("show_Muzzle", 0f, 0.7f);
                        Invoke("fake_Target", (UnityEngine.Random.Range(2f, 4f)));
                    }

                    else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                    {
                        if (is_anim_stand)
                        {
                            Fire_stand_anim();
                        }
                        InvokeRepeating("show_Muzzle", 0f, 0.7f);
                        Invoke("fake_Target", (UnityEngine.Random.Range(2f, 4f)));

                    }
                }
                else if (ref_enemyStatus.Equals(enemyStatus.fake_chasing))
                {
                    // No start_Update is scheduled here; the branch stays frozen until
                    // chase_target_Again schedules one.
                    stop_Update = true;

                    if (ref_enemy_type.Equals(enemyType.ak47holder))
                    {
                        Debug.Log("I am Fake Firing");

                        this.can_Move = false;
                        this.lock_Player();
                        ref_anim.Play("Fire_squat");
                        GetComponent<AudioSource>().Stop();
                        this.ref_muzzle.SetActive(false);
                        is_Shooting = true;
                        this.ref_enemyStatus = enemyStatus.fake_attacking;
                        // Reload at 2 s and fire_again 1.5 s later, both before chase_target_Again
                        // at 6 or 7 s (int bounds exclude 8).
                        Invoke("call_Reloading", 2f);
                        Invoke("chase_target_Again", (UnityEngine.Random.Range(6, 8)));
                    }
                    else if (ref_enemy_type.Equals(enemyType.bazookaholder))
                    {
                        Debug.Log("I am Fake Bazooka Firing");
                        this.can_Move = false;
                        this.lock_Player();
                        if (is_anim_sit)
                        {
                            Fire_sit_anim();
                        }
                        is_Shooting = true;
                        this.ref_enemyStatus = enemyStatus.fake_attacking;

                        Invoke("chase_target_Again", (UnityEngine.Random.Range(2f, 4f)));

                    }
                }
            }

            // Keeps the destination on the player's current position every frame while chasing.
            if (ref_enemyStatus.Equals(enemyStatus.chasing))
            {
                set_Enemy_Target(Singleton<Game_Controller>.Instance.ref_gameController.player.transform.position);
            }
        }
    }

    private void set_Enemy_Target(Vector3 ref_target)
    {
        this.current_Target = ref_target;
    }

    /// <summary>
    /// Pauses the rifle's shots during the fake attack by clearing is_Shooting, then fire_again
    /// sets it back.
    /// </summary>
    private void call_Reloading()
    {
        if (ref_enemyStatus.Equals(enemyStatus.death))
        {
            return;
        }
        is_Shooting = false;
        ref_muzzle.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(ref_audios[1]);
        ref_anim.Play("Reload_standing");
        Invoke("fire_again", 1.5f);
    }

    private void fire_again()
    {
        if (ref_enemyStatus.Equals(enemyStatus.death))
        {
            return;
        }
        is_Shooting = true;
        ref_anim.Play("Fire_standing");
    }

    /// <summary>
    /// Acts only after death: forces the agent to a stop and clears can_Move so later frames cannot
    /// restart it.
    /// </summary>
    private void stop_forcefully()
    {
        if (ref_enemyStatus.Equals(enemyStatus.death))
        {
            if (this.ref_agent != null)
            {

                this.ref_agent.acceleration = 40f;
                this.ref_agent.speed = 0f;
                this.ref_agent.Stop();
                this.can_Move = false;
            }
            return;
        }
    }

    /// <summary>
    /// Called every frame from Update, so the agent's speed and destination always follow the
    /// latest speed, can_Move and current_Target.
    /// </summary>
    private void Move_Towards_Target()
    {
        stop_forcefully();

        if (this.can_Move)
        {

            if (this.ref_agent != null)
            {

                this.ref_agent.acceleration = 20f;
                this.ref_agent.speed = this.speed;
                this.ref_agent.Resume();
                this.ref_agent.SetDestination(this.current_Target);
            }
        }
        else
        {
            if (this.ref_agent != null)
            {

                this.ref_agent.acceleration = 40f;
                this.ref_agent.speed = 0f;
                this.ref_agent.Stop();
                this.can_Move = false;
            }
        }
    }

    public void generate_blood(Transform ref_hitPT)
    {

    }

    /// <summary>
    /// Each hit first calls stop_forcefully, which holds the agent still when the enemy is already
    /// dead.
    /// </summary>
    public void ApplyDamage(int Damage)
    {
        stop_forcefully();
        print("sam damage is " + Damage);
        health -= Damage;

        if ((health < anger_Threshold) && (!is_Alert))
        {
            alert_Enemy();
        }

        // A dead enemy is not handled again on later hits before the object is destroyed.
        if (health <= 0 && !ref_enemyStatus.Equals(enemyStatus.death))
        {
            emeyDied();
        }
    }

    /// <summary>
    /// Sets the death status before the clips play, so every pending Invoke callback that checks it
    /// does nothing.
    /// </summary>
    private void emeyDied()
    {
        stop_forcefully();
        this.is_Shooting = false;
        this.can_Move = false;
        this.ref_muzzle.SetActive(false);
        GetComponent<AudioSource>().Stop();
        this.ref_enemyStatus = enemyStatus.death;
        GetComponent<AudioSource>().PlayOneShot(ref_death_sound);
        if (ref_enemy_type.Equals(enemyType.ak47holder))
        {

            // The death clip matches the pose: the squat death plays if the squat fire clip is
            // running.
            if (ref_anim.IsPlaying("Fire_squat"))
            {

                ref_anim.Play("Daying_squat");
            }
            else
            {
                ref_anim.Play("Daying_on_belt");
            }
        }
        if (ref_enemy_type.Equals(enemyType.bazookaholder))
        {


            if (ref_anim.IsPlaying("MRG_Fire_squat"))
            {

                ref_anim.Play("MRG_Daying_squat");
            }
            else
            {
                ref_anim.Play("MRG_Daying_on_belt");
            }
        }
        counter_enemy++;
        // Clearing the tag stops the object from matching "Player" or other tag checks while the
        // death clip plays out; it is destroyed after 5 s.
        this.gameObject.tag = "Untagged";
        Destroy(this.gameObject, 5f);
        GameController.addScore = true;
        Singleton<Game_Controller>.Instance.ref_gameController.UpdateGame();
        if (Singleton<Game_Controller>.Instance.ref_sceneController != null)
            Singleton<Game_Controller>.Instance.ref_sceneController.enemie_Died();
    }

    private Vector3 get_validPOS(Vector3 ref_origin, float range)
    {
        // Samples up to hit_for_path times until one yields a complete path; if none does, the
        // previously stored position comes back. Once have_Path is true the loop is skipped and
        // the stored position comes back unchanged, so callers clear have_Path first when they
        // want a fresh point. Partial or invalid paths, or a sample that misses the NavMesh within
        // 1 unit, just retry.
        for (int i = 0; i < hit_for_path && !(have_Path); i++)
        {
            NavMeshHit nav_Hit;
            // A random point in a sphere of radius range around the origin; with range 10 and
            // origin (0,0,0) it lies within 10 units before being snapped onto the NavMesh.
            Vector3 testVec = range * UnityEngine.Random.insideUnitSphere + ref_origin;
            // The area mask -1 accepts every NavMesh area; the point must be within 1 unit of the
            // mesh.
            if (NavMesh.SamplePosition(testVec, out nav_Hit, 1f, -1))
            {
                // A true return only means a path was computed; whether it reaches the point is
                // decided by path.status below.
                if (ref_agent.CalculatePath(nav_Hit.position, path))
                {
                    switch (path.status)
                    {
                        case NavMeshPathStatus.PathComplete:
                            ref_valid_POS = nav_Hit.position;
                            have_Path = true;
                            break;

                        case NavMeshPathStatus.PathPartial:
                            Debug.Log("Partial");
                            break;

                        case NavMeshPathStatus.PathInvalid:
                            Debug.Log("Invalid");
                            break;
                    }
                }
            }
        }
        return ref_valid_POS;
    }
}
