/*
 * Declares an empty MonoBehaviour component; attaching it to a GameObject adds no behavior.
 */
using UnityEngine;

public class IOSPurchaseController : MonoBehaviour {



}
