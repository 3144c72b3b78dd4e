using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class definne the properties used fo Wave Controller.
/// </summary>
[System.Serializable]
public class WaveAttributes
{
    /// <summary>
    /// Name of the wave.
    /// </summary>
    public string waveName;

    /// <summary>
    /// Index of the wave.
    /// </summary>
    public int waveIndex;

    /// <summary>
    /// No of enemies to generated.
    /// </summary>
    public int waveEnemies;

    /// <summary>
    /// if enemy boss is available for this wave.
    /// </summary>
    public bool isBossEnemyAvailable;

    /// <summary>
    /// Enemy boss game object.
    /// </summary>
    public GameObject bossEnemy;

    /// <summary>
    /// Wave start time.
    /// </summary>
    public float waveStartTime;

    /// <summary>
    /// MIn genrate time.
    /// </summary>
    public float minGenrateRate;

    /// <summary>
    /// Max genrate time.
    /// </summary>
    public float maxGenrateRate;
}

/// <summary>
/// Animation controller attributes.
/// </summary>
[System.Serializable]
public class ControllerAttributes
{
    /// <summary>
    /// Animation controller.
    /// </summary>
    public RuntimeAnimatorController controller;

    /// <summary>
    /// Animaton speed.
    /// </summary>
    public float speed;
}

/// <summary>
/// Class defines the controller logic used for generating waves.
/// </summary>
public class MyWaveController : MonoBehaviour
{
    #region EDITOR FIELDS

    /// <summary>
    /// Animation controllers picked by weighted chance in GenerateEnemy; at least three entries are
    /// required, since indices 0, 1 and 2 are read directly.
    /// </summary>
    [SerializeField]
    private ControllerAttributes[] controllers;

    /// <summary>
    /// Enemy prefab
    /// </summary>
    [SerializeField]
    private GameObject[] enemies;

    /// <summary>
    /// NPC Spawner
    /// </summary>
    [SerializeField]
    private NPCSpawner[] spawners;

    /// <summary>
    /// List of wave attributes.
    /// </summary>
    [SerializeField]
    private WaveAttributes[] enemyWaves;

    /// <summary>
    /// Wave info text.
    /// </summary>
    [SerializeField]
    private Text txt_WaveIndex;

    #endregion

    #region PRIVATE DATA MEMBERS

    /// <summary>
    /// Current wave in progress.
    /// </summary>
    private WaveAttributes currentWave;

    /// <summary>
    /// Current wave index.
    /// </summary>
    private int currentWaveIndex;

    /// <summary>
    /// No of enemies killed so far.
    /// </summary>
    private int enemiesKilledCount;

    /// <summary>
    /// No of enemies generated so far.
    /// </summary>
    private int enemiesGeneratedCount;

    #endregion

    #region PUBLIC DATA MEMBERS

    /// <summary>
    /// Instance for Wave Controller.
    /// </summary>
    public static MyWaveController instance;

    #endregion

    #region UNITY CALLBACKS

    /// <summary>
    /// This function is called when the cript instance is being loaded.
    /// </summary>
    void Awake()
    {
        // Last instance to wake wins; earlier ones are overwritten without being destroyed.
        instance = this;
    }

    /// <summary>
    /// This function is called on the frame when a script is enablef just before any 
    /// of the update methods are first called.
    /// </summary>
    void Start()
    {
        // Runs in Start so other objects' Awake has already set their own instances.
        InitWaveController();
    }

    #endregion

    #region PRIVATE FUNCTIONS

    /// <summary>
    /// This function intialize the wave controller.
    /// </summary>
    void InitWaveController()
    {
        // With no waves configured nothing is ever spawned and the mission is never completed from
        // here.
        if (!enemyWaves.Length.Equals(0))
        {
            currentWave = enemyWaves[currentWaveIndex];
            // Wave index starts at 0, so the first wave in the array always runs first.
            StartCoroutine(WaitBeforeGenerateWave(currentWave.waveStartTime));
        }
    }

