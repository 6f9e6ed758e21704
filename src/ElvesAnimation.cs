/*
 * Finds the child ElvesAnimtior at Start and forwards EndEvent to it, which sets its End trigger.
 */
using UnityEngine;

public class ElvesAnimation : MonoBehaviour
{
    private ElvesAnimtior elvesAnimtior;
    private void Start()
    {
        elvesAnimtior = GetComponentInChildren<ElvesAnimtior>();
    }

    void Update()
    {
        
    }

    public void EndEvent()
    {
        elvesAnimtior.EndAmintior();
    }
}
