/*
 * Declares the player operations an implementing class must supply, such as saving data, buying
 * cannons and goods, mail, tasks, rankings, rewards and starting and ending a game; every method
 * takes the acting Player as its first argument.
 */
using System.Collections.Generic;

public interface PlayerDAO
{
	void SaveData(Player player);
	/// <summary>
	/// Shorter overload; the page size and whether the caller's own position is included are left
	/// to the implementation.
	/// </summary>
	PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum);
	PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum, int pageSize, bool needMyPosition);
	PlayerCannon BuyCannon(Player player, Cannon cannon);
	PlayerCannon UpgradeCannon(Player player, PlayerCannon playerCannon);
	PlayerInfo QueryPlayerInfo(Player player, string playerId);
	Dictionary<int, int> BuyGoods(Player player, Goods goods);
	/// <summary>
	/// The overloads differ in taking one Goods or a list, and in the optional isOpenGift flag.
	/// </summary>
	Dictionary<int, int> BuyGoods(Player player, Goods goods, bool isOpenGift);
	Dictionary<int, int> BuyGoods(Player player, List<Goods> goodsList);
	Dictionary<int, int> BuyGoods(Player player, List<Goods> goodsList, bool isOpenGift);
	object StartGame(Player player, int chapterId, int stageId);
	/// <summary>
	/// Results come as a string-keyed map of objects, so the keys and value types are not checked
	/// at compile time.
	/// </summary>
	object EndGame(Player player, Dictionary<string, object> paramsDic);
	object Auth(Player player);
	object Login(Player player);
	void SendLive(Player player, string toPlayerId);
	void SendAddFriend(Player player, string toPlayerId);
	List<PlayerMail> QueryMail(Player player);
	object ReceiveMail(Player player, int type, int id, bool receiveAll);
	void RefuseMail(Player player, int type, int id, bool refuseAll);
	List<PlayerTask> QueryPlayerTask(Player player, int type);
	Dictionary<int, int> ReceiveReward(Player player, int id);
	object ReceiveDailyReward(Player player);
	PlayerRankInfos QueryRank(Player player);
	int ReceiveRankReward(Player player, int type);
	void UseItem(Player player, int stageId, int itemId, int amount);
	/// <summary>
	/// Batch form of the single-item overload above, taking one int-to-int map.
	/// </summary>
	void UseItem(Player player, int stageId, Dictionary<int, int> itemDic);
	void DoneNewerGuide(Player player);
	object QueryOverScore(Player player, int pageNum, int pageSize);
	void HeartBeat(Player player);
	Dictionary<int, int> Turntable(Player player, int itemId, int amount);
	Dictionary<int, int> StarBonus(Player player, Dictionary<int, int> dic);
	Dictionary<int, int> WeekTasks(Player player, Dictionary<int, int> dic, bool isAgain);
	void PassStage(Player player, int chapterId);
	Dictionary<int, int> NewbeeGift(Player player, Dictionary<int, int> dic);
	Dictionary<int, int> DailyLogin(Player player, Dictionary<int, int> dic);

}
