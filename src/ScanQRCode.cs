/*
 * An empty MonoBehaviour; it declares no fields or methods.
 */
using UnityEngine;
using ZXing;
using ZXing.Common;
using jalriNor.Excel;
using jalriNor.Unity;

public class ScanQRCode : MonoBehaviour {
}
