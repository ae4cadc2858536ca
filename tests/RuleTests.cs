/*
 * Checks single rules under the features, each from a narrow setup: saved values short of a price,
 * an attack state forced on the controller, the player moved straight to a distance, or game
 * methods called directly. Enemy hits are driven with SendMessage("OnTriggerEnter") using either
 * the player's or the enemy's own AttackTrigger collider.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the features rest on.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void ShopRefusesWhatCannotBePaid()
    {
        PlayerPrefs.SetInt("Gold", 100);
        PlayerPrefs.SetInt("Dimond", 87);
        // 87 diamonds are one short of Sword1's 88, and 100 gold is short of the big potion.
        Do("click StartBtn", "wait 1", "click ShopBtn", "click Sword1");
        Assert.Equal("钻石不足,购买失败", TextOf("Toast"));
        // A refused purchase leaves the worn sword, both currencies and the potion count
        // unchanged.
        Assert.Equal(0, DataManager.selectSwordIndex);
        Do("click BigPotion");
        Assert.Equal("金币不足,购买失败", TextOf("Toast"));
        Assert.Equal(100, DataManager.goldNum);
        Assert.Equal(87, DataManager.dimandNum);
        Assert.Equal(0, DataManager.bigDrugNum);
    }

    [Fact]
    public void HitDamageFollowsTheAttackState()
    {
        ToLevel(1);
        Enemy0 enemy = Enemies[0];
        Collider weapon = Player.transform.Find("AttackTrigger").GetComponent<Collider>();
        // Damage per AttackState value 0 to 5; the first state does none, and states 1 to 5 sum to
        // the combo's 330.
        int[] damage = { 0, 70, 60, 50, 70, 80 };
        for (int state = 0; state < damage.Length; state++)
        {
            int life = enemy.life;
            AttackController.Instance.atkState = (AttackController.AttackState)state;
            enemy.SendMessage("OnTriggerEnter", weapon);
            Assert.Equal(life - damage[state], enemy.life);
        }
        int before = enemy.life;
        // The enemy's own trigger does no damage; only the player's weapon counts.
        enemy.SendMessage("OnTriggerEnter", enemy.transform.Find("AttackTrigger").GetComponent<Collider>());
        Assert.Equal(before, enemy.life);
    }

    [Fact]
    public void EnemiesRestShakeChaseAndAttackByDistance()
    {
        ToLevel(1);
        int shake = Animator.StringToHash("Base Layer.Shake");
        // The player is placed straight at z 1, then 3, then 5, each followed by a short wait for
        // the enemies to react.
        Player.transform.position = new Vector3(0, 0, 1);
        Do("wait 0.1");
        Assert.All(Enemies, e => Assert.NotEqual(shake, e.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash));
        Player.transform.position = new Vector3(0, 0, 3);
        Do("wait 0.1");
        Assert.All(Enemies, e => Assert.Equal(EnemyCommon.CurrentState.Parse, e.enemyState));
        // At z 3 both are in Parse playing Shake, while at z 1 neither shook.
        Assert.All(Enemies, e => Assert.Equal(shake, e.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash));
        Player.transform.position = new Vector3(0, 0, 5);
        Do("wait 0.05");
        Assert.All(Enemies, e => Assert.Equal(EnemyCommon.CurrentState.Follow, e.enemyState));
        Do("wait 1.5");
        Assert.All(Enemies, e => Assert.Equal(EnemyCommon.CurrentState.Attack, e.enemyState));
        // Following stops to attack at a distance of 2.5 to 3.
        Assert.All(Enemies, e => Assert.InRange(e.dis, 2.5f, 3));
    }

    [Fact]
    public void AComboPressBeforeHalfTheSwingIsDropped()
    {
        ToLevel(1);
        // A second press 0.1 s into the first swing is dropped, so the chain never reaches
        // Attack2.
        string sounds = Do("click Attack", "wait 0.1", "click Attack", "wait 1");
        Assert.Contains("Attack1", sounds);
        Assert.DoesNotContain("Attack2", sounds);
    }

    [Fact]
    public void JoystickInputIsClampedToItsRadius()
    {
        ToLevel(1);
        // A 300 drag moves no farther in 0.5 s than the 100 drag in the feature test, about 3
        // units.
        Do("drag Joystick 300 0", "wait 0.5");
        Assert.InRange(Player.transform.position.x, 2.8f, 3.1f);
    }

    [Fact]
    public void TheLevelRewardIsPaidOnce()
    {
        // The saved Level1 flag marks the reward as taken: a toast instead of gold, with control
        // already on.
        PlayerPrefs.SetInt("Level1", 1);
        ToLevel(1);
        Assert.Equal("你已经获得过奖励啦!", TextOf("Toast"));
        Assert.Equal(0, DataManager.goldNum);
        Assert.True(GameManager.Instance.canControl);
    }

    [Fact]
    public void ChangingToTheSceneAlreadyNamedIsIgnored()
    {
        Do("click StartBtn", "wait 1");
        // Asking for the active scene starts no fade: sceneEnding stays false and the fade image
        // stays off.
        SceneFadeInOut.DoChangeScene("MainScene");
        Do("wait 0.2");
        Assert.False(SceneFadeInOut.sceneEnding);
        Assert.False(Host.Find("Fade").GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void DamageNumbersGoBackToThePoolAndComeBackAfterALevelChange()
    {
        ToLevel(1);
        // ShowDamage(5, 2) shows a pooled DamageText that is back in the pool, inactive, within
        // 1.1 s and is handed out again next time.
        Player.GetComponent<SworderController>().ShowDamage(5, 2);
        GameObject number = Host.Find("DamageText");
        Do("wait 1.1");
        Assert.False(number.activeSelf);
        Player.GetComponent<SworderController>().ShowDamage(5, 2);
        Assert.Same(number, Host.Find("DamageText"));
        // After Replay reloads the level, the pooled number still works and reads Hp+5.
        Do("wait 1.1", "click PauseBtn", "click PauseReplay", "wait 1.5");
        Player.GetComponent<SworderController>().ShowDamage(5, 2);
        Assert.Equal("Hp+5", TextOf("DamageText"));
    }
}
