/*
 * Instantiates the assigned ball prefab as a child of this object at Start; InstantiateBall can
 * add more.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    public GameObject ballGame;

    void Start()
    {
        InstantiateBall();
    }
    void Update()
    {
        
    }

    public void InstantiateBall()
    {
        Instantiate(ballGame, gameObject.transform);
    }
}
