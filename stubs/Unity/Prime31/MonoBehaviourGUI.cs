// Stand-in for Prime31's MonoBehaviourGUI (base of the StoreKit demo GUI): an empty MonoBehaviour.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
