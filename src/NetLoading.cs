/*
 * Shows an animated ball indicator while a network command runs. NetLoadingOpen schedules a
 * delayed open and NetLoadingClose hides it. From scheduling until closing, the object is listed
 * in LevelChooseController's forbid dictionary. Close also disposes the WWW running for the stored
 * cmd and order.
 */
using System;
using UnityEngine;

public class NetLoading : MonoBehaviour {

	/// <summary>
	/// MoveBall indexes six balls, so this needs at least six entries.
	/// </summary>
	public NetLoadingBall[] array;

	private int index;

	private int cmdOrder;

	private String cmd;

	private void Start () {
		Messenger<String, int>.AddListener ("NetLoadingOpen", OpenDelay);
		Messenger.AddListener ("NetLoadingClose", CloseDontDisposeWWW);

		// Listeners are added before the object is hidden, so they still receive events while it
		// is inactive.
		this.gameObject.SetActive (false);
	}

	private void Update () {

	}

	void OnDestroy () {
		Messenger<String, int>.RemoveListener ("NetLoadingOpen", OpenDelay);
		Messenger.RemoveListener ("NetLoadingClose", CloseDontDisposeWWW);
	}

	public void Open () {
		Open (false);
	}

	public void OpenDelay () {
		Open (true);
	}

	public void Open (bool isDelay) {
		foreach (NetLoadingBall ball in array) {
			ball.Refresh ();
		}

		index = 0;
		this.gameObject.SetActive (true);
		MoveBall ();
		LevelChooseController.PutForbitDic (this.ToString (), 1);
	}

	public void OpenDelay (String cmd, int cmdOrder) {
		OpenDelay(cmd, cmdOrder, 1.5f);
	}

	public void OpenDelay (String cmd, int cmdOrder, float time) {
		LevelChooseController.PutForbitDic (this.ToString (), 1);
		this.cmd = cmd;
		this.cmdOrder = cmdOrder;
		// Invoke by name runs the parameterless OpenDelay. Closing before time elapses cancels it.
		this.Invoke("OpenDelay", time);
	}

	public void Close () {
		HttpClient.INSTANCE.DisposeExecutingWWW (cmd, cmdOrder);

		CloseDontDisposeWWW ();
	}

	// 关闭弹出框（不删除正在请求中的WWW）
	public void CloseDontDisposeWWW () {
		LevelChooseController.RemoveForbitDic (this.ToString ());
		this.CancelInvoke ("OpenDelay");
		this.CancelInvoke ("MoveBall");
		this.gameObject.SetActive (false);
	}

	private void MoveBall () {
		// Cycles through the balls 0 to 5. For example, index 11 gives ball 5.
		int ball = index % 6;

		index++;

		// The last ball finishes its move, then waits 0.15 s before the cycle restarts. Each of
		// the other balls chains to the next after 0.12 s.
		if (ball == (6 - 1)) {
			array[ball].Move(delegate() {
                this.Invoke("MoveBall", 0.15f);
            });
		}else {
			array [ball].Move ();

			this.Invoke ("MoveBall", 0.12f);
		}
	}
}
