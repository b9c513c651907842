/*
 * Builds a row of spring segments from a prefab, couples their heights so disturbances spread
 * sideways, and pushes segments near the right end up or down by the music's loudness. Start
 * clones the segments and starts a coroutine that picks the push direction at random. Each physics
 * step then runs eight spreading passes followed by the loudness push, which reads
 * AudioSourceLoudnessTester on this same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterScript : MonoBehaviour
{

    public GameObject reference;

    float width;
    public int waterSize;
    public float spread;
    RectTransform rt;
    List<Spring> springList;
    public AnimationCurve wave;
    public float amplitude;

    public int waveOriginOffset;

    public int waveInterpolationOffset;

    /// <summary>
    /// Holds +1 or -1, set by InvertPositive; it is already set when Start returns, since the
    /// coroutine runs to its first yield at once.
    /// </summary>
    int positive;

    // Start is called at the beginning of the play
    // use it to a first initial setup
    void Start()
    {
        springList = new List<Spring>();
        // The prefab's rendered width becomes the spacing, so segments sit edge to edge.
        width = reference.GetComponent<SpriteRenderer>().bounds.size.x;
        CreateWater();
        StartCoroutine("InvertPositive");
    }

    private void FixedUpdate()
    {
        float[] leftDiffs = new float[springList.Count];
        float[] rightDiffs = new float[springList.Count];
        // Eight passes per physics step, each recomputing differences from the current positions.
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < springList.Count; i++)
            {
                if (i > 0)
                {
                    // The difference is spread times the height gap; with spread 0.1 and a segment
                    // 0.5 above its left neighbour, 0.05 is added to that neighbour's velocity,
                    // pulling it up.
                    leftDiffs[i] = spread * (springList[i].transform.position.y - springList[i - 1].transform.position.y);
                    springList[i - 1].Velocity += leftDiffs[i];
                }


                if (i < springList.Count - 1)
                {
                    rightDiffs[i] = spread * (springList[i].transform.position.y - springList[i + 1].transform.position.y);
                    springList[i + 1].Velocity += rightDiffs[i];
                }
            }

            // Positions change only after all differences of the pass are computed, so every
            // neighbour in a pass sees the same heights.
            for (int i = 0; i < springList.Count; i++)
            {
                if (i > 0)
                {
                    springList[i].GetComponent<Rigidbody2D>().MovePosition(new Vector2(springList[i].transform.position.x, springList[i].transform.position.y + leftDiffs[i]));
                }


                if (i < springList.Count - 1)
                {
                    springList[i].GetComponent<Rigidbody2D>().MovePosition(new Vector2(springList[i].transform.position.x, springList[i].transform.position.y + rightDiffs[i]));
                }
            }
        }
        CreateWave();
    }

    void CreateWater()
    {
        float xPosition = transform.position.x;
        // This first copy is not stored in springList, so it takes no part in spreading or waves.
        Instantiate(reference, new Vector3(xPosition, transform.position.y), Quaternion.identity);

        for (int i = 0; i < this.waterSize; i++)
        {
            // Each clone is placed one width right of the previous x; waterSize segments are
            // added.
            GameObject clone = Instantiate(reference, new Vector3(xPosition + width, transform.position.y), Quaternion.identity);

            springList.Add(clone.GetComponent<Spring>());
            xPosition += width;
        }
    }

    void CreateWave()
    {
        float changePos = GetComponent<AudioSourceLoudnessTester>().clipLoudness;
        changePos = wave.Evaluate(changePos);

        // Works leftward from index Count-1-waveOriginOffset; Count must be at least
        // waveOriginOffset plus waveInterpolationOffset or the index goes out of range.
        for (int i = 0; i < waveInterpolationOffset; i++)
        {
            // Displacement is amplitude times mapped loudness times the sign, tapering linearly;
            // with waveInterpolationOffset 4 the factors are 1, 0.75, 0.5 and 0.25.
            springList[springList.Count - 1 - waveOriginOffset - i].transform.position = springList[springList.Count - 1 - waveOriginOffset - i].transform.position + new Vector3(0, amplitude * changePos * positive*(1 - (float)i / waveInterpolationOffset));
        }
    }

    IEnumerator InvertPositive()
    {
        while (true)
        {
            if (Random.value > 0.5)
                positive = 1;
            else
                positive = -1;
            // The sign is redrawn every quarter second of scaled time.
            yield return new WaitForSeconds(0.25f);
        }
    }

}
