/*
 * Tests for the Welcome screen's out-game economy: the balances, opening boxes, how rewards are
 * handled, the drop table and the buy-money buttons. LoadWelcomeWithEconomy writes the balances
 * and saves them before the scene loads, so the scene starts from those values. Reloading the save
 * checks that a box opening is stored.
 */
using System.Linq;
using Code.GUI.Dialogs.Common;
using Code.GUI.Dialogs.TreasureBox;
using UnityEngine;
using Xunit;

// J53, J54: the Welcome screen's treasure boxes, coins bar and "buy money" button.
public class OutGameEconomyTests : GameTest
{
    private static AppVo App => VoManger.instance.appVo;

    private static void LoadWelcomeWithEconomy(int boxes = 0, int coins = 0, int diamonds = 0)
    {
        App.boxNum = boxes;
        App.coins = coins;
        App.diamond = diamonds;
        // Saved before LoadWelcome, so the scene reads these values.
        VoManger.instance.Save();
        LoadWelcome();
    }

    [Fact]
    public void J53_OpeningABoxTakesOneRollsRewardsShowsThemRefreshesAndSaves()
    {
        LoadWelcomeWithEconomy(boxes: 2);
        Find<BottomBtnGroup>().OnClickOpenTreasureBoxListDialog();
        var list = Find<TreasureBoxListDialog>();
        Assert.Equal("x2", list.boxNumTF.text);
        Assert.True(list.openBtn.interactable);

        list.OnClickOpenChestBtn();
        Step();

        Assert.Equal(1, (int)App.boxNum);
        Assert.Equal("x1", list.boxNumTF.text);
        // The red dot counts the boxes left.
        Assert.Equal("1", Find<TreasureBoxRedDot>().numTF.text);
        var icons = Find<TreasureBoxInfoDialog>().iconRootTrans.GetComponentsInChildren<TreasureBoxIcon>();
        Assert.Equal(2, icons.Length); // one reward per batch of OutChestDrop
        // Coins and diamonds both started at 0, so their sum is the one currency reward: 50 coins
        // or 5 diamonds.
        var currency = (int)App.coins + (int)App.diamond;
        Assert.Contains(currency, new[] { 50, 5 });
        Assert.Contains(icons, i => i.numTF.text == "x" + currency);
        // The other reward is a single unit of one stock item.
        Assert.Single(App.outGameItemVoList);
        Assert.Equal(1, (int)App.outGameItemVoList[0].num);

        // Reloading from the save shows that both the box count and the reward were stored.
        VoManger.LoadOrInitNew();
        Assert.Equal(1, (int)VoManger.instance.appVo.boxNum);
        Assert.Equal(currency, (int)VoManger.instance.appVo.coins + (int)VoManger.instance.appVo.diamond);
    }

    [Fact]
    public void LastBoxEmptiesListAndRedDotAndNoBoxOpensNothing()
    {
        LoadWelcomeWithEconomy(boxes: 1);
        Assert.True(Find<TreasureBoxRedDot>().redDotRoot.activeSelf);
        Find<BottomBtnGroup>().OnClickOpenTreasureBoxListDialog();
        var list = Find<TreasureBoxListDialog>();

        list.OnClickOpenChestBtn();
        Step();
        // The reward dialog is closed before the second click.
        Find<TreasureBoxInfoDialog>().Close();
        Step();
        // With no boxes left this click opens nothing.
        list.OnClickOpenChestBtn();
        Step();

        Assert.Equal(0, (int)App.boxNum);
        Assert.True(list.noBoxTF.activeSelf);
        Assert.False(list.boxIconRoot.activeSelf);
        Assert.False(list.openBtn.interactable);
        Assert.False(Find<TreasureBoxRedDot>().redDotRoot.activeSelf);
        Assert.Null(Find<TreasureBoxInfoDialog>());
    }

    [Fact]
    public void BoxRewardsFoldCurrencyAndStackStock()
    {
        LoadWelcome();
        // Item7001 is folded into coins and Item7002 into diamonds, not into stock. The two
        // Item8001 entries stack into one entry: 1 + 2 = 3.
        foreach (var (id, num) in new[] { ("Item7001", 50), ("Item7002", 5), ("Item8001", 1), ("Item8001", 2) })
        {
            var vo = ItemVo.GetNewOne(id);
            vo.num = num;
            App.AddItemByVo(vo);
        }

        Assert.Equal((50, 5), ((int)App.coins, (int)App.diamond));
        Assert.Equal(new[] { "Item8001:3" }, App.outGameItemVoList.Select(x => x.metaID + ":" + x.num));
    }

    [Fact]
    public void DropRollGivesEachRowItsWeightShare()
    {
        LoadWelcome();
        // 400 rolls give 800 ids, one per batch per roll.
        var ids = Enumerable.Range(0, 400)
            .SelectMany(_ => MetaItemDropConfig.instance.CreateNewDropList("OutChestDrop")).Select(vo => vo.metaID).ToList();

        // Batch 1: Item7001 weight 3, Item7002 weight 1; batch 2: Item8001 2, Item8002 1, Item8003 1.
        Assert.InRange(ids.Count(x => x == "Item7002"), 70, 130);
        // Weight 2 of 4 over 400 rolls is expected to be about 200. Item7002 and Item8003, each 1
        // of 4, are expected to be about 100. The ranges allow some spread.
        Assert.InRange(ids.Count(x => x == "Item8001"), 160, 240);
        Assert.InRange(ids.Count(x => x == "Item8003"), 70, 130);
    }

    [Fact]
    public void J54_CoinsBarShowsBalancesAndAddAndBuyMoneyOnlyShowError03()
    {
        LoadWelcomeWithEconomy(coins: 120, diamonds: 7);
        var bar = Find<OutGameCoinsBar>();
        // The diamond field name is used exactly as spelled.
        Assert.Equal(("120", "7"), (bar.coinsNumTF.text, bar.diamdonNumTF.text));

        bar.OnClickAddBtn();
        Find<BuyMoneyBtn>().OnClickBtn();
        // The add button, the buy-money button and the dialog's buy button are all clicked before
        // one frame runs.
        Find<DialogShenHeBuyMoney>().OnClickBuyMoneyBtn();
        Step();

        Assert.Contains(ShownMessages(), m => m.Contains(Text("Error_03")));
        Assert.Equal(Text("Error_03"), Find<CommonMsgDialog>().msgTF.text);
        // None of the three clicks changes a balance.
        Assert.Equal((120, 7), ((int)App.coins, (int)App.diamond));
    }
}
