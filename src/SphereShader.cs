/*
 * Paints this object's renderer material in the stored color when ShaderColorController is called.
 */
using UnityEngine;

public class SphereShader : MonoBehaviour
{
    //碰撞后的颜色
    public Color color;

    /// <summary>
    /// 碰撞后改变球体颜色
    /// </summary>
    public void ShaderColorController()
    {
        GetComponent<Renderer>().material.color = color;
    }
}
