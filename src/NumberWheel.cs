/*
 * Animates a UILabel counting up toward an accumulated target, shown as "current/total", and then
 * runs an optional callback. Callers raise the target through UpdateText, and Update steps the
 * count each frame until it reaches the target, which becomes the starting point for the next
 * count.
 */
using UnityEngine;
using System;

public class NumberWheel : MonoBehaviour
{
    private UILabel txtScore;
    private float score = 0;
    private bool isUpdate = false;
    private float total = 0;
    private float timerTotal = 0;
    private float currentScore = 0;
    System.Action action;
    float totalValue;
    // Use this for initialization
    void Start()
    {
        txtScore = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isUpdate)
        {
            // The step is a fixed 0.01 per frame, so a full count takes about 100 frames whatever
            // the frame rate. For example, from 10 to 30 at t = 0.5, the label shows 20.
            timerTotal = timerTotal + 0.01f;
            total = (int)Mathf.Lerp(currentScore, score, timerTotal);

            txtScore.text = total.ToString() + "/" + totalValue;
            if (total >= score)
            {
                timerTotal = 0;
                isUpdate = false;
                currentScore = score;
                if (action != null) action();
            }
        }
    }

    public void UpdateText(float score, float total)
    {
        UpdateText(score, total, null);
    }
    public void UpdateText(float score, float totalValue, System.Action action)
    {
        Debug.Log(totalValue);
        this.totalValue = totalValue;
        // Adds to the target instead of replacing it. Passing a null callback keeps the earlier
        // one, which then runs again on the next completion.
        this.score = this.score + score;
        isUpdate = true;
        if (action != null)
        {
            this.action = action;
        }
    }
}
