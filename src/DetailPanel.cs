/*
 * Result panel whose SetUp writes only the score, gold and experience labels; the other labels and
 * the progress slider keep whatever the scene gives them.
 */
using UnityEngine;

public class DetailPanel : MonoBehaviour {
	public UILabel scoreText;
	public UILabel rankText;
	public UILabel maxScoreText;
	public UILabel comboText;
	public UILabel cmoboScoreText;
	public UILabel clearText;
	public UILabel clearScoreText;
	public UILabel levelText;
	public UILabel levelScoreText;
	public UILabel roleText;
	public UILabel roleScoreText;
	public UILabel goldText;
	public UILabel expText;
	public UISlider levelProg;
	public UILabel levelProgText;

	public void SetUp(int score  ,int gold ,int exp)
	{
		scoreText.text = score.ToString();
		goldText.text = gold.ToString();
		expText.text = exp.ToString();
	}
}
