/*
 * Checks QR sharing and QR import of levels. ReadQr decodes a picture with ZXing and
 * gzip-decompresses the decoded text back to map text. Png writes a 256 by 256 test picture, and
 * Import feeds a picture file to the scan page's photo option, returning the log of that step plus
 * a four-second wait. The tests compare the map text in shown and saved QR codes with the stored
 * maps. They also check how an imported code is stored, played and listed, and which pictures are
 * refused with which notice.
 */
using System;
using System.IO;
using System.Linq;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class QrTests
{
    static ModelTest Model => GameController.GetInstance().GlobalModel;
    static LevelInfo Info => MainUIManager.Instance.panelLevelInfo.GetComponent<LevelInfo>();
    static string Notice => LoadingPanel.Instance.floatNotify.lbContent.text;

    // The map text that the shown level's QR texture carries.
    static string ReadQr(Texture2D t)
    {
        // Returns null when no code is found; otherwise the decoded text is gzip-decompressed, so
        // only codes made from compressed map text come back as map text.
        var r = new ZXing.BarcodeReader().Decode(t.GetPixels32(), t.width, t.height);
        return r == null ? null : QRCodeTools.GZipDecompress(r.Text);
    }

    // The map text that a saved picture's QR code carries.
    internal static string ReadQr(string file)
    {
        Texture2D t = new Texture2D(8, 8);
        // LoadImage resizes the 8 by 8 placeholder texture to the picture's own size.
        t.LoadImage(File.ReadAllBytes(file));
        return ReadQr(t);
    }

    static string Png(HostRun run, string name, Color32[] pixels)
    {
        Texture2D t = new Texture2D(256, 256);
        // SetPixels32 needs exactly 256 × 256 colours for this texture.
        t.SetPixels32(pixels);
        string f = Path.Combine(run.Dir, name);
        File.WriteAllBytes(f, t.EncodeToPNG());
        return f;
    }

    static string Import(HostRun run, string file)
    {
        run.Do("click scan_level_photopanel");
        return run.Do("photo " + file) + run.Do("wait 4");
    }

    [Fact]
    public void ChallengeAndOwnLevelsShareAQrCodeOfTheirMap()
    {
        using var run = new HostRun();
        run.Start();
        Model.SaveLocalMap(new LocalMap { id = "own", content = "ArkanoidMap,Fort,Ann,A11,T55", time = "1" });
        run.Start();
        GameContext.Instance.showdaily = false;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_challenge");
        run.Do("click challenge_01");
        // A challenge's shown QR decodes to its map_info; sharing writes ImageShare/<level
        // name>.png and passes that path with txt_share to the platform.
        Assert.Equal(Model.GetChallengeMaps()[0].map_info, ReadQr((Texture2D)Info.qrCodeTex.mainTexture));
        string png = Path.Combine(run.Dir, "ImageShare", "Warm Up.png");
        Assert.Contains("platform: SharePhoto " + png + " " + GameContext.Instance.txt_share, run.Do("click level_entry_sharepanel"));
        Assert.Equal(Model.GetChallengeMaps()[0].map_info, ReadQr(png));

        run.Do("click main_page_backbutton");
        run.Do("click main_page_backbutton");
        run.Do("click main_page_make_levelbutton");
        run.Do("click 00001");
        Assert.Equal("ArkanoidMap,Fort,Ann,A11,T55", ReadQr((Texture2D)Info.qrCodeTex.mainTexture));
        // An own level's share picture is named by its map id rather than its name, and own levels
        // show the edit button.
        Assert.Contains("SharePhoto " + Path.Combine(run.Dir, "ImageShare", "own.png"), run.Do("click level_entry_sharepanel"));
        Assert.Equal("ArkanoidMap,Fort,Ann,A11,T55", ReadQr(Path.Combine(run.Dir, "ImageShare", "own.png")));
        Assert.True(Info.btnEdit.active);
    }

    [Fact]
    public void AnImportedQrCodeBecomesAScanMapPlayedAtOnceAndOnlyLevelsAreTaken()
    {
        using var run = new HostRun();
        run.Start();
        const string map = "ArkanoidMap,Moat,Kai,B1a2a3a,T5e";
        // A phone photo of the level's QR code (a JPEG), then qrencode's 1-bit PNG of it.
        string[] level = { Path.Combine(AppContext.BaseDirectory, "Data", "level.jpg"), Path.Combine(AppContext.BaseDirectory, "Data", "level.png") };
        GameContext.Instance.showdaily = false;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_levelbutton");
        // The photo becomes one ScanMap with the default name and author and the decoded content.
        // The game opens it at once with four bricks, and its thumbnail is written about two
        // seconds later.
        Import(run, level[0]);
        ScanMap s = Model.GetScanMaps().Single();
        Assert.Equal(("New Level", "Unknown Author", map), (s.name, s.editor, s.content));
        Assert.Equal("BrickOut", Application.loadedLevelName);
        Assert.Equal(4, GameObject.Find("Bricks").transform.childCount);
        run.Do("wait 2");
        Assert.True(File.Exists(Path.Combine(run.Dir, "ImageCache", s.id + ".png")));

        run.Do("click main_page_backbutton_game");
        run.Do("click result_returnbutton");
        run.Do("wait 4");
        // Back on the scan list the new map is the first entry, 00000, and its share picture
        // carries the same map text.
        Assert.Equal(s.id, ((ScanMap)GameObject.Find("00000").GetComponent<NGUIClick>().obj).id);
        run.Do("click 00000");
        run.Do("click level_entry_sharepanel");
        Assert.Equal(map, ReadQr(Path.Combine(run.Dir, "ImageShare", s.id + ".png")));
        run.Do("click main_page_backbutton");
        // The same level as a PNG is refused as a duplicate, a blank white picture as unreadable,
        // and a QR code of non-map text as not a level. None of these logs an error, and the scan
        // list still holds one map.
        Import(run, level[1]);
        Assert.Equal("You've already got this level.", Notice);
        Import(run, Png(run, "blank.png", Enumerable.Repeat(new Color32(255, 255, 255, 255), 256 * 256).ToArray()));
        Assert.Equal("The QR code could not be read.", Notice);
        string log = Import(run, Png(run, "other.png", QRCodeTools.Encode("hi", 256, 256)));
        Assert.StartsWith("This QR code is not a ", Notice);
        Assert.DoesNotContain("Error", log);
        Assert.Single(Model.GetScanMaps());
    }

    [Fact]
    public void ScannedLevelsAreListedNewestFirstAndOpenDeleteAndPlay()
    {
        using var run = new HostRun();
        run.Start();
        // Times 100 and 200 list "new" as 00000 and "old" as 00001 after the second Start; the
        // written picture becomes the list thumbnail for "new".
        Model.SaveScanMap(new ScanMap { id = "old", name = "New Level", editor = "Unknown Author", content = "ArkanoidMap,Old,Ann,A11", time = "100" });
        Model.SaveScanMap(new ScanMap { id = "new", name = "New Level", editor = "Unknown Author", content = "ArkanoidMap,New,Bob,B11,T55", time = "200" });
        string png = Path.Combine(run.Dir, "ImageCache", "new.png");
        Directory.CreateDirectory(Path.GetDirectoryName(png));
        File.WriteAllBytes(png, new Texture2D(4, 4).EncodeToPNG());
        run.Start();
        GameContext.Instance.showdaily = false;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_levelbutton");
        Assert.NotNull(GameObject.Find("00000").GetComponent<ScanMapButton>().uiTexture.mainTexture);
        run.Do("click 00000");
        Assert.Equal("New Bob", Info.labelName.text + " " + Info.lbEditor.text);
        // A scanned level shows its picture but no edit button.
        Assert.True(Info.levelTex.gameObject.active && !Info.btnEdit.active);
        // Deleting removes the map and its ImageCache picture and leaves the scan list open.
        run.Do("click level_entry_deletebutton");
        Assert.Equal("old", Model.GetScanMaps().Single().id);
        Assert.False(File.Exists(png));
        Assert.True(MainUIManager.Instance.panelScanLevel.active);

        run.Do("click 00001");
        Assert.Equal("Old", Info.labelName.text);
        run.Do("click level_entry_playpanel");
        run.Do("wait 4");
        Assert.Equal("BrickOut", Application.loadedLevelName);
        Assert.Equal(1, GameObject.Find("Bricks").transform.childCount);
    }
}