    /// <summary>
    /// Enumerator Waits for the given time and start generating the enemies.
    /// </summary>
    /// <param name="t">Start time of the wave</param>
    /// <returns>Wait time</returns>
    public IEnumerator WaitBeforeGenerateWave(float t)
    {
        // Kept for the whole run: kills may move currentWave on while this wave's last delay runs.
        WaveAttributes wave = currentWave;
        // The wave number is only shown after the start delay has elapsed.
        yield return new WaitForSeconds(t);
        // Displayed number is one-based: a waveIndex of 0 shows as "1".
        txt_WaveIndex.text = (wave.waveIndex+1).ToString();
        txt_WaveIndex.gameObject.SetActive(true);
        // If waveEnemies is 0 nothing spawns, no kill reaches the target count and the wave never
        // advances.
        for (int i = 0; i < wave.waveEnemies; i++)
        {
            GenerateEnemy();
            // Float Random.Range is inclusive at both ends; a delay also follows the last enemy,
            // though nothing waits on it.
            yield return new WaitForSeconds(Random.Range(wave.minGenrateRate, wave.maxGenrateRate));
        }
    }

    /// <summary>
    /// This function selected the enemy and spawn it on random location.
    /// </summary>
    void GenerateEnemy()
    {
        //Select the spawner randomly for spawning the enemy.
        NPCSpawner spwanner = spawners[Random.Range(0, spawners.Length)];

        //Select the enemy randomly.
        GameObject enemy = enemies[Random.Range(0, enemies.Length)];


        //Generate random number.
        int randomNumber = Random.Range(0, 15);

        // Integer Random.Range(0, 15) yields 0 to 14: 0-5 picks controller 0 (6 of 15), 6-10 picks
        // controller 1 (5 of 15), 11-14 picks controller 2 (4 of 15).
        ControllerAttributes controllerAttributes = null;
        if (randomNumber <= 5)
        {
            controllerAttributes = controllers[0];
        }
        else if (randomNumber <= 10)
        {
            controllerAttributes = controllers[1];
        }
        else
        {
            controllerAttributes = controllers[2];
        }

        //Spawn it.
        spwanner.Spawn(enemy, controllerAttributes);
        // Counted but not read anywhere in this class; wave progress is driven by kills only.
        enemiesGeneratedCount++;
    }

    /// <summary>
    /// This function will called when player kill the enemy.
    /// </summary>
    public void EnemyDie(string enemyName)
    {
        // The string decides the path: exactly "Boss" advances the wave, anything else counts as
        // an ordinary kill.
        Debug.Log(enemyName);
        if (enemyName.Equals("Boss"))
        {
            GenerateWave();

        }
        else
        {
            // Uses an exact equality check, so kills past waveEnemies never trigger the boss or
            // the next wave again.
            enemiesKilledCount++;
            if (enemiesKilledCount.Equals(currentWave.waveEnemies))
            {
                //Is boss enemy available then generate it.
                if (currentWave.isBossEnemyAvailable)
                {
                    //Select the spawner randomly for spawning the enemy.
                    NPCSpawner spwanner = spawners[Random.Range(0, spawners.Length)];

                    // The boss is spawned with no controller attributes.
                    spwanner.Spawn(currentWave.bossEnemy, null);
                    // Clears the flag on the shared serialized wave object, so the boss is spawned
                    // only once per wave object for the rest of the session.
                    currentWave.isBossEnemyAvailable = false;
                }
                else
                {
                    // Without a boss, clearing the last ordinary enemy moves straight to the next
                    // wave.
                    GenerateWave();
                }
            }
        }
    }

    /// <summary>
    /// This function check the wave is all enemies clear then this function will generated 
    /// new wave with it's attributes.If all the waves according to be finished then this function
    /// will set the status for levelCompleted.
    /// </summary>
    void GenerateWave()
    {
        //Reset all the stats
        ResetStats();

        // Advances only while another wave remains; e.g. with 3 waves, indices 0 and 1 advance and
        // index 2 completes the mission.
        if (currentWaveIndex < (enemyWaves.Length - 1))
        {
            currentWaveIndex++;
            currentWave = enemyWaves[currentWaveIndex];
            StartCoroutine(WaitBeforeGenerateWave(currentWave.waveStartTime));
        }
        else
        {
            // Called once after the final wave, following its boss if one was configured.
            GameController.instance.setMissionCompleted();
        }
    }

    /// <summary>
    /// This function reset all the stats of the wave.
    /// </summary>
    void ResetStats()
    {
        // Any kill reported before the next wave is assigned would hit a null currentWave.
        currentWave = null;
        enemiesKilledCount = 0;
        enemiesGeneratedCount = 0;
    }

    #endregion
}
