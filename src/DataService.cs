/*
 * Opens a SQLite database kept under the app's persistent data path, first copying it from the
 * Android package's assets when needed, and reads or writes three row types by integer id. Each
 * Get method returns a deferred query filtered on id, which yields nothing when no row matches.
 * Each Update method builds a new row from its arguments, stores it with InsertOrReplace and
 * returns that row. All methods share the one connection the constructor opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SQLite4Unity3d;
using System.IO;

public class DataService
{
    private SQLiteConnection _connection;

    public DataService(string DatabaseName)//Подключения к базе данных с указанным именем
    {

        var dbName = $"{Application.persistentDataPath}/{DatabaseName}";
        // The bundled database is copied when no file exists or an earlier copy came out empty,
        // so later runs keep saved progress.
        if (!File.Exists(dbName) || new FileInfo(dbName).Length == 0)
        {
            Debug.Log("Database not in Persistent path");
            var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName); // this is the path to your StreamingAssets in android
            // Blocks until the request finishes, so the bytes below are complete before they are
            // checked.
            while
                (!loadDb.isDone)
            {
            }
            // then save to Application.persistentDataPath
            if (loadDb.bytes.Length > 0)
            {
                File.WriteAllBytes(dbName, loadDb.bytes);
                Debug.Log("Database written");
            }
            else
            {
                Debug.LogError("Database not found in the app's assets: " + DatabaseName);
            }
        }

        // With the Create flag a missing file becomes a new empty database, so opening still
        // succeeds when the copy above failed.
        _connection = new SQLiteConnection(dbName, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
    }

    public IEnumerable<LevelsModel> GetLevel(int currentLevel) => _connection.Table<LevelsModel>()
        .Where(x => x.id == currentLevel);

    public LevelsModel UpdateLevelsModel(int id, bool open, int countStar, int currentResult)
    {
        var x = new LevelsModel
            { id = id, open = open, countStar = countStar, currentResult = currentResult };
        _connection.InsertOrReplace(x);
        return x;
    }

    public IEnumerable<ProfileModel> GetProfile(int id) =>
        _connection.Table<ProfileModel>().Where(x => x.id == id);

    public ProfileModel UpdateProfileModel(int id, int lastOpenLevel, bool firstStart)
    {
        var x = new ProfileModel()
            { id = id, last_open_level = lastOpenLevel, first_start = firstStart };
        _connection.InsertOrReplace(x);
        return x;
    }
    
    public IEnumerable<TestModel> GetInfo(int id) =>
        _connection.Table<TestModel>().Where(x => x.id == id);

    public TestModel UpdateTestModel(int id, int wasClearLevel, int quality)
    {
        var x = new TestModel()
            { id = id, was_clear_level = wasClearLevel, quality = quality};
        _connection.InsertOrReplace(x);
        return x;
    }
}
