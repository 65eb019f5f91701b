/*
 * Exercises the shop panel from the main menu: tab switching, tile listings, preview, buying,
 * selecting owned items and gold for an ad. Each scenario starts the game in a new save folder
 * seeded with JSON, taps through the panel and checks its text, the save and the track. The buy
 * test runs two scenarios in turn that share one folder kept under "bought", so the second starts
 * from the first's saved purchase. The static Shop class reads the scroll group's tiles and taps
 * them by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop: saved gold, the role and assist tabs, preview, buying, wearing
/// what is owned, and gold for an ad through the host's reply.
/// </summary>
public class ShopTests
{
    [Fact]
    public void ShopOpensWithTheSavedGoldListsRolesAndAssistsAndCloses() => Fresh.Run(OpenScenario);

    static void OpenScenario()
    {
        Game.StartIn(Game.SavedFolder("{\"gold\":150}"));
        Device.Tap("MusicMainPanel/BtnShop");
        Assert.True(Device.IsOpen(UICtlGlobal.MusicShopPanel));
        Assert.Equal("150", Shop.Gold());

        // The role tab starts selected: role 0 costs 0 and is open, roles 1 and 2 cost 100 and 500
        // and are locked, and the preview shows Role0.
        Assert.Equal(new[] { "Image" }, Game.ActiveChildren("Node/BtnRole"));
        Assert.Equal(new[] { "role0", "role1", "role2" }, Shop.Tiles("upImg"));
        Assert.Equal(new[] { "0", "100", "500" }, Shop.Tiles("price"));
        Assert.Equal(new[] { "open", "lock", "lock" }, Shop.Tiles("lock"));
        Assert.Equal(new[] { "Role0" }, Game.ActiveChildren("ShowView/ViewNode"));

        Device.Tap("Node/BtnProp");
        Assert.Empty(Game.ActiveChildren("Node/BtnRole"));
        Assert.Equal(new[] { "Image" }, Game.ActiveChildren("Node/BtnProp"));
        Assert.Equal(new[] { "assist0", "assist1", "assist2" }, Shop.Tiles("upImg"));
        Assert.Equal(new[] { "Assist0" }, Game.ActiveChildren("ShowView/ViewNode"));
        // Tapping assist 2 changes the preview.
        Shop.TapTile(2);
        Assert.Equal(new[] { "Assist2" }, Game.ActiveChildren("ShowView/ViewNode"));

        Device.Tap("MusicShopPanel/BtnClose");
        // Closing leaves the main menu as the only open panel.
        Assert.Equal(new[] { UICtlGlobal.MusicMainPanel }, Menu.OpenPanelNames());
    }

    [Fact]
    public void BuyingAnAffordableRolePaysForItAndWearsItAfterARestart()
    {
        // Two runs in order; the second starts from the folder the first kept.
        Fresh.Run(BuyScenario);
        Fresh.Run(RestartAfterBuyingScenario);
    }

    static void BuyScenario()
    {
        string folder = Game.SavedFolder("{\"gold\":100}");
        Menu.Keep("bought", folder);
        Game.StartIn(folder);
        // With 100 gold a role is affordable, so the shop button's last trigger is Action.
        Assert.Equal("Action", Menu.LastTrigger("MusicMainPanel/BtnShop"));
        Device.Tap("MusicMainPanel/BtnShop");

        Shop.TapTile(1);
        Assert.Equal(new[] { "Role1" }, Game.ActiveChildren("ShowView/ViewNode"));
        // An affordable role's buy button shows none of its children, while the unaffordable one
        // in RefuseScenario shows its Image child.
        Assert.Empty(Game.ActiveChildren("Node/BtnGroup/BtnBuy"));
        Assert.Equal("Player0", Shop.Player());

        // 100 − 100 = 0 gold: role 1 opens, the buy button goes and the player is rebuilt as
        // Player1.
        Device.Tap("Node/BtnGroup/BtnBuy");
        Assert.Equal("0", Shop.Gold());
        Assert.Equal(new[] { "open", "open", "lock" }, Shop.Tiles("lock"));
        Assert.True(Device.Find("Node/BtnGroup/BtnBuy") == null);
        Assert.Equal("Player1", Shop.Player());
        // Nothing left that the gold buys: the shop button stops calling.
        Assert.Equal("Idle", Menu.LastTrigger("MusicMainPanel/BtnShop"));
    }

    static void RestartAfterBuyingScenario()
    {
        Game.StartIn(Menu.Kept("bought"));
        Assert.Equal("Player1", Shop.Player());
        Device.Tap("MusicMainPanel/BtnShop");
        Assert.Equal("0", Shop.Gold());
        Assert.Equal(new[] { "open", "open", "lock" }, Shop.Tiles("lock"));
        // Opening the shop keeps the worn role.
        Assert.Equal("1", Game.Saved("selectRole"));
        Assert.Equal("Player1", Shop.Player());
    }

    [Fact]
    public void BuyStaysLockedWithoutEnoughGoldAndAnOwnedTileOffersNoBuy() => Fresh.Run(RefuseScenario);

    static void RefuseScenario()
    {
        Game.StartIn(Game.SavedFolder("{\"gold\":150}"));
        Device.Tap("MusicMainPanel/BtnShop");

        Shop.TapTile(2);
        Assert.Equal(new[] { "Image" }, Game.ActiveChildren("Node/BtnGroup/BtnBuy"));
        // 150 is short of 500, so the tap leaves the shown gold, the saved gold and the owned
        // roles unchanged.
        Device.Tap("Node/BtnGroup/BtnBuy");
        Assert.Equal("150", Shop.Gold());
        Assert.Equal("150", Game.Saved("gold"));
        Assert.DoesNotContain(2, MusicPlayerData.Instance.ownRoles);
        Assert.Equal(new[] { "open", "lock", "lock" }, Shop.Tiles("lock"));
        Assert.Equal("Player0", Shop.Player());

        Shop.TapTile(0);
        Assert.True(Device.Find("Node/BtnGroup/BtnBuy") == null);
        // MiniGold(151) with 150 gold returns false and leaves the gold at 150.
        Assert.False(MusicPlayerDataAssist.MiniGold(151));
        Assert.Equal("150", Shop.Gold());
    }

    [Fact]
    public void SelectingAnOwnedAssistSwapsItOnTheTrack() => Fresh.Run(AssistScenario);

    static void AssistScenario()
    {
        Game.StartIn(Game.SavedFolder("{\"ownAssists\":[0,1]}"));
        // Count of assist 0's lines (9000) before the switch; assist 1's lines (9002) must match
        // it.
        int lines = EnvSection.GetProp_PRS("9000").Count;
        Assert.True(lines > 0);
        Device.Tap("MusicMainPanel/BtnShop");
        Device.Tap("Node/BtnProp");

        Shop.TapTile(1);
        Assert.Equal("1", Game.Saved("selectAssist"));
        Assert.Empty(EnvSection.GetProp_PRS("9000"));
        Assert.Equal(lines, EnvSection.GetProp_PRS("9002").Count);

        // Assist 2 is not owned: tapping it keeps assist 1 selected and lays no 9003 lines.
        Shop.TapTile(2);
        Assert.Equal("1", Game.Saved("selectAssist"));
        Assert.Empty(EnvSection.GetProp_PRS("9003"));

        // Switching tabs keeps the worn assist.
        Device.Tap("Node/BtnRole");
        Device.Tap("Node/BtnProp");
        Assert.Equal("1", Game.Saved("selectAssist"));
    }

    [Fact]
    public void AdButtonAsksTheHostAndOnlyItsReplyAddsGold() => Fresh.Run(AdScenario);

    static void AdScenario()
    {
        Game.StartToMenu();
        Device.Tap("MusicMainPanel/BtnShop");
        Assert.True(Device.Tap("Node/BtnGroup/BtnAd"));
        // Reply 20 adds nothing and leaves the shop button Idle at 0 gold; reply 21 adds
        // RewardAdGold, saves it, and the button plays Action again.
        Game.HostReply("20");
        Assert.Equal("0", Shop.Gold());
        Assert.Equal("Idle", Menu.LastTrigger("MusicMainPanel/BtnShop"));

        Game.HostReply("21");
        Assert.Equal(UICtlGlobal.RewardAdGold.ToString(), Shop.Gold());
        Assert.Equal(UICtlGlobal.RewardAdGold.ToString(), Game.Saved("gold"));
        Assert.Equal("Action", Menu.LastTrigger("MusicMainPanel/BtnShop"));
    }
}

/// <summary>Reads and taps the shop's tiles.</summary>
static class Shop
{
    static Transform Group()
    {
        return Device.Find("Node/ScrollGroup");
    }

    /// <summary>
    /// Per shown tile: the sprite of its upImg, the text of its price, or whether its lock is
    /// shown ("lock") or not ("open").
    /// </summary>
    public static List<string> Tiles(string part)
    {
        var values = new List<string>();
        for (int i = 0; i < Group().childCount; i++)
        {
            Transform tile = Group().GetChild(i);
            // Hidden tiles are left out here, whereas TapTile counts every child.
            if (!tile.gameObject.activeSelf) continue;
            if (part == "upImg") values.Add(tile.Find("upImg").GetComponent<Image>().overrideSprite.name);
            else if (part == "price") values.Add(tile.Find("price/Text").GetComponent<Text>().text);
            else values.Add(tile.Find("lock").gameObject.activeSelf ? "lock" : "open");
        }
        return values;
    }

    /// <summary>Taps tile i (the tiles share one name), as Device.Tap delivers a tap.</summary>
    public static void TapTile(int index)
    {
        GameObject tile = Group().GetChild(index).gameObject;
        var data = new PointerEventData(EventSystem.current);
        // Down, up and click in that order; ExecuteHierarchy lets a handler on a parent receive
        // them, then one frame lets the panel update.
        ExecuteEvents.ExecuteHierarchy(tile, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(tile, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(tile, data, ExecuteEvents.pointerClickHandler);
        Device.Frames(1);
    }

    public static string Gold()
    {
        return Device.Find("MusicShopPanel/GoldNode/Txt").GetComponent<Text>().text;
    }

    /// <summary>The prefab the player on the track was made from.</summary>
    public static string Player()
    {
        // Strips the (Clone) suffix from the instance name.
        return MusicPlayerRun.GetPlayer().name.Replace("(Clone)", "");
    }
}
