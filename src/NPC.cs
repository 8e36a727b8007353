/*
 * Drives a computer-controlled Character by writing a heading into targetDirection on each physics
 * step, which the base class then acts on. When the NPC has no target it scans the other
 * characters. It chases the nearest smaller one it can see, sometimes picks any visible one, or
 * else roams to a random reachable NavigatePoint. Targets are forgotten when coolDown runs out, on
 * any collision with a character or obstacle, when the enemy dies or falls or a layer 9 hit blocks
 * it, and whenever speed exceeds 1.3 times walkSpeed. In that last case the NPC steers against its
 * own velocity instead. Display names come from one static list that the first NPC to start
 * builds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NPC : Character {
    /// <summary>
    /// Seconds left until enemy and navigatePoint are wiped. It starts at a random 1 to 3 seconds,
    /// so NPCs created together do not all reselect on the same step.
    /// </summary>
    private float coolDown;
    private GameObject navigatePoint;
    private GameObject enemy;
    /// <summary>
    /// Scratch list reused for two searches: first visible characters, then candidate navigation
    /// points. It is cleared before each fill.
    /// </summary>
    List<GameObject> pointsTochoose = new List<GameObject>();
    protected override void Start() {
        base.Start();
        coolDown = Random.Range(1f, 3f);
        // nameList is static, so only the first NPC to reach Start builds it and every later NPC
        // draws from the same array.
        if (nameList == null) {
            string nameStr = "Sophia，Emma，Olivia，Isabella，Ava，Lily，Zoe，Chloe，Mia，Madison，Emily，Ella，Madelyn，Abigail，Aubrey，Addison，Avery，Layla，Hailey，Amelia，Hannah，Charlotte，Kaitlyn，Harper，Kaylee，Sophie，Mackenzie，Peyton，Riley，Grace，Brooklyn，Sarah，Aaliyah，Anna，Arianna，Ellie，Natalie，Isabelle，Lillian，Evelyn，Elizabeth，Lyla，Lucy，Claire，Makayla，Kylie，Audrey，Maya，Leah，Gabriella，Annabelle，Savannah，Nora，Reagan，Scarlett，Samantha，Alyssa，Allison，Elena，Stella，Alexis，Victoria，Aria，Molly，Maria，Bailey，Sydney，Bella，Mila，Taylor，Kayla，Eva，Jasmine，Gianna，Alexandra，Julia，Eliana，Kennedy，Brianna，Ruby，Lauren，Alice，Violet，Kendall，Morgan，Caroline，Piper，Brooke，Elise，Alexa，Sienna，Reese，Clara，Paige，Kate，Nevaeh，Sadie，Quinn，Isla，Eleanor";
            nameStr += "，Aiden，Jackson，Ethan，Liam，Mason，Noah，Lucas，Jacob，Jayden，Jack，Logan，Ryan，Caleb，Benjamin，William，Michael，Alexander，Elijah，Matthew，Dylan，James，Owen，Connor，Brayden，Carter，Landon，Joshua，Luke，Daniel，Gabriel，Nicholas，Nathan，Oliver，Henry，Andrew，Gavin，Cameron，Eli，Max，Isaac，Evan，Samuel，Grayson，Tyler，Zachary，Wyatt，Joseph，Charlie，Hunter，David，Anthony，Christian，Colton，Thomas，Dominic，Austin，John，Sebastian，Cooper，Levi，Parker，Isaiah，Chase，Blake，Aaron，Alex，Adam，Tristan，Julian，Jonathan，Christopher，Jace，Nolan，Miles，Jordan，Carson，Colin，Ian，Riley，Xavier，Hudson，Adrian，Cole，Brody，Leo，Jake，Bentley，Sean，Jeremiah，Asher，Nathaniel，Micah，Jason，Ryder，Declan，Hayden，Brandon，Easton，Lincoln，Harrison";


            // Splits on the fullwidth comma '，' used in the string above, not the ASCII comma.
            nameList = nameStr.Split('，');
        }

        // The integer overload of Random.Range excludes its maximum, so the index falls in 0 to
        // Length - 1.
        showName = nameList[Random.Range(0, nameList.Length)];
    }

    protected override void FixedUpdate() {
        // Dead NPCs skip both the base update and all target logic.
        if (!alive) return;
        base.FixedUpdate();
        // Forces a fresh choice about every 2 seconds. For example, a starting coolDown of 1.5
        // with deltaTime 0.02 reaches zero after 75 steps, then resets to 2.
        if (coolDown <= 0f) {
            enemy = null;
            navigatePoint = null;
            coolDown = 2f;
        }
        else coolDown -= Time.deltaTime;
        if (enemy != null) {
            // An enemy that is dead or has fallen is dropped at once.
            if (!(enemy.GetComponent<Character>().alive && !enemy.GetComponent<Character>().fall)) {
                enemy = null;
            }
        }
        if (enemy != null) {
            // Casts along the NPC's facing for the distance to the enemy. Any layer 9 collider hit
            // within that length drops the enemy.
            if (Physics.Raycast(transform.position, transform.forward, (enemy.transform.position - transform.position).magnitude,
                1 << 9)) {
                enemy = null;
            }

        }

        Vector3 velocity = GetComponent<Rigidbody>().velocity;

        // Target selection and steering happen only below 1.3 times walkSpeed. Faster than that,
        // the else branch brakes instead.
        if (velocity.magnitude < global.instance.walkSpeed*1.3f) {
            if (enemy == null && navigatePoint == null) {
                pointsTochoose.Clear();
                Character prey = null;
                // Large starting distance, so the first smaller visible character becomes prey.
                float enemyDist = 1000000;
                foreach (var element in Characters) {
                    if (element != this && element.alive && !element.fall) {
                        float dist = (element.transform.position - transform.position).magnitude;
                        if (dist < global.instance.roi) {
                            // The line of sight is tested as a corridor rather than a single ray.
                            // The direction is rotated 90 degrees in the x/z plane ((x, z) becomes
                            // (-z, x)) and scaled by the cube root of scale over 4, which gives an
                            // offset of 0.5 at scale 8. Two parallel rays are cast at plus and
                            // minus that offset.
                            Vector3 side = (element.transform.position - transform.position).normalized;
                            side = new Vector3(-side.z, side.y, side.x) * Mathf.Pow(this.scale, 1 / 3f) / 4;

                            if (!Physics.Raycast(transform.position + side, (element.transform.position - transform.position).normalized, (element.transform.position - transform.position).magnitude, 1 << 9)) {
                                if (!Physics.Raycast(transform.position - side, (element.transform.position - transform.position).normalized, (element.transform.position - transform.position).magnitude, 1 << 9)) {
                                    // Every character with both rays clear becomes a candidate.
                                    // Only those with a smaller scale compete as prey, and the
                                    // closest of them is kept.
                                    pointsTochoose.Add(element.gameObject);
                                    if (element.scale < scale) {
                                        if (dist < enemyDist) {
                                            prey = element;
                                            enemyDist = dist;

                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                if (enemy == null) {
                    // When prey exists, it is chased 70 percent of the time. Otherwise the NPC
                    // tries a random visible character.
                    if (prey != null && Random.Range(0f, 1f) > 0.3f) {
                        enemy = prey.gameObject;
                    }
                    else {
                        if (pointsTochoose.Count > 0) {
                            // The index runs from 0 to floor(count × 1.2) inclusive, and values
                            // past the list end choose nothing, which leaves the NPC to roam. With
                            // 5 candidates, Random.Range(0, 7) gives 0 to 6, so 2 out of 7 draws
                            // pick no enemy.
                            int index = Random.Range(0, (int)(pointsTochoose.Count * 1.2f) + 1);
                            if (index < pointsTochoose.Count) {
                                enemy = pointsTochoose[index];
                                navigatePoint = null;
                            }
                        }
                    }
                }
            }
            if (enemy != null) {
                Vector3 target = enemy.transform.position - transform.position;
                target = target.normalized;
                // The heading toward the enemy is refreshed on only about 10 percent of steps,
                // with up to 0.5 jitter per axis. On other steps targetDirection keeps its
                // previous value, and the y part is discarded.
                if (Random.Range(0f, 1f) > 0.9f) {
                    target += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * 0.5f;
                    target = target.normalized;
                    targetDirection = new Vector2(target.x, target.z);
                }
            }
            else if (enemy == null) {
                if (navigatePoint == null) {
                    pointsTochoose.Clear();
                    foreach (var element in NavigatePoint.NavigatePoints) {
                        if (element != navigatePoint) {
                            // Navigation points are considered only within navigateDistance and
                            // only when both corridor rays, built as for characters, are clear of
                            // layer 9.
                            if ((element.transform.position - transform.position).magnitude < global.instance.navigateDistance) {

                                Vector3 side = (element.transform.position - transform.position).normalized;
                                side = new Vector3(-side.z, side.y, side.x) * Mathf.Pow(this.scale, 1 / 3f) / 4;

                                if (!Physics.Raycast(transform.position + side, (element.transform.position - transform.position).normalized, (element.transform.position - transform.position).magnitude, 1 << 9)) {
                                    if (!Physics.Raycast(transform.position - side, (element.transform.position - transform.position).normalized, (element.transform.position - transform.position).magnitude, 1 << 9)) {
                                        // A point is kept only if a layer 10 collider lies within
                                        // 10 units directly below it.
                                        if (Physics.Raycast(element.transform.position, new Vector3(0, -1000000000, 0), 10, 1 << 10)) {
                                            pointsTochoose.Add(element.gameObject);
                                        }

                                    }
                                }


                            }
                        }

                    }
                    if (pointsTochoose.Count > 0) {
                        // One candidate is picked at random. With none, navigatePoint stays null
                        // and targetDirection is left unchanged.
                        navigatePoint = pointsTochoose[Random.Range(0, pointsTochoose.Count)];
                    }
                }
                if (navigatePoint != null) {
                    // Steers toward the point until within reachDistance, then clears it so the
                    // next step chooses a new one.
                    if ((navigatePoint.transform.position - transform.position).magnitude > global.instance.reachDistance) {
                        Vector3 toPoint = (navigatePoint.transform.position - transform.position);
                        targetDirection = new Vector2(toPoint.x, toPoint.z);

                    }
                    else {
                        navigatePoint = null;
                    }
                }
            }

        }
        else {
            enemy = null;
            navigatePoint = null;
            // Too fast: both targets are dropped and the NPC steers opposite its horizontal
            // velocity.
            targetDirection = new Vector2(-velocity.x, -velocity.z);

        }
    }

    protected override void OnCollisionEnter(Collision collision) {
        base.OnCollisionEnter(collision);
        // Bumping into any character or obstacle makes the NPC pick new targets on the next step.
        if (collision.gameObject.GetComponent<Character>() != null) {
            enemy = null;
            navigatePoint = null;
        }
        if (collision.gameObject.GetComponent<obstacle>() != null) {
            enemy = null;
            navigatePoint = null;
        }
    }
    /// <summary>
    /// Editor-only debug lines show the current corridor: green to the enemy and grey to the
    /// navigation point. They use an offset of one fifth, slightly narrower than the quarter used
    /// by the raycasts.
    /// </summary>
    void OnDrawGizmos() {
        if (!alive) return;
        if (enemy != null) {
            Gizmos.color = Color.green;
            var p1 = (enemy.transform.position - transform.position).normalized;
            p1 = new Vector3(-p1.z, p1.y, p1.x) * Mathf.Pow(this.scale, 1 / 3f) / 5;

            Gizmos.DrawLine(transform.position + p1,
                enemy.transform.position + p1);
            Gizmos.DrawLine(transform.position - p1, 
                enemy.transform.position - p1);
        }
        if (navigatePoint != null) {
            var p2 = (navigatePoint.transform.position - transform.position).normalized;
            p2 = new Vector3(-p2.z, p2.y, p2.x) * Mathf.Pow(this.scale, 1 / 3f) / 5;
            Gizmos.color = Color.grey;
            Gizmos.DrawLine(transform.position + p2,
                navigatePoint.transform.position + p2);
            Gizmos.DrawLine(transform.position - p2, 
                navigatePoint.transform.position - p2);
        }


    }
    void OnGUI() {
        // Name labels are hidden once an object named "nRank" exists in the scene, as Player's end
        // screen looks that object up.
        if(GameObject.Find("nRank")!=null) return;
        // Places the label 70 pixels above the NPC's screen position.
        Vector2 screenPoint = Camera.main.WorldToScreenPoint(transform.position) + new Vector3(0, 70f, 0);
        // Screen coordinates grow upward from the bottom while GUI coordinates grow downward, so y
        // is flipped.
        screenPoint = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
        Vector2 sz = GUI.skin.label.CalcSize(new GUIContent(showName));
        GUI.color = Color.white;
        GUI.skin.label.fontSize = 30;
        // The label is centred horizontally on the point, with its bottom edge sitting on it.
        GUI.Label(new Rect(screenPoint.x - sz.x / 2, screenPoint.y - sz.y, sz.x, sz.y), showName);
    }
    static string[] nameList = null;
}
