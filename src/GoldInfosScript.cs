/*
 * Shows the player's gold in a label, refreshing on start, when the player's gold flag is set, and
 * on GoldLabelRefresh messages, which supply the amount directly.
 */
using UnityEngine;

public class GoldInfosScript : MonoBehaviour
{
		public UILabel goldLabel;
		
		void Start ()
		{
				Refresh ();
				Messenger<int>.AddListener ("GoldLabelRefresh", Refresh);
		}
		
		void OnDestroy ()
		{
				Messenger<int>.RemoveListener ("GoldLabelRefresh", Refresh);
		}
		
		void Update ()
		{
				if (Player.Instance.needRefreshGold) {
						Refresh ();
						Player.Instance.needRefreshGold = false;
				}
		}
		
		public void Refresh ()
		{
				goldLabel.text = Player.Instance.GetGold () + string.Empty;
		}
		
		public void Refresh (int num)
		{
				goldLabel.text = num + string.Empty;
		}
}
