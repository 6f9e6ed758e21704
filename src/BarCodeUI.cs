/*
 * Shows the assigned panel when OpenBarCodePanel is called, which the scanner does after reading
 * code text.
 */
using EasyAR;
using UnityEngine;

public class BarCodeUI : MonoBehaviour
{
    public GameObject BarCodePanel;
     
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OpenBarCodePanel()
    {
        BarCodePanel.SetActive(true);
    }
}
