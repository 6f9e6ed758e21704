/*
 * Concrete render camera component with all behaviour inherited from RenderCameraBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class RenderCameraBehaviour : RenderCameraBaseBehaviour
	{
	}
}
