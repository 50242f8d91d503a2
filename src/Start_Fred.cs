/*
 * Coroutine that, at random intervals, activates a randomly chosen pair from obj_LIST and
 * mobs_LIST and removes it, until mobs_LIST is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Start_Fred : MonoBehaviour {

    public List<GameObject> obj_LIST;
    public List<GameObject> mobs_LIST;
    int random_mob_ID;
    public int minRandomStart_time = 1;
    public int maxRandomStart_time = 10;

    IEnumerator Start () 
	{
        while (mobs_LIST.Count != 0)
        {
            // Integer Random.Range excludes the max, so with the defaults each wait is 1 to 9
            // seconds.
            yield return new WaitForSeconds(Random.Range(minRandomStart_time, maxRandomStart_time));
            // The index comes from mobs_LIST but is used in both lists, which are paired by
            // position.
            random_mob_ID = Random.Range(0, mobs_LIST.Count);

            obj_LIST[random_mob_ID].SetActive(true);
            print(obj_LIST[random_mob_ID].name);
            obj_LIST.RemoveAt(random_mob_ID);
            mobs_LIST[random_mob_ID].SetActive(true);
            mobs_LIST.RemoveAt(random_mob_ID);
        }
        print("Массив закончен");
    }
}
