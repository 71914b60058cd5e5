/*
 * Each frame, even in the editor, sets the particle start rotation to this object's negated z
 * angle in radians.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParRotController : MonoBehaviour {

    private ParticleSystem par;
    public bool RotWithParent;

    void Start()
    {
        par = gameObject.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (RotWithParent && par != null)
        {
			// Example: a z angle of 90 degrees gives -π/2.
			par.startRotation = -transform.rotation.eulerAngles.z * Mathf.PI/180;
        }

    }
}
