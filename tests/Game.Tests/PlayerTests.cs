/*
 * Checks the player's health and armour, vehicle use, stance, sprint speed, the minimap and enemy
 * drops, using campaign levels opened through Level(). Tests change scene objects directly between
 * commands, then run or wait so the game's own updates react. Minimap checks reach children of
 * Minimap/World by index. Each NPC owns two of them, a marker and then an arrow, so Enemy1 has
 * children 2 and 3 and Enemy2 has 4 and 5.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class PlayerTests
    {
        // Minimap children in start order: Player marker, arrow, then Enemy1's, Enemy2's, Enemy3's.
        static GameObject Map(int child) { return Get("Minimap/World").transform.GetChild(child).gameObject; }

        /// <summary>
        /// Puts an object on the ground plane at (x, 0, z) facing yaw degrees; the minimap tests
        /// use it to place an NPC relative to the player.
        /// </summary>
        static void Place(string name, float x, float z, float yaw)
        {
            Get(name).transform.position = new Vector3(x, 0f, z);
            Get(name).transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        }

        /// <summary>
        /// Vectors count as equal when their difference is shorter than 0.001; both are printed on
        /// failure.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

        [Fact]
        public void J27_DamageShowsOnTheHealthBarAndDeathEndsTheGame()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                // 30 damage with no armour leaves 70; a further 100 stops the text at 0 and ends
                // in game over.
                session.Run("send Player ApplyDamage 30");
                Assert.Equal("70", Get<Text>("Health/valueText").text);
                Assert.Equal(GameState.Play, State);

                session.Run("send Player ApplyDamage 100", "wait 2.1");
                Assert.Equal("0", Get<Text>("Health/valueText").text);
                Assert.Equal(GameState.GameOver, State);
                Assert.True(IsOpen(Find<GameOverWindow>()));
            }
        }

        /// <summary>
        /// Rows read hp, ap, damage, expected ap, expected hp. Armour never drops; hp loses damage
        /// × (1 − ap/100): ap 50 halves 30 to 15, so hp is 85, and ap 150 is clamped to 100 and
        /// absorbs all 30. Start values outside 0 to 100 are clamped (-20 → 0, 150 → 100), and 20 −
        /// 50 stops at 0.
        /// </summary>
        [Theory]
        [InlineData(100, 0, 30, 0, 70)]
        [InlineData(100, 50, 30, 50, 85)]
        [InlineData(50, 150, 30, 100, 50)]
        [InlineData(100, -20, 30, 0, 70)]
        [InlineData(150, 0, 0, 0, 100)]
        [InlineData(20, 0, 50, 0, 0)]
        public void HpAndArmourStayWithin0To100AndArmourAbsorbsItsShare(float hp, float ap, float damage, float apAfter, float hpAfter)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("set PlayerStat.HP " + hp, "set PlayerStat.AP " + ap, "send Player ApplyDamage " + damage);
                Assert.Equal(apAfter, Find<PlayerStat>().AP);
                Assert.Equal(hpAfter, Find<PlayerStat>().HP);
                Assert.Equal(hpAfter.ToString(), Get<Text>("Health/valueText").text);
                Assert.Equal(apAfter.ToString(), Get<Text>("Armor/valueText").text);
            }
        }

        [Fact]
        public void UsingTheHelicopterSeatsThePlayerAndUsingItAgainPutsThemOutBesideIt()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var stat = Find<PlayerStat>();
                // The first use parents the player to the seat, makes its rigidbody kinematic,
                // disables its capsule collider and starts the helicopter; the second undoes each
                // of these and leaves the player at (23, 0, 20).
                session.Run("send Helicopter ActivateObject");
                Assert.Same(Get<EnterExitVehicle>("Helicopter"), stat.LinkCar);
                Assert.Same(Get("Seat").transform, stat.transform.parent);
                Assert.True(stat.GetComponent<Rigidbody>().isKinematic);
                Assert.False(stat.GetComponent<CapsuleCollider>().enabled);
                Assert.True(Get<Helicopter>("Helicopter").isDriving);

                session.Run("send Helicopter ActivateObject");
                Assert.Null(stat.LinkCar);
                Assert.Null(stat.transform.parent);
                Near(new Vector3(23f, 0f, 20f), stat.transform.position);
                Assert.False(stat.GetComponent<Rigidbody>().isKinematic);
                Assert.True(stat.GetComponent<CapsuleCollider>().enabled);
                Assert.False(Get<Helicopter>("Helicopter").isDriving);
            }
        }

        [Fact]
        public void CrouchingSwapsTheStanceIcon()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                foreach (var crouched in new[] { true, false })
                {
                    // For both values the two stance icons are opposite: crouched shows crouchRun,
                    // standing shows walkCrouch.
                    session.Run("set FPSRigidBodyWalker.crouched " + crouched);
                    Assert.Equal(crouched, Get("PlayerPositionState/crouchRun").activeSelf);
                    Assert.Equal(!crouched, Get("PlayerPositionState/walkCrouch").activeSelf);
                }
            }
        }

        /// <summary>
        /// Expected sprint speed is 9 − weight / 17.5: with no items equipped the weight is 3,
        /// giving about 8.829, and the three items bring it to 33, about 7.114.
        /// </summary>
        [Theory]
        [InlineData(3f)]
        [InlineData(33f, InGameItemType.SniperRiffle, InGameItemType.ArmorBodyT4, InGameItemType.ArmorHeadT3)]
        public void SprintSpeedDropsWithEquippedWeight(float weight, params InGameItemType[] items)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var inventory = SingletonPrefab<InventoryManager>.Instance;
                foreach (var item in items) inventory.Equip(inventory.GetBaseItem(item));
                // The 0.1 s wait lets the game apply the new equipment before the speed is read.
                session.Run("wait 0.1");
                Assert.Equal(9f - weight / 17.5f, Find<FPSRigidBodyWalker>().sprintSpeed, 3);
            }
        }

        [Fact]
        public void AimingAtAnNpcShowsOnlyItsHiddenMarker()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                // With both enemies' markers hidden, none of children 2 to 5 is shown; aiming
                // slightly down and forward then shows Enemy1's marker only, while Enemy2's arrow
                // stays hidden.
                Get<MarkerMap>("Enemy1").IsShowing = false;
                Get<MarkerMap>("Enemy2").IsShowing = false;
                session.Run("wait 0.1");
                for (int i = 2; i < 6; i++) Assert.False(Map(i).activeSelf);

                session.Run("set WeaponBehavior.weaponLookDirection 0,-0.1,1");
                Assert.True(Map(2).activeSelf);
                Assert.False(Map(5).activeSelf);
            }
        }

        [Fact]
        public void J28_MinimapShowsNearEnemiesArrowsForFarOnesAndDropsTheDead()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                // The player marker sits at the map centre; Enemy1 is near and its marker sits 100
                // units up, while Enemy2 is far, so its marker is hidden and its arrow shown. A
                // dead enemy loses both.
                Assert.True(Map(0).activeSelf);
                Near(Vector3.zero, Map(0).transform.localPosition);
                Assert.True(Map(2).activeSelf);
                Near(new Vector3(0f, 100f, 0f), Map(2).transform.localPosition);
                Assert.False(Map(4).activeSelf);
                Assert.True(Map(5).activeSelf);

                session.Run("send Enemy1 ApplyDamage 100");
                Assert.False(Map(2).activeSelf);
                Assert.False(Map(3).activeSelf);
            }
        }

        /// <summary>
        /// Rows read enemy x, z, yaw, player yaw, scale, expected marker x, y, arrow angle (−1 for
        /// no arrow) and marker turn. The marker is set to the offset times PixelsPerUnit in the
        /// player's frame, even when the arrow replaces it: (3, 5) at 10 gives (30, 50), and with
        /// the player turned 90, (5, 0) gives (0, 50). The turn is player yaw minus enemy yaw (0 −
        /// 90 gives 270); past the radius the arrow points +x at 270, −x at 90 and −z at 180.
        /// </summary>
        [Theory]
        [InlineData(3f, 5f, 0f, 0f, 10f, 30f, 50f, -1f, 0f)]
        [InlineData(3f, 5f, 90f, 0f, 10f, 30f, 50f, -1f, 270f)]
        [InlineData(5f, 0f, 0f, 90f, 10f, 0f, 50f, -1f, 90f)]
        [InlineData(30f, 0f, 0f, 0f, 10f, 300f, 0f, 270f, 0f)]
        [InlineData(-30f, 0f, 0f, 0f, 10f, -300f, 0f, 90f, 0f)]
        [InlineData(0f, -30f, 0f, 0f, 10f, 0f, -300f, 180f, 0f)]
        public void MarkerSitsAtTheScaledOffsetOrAnArrowPointsPastTheRadius(float x, float z, float yaw, float playerYaw, float pixels, float mx, float my, float arrow, float turn)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                Place("Enemy1", x, z, yaw);
                Get("Player").transform.rotation = Quaternion.Euler(0f, playerYaw, 0f);
                session.Run("set MinimapManager.PixelsPerUnit " + pixels);

                Near(new Vector3(mx, my, 0f), Map(2).transform.localPosition);
                Assert.Equal(arrow < 0, Map(2).activeSelf);
                Assert.Equal(arrow >= 0, Map(3).activeSelf);
                if (arrow >= 0) Assert.Equal(arrow, Map(3).transform.localEulerAngles.z, 2);
                else Assert.Equal(turn, Map(2).transform.localEulerAngles.z, 2);
            }
        }

        [Fact]
        public void FreeingACaptiveSwapsItsMarkerForAnAllyMarkerThatTurns()
        {
            using (var session = Level(GameType.Campagin, 5))
            {
                // A captive's marker comes from its own prefab and keeps a turn of 0 at yaw 90;
                // once the captive is freed, an ally marker replaces it at the same scaled offset
                // (30, 50) and turns to 270.
                Place("Captive1", 3f, 5f, 90f);
                session.Run("wait 0.1");
                Assert.Equal("Marker_AliasCapative(Clone)", Map(2).name);
                Assert.True(Map(2).activeSelf);
                Assert.Equal(0f, Map(2).transform.localEulerAngles.z, 2);

                session.Run("send Captive1 ActivateObject");
                Assert.False(Map(2).activeSelf);
                var ally = Get("Minimap/World/Marker_Alias(Clone)");
                Assert.True(ally.activeSelf);
                Near(new Vector3(30f, 50f, 0f), ally.transform.localPosition);
                Assert.Equal(270f, ally.transform.localEulerAngles.z, 2);
            }
        }

        [Fact]
        public void J29_DeadEnemyDropsMoneyThatThePlayerPicksUpAndItsBodyGoes()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var body = Get<RemoveBody>("Enemy1/Body");
                // Setting the second drop weight to 0 makes money the drop; the pickup's position
                // is saved before the pickup is destroyed.
                body.chanceDrop[1].chance = 0;
                session.Run("send Enemy1 ApplyDamage 100", "wait 0.1");
                var pickup = Get("MoneyPickup(Clone)");
                var dropped = pickup.transform.position;

                // Picking up adds 10 to 49 to the score and plays the pickup sound. A destroyed
                // Unity object converts to false, which is how the pickup and, after 15 s, the
                // body are checked gone. The money dropped at (0, 0, 10).
                session.Run("send MoneyPickup(Clone) PickUpItem Player");
                Assert.InRange(ScoreManager.GetScore(), 10, 49);
                Assert.True(Remembered("sound: Pickup"));
                Assert.False(pickup);

                session.Run("wait 15");
                Assert.False(body);
                Near(new Vector3(0f, 0f, 10f), dropped);
            }
        }

        /// <summary>
        /// Each enemy's drop weights are set before it dies: all weight on money gives three money
        /// pickups, all on the second entry gives none, and no NonePickup object appears among the
        /// scene roots.
        /// </summary>
        [Theory]
        [InlineData(100, 0, true)]
        [InlineData(0, 100, false)]
        public void BodyDropsByWeightAndNonePickupDropsNothing(int money, int none, bool dropsMoney)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                foreach (var enemy in new[] { "Enemy1", "Enemy2", "Enemy3" })
                {
                    var drops = Get<RemoveBody>(enemy + "/Body").chanceDrop;
                    drops[0].chance = money;
                    drops[1].chance = none;
                    session.Run("send " + enemy + " ApplyDamage 100");
                }
                session.Run("wait 0.1");
                Assert.Equal(dropsMoney ? 3 : 0, Object.FindObjectsOfType<MoneyPickup>().Length);
                Assert.DoesNotContain(UnityHost.Roots, root => root.name == "NonePickup(Clone)");
            }
        }
    }
}
