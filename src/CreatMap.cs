/*
 * Generates enemy waves for a map by simulating a player who buys and upgrades towers. Start fills
 * a tower table of five types at five levels and a table of 17 enemy types, then calls Map. For
 * each wave, Map spends a budget through LiChoseFires and turns the towers' total fireHearted into
 * a random enemy list with LiRandomEnemy. WriteFileText appends each wave to textWaves. Enemy
 * rewards from wave 2 onward raise later budgets, and at the end SaveFileText parses textWaves
 * into LisParaInWave entries on dataMap.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// fireHearted is what HeartFire totals to size each wave; after an upgrade in LiChoseFires,
/// moneyBuy holds the whole amount paid for that tower.
/// </summary>
public class FireCreackerParameter
{
    public int level;
    public string name;
    public int fireHearted;
    public int moneyBuy;

    public FireCreackerParameter(string name, int level, int fireHearted, int moneyBuy)
    {
        this.level = level;
        this.name = name;
        this.fireHearted = fireHearted;
        this.moneyBuy = moneyBuy;
    }
}

/// <summary>
/// index is the 1-based type number; heart is subtracted from the towers' total when the enemy is
/// picked, moneyDied funds later waves and timeAppear is written into the wave text.
/// </summary>
public class Enemy1
{
    public int index;
    public int heart;
    public int moneyDied;
    public float timeAppear;

    public Enemy1(int index, int heart, int moneyDied, float tAppear)
    {
        this.index = index;
        this.heart = heart;
        this.moneyDied = moneyDied;
        this.timeAppear = tAppear;
    }
}

public class CreatMap : MonoBehaviour
{
    [SerializeField] private int mapIndex;
    [SerializeField] private int waveMax;
    /// <summary>
    /// Random.Range excludes this upper value, so the default step above the wave number runs from
    /// 1 to enemyMax - 1.
    /// </summary>
    [SerializeField] private int enemyMax = 6;
    /// <summary>
    /// Once the tower list reaches this size, waves only upgrade.
    /// </summary>
    [SerializeField] private int numberFireCrackerUpdate = 12;
    [SerializeField] private int moneyStart;
    /// <summary>
    /// Base number of enemy-picking rounds per wave.
    /// </summary>
    [SerializeField] private int difficleIndex;
    /// <summary>
    /// Highest enemy type that can be picked and the last type WriteFileText counts.
    /// </summary>
    [SerializeField] private int numberSortEnemy;
    private string path;
    /// <summary>
    /// Starts null; string concatenation treats null as empty, so the first wave begins the text.
    /// </summary>
    private string textWaves;

    public CrateDataMap dataMap;
    public List<FireCreackerParameter> fireCreacker = new List<FireCreackerParameter>();
    public List<Enemy1> enemy = new List<Enemy1>();

    void Start()
    {
        // Table order matters: LiFireCrackerLevel keeps it, so level 1 yields prices 20, 50, 80,
        // 120, 200 in ascending order.
        FireCreackerParameter w1 = new FireCreackerParameter("FireNormal", 1, 200, 20);
        fireCreacker.Add(w1);
        FireCreackerParameter w2 = new FireCreackerParameter("FireNormal", 2, 477, 20);
        fireCreacker.Add(w2);
        FireCreackerParameter w3 = new FireCreackerParameter("FireNormal", 3, 860, 40);
        fireCreacker.Add(w3);
        FireCreackerParameter w4 = new FireCreackerParameter("FireNormal", 4, 1660, 80);
        fireCreacker.Add(w4);
        FireCreackerParameter w5 = new FireCreackerParameter("FireNormal", 5, 3200, 160);
        fireCreacker.Add(w5);

        FireCreackerParameter w6 = new FireCreackerParameter("FireLaze", 1, 540, 50);
        fireCreacker.Add(w6);
        FireCreackerParameter w7 = new FireCreackerParameter("FireLaze", 2, 1077, 50);
        fireCreacker.Add(w7);
        FireCreackerParameter w8 = new FireCreackerParameter("FireLaze", 3, 2027, 100);
        fireCreacker.Add(w8);
        FireCreackerParameter w9 = new FireCreackerParameter("FireLaze", 4, 4072, 200);
        fireCreacker.Add(w9);
        FireCreackerParameter w10 = new FireCreackerParameter("FireLaze", 5, 8081, 400);
        fireCreacker.Add(w10);

        FireCreackerParameter w11 = new FireCreackerParameter("FireRocket", 1, 833, 80);
        fireCreacker.Add(w11);
        FireCreackerParameter w12 = new FireCreackerParameter("FireRocket", 2, 1600, 80);
        fireCreacker.Add(w12);
        FireCreackerParameter w13 = new FireCreackerParameter("FireRocket", 3, 3200, 160);
        fireCreacker.Add(w13);
        FireCreackerParameter w14 = new FireCreackerParameter("FireRocket", 4, 6403, 320);
        fireCreacker.Add(w14);
        FireCreackerParameter w15 = new FireCreackerParameter("FireRocket", 5, 12670, 640);
        fireCreacker.Add(w15);

        FireCreackerParameter w16 = new FireCreackerParameter("FireBurn", 1, 1009, 120);
        fireCreacker.Add(w16);
        FireCreackerParameter w17 = new FireCreackerParameter("FireBurn", 2, 2462, 120);
        fireCreacker.Add(w17);
        FireCreackerParameter w18 = new FireCreackerParameter("FireBurn", 3, 4833, 240);
        fireCreacker.Add(w18);
        FireCreackerParameter w19 = new FireCreackerParameter("FireBurn", 4, 9035, 480);
        fireCreacker.Add(w19);
        FireCreackerParameter w20 = new FireCreackerParameter("FireBurn", 5, 18003, 960);
        fireCreacker.Add(w20);

        FireCreackerParameter w21 = new FireCreackerParameter("FireLight", 1, 1212, 200);
        fireCreacker.Add(w21);
        FireCreackerParameter w22 = new FireCreackerParameter("FireLight", 2, 3000, 200);
        fireCreacker.Add(w22);
        FireCreackerParameter w23 = new FireCreackerParameter("FireLight", 3, 6555, 400);
        fireCreacker.Add(w23);
        FireCreackerParameter w24 = new FireCreackerParameter("FireLight", 4, 12319, 800);
        fireCreacker.Add(w24);
        FireCreackerParameter w25 = new FireCreackerParameter("FireLight", 5, 24108, 1600);
        fireCreacker.Add(w25);

        // Added in index order, so enemy[k] has index k + 1; list positions and type numbers
        // differ by one.
        Enemy1 e1 = new Enemy1(1, 160, 2, 1f);
        enemy.Add(e1);
        Enemy1 e2 = new Enemy1(2, 800, 4, 1.6f);
        enemy.Add(e2);
        Enemy1 e3 = new Enemy1(3, 1400, 8, 1.8f);
        enemy.Add(e3);
        Enemy1 e4 = new Enemy1(4, 2600, 16, 2.4f);
        enemy.Add(e4);
        Enemy1 e5 = new Enemy1(5, 3800, 30, 2.0f);
        enemy.Add(e5);
        Enemy1 e6 = new Enemy1(6, 1800, 8, 1.4f);
        enemy.Add(e6);
        Enemy1 e7 = new Enemy1(7, 5860, 40, 3.0f);
        enemy.Add(e7);
        Enemy1 e8 = new Enemy1(8, 8600, 60, 2.2f);
        enemy.Add(e8);
        Enemy1 e9 = new Enemy1(9, 16000, 90, 1.8f);
        enemy.Add(e9);
        Enemy1 e10 = new Enemy1(10, 34000, 130, 2.0f);
        enemy.Add(e10);
        Enemy1 e11 = new Enemy1(11, 55000, 180, 2.8f);
        enemy.Add(e11);
        Enemy1 e12 = new Enemy1(12, 100000, 240, 3.0f);
        enemy.Add(e12);
        Enemy1 e13 = new Enemy1(13, 168000, 300, 3.3f);
        enemy.Add(e13);
        Enemy1 e14 = new Enemy1(14, 300000, 350, 3.0f);
        enemy.Add(e14);
        Enemy1 e15 = new Enemy1(15, 600000, 410, 3.0f);
        enemy.Add(e15);
        Enemy1 e16 = new Enemy1(16, 1080000, 500, 2.2f);
        enemy.Add(e16);
        Enemy1 e17 = new Enemy1(17, 1800000, 500, 2.2f);
        enemy.Add(e17);

        path = "Assets/Resources/Map" + mapIndex + ".txt";

        Map(moneyStart, waveMax, fireCreacker, enemy);
    }

    /// <summary>
    /// Wave 1 always buys new level-1 towers with moneyStart, and its enemies' money is never
    /// added. Each later wave recomputes its budget as start money plus collected enemy money minus
    /// all tower spending so far.
    /// </summary>
    private void Map(int moneyStart, int waveMax, List<FireCreackerParameter> fCracker, List<Enemy1> enemy)
    {
        List<FireCreackerParameter> lisFireCracker = null;

        List<Enemy1> lisEnemy = new List<Enemy1>();
        int waveCount = 1;
        lisFireCracker = LiChoseFires("New", moneyStart, lisFireCracker, fCracker);
        lisEnemy = LiRandomEnemy(HeartFire(lisFireCracker), enemy, waveCount);
        WriteFileText(waveCount, lisEnemy);
        waveCount = 2;
        int moneyEnemy = 0;
        // The body runs before the test, so waves 1 and 2 are produced even when waveMax is below
        // 2.
        do
        {
            // Example: moneyStart 100, one FireRocket bought for 80, no enemy money yet: wave 2
            // gets 100 + 0 - 80 = 20.
            int moneyWave = moneyStart + moneyEnemy - MoneyTotalFireCracker(lisFireCracker);
            if (lisFireCracker.Count < numberFireCrackerUpdate)
            {
                // Returns 0, 1 or 2, so new towers are bought in about one wave in three.
                if (Random.Range(0, 3) == 0)
                {
                    lisFireCracker = LiChoseFires("New", moneyWave, lisFireCracker, fCracker);
                }
                else
                {
                    lisFireCracker = LiChoseFires("FireCrackerUp", moneyWave, lisFireCracker, fCracker);
                }
            }
            else
            {
                lisFireCracker = LiChoseFires("FireCrackerUp", moneyWave, lisFireCracker, fCracker);
            }
            lisEnemy = LiRandomEnemy(HeartFire(lisFireCracker), enemy, waveCount);
            WriteFileText(waveCount, lisEnemy);
            waveCount++;
            // Added after the wave is written, so it funds only later waves; an enemy picked
            // several times counts each time.
            moneyEnemy = moneyEnemy + MoneyTotalEnemy(lisEnemy);
            lisEnemy.Clear();
        } while (waveCount <= waveMax);
        SaveFileText(path, textWaves);
    }

    /// <summary>
    /// Writes a header Wave&lt;n&gt;, then one line type:count:timeAppear per type present, in
    /// ascending type order. Example: indices 2, 1, 2 in wave 3 give Wave3, 1:1:1 and 2:2:1.6.
    /// </summary>
    private void WriteFileText(int wIndex, List<Enemy1> lisEnemy)
    {
        string textIndex = string.Empty;
        foreach (var e in lisEnemy)
        {
            textIndex += string.Empty + e.index + "\n";
        }

        // The trailing newline leaves an empty last element.
        string[] indexes = textIndex.Split('\n');
        for (int i = 0; i < indexes.Length - 1; i++)
        {
            for (int j = i + 1; j < indexes.Length; j++)
            {
                int changeValue1 = 1, changeValue2 = 1;
                // TryParse sets 0 on failure, so the empty element sorts as 0 to the front;
                // counting starts at 1 and never counts it.
                int.TryParse(indexes[i], out changeValue1);
                int.TryParse(indexes[j], out changeValue2);
                if (changeValue1 > changeValue2)
                {
                    indexes[i] = string.Empty + changeValue2;
                    indexes[j] = string.Empty + changeValue1;
                }
            }
        }
        string valueString = "Wave" + wIndex + "\n";
        // value from sort small enemy => big enemy
        for (int i = 1; i <= numberSortEnemy; i++)
        {
            int count = 0;
            foreach (string indexText in indexes)
            {
                if (indexText.Equals(string.Empty + i))
                {
                    count++;
                }
            }
            if (count != 0)
            {
                valueString += string.Empty + i + ":" + count + ":" + enemy[i - 1].timeAppear + "\n";
            }
        }
        textWaves += valueString;
    }

    /// <summary>
    /// Parses textWaves back: each run of type:count:timeAppear lines between headers becomes one
    /// LisParaInWave, added to dataMap.parameterMap in wave order. SetDirty is then called once on
    /// dataMap.
    /// </summary>
    private void SaveFileText(string path, string text)
    {
        print("Text: " + text);
        string[] values = text.Split('\n');

        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].Contains("Wave"))
            {
                continue;
            }
            LisParaInWave lisParaInWave = new LisParaInWave();
            List<ParameterSortEnemy> parameterSortEnemies = new List<ParameterSortEnemy>();
            
            // The inner loop advances i over a wave's lines; the outer for then steps past the
            // line that stopped it.
            while (true)
            {
                string[] parameterEnemy = values[i].Split(':');
                if (parameterEnemy.Length >= 2)
                {
                    int enemyIndex;
                    int.TryParse(parameterEnemy[0], out enemyIndex);

                    int enemyNumber;
                    ParameterSortEnemy pEnemy = new ParameterSortEnemy();
                    pEnemy.enemySort = enemyIndex;
                    int.TryParse(parameterEnemy[1], out enemyNumber);
                    pEnemy.numberEnemy = enemyNumber;

                    float enemyTimeAppear;
                    float.TryParse(parameterEnemy[2], out enemyTimeAppear);
                    pEnemy.timeAppearEnemy = enemyTimeAppear;

                    parameterSortEnemies.Add(pEnemy);

                    i++;
                }
                else
                {
                    break;
                }

                // The text ends with a newline, so its last element is empty. That element fails
                // the Length >= 2 test and ends the last wave through the else branch before i can
                // reach values.Length.
                if (values[i].Contains("Wave") || i >= values.Length)
                {
                    break;
                }
            }
            lisParaInWave.lisEnemySortInWave = parameterSortEnemies;
            dataMap.parameterMap.Add(lisParaInWave);
        }
        dataMap.SetDirty();
    }

    /// <summary>
    /// Lựa chọn tháp
    /// </summary>
    /// <param name="type">Loại</param>
    /// <param name="money">Lượng tiền</param>
    /// <param name="fCrackerPlaying">Tháp đang có</param>
    /// <param name="fCracker">Tất cả các tháp</param>
    private List<FireCreackerParameter> LiChoseFires(string type, int money, List<FireCreackerParameter> fCrackerPlaying,
        List<FireCreackerParameter> fCracker)
    {
        // Both branches change the caller's list itself, so the previous wave's list is extended
        // (new towers) or updated (an upgrade replaces the tower) in place.
        List<FireCreackerParameter> lisReturn = fCrackerPlaying;

        if (type == "New")
        {
            if (lisReturn == null)
            {
                lisReturn = LiRandomFireCreacker(money, LiFireCrackerLevel(1, fCracker));
            }
            else
            {
                lisReturn.AddRange(LiRandomFireCreacker(money, LiFireCrackerLevel(1, fCracker)).ToArray());
            }
           
        }
        else
        {
            int err = 0;
            // Runs while money is at least 20 and at least the smallest moneyBuy among current
            // towers, which is a cumulative price after upgrades. err caps it at 100 tries,
            // successful or not.
            while (checkMoney(money, fCrackerPlaying) && err < 100)
            {
                err++;
                int index1 = Random.Range(0, fCrackerPlaying.Count);
                // A level-5 tower has no level 6 in the table, so f is null and the try is spent.
                FireCreackerParameter f = FireCrackerLevel(fCrackerPlaying[index1].name, fCrackerPlaying[index1].level + 1, fCracker);
                if (f != null)
                {
                    // Example: 100 money and a level-1 FireNormal picked: level 2 costs 20, money
                    // drops to 80 and the tower's moneyBuy becomes 20 + 20 = 40.
                    if (money >= f.moneyBuy)
                    {
                        money -= f.moneyBuy;
                        // The tower now counts at its new level, with all that was paid for it.
                        lisReturn[index1] = new FireCreackerParameter(f.name, f.level, f.fireHearted, fCrackerPlaying[index1].moneyBuy + f.moneyBuy);
                    }
                }
            }
        }
        return lisReturn;
    }

    private List<FireCreackerParameter> LiFireCrackerLevel(int level, List<FireCreackerParameter> fCracker)
    {
        List<FireCreackerParameter> fList = new List<FireCreackerParameter>();
        for (int i = 0; i < fCracker.Count; i++)
        {
            if (fCracker[i].level == level)
            {
                fList.Add(fCracker[i]);
            }
        }
        return fList;
    }

    private FireCreackerParameter FireCrackerLevel(string nameFireCracker, int level, List<FireCreackerParameter> fCracker)
    {
        foreach (var fireP in fCracker)
        {
            if (fireP.name == nameFireCracker && fireP.level == level)
            {
                return fireP;
            }
        }
        return null;
    }

    /// <summary>
    /// Buys greedily from the end of the list. It keeps buying the current entry while its price is
    /// strictly below the money left, otherwise steps to a cheaper one, and stops when checkMoney
    /// fails or after 100 steps. Example with prices 20, 50, 80, 120, 200 and 100 money: 200 and
    /// 120 are skipped and 80 is bought, leaving 20. No price is strictly below 20, so the steps
    /// run out and one FireRocket is returned.
    /// </summary>
    private List<FireCreackerParameter> LiRandomFireCreacker(int money, List<FireCreackerParameter> fCracker)
    {
        List<FireCreackerParameter> lisReturn = new List<FireCreackerParameter>();
        int err = 0;
        int index1 = fCracker.Count - 1;
        while (checkMoney(money, fCracker) && err < 100)
        {
            err++;
            if (fCracker[index1].moneyBuy < money)
            {
                lisReturn.Add(fCracker[index1]);
                money -= fCracker[index1].moneyBuy;
            }
            else
            {
                index1--;
                // Past index 0 it wraps back to the end of the list.
                if (index1 < 0)
                {
                    index1 = fCracker.Count - 1;
                }
            }
        }

        return lisReturn;
    }

    private int HeartFire(List<FireCreackerParameter> fCracker)
    {
        int heartTotal = 0;
        foreach (FireCreackerParameter ff in fCracker)
        {
            heartTotal += ff.fireHearted;
        }
        return heartTotal;
    }

    private int MoneyTotalEnemy(List<Enemy1> enemy)
    {
        int total = 0;
        foreach (var eMonster in enemy)
        {
            total += eMonster.moneyDied;
        }
        return total;
    }

    private int MoneyTotalFireCracker(List<FireCreackerParameter> fCracker)
    {
        int total = 0;
        foreach (var ff in fCracker)
        {
            total += ff.moneyBuy;
        }
        return total;
    }

    /// <summary>
    /// False when money is below 20 or below the cheapest price in the list. Example: prices 50 and
    /// 80 give false for 30 and true for 60.
    /// </summary>
    private bool checkMoney(int money, List<FireCreackerParameter> fCracker)
    {
        if (money < 20)
        {
            return false;
        }
        else
        {
            int moneyMin = 1000000;
            foreach (FireCreackerParameter ff in fCracker)
            {
                if (moneyMin >= ff.moneyBuy)
                {
                    moneyMin = ff.moneyBuy;
                }
            }
            if (money < moneyMin)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Method Random enemy
    /// </summary>
    private List<Enemy1> LiRandomEnemy(int heartFire, List<Enemy1> enemyList, int waveCurrent)
    {
        // Runs difficleIndex1 rounds. Each round restarts from the full tower total, draws enemy
        // types from a window around the wave number and subtracts each pick's heart, so each
        // round adds about one tower total of enemy heart.
        List<Enemy1> lisReturn = new List<Enemy1>();
        int countRound = 0;
        // Later checks override earlier ones. Example: difficleIndex 2 gives 2 rounds through wave
        // 5, 5 from wave 6, 8 from wave 10, 12 at wave 16 and 22 from wave 17.
        int difficleIndex1 = difficleIndex;
        if (waveCurrent >= 6)
        {
            difficleIndex1 = difficleIndex + 3;
        }
        if (waveCurrent >= 10)
        {
            difficleIndex1 = difficleIndex + 6;
        }
        if (waveCurrent > 15)
        {
            difficleIndex1 = difficleIndex + 10;
        }
        if (waveCurrent >= 17)
        {
            difficleIndex1 = difficleIndex + 20;
        }
        while (countRound < difficleIndex1)
        {
            int fireHeart = heartFire;
            countRound++;
            // Integer Random.Range excludes its upper value, so by default stepUp is 1 to enemyMax
            // - 1 and stepDown 1 to 3. Waves 6 to 10 and 11 to 15 widen both; from wave 17 only
            // stepDown becomes 2 to 5; wave 16 keeps the defaults.
            int stepUp = Random.Range(1, enemyMax);
            int stepDown = Random.Range(1, 4);
            if (waveCurrent >= 6 && waveCurrent <= 10)
            {
                stepUp = Random.Range(1, enemyMax + 2);
                stepDown = Random.Range(1, 5);
            }
            if (waveCurrent > 10 && waveCurrent < 16)
            {
                stepUp = Random.Range(1, enemyMax + 4);
                stepDown = Random.Range(2, 6);
            }
            else if(waveCurrent >= 17)
            {
                stepDown = Random.Range(2, 6);
            }

            // Upper type bound is wave number plus a random step, limited to numberSortEnemy; the
            // lower bound trails the wave number by stepDown.
            int sortMax = waveCurrent + stepUp;
            if (sortMax > numberSortEnemy)
            {
                sortMax = numberSortEnemy;
            }
            // Example: wave 3, stepUp 4, stepDown 2, numberSortEnemy 17 give sortMax 7 and sortMin
            // 1, so positions 1 to 6 are drawn, which are types 2 to 7.
            int sortMin = waveCurrent - stepDown;
            // Happens when the cap lowers sortMax. Example: numberSortEnemy 17, wave 22, stepDown
            // 3: sortMin 19 becomes 14.
            if (sortMin > sortMax)
            {
                sortMin = sortMax - stepDown;
            }
            if (sortMin < 0)
            {
                sortMin = 0;
            }

            //Wave1
            if (waveCurrent == 1)
            {
                sortMin = 0;
                // So wave 1 draws only positions 0 and 1, types 1 and 2, when the tower total is
                // at most 860.
                if (fireHeart <= 860)
                {
                    sortMax = 2;
                }
                else if (fireHeart <= 468)
                {
                    sortMax = 1;
                }
            }
            //Random enemy
            int err = 0;
            // A round ends once 50 or less is left or after 100 draws; draws heavier than the
            // remainder are dropped but still count. Example: total 833 and a type-2 draw (800)
            // leaves 33.
            while (fireHeart > 50 && err < 100)
            {
                err++;
                // Random.Range with ints leaves out the upper value, so sortMax itself is never
                // picked.
                int eneIndex = Random.Range(sortMin, sortMax);
                if (enemyList[eneIndex].heart <= fireHeart)
                {
                    lisReturn.Add(enemyList[eneIndex]);
                    fireHeart = fireHeart - enemyList[eneIndex].heart;
                }
            }
        }


        return lisReturn;
    }

}
