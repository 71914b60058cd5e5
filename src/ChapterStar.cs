/*
 * Shows stars earned over a cap of three per earlier chapter plus three per stage up to
 * MaxStageId: chapter 2, stage 4 gives 3+15=18.
 */
using UnityEngine;

public class ChapterStar : MonoBehaviour {
	public UILabel label;
	private int maxLevel=1;


	void Start () {
		Refresh();
	}

	public void Refresh()
	{
		int chapterId = Player.Instance.MaxChapterId;
		label.text = Player.Instance.GetTotalStar ()+"/"+((chapterId-1)*3+(Player.Instance.MaxStageId+1)*3);
	}

}
