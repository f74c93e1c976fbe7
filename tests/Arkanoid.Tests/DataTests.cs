/*
 * Each test instance points Application's persistent data path at a new temporary folder named
 * with a GUID, so every GameContext or ModelTest made in that test reads and writes its own store.
 * NewModel builds and initialises a fresh ModelTest, so reading through a second one shows what
 * was really saved rather than what a first one holds in memory. Dispose clears the Sqlite
 * connection pools first, because pooled connections may still hold the database file open, and
 * then deletes the folder, letting an IOException pass.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using jalriNor.Excel;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// The data layer's rules: saved values and rows outlive the objects that wrote them, an upgrade
/// keeps player progress, and the seed's maps decode onto the board. Each test gets its own folder.
/// </summary>
[Collection("engine")]
public class DataTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));

    public DataTests()
    {
        Application.SetPersistentDataPath(dir);
    }

    public void Dispose()
    {
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    static ModelTest NewModel()
    {
        ModelTest m = new ModelTest();
        m.Init();
        return m;
    }

    [Fact]
    public void GameContextValueSurvivesANewInstance()
    {
        // The value is written through one instance and read through another, so it must come from
        // the store and not from the instance.
        new GameContext().gem_count = 123;
        Assert.Equal(123, new GameContext().gem_count);
    }

    [Fact]
    public void LocalMapIsSavedListedAndDeleted()
    {
        NewModel().SaveLocalMap(new LocalMap { id = "map_1", name = "Mine", content = "ArkanoidMap,Mine,Me,A00" });
        ModelTest m = NewModel();
        LocalMap saved = m.GetLocalMaps().Single();
        Assert.Equal("ArkanoidMap,Mine,Me,A00", saved.content);
        m.DeleteLocalMap(saved);
        Assert.Empty(NewModel().GetLocalMaps());
    }

    [Fact]
    public void EveryReadOfAKeyIsTheSameObjectAndSavesChangeIt()
    {
        ModelTest m = NewModel();
        Building wall = m.GetBuildingInfoByID("wall_07");
        // Both lookups return the very same object, and InsertOrUpdate with a new object of the
        // same id changes that cached object as well as the saved row.
        Assert.Same(wall, m.GetBuilding("wall_07"));
        m.model.InsertOrUpdate(new Building { id = "wall_07", intID = 7, hp = 8, unlock = true });
        Assert.True(wall.unlock);
        Assert.True(NewModel().GetBuilding("wall_07").unlock);
    }

    [Fact]
    public void NextLevelAndStarsFollowTheSavedChallenges()
    {
        ModelTest m = NewModel();
        ChallengeInfo first = m.GetChallengeMapInfoByID("challenge_01");
        Assert.Equal("challenge_02", m.GetNextLevel(first).id);
        // The challenge last in id_order has no next level.
        Assert.Null(m.GetNextLevel(m.GetChallengeMaps().OrderBy(c => c.id_order).Last()));
        first.star1_get = first.star3_get = true;
        m.model.InsertOrUpdate(first);
        // Star 1 and star 3 are set, which gives 2, read back through a new model.
        Assert.Equal(2, NewModel().GetCurStarNum());
    }

    [Fact]
    public void UpgradeRefreshesUpgradeColumnsAndKeepsProgress()
    {
        ModelTest m = NewModel();
        ChallengeInfo first = m.GetChallengeMapInfoByID("challenge_01");
        string seedMap = first.map_info;
        first.map_info = "old";
        first.star2_get = true;
        m.model.InsertOrUpdate(first);
        m.SaveLocalMap(new LocalMap { id = "map_1", content = "x" });
        // Setting SQLite's user_version back to 0 makes the next Init treat the database as old
        // and upgrade it: map_info returns to the seed value, while stars and local maps are kept.
        using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(dir, "Arkanoid.db")))
        {
            db.Open();
            SqliteCommand cmd = db.CreateCommand();
            cmd.CommandText = "PRAGMA user_version=0";
            cmd.ExecuteNonQuery();
        }
        ModelTest upgraded = NewModel();
        ChallengeInfo after = upgraded.GetChallengeMapInfoByID("challenge_01");
        Assert.Equal(seedMap, after.map_info);
        Assert.True(after.star2_get);
        Assert.Single(upgraded.GetLocalMaps());
    }

    [Fact]
    public void SeedMapsDecodeToKnownBuildingsInsideTheBoard()
    {
        ModelTest m = NewModel();
        foreach (ChallengeInfo level in m.GetChallengeMaps())
        {
            // A map is "ArkanoidMap", two text fields (name and author in the local map above),
            // then one field per building: a code character followed by two characters for each
            // cell, which is why every such field has an odd length.
            string[] fields = level.map_info.Split(',');
            Assert.Equal("ArkanoidMap", fields[0]);
            HashSet<Vector3> cells = new HashSet<Vector3>();
            foreach (string f in fields.Skip(3))
            {
                string id = BrickTools.GetBrickId(f[0]);
                // The decoded id must name both a BricksURL field and a building row.
                Assert.NotNull(typeof(BricksURL).GetField(id));
                Assert.NotNull(m.GetBuildingInfoByID(id));
                Assert.Equal(1, f.Length % 2);
                for (int j = 1; j < f.Length; j += 2)
                {
                    Vector3 p = BrickTools.GetBrickPos(f[j], f[j + 1]);
                    Assert.InRange(p.x, -9.5f, 9.5f);
                    Assert.InRange(p.z, -9.5f, 9.5f);
                    // The set covers every field of the level, so two buildings on one cell fail
                    // even if they are of different kinds.
                    Assert.True(cells.Add(p), level.id + " has two bricks at " + f[j] + f[j + 1]);
                }
            }
        }
        // '0' and 'j' decode to the board's corner cell (-9.5, 0.5, 9.5).
        Assert.Equal(new Vector3(-9.5f, 0.5f, 9.5f), BrickTools.GetBrickPos('0', 'j'));
    }
}
