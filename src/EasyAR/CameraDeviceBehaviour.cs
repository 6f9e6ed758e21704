/*
 * Concrete camera device component with all behaviour inherited from CameraDeviceBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class CameraDeviceBehaviour : CameraDeviceBaseBehaviour
	{
	}
}
