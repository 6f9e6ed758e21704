/*
 * Concrete image target component with all behaviour inherited from ImageTargetBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class ImageTargetBehaviour : ImageTargetBaseBehaviour
	{
	}
}
