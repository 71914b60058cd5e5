/*
 * Hides every particle effect, then shows the one for a one-based kind, falling back to the first
 * effect when the kind is out of range.
 */
using UnityEngine;

public class ColorChangeBall : MonoBehaviour {

    public ParticleSystem[] pars;

    public void ChangeToColor(int kind) {
       foreach(ParticleSystem par in pars) { par.gameObject.SetActive(false); }
       try {
            pars[kind - 1].gameObject.SetActive(true); 
        } catch {
            pars[0].gameObject.SetActive(true);
        }  
    }
}
