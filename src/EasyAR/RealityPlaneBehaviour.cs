/*
 * Concrete reality plane component with all behaviour inherited from RealityPlaneBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class RealityPlaneBehaviour : RealityPlaneBaseBehaviour
	{
	}
}
