/*
 * Spawns one elf prefab from childTransform as a child of this object, choosing its index at
 * random on Start and again whenever RandomValues is called. number counts the draws, and only the
 * first draw can pick the last prefab in the array.
 */
using UnityEngine;

public class RandomElves : MonoBehaviour
{
    //预制数组
    public GameObject[] childTransform;
    private GameObject instanticeElve;

    /// <summary>
    /// 用来处理第一关和第二关不同的随机次数
    /// </summary>
    private int number = 0;
    // Use this for initialization
    void Start()
    {
        RandomValues();
      
    }
    // Update is called once per frame
    void Update()
    {
   
    }

    /// <summary>
    /// 对应精灵的四组随机数
    /// </summary>
    public void RandomValues()
    {
        int index = 0;


        if (number==0)
        {
            // Random.Range with ints excludes its upper bound: with 7 prefabs the first draw gives
            // 0–6 and every later draw gives 0–5.
            index = Random.Range(0,childTransform.Length);
        }else if (number>0)
        {
            index = Random.Range(0, childTransform.Length-1);
        }
        Debug.Log(index);
        // The counter is raised before spawning, so every call after the first takes the narrower
        // range.
        number++;
        RandomGame(index);
    }

    /// <summary>
    /// 随机生成精灵
    /// </summary>
    /// <param name="index"></param>
    void RandomGame(int index)
    {
        // Indices 0–6 each map to the prefab at that position; a larger index, possible only with
        // more than seven prefabs, falls to default and spawns nothing. instanticeElve keeps only
        // the most recent spawn.
        switch (index)
        {
            case 0:
                instanticeElve = GameObject.Instantiate(childTransform[0], gameObject.transform);
                break;
            case 1:
                instanticeElve = GameObject.Instantiate(childTransform[1], gameObject.transform);
                break;
            case 2:
                instanticeElve = GameObject.Instantiate(childTransform[2], gameObject.transform);
                break;
            case 3:
                instanticeElve = GameObject.Instantiate(childTransform[3], gameObject.transform);
                break;
            case 4:
                instanticeElve = GameObject.Instantiate(childTransform[4], gameObject.transform);
                break;
            case 5:
                instanticeElve = GameObject.Instantiate(childTransform[5], gameObject.transform);
                break;
            case 6:
                instanticeElve = GameObject.Instantiate(childTransform[6], gameObject.transform);
                break;
            default:

                break;
        }
    } 
}
