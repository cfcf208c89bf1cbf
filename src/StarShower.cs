using UnityEngine;

/// <summary>
/// Shows a row of star sprites, the first n of them lit.
/// </summary>
public class StarShower : MonoBehaviour
{
	public UISprite[] stars;

	public void SetUp(int n)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].gameObject.SetActive(i < n);
		}
	}
}
