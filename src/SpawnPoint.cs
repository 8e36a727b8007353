/*
 * Each spawn point adds itself to a static list on Start and ensures that global holds a "spawn"
 * clear callback and a "spawn" init callback. The init callback removes up to spawnNum random
 * points from the list and instantiates the npc prefab near each one. It offsets each by up to
 * spawnRange on x and z, so every point is used at most once per run.
 */
using System.Collections.Generic;
using UnityEngine;


public class SpawnPoint : MonoBehaviour {
    public static List<SpawnPoint> SpawnPoints = new List<SpawnPoint>();
    void Start() {
        if (!global.instance.clears.ContainsKey("spawn")) {
            global.instance.clears["spawn"] = () => {
                SpawnPoints.Clear();
            };
        }
        if (!global.instance.inites.ContainsKey("spawn")) {
            global.instance.inites["spawn"] = () => {
                int cnt = 0;
                // The loop stops early when points run out before spawnNum is reached.
                while (cnt < global.instance.spawnNum && SpawnPoints.Count > 0) {
                    cnt++;
                    var index = Random.Range(0, SpawnPoints.Count);
                    var sp = SpawnPoints[index];
                    SpawnPoints.Remove(sp);
                    float Range = global.instance.spawnRange;
                    Instantiate(global.instance.npc, sp.transform.position + new Vector3(Random.Range(-Range, Range), 0, Random.Range(-Range, Range)), sp.transform.rotation);
                }
            };
        }
        if (!global.instance.displaySpawnPoint) {
            GetComponent<Renderer>().enabled = false;
        }
        SpawnPoints.Add(this);
    }
}
