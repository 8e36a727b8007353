/*
 * Holds the scene's shared tuning values and a static instance, set in Awake, that other
 * components read for speeds, forces and display flags. clears collects reset callbacks that
 * components register by key. On the first Update, every registered inites callback runs once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class global : MonoBehaviour {

    public int level;
    public GameObject npc;

    public static global instance;


    public float walkSpeed =1.5f;

    public float playerSpeed = 1.6f;
    public float maxSpeed=6;
    public float bumperForce=1;
    public float attackForce=1;
    public float turnSpeed=1;
    public float force=1;

    public float roi = 10;

    public float navigateDistance=10;


    public float reachDistance=1;

    public bool displayNavigatePoint = true;

    public bool displaySpawnPoint = true;

    public float spawnNum = 10;

    public float spawnRange = 1;

    public bool displayobstacle = true;

    public bool begined;
    bool inited;

    public Dictionary<string, Action> clears = new Dictionary<string, Action>();
    public Dictionary<string, Action> inites = new Dictionary<string, Action>();
    private void Awake()
    {
        instance = this;
    }


    // Update is called once per frame
    void Update()
    {
        if (!inited) {
            inited = true;
            foreach (Action i in inites.Values) {
                i.Invoke();
            }
        }
    }
}
