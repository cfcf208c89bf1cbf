using UnityEngine;

[ExecuteInEditMode]
public class ParRotController : MonoBehaviour {

	ParticleSystem par;
	public bool RotWithParent;
	// Use this for initialization
	void Start () {
		par = gameObject.GetComponent<ParticleSystem>();

	}
	
	// Update is called once per frame
	void Update () {
		if(RotWithParent)
		{
			if(par != null){

				par.startRotation = - transform.rotation.eulerAngles.z * Mathf.PI / 180f;
			}
		}
	}
}
