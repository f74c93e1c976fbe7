/*
 * Drives the level editor through simulated clicks, screen touches and typing on a HostRun. The
 * tests then check the editor's board, the saved local maps, the thumbnail and share pictures on
 * disk, and the level list. Open walks from the main page into the make-level list and optionally
 * clicks one entry, while Board turns the placed pieces into a single string the tests can
 * compare. Saved map content is a comma-separated line. The tests check both that line and what
 * the editor or the game builds back from it.
 */
using System.IO;
using System.Linq;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class EditorTests
{
    static ModelTest Model => GameController.GetInstance().GlobalModel;

    // The make-level list past the daily popup (none on the way back), then the entry clicked there.
    static void Open(HostRun run, string entry = null)
    {
        // Cleared so the daily popup does not cover the play button on the way in.
        GameContext.Instance.showdaily = false;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_make_levelbutton");
        if (entry != null) run.Do("click " + entry);
    }

    static string Board()
    {
        // GetComponentsInChildren<Transform> lists the map root's own transform first, so Skip(1)
        // keeps only the placed pieces, each written as name@x,z in hierarchy order; an empty
        // board gives "".
        return string.Join(" ", MapManager.instance.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name + "@" + t.position.x + "," + t.position.z));
    }

    [Fact]
    public void MakeALevelPlacesDeletesAndSavesItWithItsThumbnail()
    {
        using var run = new HostRun();
        run.Start();
        Open(run, "0000");
        run.Do("wait 3");
        Assert.Equal("MapEditor", Application.loadedLevelName);
        ClickBrick[] icons = Object.FindObjectsOfType(typeof(ClickBrick)).Cast<ClickBrick>().ToArray();
        // Every building icon shows its lock image exactly when the model has that building
        // locked.
        Assert.Equal(21, icons.Length);
        Assert.All(icons, i => Assert.Equal(!Model.GetBuilding(i.GetComponent<BrickProperty>().buildingID).unlock, i.imgLock.active));

        run.Do("click wall_01(Clone)");
        // Three touches leave only two wall_01 pieces. The recycle-bin touch at 72,228 later
        // removes the piece at -8.5,-8.5, so the touches at 50,210 and 58,202 both fall on the
        // -9.5,-9.5 cell and the second adds nothing.
        run.Do("touch 50 210 50 210");
        run.Do("touch 58 202 58 202");
        run.Do("touch 72 228 72 228");
        run.Do("click wall_02(Clone)");
        run.Do("touch 430 590 430 590");
        Assert.Equal("wall_01@-9.5,-9.5 wall_01@-8.5,-8.5 wall_02@9.5,9.5", Board());
        run.Do("click recycle_bin(Clone)");
        run.Do("touch 72 228 72 228");
        Assert.Equal("wall_01@-9.5,-9.5 wall_02@9.5,9.5", Board());
        run.Do("click BtnDeleteAll");
        Assert.Equal("", Board());
        run.Do("click wall_01(Clone)");
        run.Do("touch 50 210 50 210");
        run.Do("click wall_02(Clone)");
        run.Do("touch 430 590 430 590");
        run.Do("touch 230 410 230 410");
        // Saving keeps one local map and writes its thumbnail to ImageCache under the map id. It
        // returns to the make-level list, where entry 00001 carries the map, and sharing writes a
        // QR picture that decodes to the same content.
        run.Do("click BtnSave");
        run.Do("wait 3");

        LocalMap map = Model.GetLocalMaps().Single();
        Assert.Equal("ArkanoidMap,Level 1,Author,A00,B9ajj", map.content);
        Assert.True(File.Exists(Path.Combine(run.Dir, "ImageCache", map.id + ".png")));
        Assert.True(MainUIManager.Instance.panelMakeLevel.active);
        Assert.Equal(map.id, ((LocalMap)GameObject.Find("00001").GetComponent<NGUIClick>().obj).id);
        run.Do("click 00001");
        run.Do("click level_entry_sharepanel");
        Assert.Equal(map.content, QrTests.ReadQr(Path.Combine(run.Dir, "ImageShare", map.id + ".png")));
    }

    [Fact]
    public void OwnLevelsAreListedNewestFirstRenamedEditedAndDeleted()
    {
        using var run = new HostRun();
        run.Start();
        // Times 100 and 200 list "new" first as entry 00001 and "old" as 00002; the second Start
        // reloads the menu so both stored maps and the written thumbnail are read.
        Model.SaveLocalMap(new LocalMap { id = "old", content = "ArkanoidMap,Old,Ann,A00", time = "100" });
        Model.SaveLocalMap(new LocalMap { id = "new", content = "ArkanoidMap,New,Bob,B11,T55", time = "200" });
        string png = Path.Combine(run.Dir, "ImageCache", "new.png");
        Directory.CreateDirectory(Path.GetDirectoryName(png));
        File.WriteAllBytes(png, new Texture2D(4, 4).EncodeToPNG());
        run.Start();
        Open(run, "00002");
        Assert.Equal("Old", MainUIManager.Instance.panelLevelInfo.GetComponent<LevelInfo>().labelName.text);
        run.Do("click main_page_backbutton");
        run.Do("click 00001");
        LevelInfo info = MainUIManager.Instance.panelLevelInfo.GetComponent<LevelInfo>();
        Assert.Equal("New Bob", info.labelName.text + " " + info.lbEditor.text);
        Assert.NotNull(info.levelTex.mainTexture);
        Assert.NotNull(info.qrCodeTex.mainTexture);

        // A comma would split the map's fields; it is kept as a space.
        run.Do("type level_entry_nameinput My,Fort");
        run.Do("type level_entry_authorinput Zed");
        run.Do("click level_entry_editbutton");
        run.Do("wait 3");
        Assert.Equal("wall_02@-8.5,-8.5 base_01@-4.5,-4.5", Board());
        run.Do("click BtnSave");
        run.Do("wait 3");
        // The save after editing rewrites the name and author but keeps the map's later fields
        // unchanged.
        Assert.Equal("ArkanoidMap,My Fort,Zed,B11,T55", Model.GetLocalMaps().Single(m => m.id == "new").content);

        run.Do("click 00001");
        // Deleting removes the model entry, its ImageCache picture and its list button.
        run.Do("click level_entry_deletebutton");
        Assert.Equal("old", Model.GetLocalMaps().Single().id);
        Assert.False(File.Exists(png));
        Assert.Null(GameObject.Find("00001"));

        run.Do("click 00002");
        run.Do("click level_entry_playpanel");
        run.Do("wait 4");
        Assert.Equal("BrickOut", Application.loadedLevelName);
        Transform brick = GameObject.Find("Bricks").transform.GetChild(0);
        // The single piece of the "old" map appears at -9.5, 0.52, -9.5 in the game scene.
        Assert.Equal(new Vector3(-9.5f, 0.52f, -9.5f), brick.position);
        Assert.Equal(1, GameObject.Find("Bricks").transform.childCount);
    }

    [Fact]
    public void ALockedBuildingIsUnlockedWithEnoughGems()
    {
        using var run = new HostRun();
        run.Start();
        Open(run, "0000");
        run.Do("wait 3");
        run.Do("click wall_07(Clone)");
        UnlockButton un = UnlockButton.Instance;
        // wall_07 costs 120, and clicking the locked icon selects nothing; with too few gems the
        // unlock button opens the shop instead.
        Assert.Equal("120", un.lbPrice.text);
        Assert.Equal("", MapManager.instance.CurBuildingId);
        run.Do("click unlock_button");
        Assert.True(BtnManager.Instance.shopPanel.active);
        Assert.False(Model.GetBuilding("wall_07").unlock);

        run.Do("click main_page_backbutton");
        GameContext.Instance.gem_count = 200;
        // With 200 gems the unlock leaves 80, hides both the unlock button and the lock image, and
        // selects the building.
        run.Do("click unlock_button");
        Assert.True(Model.GetBuilding("wall_07").unlock);
        Assert.Equal(80, GameContext.Instance.gem_count);
        Assert.False(un.btnUnlock.active || GameObject.Find("wall_07(Clone)").GetComponent<ClickBrick>().imgLock.active);
        Assert.Equal("wall_07", MapManager.instance.CurBuildingId);
    }
}
