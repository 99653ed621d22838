/*
 * Shows a marker quad just past the right edge of the camera view once the run's score, points
 * plus distance, beats the stored high score. Start reads the high score once from the stats
 * service. A coroutine then checks the score every half second until it is beaten, places the
 * marker and ends.
 */
using System.Collections;
using UnityEngine;

public class StatLineScore : MonoBehaviour
{
    int mHighScore;
    GameObject mQuadGo;

    void Start()
    {
        mQuadGo = transform.FindChild("Quad").gameObject;
        mQuadGo.SetActive(false);

        Stats stats = null;
        Game.sInstance.RequestStats(ref stats);

        NoStatInt highScoreStat = null;
        stats.RequestIntStat("HighScore", ref highScoreStat);
        mHighScore = highScoreStat.value;

        // With a stored high score of zero the check never starts, so the quad stays hidden.
        if (mHighScore != 0)
            StartCoroutine(ScoreCheck());
    }

    IEnumerator ScoreCheck()
    {
        bool isBelowHigh = true;
        int distance = 0;
        int points = 0;

        while (isBelowHigh)
        {
            Game.sInstance.RequestDistance(ref distance);
            Game.sInstance.RequestPoints(ref points);

            if (points + distance > mHighScore)
            {
                GameCamera gameCamera = null;
                Game.sInstance.RequestGameCamera(ref gameCamera);

                Vector2 lowerLeft = Vector2.zero;
                Vector2 upperRight = Vector2.zero;
                gameCamera.RequestBounds(ref lowerLeft, ref upperRight);

                // The marker goes 5 units past the view's right edge; for example, a right edge at
                // x 30 puts it at x 35.
                transform.position = new Vector3(upperRight.x + 5f, 0f, 0f);
                mQuadGo.SetActive(true);

                isBelowHigh = false;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
