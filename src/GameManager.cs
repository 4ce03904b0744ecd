/*
 * Holds the shared score and game-over panel, and spawns a random prefab from targets every
 * spawnRate seconds, forever. Target instances read and change puntos and gover through it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    [Tooltip("Lista de objetos que saldrán por pantalla")] public List<GameObject> targets;
    public int puntos;
    public GameObject gover;
    public float spawnRate = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        gover.SetActive(false);
        StartCoroutine("Reparte");
    }

    // Update is called once per frame
    void Update()
    {
    }
 
    IEnumerator Reparte ()
    {
        while (true)
        {
            // A realtime wait keeps spawning even while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(spawnRate);
            int index = UnityEngine.Random.Range(0, targets.Count);
            Instantiate(targets[index]);
        }
    }
}
