/*
 * Exercises level props and HUD pieces: shooting-range targets, doors and trigger zones, the
 * helicopter, an animated zone material, language toggles, the drag threshold, the crosshair, the
 * stamina view and the weapon preview. Most tests load a level with Level(mode, index) and change
 * component fields through "set Type.field value" commands. They then advance simulated time with
 * "wait" or UnityHost.Step and read back transforms, colliders and component state. Board and
 * DoorYaw are shared readers for the spawned target board and the door's yaw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class PropsTests
    {
        /// <summary>
        /// Resolves the board of the target spawned under the given parent object.
        /// </summary>
        static Transform Board(string target) { return Get(target + "/Target(Clone)/Board").transform; }

        /// <summary>
        /// The door counts as closed at a local yaw of 0 and as open at 90 in these tests.
        /// </summary>
        static float DoorYaw { get { return Get("Door").transform.localEulerAngles.y; } }

        /// <summary>
        /// The first 60 damage to Target3 does not knock it down, while the same damage makes
        /// Target1 fall flat: its collider turns off and its x angle ends at 270. Only after
        /// Target1 is down does a second hit kill Target3 and lay it flat as well.
        /// </summary>
        [Fact]
        public void J30_ShotTargetFallsAndItsDeathMakesTheGuardedTargetVulnerable()
        {
            using (var session = Level(GameType.Tir, 0))
            {
                session.Run("send Target3/Target(Clone)/Board ApplyDamage 60", "send Target1/Target(Clone)/Board ApplyDamage 60", "wait 0.6");
                Assert.False(Board("Target1").GetComponent<MeshCollider>().enabled);
                Assert.Equal(270f, Board("Target1").localEulerAngles.x, 2);
                Assert.True(Board("Target3").GetComponent<MeshCollider>().enabled);

                session.Run("send Target3/Target(Clone)/Board ApplyDamage 60", "wait 0.6");
                Assert.True(Board("Target3").GetComponent<Target>().IsDead);
                Assert.Equal(270f, Board("Target3").localEulerAngles.x, 2);
            }
        }

        /// <summary>
        /// The rows give the expected gaps between state changes. Without falling after the first
        /// change and with a delay of 1 the gaps are 3, 1, 3, with falling after the first they
        /// swap to 1, 3, 1, and with no extra delay they are 3, 3, 3.
        /// </summary>
        [Theory]
        [InlineData(false, 1f, 3f, 1f)]
        [InlineData(true, 1f, 1f, 3f)]
        [InlineData(false, 0f, 3f, 3f)]
        public void FallingTargetAlternatesItsWaits(bool fallingAfterFirst, float extraDelay, float firstWait, float secondWait)
        {
            using (var session = Level(GameType.Tir, 0))
            {
                session.Run("set FallingTime.isFallingAfterFirst " + fallingAfterFirst, "set FallingTime.additionDelayAfterStateChange " + extraDelay);
                var falling = Find<FallingTime>();
                var flips = new List<float>();
                var state = falling.currentState;
                // Stops after 600 frames or after four recorded changes, whichever comes first.
                // Four change times give the three gaps compared below within 0.05 s.
                for (int frame = 0; frame < 600 && flips.Count < 4; frame++)
                {
                    UnityHost.Step();
                    if (falling.currentState == state) continue;
                    state = falling.currentState;
                    flips.Add(Time.time);
                    // On every change, the board's collider must be enabled exactly while the
                    // state is Stay.
                    Assert.Equal(state == FallingTime.StateFalling.Stay, Board("Target2").GetComponent<MeshCollider>().enabled);
                }
                Assert.Equal(new[] { firstWait, secondWait, firstWait }, new[] { flips[1] - flips[0], flips[2] - flips[1], flips[3] - flips[2] }, (a, b) => System.Math.Abs(a - b) < 0.05f);
            }
        }

        /// <summary>
        /// The door is closed first so every check starts from a yaw of 0. Each wait of 0.3 s lets
        /// the movement finish, and Enemy1 entering the trigger must leave the door shut.
        /// </summary>
        [Fact]
        public void J31_DoorTriggerOpensTheDoorForThePlayerOnly()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("click Door.Close", "wait 0.3", "enter DoorTrigger Enemy1", "wait 0.3");
                Assert.Equal(0f, DoorYaw, 2);

                session.Run("enter DoorTrigger PlayerCollider", "wait 0.3");
                Assert.Equal(90f, DoorYaw, 2);

                session.Run("exit DoorTrigger PlayerCollider", "wait 0.3");
                Assert.Equal(0f, DoorYaw, 2);
            }
        }

        /// <summary>
        /// With scaleForOpened on, the door moves by scale between the two vectors while the yaw
        /// stays at 90. With it off, the scale stays at one and the yaw follows the vector's y, 0
        /// closed and 90 open.
        /// </summary>
        [Theory]
        [InlineData(true, "1,2,1", "0.5,1,1")]
        [InlineData(false, "0,0,0", "0,90,0")]
        public void DoorMovesByScaleOrByRotation(bool byScale, string closed, string open)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var door = Get("Door").transform;
                session.Run("set Door.scaleForOpened " + byScale, "set Door.closeVector " + closed, "set Door.openVector " + open);
                foreach (var (method, vector) in new[] { ("Close", closed), ("Open", open) })
                {
                    session.Run("click Door." + method, "wait 0.3");
                    var v = vector.Split(',');
                    // Parsing with the invariant culture keeps "0.5" readable whatever the current
                    // culture is.
                    var expected = new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture));
                    Assert.Equal(byScale ? expected : Vector3.one, door.localScale);
                    Assert.Equal(byScale ? 90f : expected.y, door.localEulerAngles.y, 2);
                }
            }
        }

        /// <summary>
        /// With onceTriggered set, a second player entry after the door is closed leaves it at 0.
        /// Without it, the door opens again to 90.
        /// </summary>
        [Theory]
        [InlineData(true, 0f)]
        [InlineData(false, 90f)]
        public void TriggerZoneFiresOnceOrEachTime(bool once, float yawAfterSecondEntry)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("set TriggerZone.onceTriggered " + once, "click Door.Close", "wait 0.3", "enter DoorTrigger PlayerCollider", "wait 0.3");
                Assert.Equal(90f, DoorYaw, 2);

                session.Run("click Door.Close", "wait 0.3", "enter DoorTrigger PlayerCollider", "wait 0.3");
                Assert.Equal(yawAfterSecondEntry, DoorYaw, 2);
            }
        }

        /// <summary>
        /// After activation and 3 s, the rotor advances 20 degrees in 0.01 s, and Repeat keeps that
        /// difference correct across the 360 wrap. A second activation stops it within 2.1 s. After
        /// the helicopter is moved to (20, 12, 20), its forward must lie within 0.1 degree of the
        /// direction (0, 3, 40).
        /// </summary>
        [Fact]
        public void HelicopterRotorSpinsUpWhileDrivenStopsAfterExitAndTheHelicopterFacesItsWaypointUpHigh()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var rotor = Get("Rotor").transform;
                session.Run("send Helicopter ActivateObject", "wait 3");
                var yaw = rotor.eulerAngles.y;
                session.Run("wait 0.01");
                Assert.Equal(20f, Mathf.Repeat(rotor.eulerAngles.y - yaw, 360f), 2);

                session.Run("send Helicopter ActivateObject", "wait 2.1");
                yaw = rotor.eulerAngles.y;
                session.Run("wait 0.01");
                Assert.Equal(yaw, rotor.eulerAngles.y, 2);

                Get("Helicopter").transform.position = new Vector3(20f, 12f, 20f);
                session.Run("wait 0.01");
                Assert.InRange(Vector3.Angle(Get("Helicopter").transform.forward, new Vector3(0f, 3f, 40f)), 0f, 0.1f);
            }
        }

        /// <summary>
        /// The zone texture offset reaches 0.5 to 0.6 after 1 s and then freezes while the game is
        /// paused. The sparks keep running through the pause, so their time reaches 1 to 1.1 s.
        /// </summary>
        [Fact]
        public void PauseStopsTheZoneTextureButNotTheUnscaledSparks()
        {
            using (var session = Level(GameType.Tir, 0))
            {
                var zone = Get<MeshRenderer>("HostageZone").material;
                Assert.Equal(new Color(0.2f, 0.8f, 1f), zone.GetColor("_TintColor"));
                session.Run("wait 1");
                var offset = zone.GetTextureOffset("_MainTex").x;
                Assert.InRange(offset, 0.5f, 0.6f);

                session.Run("click InGameWindow.Button_PauseGame", "wait 1");
                Assert.Equal(offset, zone.GetTextureOffset("_MainTex").x);
                Assert.InRange(Get<ParticleSystem>("Sparks").time, 1f, 1.1f);
            }
        }

        /// <summary>
        /// The group's OnChange must report only the Russian toggle, once. Each toggle shows its
        /// ChosenState child when on and its NormalState child when off.
        /// </summary>
        [Fact]
        public void LanguageToggleShowsItsChosenStateAndTheGroupReportsOneChange()
        {
            using (var session = new Session())
            {
                var changes = new List<Toggle>();
                Find<BetterToggleGroup>().OnChange += changes.Add;
                session.Run("toggle Russian on");
                Assert.Equal(new[] { Get<Toggle>("Russian") }, changes);
                Assert.True(Get("Russian/ChosenState").activeSelf);
                Assert.False(Get("Russian/NormalState").activeSelf);
                Assert.False(Get("English/ChosenState").activeSelf);
                Assert.True(Get("English/NormalState").activeSelf);
            }
        }

        /// <summary>
        /// At 480 dpi the threshold is 30, while 80 dpi still gives 10 rather than a smaller value.
        /// The finally block resets the dpi to 160 for other tests.
        /// </summary>
        [Theory]
        [InlineData(480f, 30)]
        [InlineData(80f, 10)]
        public void DragThresholdGrowsWithScreenDpiButNeverShrinks(float dpi, int threshold)
        {
            UnityHost.ScreenDpi = dpi;
            try
            {
                using (Menu()) Assert.Equal(threshold, UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold);
            }
            finally { UnityHost.ScreenDpi = 160f; }
        }

        /// <summary>
        /// After 1 s of firing, the dynamic part is 300 by 300. The tracked point (0, 1.6, 10)
        /// places the static mark at (960, 540) and sets Showing, while the point (0, 0, 0) hides
        /// the mark.
        /// </summary>
        [Fact]
        public void J32_CrosshairSpreadsWhileFiringAndMarksTheTrackedPoint()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("set Crosshair.isFiring true", "wait 1", "set Crosshair.trackingWorldPoint 0,1.6,10");
                Assert.Equal(new Vector2(300f, 300f), Get<RectTransform>("Crosshair/dynamicPart").sizeDelta);
                var mark = Get("Crosshair/staticPart");
                Assert.True(mark.activeSelf);
                Assert.Equal(960f, mark.transform.position.x, 2);
                Assert.Equal(540f, mark.transform.position.y, 2);
                Assert.True(Get<Animator>("Crosshair/staticCrosshairAnimator").GetBool("Showing"));

                session.Run("set Crosshair.trackingWorldPoint 0,0,0");
                Assert.False(mark.activeSelf);
            }
        }

        /// <summary>
        /// Firing for 0.3 s gives 241.2 and 1 s reaches 300. Resting 0.3 s after that drops the
        /// size to 266.7, and resting 3 s drops it to 174.5. Width and height always match.
        /// </summary>
        [Theory]
        [InlineData(0.3f, 0f, 241.2f)]
        [InlineData(1f, 0f, 300f)]
        [InlineData(1f, 0.3f, 266.7f)]
        [InlineData(1f, 3f, 174.5f)]
        public void CrosshairSpreadStaysBetweenMinAndMax(float firing, float resting, float size)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("set Crosshair.isFiring true", "wait " + firing);
                if (resting > 0) session.Run("set Crosshair.isFiring false", "wait " + resting);
                var delta = Get<RectTransform>("Crosshair/dynamicPart").sizeDelta;
                Assert.Equal(size, delta.x, 1);
                Assert.Equal(size, delta.y, 1);
            }
        }

        /// <summary>
        /// The slider value is the stamina as a share of the maximum on a 0 to 100 scale, so 30 of
        /// 60 gives 50 and the text "50". A negative stamina of -5 is shown as 0.
        /// </summary>
        [Theory]
        [InlineData(30f, 60f, 50f, "50")]
        [InlineData(-5f, 60f, 0f, "0")]
        public void StaminaIsScaledToTheSliderRange(float stamina, float max, float value, string text)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var view = Find<StaminaStatsView>();
                session.Run(FormattableString.Invariant($"click StaminaStatsView.OnChange {stamina} {max}"));
                Assert.Equal(value, view.staminaSlider.value, 2);
                Assert.Equal(text, view.staminaTextValue.text);
            }
        }

        /// <summary>
        /// Each item's inventory sprite is shown with equal horizontal insets, 43.7 for AK47 and
        /// 120.2 for the smoke grenade. InGameItemType.None hides the preview, and the test stops
        /// there.
        /// </summary>
        [Theory]
        [InlineData(InGameItemType.AK47, true, 43.7f)]
        [InlineData(InGameItemType.GrenadeSmoke, true, 120.2f)]
        [InlineData(InGameItemType.None, false, 0f)]
        public void WeaponPreviewShowsTheItemWithItsInsets(InGameItemType item, bool shown, float inset)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("click WeaponSelector.OnChangeWeapon " + item);
                var preview = Get<Image>("WeaponSelector/weaponPreview");
                Assert.Equal(shown, preview.gameObject.activeSelf);
                if (!shown) return;
                Assert.Same(SingletonPrefab<InventoryManager>.Instance.GetBaseItem(item).inventorySprite, preview.sprite);
                var rect = preview.GetComponent<RectTransform>();
                Assert.Equal(inset, rect.offsetMin.x, 2);
                Assert.Equal(-inset, rect.offsetMax.x, 2);
            }
        }
    }
}
