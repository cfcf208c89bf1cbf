using UnityEngine;

public class PathParticle : MonoBehaviour {

	public ParticleSystem Par;
	public iTweenPath ParPath;
	public float LifeTime;
	Vector3[] paths;
	float pathPercent = 0.0f;
	float speed;

	// Use this for initialization
	void Start () {

		paths = ParPath.nodes.ToArray();
		speed = 1/LifeTime;
	}
	
	// Update is called once per frame
	void Update () {

		pathPercent += speed * Time.deltaTime;
		if(pathPercent > 1f)
		{
			pathPercent = 0;
		}
		Par.transform.position = iTween.PointOnPath(paths, pathPercent);
	
	}
}
