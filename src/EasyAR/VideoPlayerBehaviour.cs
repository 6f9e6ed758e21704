/*
 * Concrete video player component with all behaviour inherited from VideoPlayerBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour
	{
	}
}
