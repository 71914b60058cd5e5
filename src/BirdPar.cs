/*
 * Tints both particle systems with one color, then starts the main system.
 */
using UnityEngine;

public class BirdPar : MonoBehaviour {

    public ParticleSystem mainPar;
    public ParticleSystem childPar;

    public void SetColor(Color c) {
        mainPar.startColor = c;
        childPar.startColor = c;
        mainPar.Play();
    }

}
