/*
 * Pulses the object with a squash-and-stretch loop while the player's task count is nonzero.
 * Change1, Change2 and Change3 chain through iTween oncomplete names, 0.35 seconds each. Update
 * starts or halts the loop on the first frame and whenever the reward flag is raised.
 */
using UnityEngine;
using System.Collections;

public class GiftAnimScript : MonoBehaviour {
	private bool isInited;
	private bool keepPulsing = true;
	// Use this for initialization
	void Start () {
	
	}
	
	private void Change1()
	{
		Hashtable h = new Hashtable();
		h.Add("scale",new Vector3(1.05f, 0.95f, 0f));
		h.Add("easetype", "linear");
		h.Add("time", 0.35f);
		h.Add("oncomplete", "Change2");
		iTween.ScaleTo(gameObject , h);
	}
	
	private void Change2()
	{
		Hashtable h = new Hashtable();
		h.Add("scale",new Vector3(1f, 1f, 0f));
		h.Add("easetype", "linear");
		h.Add("time", 0.35f);
		h.Add("oncomplete", "Change3");
		iTween.ScaleTo(gameObject , h);
	}
	
	private void Change3()
	{
		// Only this step checks the flag, so after Stop the tweens already running finish before
		// the loop ends.
		if(!keepPulsing){
			return;
		}		
		Hashtable h = new Hashtable();
		h.Add("scale",new Vector3(0.95f, 1.05f, 0f));
		h.Add("easetype", "linear");
		h.Add("time", 0.35f);
		h.Add("oncomplete", "Change1");
		iTween.ScaleTo(gameObject , h);
	}
	
	private void Stop()
	{
		keepPulsing = false;
	}
		
	// Update is called once per frame
	void Update () {
		if(!isInited || Player.Instance.needRefreshReward){
			Player.Instance.needRefreshReward = false;
			if(Player.Instance.taskCount == 0)
			{							
				Stop();
				gameObject.transform.localScale = new Vector3(1,1,1);
			}else{
				keepPulsing = true;
				Change1();
			}
			isInited = true;			
		}
	}
}
