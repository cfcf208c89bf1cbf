/*
 * Shows exactly one particle effect chosen by a one-based kind and hides the others; a kind
 * outside the array falls back to the first effect.
 */
using UnityEngine;

public class ColorChangeBall : MonoBehaviour
{
    public ParticleSystem[] pars;

    public void ChangeToColor(int kind)
    {
        foreach (ParticleSystem par in pars)
        {
            par.gameObject.SetActive(false);
        }

        try
        {
            pars[kind - 1].gameObject.SetActive(true);
        }catch{
            pars[0].gameObject.SetActive(true);
        }
    }
}
