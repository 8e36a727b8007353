/*
 * Animates a blink. animateTime starts at a random value in [0, 1] and runs down at 5 per second,
 * scaling y and z by its cosine until it passes -π. The eye then holds for one second before the
 * blink restarts at 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class eyeAnimate : MonoBehaviour {
    float animateTime;
    Vector3 originScale;
    float waiteTime;
    // Start is called before the first frame update
    void Start()
    {
        originScale = transform.localScale;
        animateTime = UnityEngine.Random.Range(0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        float scale = 5;
        if (animateTime > -Mathf.PI) {
            animateTime -= Time.deltaTime * scale;
            // The cosine falls from 1 to 0 at -π/2, where the eye is flat, then to -1; depth
            // always keeps only 30% of originScale.z.
            transform.localScale = new Vector3(originScale.x, Mathf.Cos(animateTime)* originScale.y, Mathf.Cos(animateTime)* originScale.z*0.3f);
            waiteTime = 1;
        } else {
            if (waiteTime < 0) {
                animateTime = 0;
            }else {
                waiteTime -= Time.deltaTime;
            }
        }
    }

    IEnumerator waite()
    {
        yield return new WaitForSeconds(1);
        animateTime = 0;
    }

}
