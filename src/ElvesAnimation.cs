using UnityEngine;

public class ElvesAnimation : MonoBehaviour
{
    private ElvesAnimtior elvesAnimation;
    private void Start()
    {
        elvesAnimation = GetComponentInChildren<ElvesAnimtior>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Uses the child component found in Start, so calling this before Start throws.
    /// </summary>
    public void EndEvent()
    {
        elvesAnimation.EndAmintior();
    }
}
