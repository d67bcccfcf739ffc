using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class LevelTests
    {
        [Fact]
        public void J14_KillingEveryEnemyFinishesTheLevel()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("send Enemy1 ApplyDamage 100", "send Enemy2 ApplyDamage 100");
                Assert.Equal("2/3", Get<Text>("TopMenu_KillAll(Clone)/countText").text);
                Assert.Equal(GameState.Play, State);

                session.Run("send Enemy3 ApplyDamage 100", "wait 2.1");

                Assert.Equal(GameState.Finish, State);
                Assert.True(Find<FinishWindow>().IsOpen);
                Assert.Equal(80, ScoreManager.GetScore());
            }
        }
    }
}
