/*
 * Runs one enemy along a precomputed path, tracks its health and reacts to tower hits, burning,
 * slowing and area effects. Start scales health by map index and stores the default speed, full
 * health and health bar width. Move must then be called so that MoveByList can walk the position
 * and rotation lists. The trigger callbacks change speedMove, which the walk reads every step, and
 * LossHeartEnemy handles both the health bar and a single death. Timed effects use Invoke and
 * coroutines started on this object, so effects only start while the enemy is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
    public delegate void Dele_CheckTargetNull();
    public Dele_CheckTargetNull dele_CheckTargetNull;

    [Range(0.1f, 10f)]
    [SerializeField]
    private float speedMove;
    [Range(0.1f, 5f)]
    public float speedRotation;

    [SerializeField]
    private float timeWaiteBoat;

    [SerializeField]
    private LayerMask layerEnemy;

    /// <summary>
    /// Current health, scaled once in Start; after death it holds a sentinel far below zero.
    /// </summary>
    public float heart;

    [HideInInspector]
    public string enemyIndex;

    [SerializeField]
    private bool isBoat;

    [SerializeField]
    private int getMoney;

    [SerializeField]
    private float timeBurn;

    [SerializeField]
    private GameObject heartObject;

    [SerializeField]
    private AudioClip[] clipEnemyDie;

    [SerializeField]
    private GameObject[] efxCartrigdedStraight;

    [SerializeField]
    private GameObject efxCartrigdedRocket;

    [SerializeField]
    private GameObject efxCartrigdedSlow;

    [SerializeField]
    private GameObject efxCartrigdedBurnFire;

    [SerializeField]
    private GameObject efxWhenDie;

    [SerializeField]
    private Vector3 posShadow;
    [SerializeField]
    private GameObject objectShadow;

    /// <summary>
    /// While true the walk loop holds the enemy in place, whatever the speed.
    /// </summary>
    private bool isSlowAll;

    [SerializeField]
    private float multileDamageBurnFire = 15f;
    private float scaleHeartDefaultX;
    private float heartMax;

    private float speedMoveDefault;
    [HideInInspector]
    public List<Vector3> pos_Lis;
    [HideInInspector]
    public List<float> rotateZ_lis;

    [HideInInspector]
    public int alarmIndex;

    private GameObject effectSlow;

    private int efxStraightIndex;
    private float damageBurnFire;
    /// <summary>
    /// The handle of the running burn timeout, kept so that a new fire hit can stop it and restart
    /// the timer.
    /// </summary>
    private Coroutine efxBurn;
    private float damageSlow;
    /// <summary>
    /// The slow amount read when the enemy entered the slow zone, used as the baseline for the
    /// doubled hellfire slow.
    /// </summary>
    private float damageSlowCurrent;
    private bool isSpeedHellfire;

    // Use this for initialization
    void Start()
    {
        // Health is scaled by map tier and truncated: above map 20 it doubles, maps 12 to 20 use
        // 1.5, maps 6 to 11 use 4/3, and lower maps use 1.25; for example, 100 health on map 7
        // becomes 133.
        if (GameController.instan.mapIndex > 20)
        {
            heart *= 2;
            heart = (int)heart;
        }
        else if (GameController.instan.mapIndex >= 12)
        {
            heart *= 1.5f;
            heart = (int)heart;
        }
        else if(GameController.instan.mapIndex >= 6)
        {
            heart *= 1.333333333333333333f;
            heart = (int)heart;
        }
        else
        {
            heart *= 1.25f;
            heart = (int)heart;
        }


        speedMoveDefault = speedMove;
        heartMax = heart;
        // The bar's full width, which LossHeartEnemy scales by the fraction of health left.
        scaleHeartDefaultX = heartObject.gameObject.transform.localScale.x;

    }
    public void SetSpeedMove(float speed)
    {
        speedMove = speed;
    }
    public float GetSpeedMove()
    {
        // Multiplying by timeScale makes a paused game read as zero speed, which sends the walk
        // loop into its hold branch.
        return speedMove * Time.timeScale;
    }
    public void Move(float timeDelayNewEnemy,float testDevice)
    {
        StartCoroutine(MoveByList(pos_Lis,rotateZ_lis, timeDelayNewEnemy, alarmIndex,testDevice));
    }
    IEnumerator MoveByList(List<Vector3> pos_Lis,List<float> rotateZ_lis, float timeDelay, int alarmIndex, float testDevice)
    {
        yield return new WaitForSeconds(timeWaiteBoat);
        // The speed is captured before the spawn delay, so later slowing makes the speeds differ
        // and switches the loop to timed waits.
        float speedMoveCurrent = speedMove;
        float speedPerPoint = 2.3f;
        yield return new WaitForSeconds(timeDelay);
        // The counter is lowered only once the spawn delay has passed.
        EnemyMoveController.instan.AddNumberAndDisplayEnemy(-1);

        if (isBoat)
        {
            yield return new WaitForSeconds(1.68f);
        }

        bool isAlarm = false;
        int tempStep = 0;

        // The index advances by a speed-dependent step rather than by one: tempStep is floor(speed
        // * testDevice / 2.3), at least 1, plus the loop's own increment; for example, speed 3 and
        // testDevice 2 give floor(2.6) = 2, so every third point is visited.
        for (int i = 0; i < pos_Lis.Count; i++)
        {
            // The shadow follows at a fixed offset from the current position, even while the enemy
            // holds.
            objectShadow.transform.position = transform.position - posShadow;

            if (GetSpeedMove() != 0 && (isSlowAll==false))
            {
                
                transform.position = pos_Lis[i];
                // Position snaps to the path point, but rotation only eases toward it, with an
                // offset of -90 degrees from the stored angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -90f + rotateZ_lis[i]), Time.deltaTime * speedRotation);

                // The alarm fires once, on the first visited point past alarmIndex.
                if (isAlarm == false && i > alarmIndex)
                {
                    isAlarm = true;
                    GameController.instan.Alarm();
                }
               
                // At the unchanged starting speed the enemy moves one point per frame; once the
                // speed has changed it waits 0.09 / speed seconds, so a speed of 0.5 waits 0.18 s.
                if (Mathf.Abs(speedMove - speedMoveCurrent) < 0.01f)
                {
                    yield return null;
                }
                else
                {
                    yield return new WaitForSeconds(0.09f / GetSpeedMove());
                }
            }
            else
            {
                // While stopped or under SlowAll the index is pulled back by the step that the end
                // of this iteration adds again (at least 1) and the loop's own 1, so the enemy holds
                // its path position.
                tempStep = (int)(GetSpeedMove() * testDevice / speedPerPoint);
                i -= (tempStep == 0 ? 1 : tempStep) + 1;
                yield return null;
            }
            yield return new WaitForSeconds(0.001f);
            tempStep = (int)(GetSpeedMove() * testDevice / speedPerPoint);
            tempStep = tempStep == 0 ? 1 : tempStep;
            i += tempStep;
            
        }
        // Reaching the end of the path costs the player one health unless the enemy is already
        // dead.
        if (heart > 0)
        {
            GameController.instan.SetHelth(-1);
        }
        Destroy(gameObject);
    }
    Vector3 PosEfxRandom()
    {
        // The hit effect lands at a random point within 0.1 units of the enemy in x and y.
        float randX = UnityEngine.Random.Range(transform.position.x-0.1f, transform.position.x + 0.1f);
        float randY = UnityEngine.Random.Range(transform.position.y - 0.1f, transform.position.y + 0.1f);
        return new Vector3(randX, randY,transform.position.z);
    }
    void EffectWhenCatrigded(GameObject objEfxCatrigded)
    {
        // Already-visible effects are left alone, and the enemy must be active for the effect to
        // show.
        if (objEfxCatrigded.activeInHierarchy == false && gameObject.activeInHierarchy)
        {
            objEfxCatrigded.SetActive(true);
        }
    }
    void EffectWhenCatrigded(GameObject objEfxCatrigded, float timeDes)
    {
        if (objEfxCatrigded.activeInHierarchy == false && gameObject.activeInHierarchy)
        {
            objEfxCatrigded.SetActive(true);
            // Kept in efxBurn so a fresh fire hit can cancel this timeout.
            efxBurn = StartCoroutine(SetActiveFalseObj(objEfxCatrigded, timeDes));
        }
    }
    public void EffectWhenCatrigded(int stypeCatrigded)
    {
        GameObject objEfxShoot = null;
        // Cannon hits cycle round a pool of straight effects; with three effects the indices run
        // 0, 1, 2, 0. A pool entry that is still visible from an earlier hit is skipped, so that
        // hit shows no effect.
        if (stypeCatrigded == (int)TypeCatrigdeEffect.Cannon)
        {
            objEfxShoot = efxCartrigdedStraight[efxStraightIndex];
            efxStraightIndex++;
            if (efxStraightIndex >= efxCartrigdedStraight.Length)
            {
                efxStraightIndex = 0;
            }
        }
        else
        {
            objEfxShoot = efxCartrigdedRocket;
        }
        if (objEfxShoot.activeInHierarchy == false && gameObject.activeInHierarchy)
        {
            objEfxShoot.transform.position = PosEfxRandom();
            objEfxShoot.SetActive(true);
            // Each shown hit effect hides itself again after 45 seconds.
            StartCoroutine(SetActiveFalseObj(objEfxShoot, 45f));
        }

    }
    IEnumerator SetActiveFalseObj(GameObject obj,float tActive)
    {
        yield return new WaitForSeconds(tActive);
        obj.SetActive(false);
        // Only direct children are hidden, not deeper descendants.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the death effect and puts it back under the enemy at its position.
    /// </summary>
    void ActiveFalseEfxWhenDie()
    {
        efxWhenDie.SetActive(false);
        efxWhenDie.transform.SetParent(transform);
        efxWhenDie.transform.position = transform.position;
    }
    public void LossHeartEnemy(float lossHeart)
    {
        // Reducing health always shows the health bar, even when the hit does not kill.
        heart -= lossHeart;
        heartObject.gameObject.SetActive(true);
        if (heart > 0)
        {
            // The bar width scales with the fraction of health left; for example, 50 of 200 health
            // with a default width of 1 gives 0.25.
            heartObject.gameObject.transform.localScale = new Vector3((scaleHeartDefaultX) * (heart / heartMax), heartObject.gameObject.transform.localScale.y, 0);
        }
        else
        {
            // Setting health to -10000009, below the -10000000 bound, makes later hits fail this
            // check, so the death sequence runs only once.
            if (heart <= 0 && heart > -10000000)
            {
                heart = -10000009;
                heartObject.gameObject.transform.localScale = new Vector3(0, 0, 0);
                CallSoundSingle(clipEnemyDie[UnityEngine.Random.Range(0, clipEnemyDie.Length)]);
                GameController.instan.AddMoney(getMoney, true);
                SetSpeedMove(0);
                efxWhenDie.SetActive(true);
                // Detaching the death effect keeps it from being destroyed along with the enemy.
                efxWhenDie.transform.SetParent(null);
                gameObject.transform.SetParent(null);
                // A layer change moves the dying enemy off its enemy layer for its last half
                // second.
                gameObject.layer = (int)LayerIndex.CirlceCollider;
                StartCoroutine(SetActiveFalseObj(gameObject, 0.5f));
                // Switching off stops the walk that would destroy it at the path's end.
                Destroy(gameObject, 0.5f);
            }
        }
    }
    void BurnFire()
    {
        LossHeartEnemy(damageBurnFire);
    }
    void CancleBurnFire()
    {
        // This is scheduled timeBurn seconds after the latest fire contact and ends the repeating
        // burn damage.
        CancelInvoke("BurnFire");
    }
    void OnTriggerEnter2D(Collider2D colli)
    {
        // While inside the subway the enemy loses its Enemy tag and layer, and OnTriggerExit2D
        // restores them. The delegate runs at most once, because it is cleared after the call.
        if(colli.gameObject.name == "Subway")
        {
            if (dele_CheckTargetNull != null)
            {
                dele_CheckTargetNull.Invoke();
                dele_CheckTargetNull = null;
            }
            gameObject.tag = "Untagged";
            gameObject.layer = (int)LayerIndex.Default;
        }
        if (colli.gameObject.name == "Phun Lua1")
        {
            // Stopping the old timeout and hiding the effect lets EffectWhenCatrigded show it
            // again, with a full new timeBurn duration.
            if(efxBurn!=null)
            {
                StopCoroutine(efxBurn);
                efxCartrigdedBurnFire.SetActive(false);
            }
            EffectWhenCatrigded(efxCartrigdedBurnFire, timeBurn);
            CancelInvoke("CancleBurnFire");
            Invoke("CancleBurnFire", timeBurn);
            try
            {
                FireCrackerBurnFire fireCrackerBurnFireScript = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerBurnFire>();
                // Damage per tick grows with the tower level: L = floor(levelIndex * 1.5) + 1 and
                // t = L*L - 2L, and the damage is 2t, or 1 when t is not positive, times
                // multileDamageBurnFire. For example, levelIndex 2 gives L = 4, t = 8, so 16 * 15
                // = 240, while levels 0 and 1 give 15.
                int levelBurn = (int)(fireCrackerBurnFireScript.levelIndex * 1.5f) + 1;
                float tempDamageBurn = (levelBurn * levelBurn - levelBurn * 2);
                damageBurnFire = (tempDamageBurn <= 0 ? 1 : tempDamageBurn * 2) * multileDamageBurnFire;
                if (fireCrackerBurnFireScript.isHellFiring)
                {
                    damageBurnFire = damageBurnFire * 4;
                }
            }
            catch
            {
                // Any exception, such as a broken three-level parent chain or a missing component,
                // falls back to the base burn damage.
                damageBurnFire = multileDamageBurnFire;
            }
            // Cancelling first stops repeated contacts from stacking several burn timers; ticks
            // start after 0.8 s and repeat every 0.5 s.
            CancelInvoke("BurnFire");
            InvokeRepeating("BurnFire", 0.8f, 0.5f);
        }
        if(colli.gameObject.name== "Dan Slow")
        {
            try
            {
                damageSlow = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerSlow>().damageSlow;
            }
            catch
            {
                damageSlow = 0.86f;
            }
            // The slow amount read on entry becomes the baseline that OnTriggerStay2D compares
            // later readings with.
            damageSlowCurrent = damageSlow;
            isSpeedHellfire = false;
            InvokeRepeating("SlowOff", 0.5f, 0.5f);
        }
        if(colli.gameObject.name == "SlowAll")
        {
            isSlowAll = true;
            if (effectSlow == null)
            {
                EffectWhenCatrigded(efxCartrigdedSlow);
            }
            // SlowAll lasts 10 seconds from the latest trigger and then resets speed to the default.
            CancelInvoke("SetOffIsSlowAll");
            Invoke("SetOffIsSlowAll", 10f);
        }
        if(colli.gameObject.name=="DesAllEnemy")
        {
            // Deals 999999 damage through the normal death path.
            LossHeartEnemy(999999f);
        }

    }
    void OnTriggerExit2D(Collider2D colli)
    {
        if (colli.gameObject.name == "Subway")
        {
            gameObject.tag = "Enemy";
            gameObject.layer = (int)LayerIndex.Enemy;
        }

    }
    void SetOffIsSlowAll()
    {
        isSlowAll = false;
        // Restoring the default speed here also clears any slow from a slow zone.
        SetSpeedMove(speedMoveDefault);
        if (effectSlow != null)
        {
            effectSlow.SetActive(false);
            effectSlow = null;
        }
        if (efxCartrigdedSlow.activeInHierarchy)
        {
            efxCartrigdedSlow.SetActive(false);
        }
    }
    void OnTriggerStay2D(Collider2D colli)
    {

        if (colli.gameObject.name == "Dan Slow")
        {
            try
            {
                damageSlow = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerSlow>().damageSlow;
            }
            catch
            {
                damageSlow = 0.86f;
            }
            if (effectSlow == null)
            {
                EffectWhenCatrigded(efxCartrigdedSlow);
            }
            // The slow is subtracted only while at default speed, so staying in the zone applies
            // it once; for example, default speed 3 with a slow of 0.86 gives 2.14.
            if(speedMove== speedMoveDefault)
            {
                float tempSpeedMove = speedMove - damageSlow;
                SetSpeedMove(tempSpeedMove);
            }
            else if(Mathf.Abs(damageSlow - 2 * damageSlowCurrent) < 0.01f && isSpeedHellfire==false)
            {
                float tempSpeedMove = speedMove - damageSlowCurrent;
                SetSpeedMove(tempSpeedMove);
                isSpeedHellfire = true;
                print("Hellfire " + speedMove);
            }
            else if(isSpeedHellfire && Mathf.Abs(damageSlow - damageSlowCurrent) < 0.01f)
            {
                float tempSpeedMove = speedMove + damageSlowCurrent;
                SetSpeedMove(tempSpeedMove);
                isSpeedHellfire = false;
            }
        }
    }
    void SlowOff()
    {
        // This repeats every 0.5 s and restores speed only once no collider on the Slow layer lies
        // within 0.1 units of the enemy.
        if (Physics2D.OverlapCircle(transform.position, 0.1f, LayerMask.GetMask("Slow")) == false)
        {
            SetSpeedMove(speedMoveDefault);

            if (effectSlow != null)
            {
                effectSlow.SetActive(false);
                effectSlow = null;
            }
            if (efxCartrigdedSlow.activeInHierarchy)
            {
                efxCartrigdedSlow.SetActive(false);
            }
        }
    }
    void CallSoundSingle(AudioClip ac)
    {
        SoundManager.instan.PlaySingle(ac);
    }
}
