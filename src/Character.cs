/*
 * Base for characters that steer, collide and push each other, sharing one static list and the
 * tuning values in global.instance. Start registers the character and picks a skin. FixedUpdate
 * turns direction toward targetDirection, caps and drives velocity, runs the squash animation and
 * checks the ground. OnCollisionEnter pushes the pair apart, may add an attack push and records
 * the other as bumper, so a death within two seconds lets ondie make that bumper grow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour {
    protected Vector2 direction = new Vector2(0, 1);
    protected Vector2 targetDirection = new Vector2(0, 1);

    protected Character bumper;

    [HideInInspector]
    public Vector3 originScale;
    [HideInInspector]
    public string showName= "me";
    [HideInInspector]
    public float scale=1;
    public bool alive = true;

    protected static List<Character> Characters = new List<Character>();

    public bool fall;

    float animateTime;
    static float animateLength = 0.2f;

    public GameObject body;
    public GameObject body2;
    public GameObject avatar;
    public GameObject avatar2;

    public List<Texture> textures;

    public ParticleSystem ps;

    protected Transform realBody;

    float bumpingCooldown;
    /// <summary>
    /// Seconds during which a death still credits bumper; set to 2 on each collision.
    /// </summary>
    float bumperValid;

    public virtual int getSkinIndex()
    {
        // The int Range excludes its max, giving 0 to 4, so textures needs five entries.
        return UnityEngine.Random.Range(0,5);
    }

    protected virtual void Start()
    {
        if (!global.instance.clears.ContainsKey("Character")) {
            global.instance.clears["Character"] = () => Characters.Clear();
        }
        Characters.Add(this);
        targetDirection = direction = new Vector2(transform.forward.x, transform.forward.z);
        originScale = transform.GetChild(0).localScale;
        int skin = getSkinIndex();
        // Skins 0–2 use body/avatar and 3–4 use body2/avatar2; the other avatar is hidden and
        // realBody follows the shown one.
        if (skin < 3) {
            body.GetComponent<Renderer>().material.mainTexture = textures[skin];
            avatar2.SetActive(false);
            realBody = avatar.transform;
        } else {
            body2.GetComponent<Renderer>().material.mainTexture = textures[skin];
            avatar.SetActive(false);
            realBody = avatar2.transform;

        }
    }

    protected virtual void FixedUpdate()
    {

        bumpingCooldown -= Time.deltaTime;
        bumperValid -= Time.deltaTime;

        animateTime -= Time.deltaTime;
        if (animateTime <= 0) {
            transform.GetChild(0).localScale = originScale;
        }
        if (animateTime > 0) {
            // This peaks at animateTime 0.1, where rate 0.1 makes child 0 0.8× wide and 1.1× tall
            // and deep; it is 0 at both ends of the 0.2 s run.
            float rate = 0.1f * Mathf.Sin(animateTime * Mathf.PI / animateLength);
            transform.GetChild(0).localScale = new Vector3(originScale.x * (1 - 2 * rate), originScale.y * (1 + rate), originScale.z * (1 + rate));
        }

        float oldDirection = Mathf.Atan2(direction.y, direction.x);
        float targetDirectionF = Mathf.Atan2(targetDirection.y, targetDirection.x);

        // Angles go into [0, 2π) and their difference into [-π, π], so the turn takes the short
        // way: from 350° to 10° the raw -340° becomes +20°. It is then clamped to turnSpeed
        // radians per second.
        if (oldDirection < 0) {
            oldDirection += 2 * Mathf.PI;
        }
        if (targetDirectionF < 0) {
            targetDirectionF += 2 * Mathf.PI;
        }

        float diffDirection = targetDirectionF - oldDirection;
        if (diffDirection > Mathf.PI) {
            diffDirection -= 2 * Mathf.PI;
        }
        if (diffDirection < -Mathf.PI) {
            diffDirection = 2 * Mathf.PI + diffDirection;
        }
        float range = global.instance.turnSpeed * Time.deltaTime;
        if (Mathf.Abs(diffDirection) > range) {
            diffDirection = Mathf.Sign(diffDirection) * range;
        }
        oldDirection += diffDirection;

        direction = new Vector2(Mathf.Cos(oldDirection), Mathf.Sin(oldDirection));
        // Yaw is 90° minus the angle, so direction +x gives yaw 90°, facing world +x.
        transform.rotation = Quaternion.Euler(0, -oldDirection * 180 / Mathf.PI+90, 0);

        Vector3 v = GetComponent<Rigidbody>().velocity;
        if (v.magnitude > global.instance.maxSpeed) {
            GetComponent<Rigidbody>().velocity = v.normalized * global.instance.maxSpeed;

        }

        float realWalkSpeed = global.instance.walkSpeed;

        if (GetComponent<Player>() != null) {
            realWalkSpeed = global.instance.playerSpeed;
        }

        // This uses the velocity read before the cap. Force is scaled by mass, so acceleration is
        // the same at any size, and it is added only at or below walk speed (playerSpeed for a
        // Player).
        if (v.magnitude <= realWalkSpeed) {
            GetComponent<Rigidbody>().AddForce(new Vector3(this.direction.x, 0, this.direction.y) * global.instance.force * GetComponent<Rigidbody>().mass);
        }




        if (transform.position.y < -1 && alive) {
            ondie();
        }

        // Ground means layer 10 within 10 units below; without it the character moves from layer
        // 11 to layer 0 and is marked falling.
        if (!Physics.Raycast(transform.position, new Vector3(0, -1e9f, 0), 10, 1 << 10)) {
            gameObject.layer = 0;
            fall = true;
        } else {
            gameObject.layer = 11;
            fall = false;
        }


        transform.GetChild(2).gameObject.SetActive(false);

        // The third child shows only on Characters[0] when it beats Characters[1], with being
        // alive counting 100 and scale 10: both alive at scales 3 and 2 gives 10 > 0.
        if (Characters[0] == this) {
            if (Characters.Count >= 2) {
                if ((((alive?1:0)-(Characters[1].alive?1:0)) * 100+ (scale - Characters[1].scale) * 10)>0 ) {
                    transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }


    }

    public virtual void ondie()
    {
        alive = false;
        gameObject.SetActive(false);
        // The bumper's scale s becomes s+1, its mass grows by (s+1)/s and its size by the cube
        // root of that: from s=1 mass doubles and size grows about 1.26×.
        if (bumper != null) {
            if (bumper.alive && bumperValid>0) {
                bumper.transform.localScale *= Mathf.Pow(bumper.scale + 1, 1 / 3f)/ Mathf.Pow(bumper.scale, 1 / 3f);
                bumper.GetComponent<Rigidbody>().mass *= (bumper.scale + 1) / bumper.scale;
                bumper.scale++;
                bumper.SendMessage("OnMsg", "kill", SendMessageOptions.DontRequireReceiver);
                bumper = null;
            }
        }
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        Character e = collision.gameObject.GetComponent<Character>();
        if (e != null) {
            Vector3 dir = (transform.position - e.transform.position).normalized;

            animateTime = animateLength;

            transform.GetChild(0).localScale = originScale;

            // realBody is detached while child 0 turns toward the hit. Parent changes keep world
            // pose, so the squash axis follows the hit while the visible body keeps its facing.
            realBody.parent = transform;
            transform.GetChild(0).localRotation = Quaternion.Euler(0, Mathf.Asin(Vector3.Dot(dir, transform.forward)) * 180 / Mathf.PI, 0);
            realBody.parent = transform.GetChild(0);






            // Geometric mean of the two masses, so the push is the same from either side.
            float f = Mathf.Pow(GetComponent<Rigidbody>().mass * e.GetComponent<Rigidbody>().mass, 0.5f);
            GetComponent<Rigidbody>().AddForce((dir) * global.instance.bumperForce * f);
            // An attack needs both cooldowns over, the other facing toward this (dot > 0.3) and
            // this facing away from it (dot > 0.5). This then gets a forward push, and the other
            // gets a 0.2 s cooldown and an "attack" message; otherwise it just gets "bump".
            if (bumpingCooldown <= 0 && e.bumpingCooldown < 0 && Vector3.Dot(dir, e.transform.forward) > 0.3f && Vector3.Dot(dir, transform.forward) > 0.5f) {
                GetComponent<Rigidbody>().AddForce(new Vector3(transform.forward.x,0, transform.forward.z) * global.instance.attackForce * f);
                e.bumpingCooldown = 0.2f;
                if (ps != null) {
                    ps.Play();
                }

                Debug.Log("attack" + name);

                e.SendMessage("OnMsg", "attack", SendMessageOptions.DontRequireReceiver);
            } else {
                e.SendMessage("OnMsg", "bump", SendMessageOptions.DontRequireReceiver);

            }
            bumper = collision.gameObject.GetComponent<Character>();
            bumperValid = 2;
        }
    }
}
