/*
 * Checks rules in single scripts without a built scene: an empty scene is loaded, and each test
 * builds the objects it needs by hand and wires their fields directly. Upgrade buttons, walls,
 * towers and enemies are then hit or selected directly, and their fields and the static selection
 * and enemy count are checked afterwards. Because UpgradeButton.selected and Enemy.enemyCount are
 * static, tests set them before relying on them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Rules in the scripts that need no scene: objects made here, in an empty one.
public class RuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a fresh empty scene with a
    /// SoundPlayer and one frame already run.
    /// </summary>
    public RuleTests()
    {
        Engine.AddScene("Empty", () => { });
        Engine.LoadFirstScene("Empty");
        new GameObject("SoundPlayer").AddComponent<SoundPlayer>();
        Engine.Frame();
    }

    static UpgradeButton Upgrade(UpgradeButton.UpgradeType type, int level)
    {
        var go = new GameObject(type.ToString());
        var button = go.AddComponent<UpgradeButton>();
        // The Image and Text sit on the button's own object; UnSelect gives the button its
        // unselected look before it is used.
        button.background = go.AddComponent<Image>();
        button.text = go.AddComponent<Text>();
        button.type = type;
        button.level = level;
        button.UnSelect();
        return button;
    }

    [Theory]
    [InlineData(UpgradeButton.UpgradeType.Hero, 5)]
    [InlineData(UpgradeButton.UpgradeType.Tower, 5)]
    [InlineData(UpgradeButton.UpgradeType.Archers, 5)]
    [InlineData(UpgradeButton.UpgradeType.Catapult, 5)]
    public void UpgradeEndsAtTheLastEntryOfItsTable(UpgradeButton.UpgradeType type, int lastButOne)
    {
        // The selection is static and may be left over from another test, so it is cleared first.
        UpgradeButton.selected = null;
        UpgradeButton open = Upgrade(type, lastButOne);
        Assert.False(open.ended);
        open.Select();
        Assert.Same(open, UpgradeButton.selected);
        // Level 5 is not yet ended, is selectable and shows "6 lvl".
        Assert.Equal("6 lvl", open.text.text);

        UpgradeButton ended = Upgrade(type, lastButOne + 1);
        Assert.True(ended.ended);
        ended.Select();
        // At level 6 the button is ended: selecting it keeps the earlier selection, and it also
        // shows "6 lvl".
        Assert.Same(open, UpgradeButton.selected);
        Assert.Equal("6 lvl", ended.text.text);
    }

    [Fact]
    public void SelectingAnotherUpgradeUnselectsTheFirst()
    {
        UpgradeButton hero = Upgrade(UpgradeButton.UpgradeType.Hero, 1);
        UpgradeButton tower = Upgrade(UpgradeButton.UpgradeType.Tower, 0);
        hero.Select();
        tower.Select();
        Assert.Same(tower, UpgradeButton.selected);
        // Selecting the tower turns the hero back to white and the tower green, while both labels
        // read "1 lvl".
        Assert.Equal("1 lvl", hero.text.text);
        Assert.Equal(Color.white, hero.background.color);
        Assert.Equal("1 lvl", tower.text.text);
        Assert.Equal(Color.green, tower.background.color);
    }

    [Fact]
    public void CrashingAWallTurnsOffItsTriggerGateAndGates()
    {
        var go = new GameObject("Wall");
        var wall = go.AddComponent<Wall>();
        wall.trigger = go.AddComponent<SphereCollider>();
        var gate = new GameObject("Gate");
        wall.gateCollider = gate.AddComponent<SphereCollider>();
        var renderer = gate.AddComponent<MeshRenderer>();
        wall.gates = new[] { gate.transform };
        wall.maxHealth = wall.health = 30;

        // Health 30 minus 20 leaves 10, so the wall stands and its parts stay on.
        wall.Hit(20);
        Assert.False(wall.isCrashed);
        Assert.True(wall.trigger.enabled && wall.gateCollider.enabled && renderer.enabled);

        // The second hit would bring health to -10; it stops at 0, the wall crashes and its
        // trigger, gate collider and gate renderer are turned off.
        wall.Hit(20);
        Assert.True(wall.isCrashed);
        Assert.Equal(0, wall.health);
        Assert.False(wall.trigger.enabled || wall.gateCollider.enabled || renderer.enabled);
        // A further hit on a crashed wall leaves health at 0.
        wall.Hit(20);
        Assert.Equal(0, wall.health);
    }

    [Fact]
    public void TowerHitSetsTheHealthBarAndCrashesAtZero()
    {
        var tower = new GameObject("Tower").AddComponent<Tower>();
        tower.healthBar = new GameObject("Bar").AddComponent<Image>();
        tower.maxHealth = tower.health = 200;

        tower.Hit(50);
        // 200 minus 50 leaves 150, and 150 / 200 = 0.75 fill.
        Assert.Equal(0.75f, tower.healthBar.fillAmount);
        Assert.False(tower.isCrashed);

        // A hit far above the remaining health crashes the tower and empties the bar to 0.
        tower.Hit(500);
        Assert.True(tower.isCrashed);
        Assert.Equal(0f, tower.healthBar.fillAmount);
    }

    [Fact]
    public void ADyingEnemyIsCountedOutOnce()
    {
        var go = new GameObject("Enemy");
        var enemy = go.AddComponent<Enemy>();
        enemy.anim = go.AddComponent<Animation>();
        enemy.charController = go.AddComponent<CharacterController>();
        enemy.towerTForm = new GameObject("Tower").transform;
        enemy.tower = enemy.towerTForm.gameObject.AddComponent<Tower>();
        enemy.maxHealth = enemy.health = 50;
        // The enemy count is static, so it is set to 1 for this one enemy.
        Enemy.enemyCount = 1;

        // 50 minus 30 leaves 20, so the enemy lives and the count holds.
        enemy.Hit(30);
        Assert.Equal(1, Enemy.enemyCount);
        enemy.Hit(30);
        // The second hit kills it and counts it out; the third hit on a dead enemy leaves the
        // count at 0, and the Death clip is set.
        enemy.Hit(30);
        Assert.True(enemy.isDead);
        Assert.Equal(0, Enemy.enemyCount);
        Assert.Equal("Death", enemy.anim.clip);
    }
}
