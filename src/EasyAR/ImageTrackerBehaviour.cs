/*
 * Concrete image tracker component with all behaviour inherited from ImageTrackerBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour
	{
	}
}
