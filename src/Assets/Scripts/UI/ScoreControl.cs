/*
 * Draws the score digit by digit onto the sprite renderers and shifts the row left as digits are
 * added. Example: 47 shows 7 on number[0] and 4 on number[1], hides the rest and moves the row
 * 0.07 units left.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour {

    public int score;
    public Sprite[] sprite;
    public SpriteRenderer[] number;


    private Vector3 startPosition;
    private float offset = .07f;

    public void AddScore()
    {
        score++;
        DrawScore(score);
    }
    public void DrawScore(int _score)
    {
        int amountOfNumbers = _score.ToString().Length;
        for (int i = 0; i < number.Length; i++)
        {
            if(i < amountOfNumbers)
            {
                number[i].enabled = true;
                // The digit's value is used as the sprite index, so sprite must hold the digits 0
                // to 9 in order. Digits beyond number.Length are not drawn.
                number[i].sprite = sprite[int.Parse(_score.ToString().Substring(amountOfNumbers-1-i, 1))];
            }
            else
            {
                number[i].enabled = false;
            }
        }
        transform.localPosition = startPosition + Vector3.left * offset * (amountOfNumbers - 1);
    }

    // Use this for initialization
    void Start () {
        // The base position is captured before the first draw, which offsets from it.
        startPosition = transform.localPosition;
        DrawScore(score);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
