/*
 * Counts fallingTime down; once it passes zero the object jitters each frame with random turns of
 * up to 60 degrees per second on each axis. After shakeTime more seconds it also drops, with
 * fallSpeed growing by gravity each frame.
 */
using System;
using UnityEngine;

public class BrickFall : MonoBehaviour {
    public float fallingTime;
    float fallSpeed;
    float gravity = -9.8f;
    float shakeTime=1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        fallingTime -= Time.deltaTime;
        if (fallingTime < 0) {
            float range = 60 * Time.deltaTime;
            transform.Rotate(new Vector3(UnityEngine.Random.Range(-range, range), UnityEngine.Random.Range(-range, range), UnityEngine.Random.Range(-range, range)));
            if (fallingTime < -shakeTime) {
                fallSpeed += gravity * Time.deltaTime;
                transform.position += new Vector3(0, fallSpeed * Time.deltaTime, 0);
            }
        }
    }
}
