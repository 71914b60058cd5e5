using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendsTests
{
    /// <summary>Stores the friend rows as the server would send them: id, weekly and daily score.</summary>
    static void Friends(params Tuple<string, int, int>[] rows)
    {
        PlayerPrefs.SetString(LocalPlayerDAOImpl.FriendsKey, "[" + string.Join(",", rows.Select(r =>
            "{\"playerId\":\"" + r.Item1 + "\",\"name\":\"n" + r.Item1 + "\",\"score\":" + r.Item2 + ",\"dailyScore\":" + r.Item3 +
            ",\"lastWeekScore\":" + r.Item2 + ",\"lastDailyScore\":" + r.Item3 + ",\"cannonId\":1,\"cannonLevel\":2,\"stage\":3,\"star\":4}")) + "]");
    }

    static Tuple<string, int, int> Row(string id, int week, int day) { return Tuple.Create(id, week, day); }

    [Fact]
    public void RankRewardGoesByTheRankInItsListOncePerPeriod()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        PlayerDAO dao = player.GetPlayerDao();
        List<Tuple<string, int, int>> rows = Enumerable.Range(0, 11).Select(i => Row("o" + i, i == 0 ? 600 : 100, 100 + i)).ToList();
        rows.Add(Row(player.Id, 500, 50));
        Friends(rows.ToArray());

        PlayerFriendsInfo page = dao.LoadPlayerFriends(player, 2, 1, 5, true);
        Assert.Equal(3, page.SportFriendPageNum);
        Assert.Equal(12, page.SportFriendList.Single(f => f.PlayerId == player.Id).Rank);
        Assert.Equal(15000, dao.ReceiveRankReward(player, 1));
        Assert.Equal(588, dao.ReceiveRankReward(player, 2));
        Assert.Equal(1000 + 15000 + 588, player.GetGold());
        Assert.Equal(LocalPlayerDAOImpl.RankRewardClaimed, Assert.Throws<ResponseException>(() => dao.ReceiveRankReward(player, 1)).Code);
        PlayerRankInfos due = dao.QueryRank(player);
        Assert.Empty(due.PlayerFriendList);
        Assert.Empty(due.SportFriendList);
    }
}
