/*
 * Counts down three seconds while this object is active, showing the whole seconds left. At zero
 * it hides itself and activates both models.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstTeacher : MonoBehaviour
{

    public GameObject ballModel;
    public GameObject elvesModel;
    private float closeTime;
    // Use this for initialization
    void Start()
    {
       
    }
    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.activeSelf)
        {
            closeTime += Time.deltaTime;
            // Example: after 1.4 s, (int)1.4 is 1, so the text reads 2 seconds left.
            this.gameObject.GetComponentInChildren<Text>().text = (3 - (int)closeTime) + "秒关闭";
            if (3 - closeTime <= 0)
            {
                this.gameObject.SetActive(false);
                ballModel.SetActive(true);
                elvesModel.SetActive(true);
            }
        }
    }
}
