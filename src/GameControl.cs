/*
 * Holds game-wide state that lasts across scenes: options, world colours, the build indices of
 * each world, and level statistics keyed by build index as a string. Awake keeps the first
 * instance as the static control and destroys later copies. It then builds a default stats entry
 * for each scene, replaces them from the JSON save when its version matches, and copies the active
 * scene's stats into currentLevel. Update restarts currentLevel when the active scene changes and
 * otherwise adds frame time. PersistLevel folds the run into the stored stats, and Save writes
 * them to disk.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the shared state through GameControl.control.
    /// </summary>
    public static GameControl control;

    //Options ========
    public bool debug;
    public bool hd = true; // Valeur par défaut HD ou BASSE
    public bool hdToogle=true;
    public bool joystick=false;
    public int lastLevel=0;
    public float joystickSensibility = 0.5f;
    /// <summary>
    /// Compared with the version in the save file; any difference discards the save.
    /// </summary>
    public string version = "0.52";

    //Colors
    public Color WHITE;
    public Color CYAN;
    public Color YELLOW;
    public Color MAGENTA;

    //LEVELS ==========
    public int cinematicLevel = 0;

    /// <summary>
    /// Each world list holds build indices in play order, and getLevel and getIdOfLevelInWorld
    /// index into them.
    /// </summary>
    public List<int> tutoLevels = new List<int> {0,1,2,3,4};
    public List<int> world1Levels = new List<int> {0,1,2,3,4};
    public List<int> world2Levels = new List<int> {0,1,2,3,4};
    public List<int> world3Levels = new List<int> {0,1,2,3,4};

    /// <summary>
    /// Keys are build indices written as strings, such as "3".
    /// </summary>
    public Dictionary<string, LevelData> levelsStats; // [level id] : level data
    /// <summary>
    /// Stats of the run in progress; Update compares its id with the active scene to notice a scene
    /// change.
    /// </summary>
    public LevelData currentLevel;


    void Awake()
    {
        if (control == null)
        {
            // Survives scene loads, so options and stats persist between levels.
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }

        Debug.Log("Game version : " + version);

        levelsStats = new Dictionary<string, LevelData>();
        // Defaults for every scene in the build; a valid save replaces the whole dictionary in
        // Load.
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            LevelData data = new LevelData();
            data.id = i;
            data.title = "Niveau " + i;
            levelsStats.Add(i.ToString(), data);
        }
        Load();
        SetCurrentLevelStats();
    }

    public void SetCurrentLevelStats()
    {
        Debug.Log("Scene : " + SceneManager.GetActiveScene().buildIndex);
        
        // The last build index is left out: for it only time, deaths and id are reset, and the
        // other fields keep the previous level's values.
        if (SceneManager.GetActiveScene().buildIndex < SceneManager.sceneCountInBuildSettings - 1)
        {
            LevelData loadData = levelsStats[SceneManager.GetActiveScene().buildIndex.ToString()];
            currentLevel.id = loadData.id;
            // The default title is replaced by the scene's name.
            currentLevel.title = loadData.title.Equals("Sans Titre") ? SceneManager.GetActiveScene().name : loadData.title;
            currentLevel.deaths = 0;
            currentLevel.deathsBest = loadData.deathsBest;
            currentLevel.time = 0;
            currentLevel.timeBest = loadData.timeBest;
            currentLevel.passed = loadData.passed;

        }
        else
        {
            currentLevel.time = 0;
            currentLevel.deaths = 0;
            currentLevel.id = SceneManager.GetActiveScene().buildIndex;
           

        }

    }

    public void Update()
    {
        // An id mismatch means another scene became active; that frame loads its stats instead of
        // adding time.
        if (currentLevel.id != SceneManager.GetActiveScene().buildIndex)
        {
            SetCurrentLevelStats();
        }
        else
        {
            currentLevel.time += Time.deltaTime;
        }
    }

    public void PersistLevel()
    {
        if (SceneManager.GetActiveScene().buildIndex < SceneManager.sceneCountInBuildSettings)
        {
            levelsStats[currentLevel.id.ToString()].deaths = currentLevel.deaths;
            levelsStats[currentLevel.id.ToString()].time = currentLevel.time;
            // While the stored level is not passed, each persist overwrites the bests; once it is
            // passed, only a lower value replaces them, so a best of 3 deaths stays 3 after a run
            // with 5.
            if (!levelsStats[currentLevel.id.ToString()].passed || currentLevel.deaths < levelsStats[currentLevel.id.ToString()].deathsBest)
            {
                levelsStats[currentLevel.id.ToString()].deathsBest = currentLevel.deaths;
            }

            if (!levelsStats[currentLevel.id.ToString()].passed || currentLevel.time < levelsStats[currentLevel.id.ToString()].timeBest)
            {
                levelsStats[currentLevel.id.ToString()].timeBest = currentLevel.time;
            }

            // Takes the run's flag as it is; SetCurrentLevelStats starts currentLevel with the
            // stored value.
            levelsStats[currentLevel.id.ToString()].passed = currentLevel.passed;
        }

    }

    /// <summary>
    /// Returns the list object itself for worlds 0 to 3, so a caller's changes alter this object's
    /// lists; any other value gets a new empty list.
    /// </summary>
    public List<int> getLevelsForWorld(int world)
    {
        List<int> levels;
        switch (world)
        {
            case 0: levels = this.tutoLevels; break;
            case 1: levels = this.world1Levels; break;
            case 2: levels = this.world2Levels; break;
            case 3: levels = this.world3Levels; break;
            default:
                levels = new List<int>(); break;
        }
        return levels;
    }

    public Color getColorForWorld(int world)
    {
        switch (world)
        {
            case 0: return WHITE;
            case 1: return CYAN;
            case 2: return MAGENTA;
            case 3: return YELLOW;
            default:
                return WHITE;
        }
    }

    /// <summary>
    /// Checks worlds 0 to 3 in order and returns the first that holds the index, or -1 if none
    /// does; with the default lists, which all hold 0 to 4, every index from 0 to 4 maps to world
    /// 0.
    /// </summary>
    public int getWorldOfLevel(int level)
    {
        if (tutoLevels.Contains(level))
        {
            return 0;
        }
        if (world1Levels.Contains(level))
        {
            return 1;
        }
        if (world2Levels.Contains(level))
        {
            return 2;
        }
        if (world3Levels.Contains(level))
        {
            return 3;
        }

        return -1;
    }

    public int getIdOfLevelInWorld(int level)
    {
        if (tutoLevels.Contains(level))
        {
            return tutoLevels.IndexOf(level);
        }
        if (world1Levels.Contains(level))
        {
            return world1Levels.IndexOf(level);
        }
        if (world2Levels.Contains(level))
        {
            return world2Levels.IndexOf(level);
        }
        if (world3Levels.Contains(level))
        {
            return world3Levels.IndexOf(level);
        }

        return -1;
    }

    /// <summary>
    /// level is a position in the world's list, not a build index: world 2 with level 1 returns the
    /// stats stored under world2Levels[1]. Returns null for an unknown world or a position past the
    /// end of the list.
    /// </summary>
    public LevelData getLevel(int world, int level)
    {
        List<int> levels;
        switch (world)
        {
            case 0: levels=this.tutoLevels; break;
            case 1: levels= this.world1Levels; break;
            case 2: levels = this.world2Levels; break;
            case 3: levels = this.world3Levels; break;
            default:
                return null;
        }
        if (level >= levels.Count)
        {
            return null;

        }

        return levelsStats[levels[level].ToString()];
    }

    public void Save()
    {
        Debug.Log("Saving game to : " + Application.persistentDataPath + "/naviSave.dat");
        PlayerData saveData = new PlayerData();
        saveData.levelsStats = this.levelsStats;
        saveData.hd = this.hd;
        saveData.joystick = this.joystick;
        saveData.version = this.version;
        // JsonUtility does not serialise a Dictionary, so keys and values are also written as two
        // parallel lists, which Load reads back.
        saveData.levelKeys = new List<string>(this.levelsStats.Keys);
        saveData.levelValues = new List<LevelData>(this.levelsStats.Values);
        File.WriteAllText(Application.persistentDataPath + "/naviSave.dat", JsonUtility.ToJson(saveData));
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/naviSave.dat"))
        {
            Debug.Log("Loading game From : " + Application.persistentDataPath + "/naviSave.dat");
            PlayerData loadData = null;
            try
            {
                loadData = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/naviSave.dat"));
            }
            catch (System.ArgumentException)
            {
                loadData = null;
            }
            // When this branch is taken, the defaults built in Awake stay in place.
            if (loadData == null || loadData.version != version)
            {
                Debug.Log("Save version is out of date : " + version + ". Cant't load the previous game. Create a new one.");
              
            }
            else
            {
                Debug.Log("Save loaded.");
                this.levelsStats = new Dictionary<string, LevelData>();
                if (loadData.levelKeys != null && loadData.levelValues != null)
                {
                    // Pairs keys and values by position and stops at the shorter list, so unpaired
                    // entries are dropped.
                    for (int i = 0; i < loadData.levelKeys.Count && i < loadData.levelValues.Count; i++)
                    {
                        this.levelsStats[loadData.levelKeys[i]] = loadData.levelValues[i];
                    }
                }
                this.hd = loadData.hd;
                this.joystick = loadData.joystick;
            }
        }
        else
        {
            Debug.Log("Creating a new game");
        }
    }
}

/// <summary>
/// Shape of the save file that Save writes and Load reads.
/// </summary>
[System.Serializable]
class PlayerData
{
    /// <summary>
    /// Filled by Save, but JsonUtility leaves it out of the file; the two lists below carry its
    /// data.
    /// </summary>
    public Dictionary<string, LevelData> levelsStats; // [level id] : level data
    public List<string> levelKeys;
    public List<LevelData> levelValues;
    public bool hd; //High def boolean
    public bool joystick;
    public string version;
}

[System.Serializable]
public class LevelData
{
    public int id; // Universal - Possibility to have levels that don't correspond to array position
    public string title = "Sans Titre"; // Universal - Default title
    public float time;
    /// <summary>
    /// -1 marks that no best time has been set yet; deathsBest below uses the same convention.
    /// </summary>
    public float timeBest=-1;
    public bool passed;
    public int deaths;
    public int deathsBest = -1;
}
