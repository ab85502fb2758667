/*
 * Measures the usual frame time once. It samples Time.deltaTime rounded to milliseconds for
 * maxTime + 1 frames, takes the most frequent value, stores it in PlayerPrefs, passes it to
 * EnemyMoveController.instan.SetSpeedEnemy, then destroys its object. A stored nonzero value skips
 * the measurement.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestTimeDeltatime : MonoBehaviour
{
    [SerializeField] private int maxTime;
    private int count;
    private List<float> lisTimeD = new List<float>();
    private List<float> lisTimeCheck = new List<float>();

    void Start()
    {
        float timeStable = PlayerPrefs.GetFloat("DentaTimeStable", -1f);
        if (timeStable != -1f && timeStable != 0f)
        {
            // Destroy takes effect at the end of the frame, so count is pushed past maxTime to
            // send any Update before then to the Destroy branch.
            count = maxTime + 10;
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (count<=maxTime)
        {
            float dentaTime = Time.deltaTime;
            // Example: 0.016667 becomes 0.017, so nearly equal frames share one value.
            dentaTime = Mathf.Round(dentaTime * 1000) / 1000;
            lisTimeD.Add(dentaTime);
            if (!lisTimeCheck.Contains(dentaTime))
            {
                lisTimeCheck.Add(dentaTime);
            }
            if (count == maxTime)
            {
                DisPlayParameter();
            }
            count++;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void DisPlayParameter()
    {
        // Starts at 1, so another value must occur at least twice to replace the first one; ties
        // keep the earlier value.
        int numberMax = 1;
        float timeStable = lisTimeCheck[0];
        for (int j = 0; j < lisTimeCheck.Count; j++)
        {
            int number = NumberType(lisTimeCheck[j], lisTimeD);
            if (numberMax < number)
            {
                numberMax = number;
                timeStable = lisTimeCheck[j];
            }
        }
        print("DeltaTimeStable: " + timeStable + " number: " + numberMax);
        PlayerPrefs.SetFloat("DentaTimeStable", timeStable);

        EnemyMoveController.instan.SetSpeedEnemy(timeStable);
    }

    private int NumberType(float a, List<float> lisFloat)
    {
        int i = 0;
        foreach (var lisValue in lisFloat)
        {
            if (a.Equals(lisValue))
            {
                i++;
            }
        }
        return i;
    }
}
