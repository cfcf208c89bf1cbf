/*
 * Applies one start color to both particle systems, then restarts only the main one.
 */
using UnityEngine;

public class BirdPar : MonoBehaviour
{
    public ParticleSystem mainPar;
    public ParticleSystem childPar;

    public void SetColor(Color c)
    {
        mainPar.startColor = c;
        childPar.startColor = c;
        mainPar.Play();
    }
}
