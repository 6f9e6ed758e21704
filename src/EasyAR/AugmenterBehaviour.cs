/*
 * Concrete augmenter component whose whole behaviour comes from AugmenterBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class AugmenterBehaviour : AugmenterBaseBehaviour
	{
	}
}
