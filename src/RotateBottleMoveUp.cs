/*
 * Nudges the object left and rotates it slightly in a repeating loop. Each pass waits 0.1 s, moves
 * it by one frame's deltaTime, waits 0.5 s, rotates it by deltaTime degrees about x, and waits 2 s
 * before it starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateBottleMoveUp : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(BottleMoveUp());
    }

    // Update is called once per frame
    void Update()
    {

    }


    IEnumerator BottleMoveUp()
    {
        yield return new WaitForSeconds(0.1f);
        print("fdfdf");
        transform.position += Vector3.left * Time.deltaTime;
        yield return new WaitForSeconds(0.5f);
        transform.Rotate(Vector3.right * Time.deltaTime);
        yield return new WaitForSeconds(2.0f);
        // Starts a fresh coroutine each pass instead of looping, so the cycle repeats about every
        // 2.6 s for as long as the object lives.
        StartCoroutine(BottleMoveUp());
    }
}
