using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BattleScriptTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so TestGame.Start runs before each
    /// one.
    /// </summary>
    public BattleScriptTests() { TestGame.Start(); }

    [Fact]
    public void TankStopsSpinningOutsideTheRunState()
    {
        var tank = new GameObject("Tank").AddComponent<TankMovementMotor>();
        // Single throws unless the tank's hierarchy holds exactly one playerhp, so adding the
        // motor alone must bring one with it.
        Assert.NotNull(tank.GetComponentsInChildren<playerhp>().Single());
        tank.GetComponent<Rigidbody>().angularVelocity = Vector3.one;
        UIManager.gameState = UIManager.GameState.run;
        Engine.Run(0.1f);
        Assert.Equal(Vector3.one, tank.GetComponent<Rigidbody>().angularVelocity);
        // In the run state the spin was left as set; in any other state, Pause here, it must be
        // cleared within the next 0.1 s.
        UIManager.gameState = UIManager.GameState.Pause;
        Engine.Run(0.1f);
        Assert.Equal(Vector3.zero, tank.GetComponent<Rigidbody>().angularVelocity);
    }

    [Fact]
    public void TurretFiresPooledBulletsWithTheNpcsDamage()
    {
        var turret = new GameObject("Turret");
        var npc = turret.AddComponent<NPC>();
        npc.damage = 7;
        npc.guanka = (Guanka)GuanKaConfig.Instance.GuanKaConfig_list[1];
        var flower = turret.AddComponent<BulletFlower>();
        // Within the 0.5 s run the turret is expected to fire exactly shootNum bullets, two;
        // intervalTime 5 is far longer than the run.
        flower.parameter = new[] { new Parameter { fireType = 1, rotateType = 1, gunCarriage = turret.transform, gunRotateSpeed = 90, bulletPos = new[] { turret.transform }, fireTime = 0.1f, shootNum = 2, singleIntervalTime = 0.1f, intervalTime = 5 } };
        Engine.Run(0.5f);
        // Instantiated copies are named after their source plus "(Clone)", so this picks every
        // root-level copy of the object named 24, active or not.
        var bullets = Engine.Roots.Where(go => go.name == "24(Clone)").Select(go => go.GetComponent<Bullet>()).ToList();
        Assert.Equal(2, bullets.Count);
        // Each bullet must carry the NPC's damage of 7.
        Assert.All(bullets, b => Assert.Equal(7, b.damage));
        Assert.Equal("m1", bullets[0].GetComponent<UISprite>().spriteName);
        Assert.True(turret.transform.localEulerAngles.y > 30);

        PlayerManager.playerTransform = new GameObject("Player").transform;
        PlayerManager.playerTransform.position = new Vector3(10, 0, 0);
        var aimed = new GameObject("Aimed");
        aimed.AddComponent<NPC>().guanka = npc.guanka;
        aimed.AddComponent<BulletFlower>().parameter = new[] { new Parameter { gunCarriage = aimed.transform, bulletPos = new[] { aimed.transform, turret.transform, aimed.transform }, fireTime = 0.1f, intervalTime = 5 } };
        Engine.Run(3);
        // activeSelf leaves out bullets the pool has taken back, since ObjectPool.Return
        // deactivates what it is given, as PoolHandsBackReturnedObjects checks.
        Assert.Equal(5, Engine.Roots.Count(go => go.name == "24(Clone)" && go.activeSelf));
        // The player sits at (10, 0, 0) and the aimed gun at the origin, so facing it means
        // looking along +x, a yaw of 90 degrees; precision 0 compares both values rounded to whole
        // degrees.
        Assert.Equal(90, aimed.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void PoolHandsBackReturnedObjects()
    {
        var first = (GameObject)ObjectPool.Get("Mine", Vector3.zero, Quaternion.identity);
        ObjectPool.Return(first);
        Assert.False(first.activeSelf);
        var again = (GameObject)ObjectPool.Get("Mine", Vector3.one, Quaternion.identity);
        Assert.Same(first, again);
        Assert.True(again.activeSelf);
        Assert.Equal(Vector3.one, again.transform.position);
        ObjectPool.Return(again);
        // Destroy only queues the object; Engine.Run(0) lets the frame end so it counts as
        // destroyed, and the pool must then make a new object rather than hand back the dead one.
        Object.Destroy(again);
        Engine.Run(0);
        var fresh = (GameObject)ObjectPool.Get("Mine", Vector3.zero, Quaternion.identity);
        Assert.NotSame(again, fresh);
        // The implicit bool conversion is true only for an object that is neither null nor
        // destroyed.
        Assert.True(fresh);
    }

    [Fact]
    public void ScreenShapeSetsCameraAndCanvasScale()
    {
        try
        {
            Screen.SetResolution(1125, 2436, true);
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraScale>();
            var canvas = new GameObject("UI").AddComponent<CanvasScaler>();
            canvas.gameObject.AddComponent<CanvasSet>();
            Engine.Run(0);
            // Scaled down to the 750-wide shape restored in finally, the 1125×2436 screen is 1624
            // high, so the expected field of view is 60 × 1624 / 1334, about 73.04.
            Assert.Equal(60 * 1624 / 1334f, camera.fieldOfView, 3);
            Assert.Equal(0, canvas.matchWidthOrHeight);
            // 1536×2048 has a width-to-height ratio of 0.75, wider than 750×1334 at about 0.56,
            // and for it the scaler is expected to match height (1) instead of width (0).
            Screen.SetResolution(1536, 2048, true);
            canvas.gameObject.AddComponent<CanvasSet>();
            Engine.Run(0);
            Assert.Equal(1, canvas.matchWidthOrHeight);
        }
        finally { Screen.SetResolution(750, 1334, true); }
    }

    [Fact]
    public void SpriteSizeFollowsTheLanguage()
    {
        var go = new GameObject("Label");
        // While the object is inactive AddComponent starts no script, so the sizes and collider
        // are set before ChangeSpriteSize runs on SetActive(true).
        go.SetActive(false);
        var size = go.AddComponent<ChangeSpriteSize>();
        size.sizeCN = new Vector3(2, 3, 1);
        size.sizeEN = new Vector3(4, 5, 1);
        size.thisCollider = go.AddComponent<BoxCollider>();
        go.SetActive(true);
        Assert.Equal(new Vector3(2, 3, 1), go.transform.localScale);
        Assert.Equal(new Vector3(2, 3, 0), size.thisCollider.size);
        try
        {
            UIManager.currentLang = "English";
            size.Change();
            Assert.Equal(new Vector3(4, 5, 1), go.transform.localScale);
            Assert.Equal(new Vector3(4, 5, 0), size.thisCollider.size);
        }
        finally { UIManager.currentLang = "Chinese"; }
    }

    [Fact]
    public void UIMainStopsTimeAndMovesItsImageInUnscaledTime()
    {
        var main = new GameObject("Main");
        main.transform.position = new Vector3(10, 0, 0);
        main.AddComponent<UIMain>();
        // Find makes the Image child and GetComponent adds an Image if neither exists yet.
        var image = main.transform.Find("Image").GetComponent<Image>();
        image.transform.localPosition = new Vector3(100, 0, 0);
        // The image starts at world x 110 (parent 10 plus local 100); reaching the origin and zero
        // alpha while timeScale is 0 needs its tweens to run on unscaled time.
        Engine.Run(1.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, image.transform.position);
        Assert.Equal(0, image.material.color.a);
    }

    [Fact]
    public void HoveredItemShowsItsDescription()
    {
        var bg = new GameObject("BG");
        var slot = new GameObject("Slot");
        var icon = new GameObject("Icon");
        icon.transform.SetParent(slot.transform);
        var info = slot.AddComponent<ShowInfo>();
        // The expected text is the first item's, so a second Store under the same name must leave
        // the first in place.
        StoreItem.Store("Slot", new BaseItem { Description = "一把好炮" });
        StoreItem.Store("Slot", new BaseItem { Description = "另一把" });
        Engine.Run(0);
        // The pointer is over the child Icon, not the Slot that holds ShowInfo.
        info.OnPointerEnter(new PointerEventData(EventSystem.current) { pointerEnter = icon });
        Assert.Equal("一把好炮", bg.transform.Find("Info").GetComponent<Text>().text);
        StoreItem.DeleteItem("Slot");
        Assert.Null(StoreItem.GetItem("Slot"));
    }

    [Fact]
    public void LevelButtonsPrintTheirNames()
    {
        var select = new GameObject("Select").AddComponent<Select_Level>();
        Engine.Run(0);
        // The text captured from the click must contain the button's name.
        Assert.Contains("itme4", TestGame.Output(() => Host.Click(select.transform.Find("lu/itme4").gameObject)));
    }

    [Fact]
    public void ShuffleKeepsEveryElement()
    {
        var list = Enumerable.Range(1, 20).ToList();
        // A fixed seed makes the shuffle repeatable, so the order is known to change for this
        // input.
        Random.InitState(3);
        list.Shuffle();
        Assert.NotEqual(Enumerable.Range(1, 20), list);
        // Sorting the shuffled list gives back 1 to 20, so no element was lost or doubled.
        Assert.Equal(Enumerable.Range(1, 20), list.OrderBy(x => x));
    }

    /// <summary>
    /// The cases pin the mapping at its edges: 1 gives 0, 5 gives 4, 6 and 100 give -1, and 101
    /// gives 5.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(5, 4)]
    [InlineData(6, -1)]
    [InlineData(100, -1)]
    [InlineData(101, 5)]
    public void NpcIdsMapToUnitLabels(int npc, int index)
    {
        Assert.Equal(index, new GameObject("Scene").AddComponent<GameScene>().NpcIdToUnitsLabelIdx(npc));
    }
}
