/*
 * Writes a score into the text field, either alone or against a limit such as "3/10".
 */
using UnityEngine;
using TMPro;

public class ScoreUI : MonoBehaviour {


    public static ScoreUI Instance;
	[SerializeField]
	private TextMeshProUGUI scoreText;

	public void SetScore(int score)
	{
		scoreText.text = ""+score;
	}
	public void SetScoreWithLimit(int score, int limits)
	{
		scoreText.text = ""+score + "/"+ limits;
	}
}
