using UnityEngine;
using WelsaBex;

public class SP_Set : MonoBehaviour {

    SPAgent SPAgent;

    void Start()
    {
        // Requires an SPAgent on the same GameObject; if there is none, the next line throws.
        SPAgent = gameObject.GetComponent<SPAgent>();

        // Start runs before any Init that happens later, so this value is dropped if no agent is
        // set yet.
        SPAgent.ShadowDistance = 20;
    }

	// Update is called once per frame
	void Update ()
    {
		
	}
}
