/*
 * Concrete barcode scanner component with all behaviour inherited from
 * BarCodeScannerBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
	public class BarCodeScannerBehaviour : BarCodeScannerBaseBehaviour
	{
	}
}
