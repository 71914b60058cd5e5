/*
 * On Start, even in the editor, writes renderQueue into the renderer's shared material, then
 * optionally disables itself during play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeRenderQue : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
		if((renderer != null) && (renderer.sharedMaterial != null))
		{
			renderer.sharedMaterial.renderQueue = renderQueue;
		}
		
		if(runOnlyOnce && Application.isPlaying)
		{
			enabled = false;
		}
	}
	
	public int renderQueue = 4000;
	public bool runOnlyOnce = true;
}
